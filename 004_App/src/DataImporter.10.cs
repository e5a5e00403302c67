namespace App
{
    // The context's part the height dialog calls.
    public partial class DataImporter
    {
        /// <summary>Tells the screens that show the project's data that it has changed.</summary>
        public void Refresh()
        {
            ScreenBase.RaiseDataChanged(this);
        }
    }
}
