namespace App
{
    public partial class EntryEventArgs
    {
        /// <summary>The text the entry is shown with beside its name: its description.</summary>
        public string Caption { get { return this.Description; } set { this.Description = value ?? ""; } }
    }
}
