namespace App
{
    public partial class DocumentModel
    {
        /// <summary>Writes the profile to the settings file (path), as a screen does on closing.</summary>
        public void Store(string path)
        {
            this.Save(path);
        }

        public sealed partial class UnitOptions
        {
            /// <summary>The length unit as the stake-out screen's target height field starts with it.</summary>
            public int Distance { get { return this.LinearUnit; } }
        }
    }
}
