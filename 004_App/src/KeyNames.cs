namespace App
{
    /// <summary>The drawing's symbol and code names.</summary>
    public sealed class KeyNames
    {
        /// <summary>The code and the path a databook value starts with: none.</summary>
        public const short DefaultCode = 0;
        public const string DefaultPath = "";
    }
}
