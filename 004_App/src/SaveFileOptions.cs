namespace App
{
    /// <summary>What the save dialog asks (title, file name, folder and the file types) and, after
    /// it, the file picked (FileName).</summary>
    internal sealed class SaveFileOptions
    {
        public readonly string Title;
        public readonly string Folder;
        public readonly string Filter;
        public readonly bool ConfirmOverwrite;
        public string FileName;

        public SaveFileOptions(bool isSave, string title, string fileName, string folder, string filter, bool confirmOverwrite, bool showHidden, DeviceModel mode)
        {
            this.Title = title ?? "";
            this.FileName = fileName ?? "";
            this.Folder = folder ?? "";
            this.Filter = filter ?? "";
            this.ConfirmOverwrite = confirmOverwrite;
        }
    }
}
