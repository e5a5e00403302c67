namespace App
{
    public partial class DocumentModel
    {
        /// <summary>Writes the profile to the settings file (path), as a screen does on closing.</summary>
        public void Store(string path)
        {
            this.Save(path);
        }
    }
}
