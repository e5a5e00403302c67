namespace App
{
    public partial class EntryEventArgs
    {
        /// <summary>A hidden point is one not shown (IsVisible clear).</summary>
        public bool IsHidden { get { return !this.IsVisible; } set { this.IsVisible = !value; } }
    }
}
