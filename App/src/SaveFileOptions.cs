namespace App
{
    /// <summary>What the save dialog asks (title, file name, folder and the file types) and, after
    /// it, the file picked (FileName).</summary>
    internal sealed class SaveFileOptions
    {
        public readonly bool IsSave;
        public readonly string Title;
        public readonly string Folder;
        public readonly string Filter;
        public readonly bool ConfirmOverwrite;
        public readonly bool ShowHidden;
        public readonly DeviceModel Mode;
        public string FileName;

        public SaveFileOptions(bool isSave, string title, string fileName, string folder, string filter, bool confirmOverwrite, bool showHidden, DeviceModel mode)
        {
            this.IsSave = isSave;
            this.Title = title ?? "";
            this.FileName = fileName ?? "";
            this.Folder = folder ?? "";
            this.Filter = filter ?? "";
            this.ConfirmOverwrite = confirmOverwrite;
            this.ShowHidden = showHidden;
            this.Mode = mode;
        }
    }
}
