namespace App
{
    /// <summary>The context as the intersection screen reads it: the name offered for the point it
    /// stores, the profile new points take their defaults from, and the page indexes its map
    /// view asks for.</summary>
    public sealed partial class DataImporter
    {
        /// <summary>The name offered for the next entry (GetNextName).</summary>
        public string GetProject()
        {
            return this.GetNextName();
        }

        /// <summary>The profile a new entry takes its defaults from.</summary>
        public DocumentModel Defaults { get { return this.Items2; } }

        /// <summary>The view's page (GetPageIndex).</summary>
        public void GetCurrentIndex(ItemListView view, out int index)
        {
            this.GetPageIndex(view, out index);
        }

        /// <summary>The page before the view's (GetPreviousPageIndex).</summary>
        public void GetIndex(out int index)
        {
            this.GetPreviousPageIndex(out index);
        }
    }
}
