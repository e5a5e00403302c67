namespace App
{
    /// <summary>The drawing's symbol and code names.</summary>
    public sealed class KeyNames
    {
    }
}
