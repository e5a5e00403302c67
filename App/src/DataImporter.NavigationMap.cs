namespace App
{
    /// <summary>What the navigation view's map asks the context: the view's page (GetPageIndex)
    /// and how many objects the drawing holds.</summary>
    public sealed partial class DataImporter
    {
        public void GetIndex(ItemListView view, out int index)
        {
            this.GetPageIndex(view, out index);
        }

        public void GetLength(out int length)
        {
            length = this.GetDrawnObjects().Count;
        }
    }
}
