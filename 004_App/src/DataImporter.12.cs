namespace App
{
    /// <summary>What the GNSS stake-out screen's map view asks the context while it draws: the
    /// view's page (GetPageIndex), how many objects the drawing holds, and the grid under it.</summary>
    public sealed partial class DataImporter
    {
        public void GetSelectedIndex(ItemListView view, out int index)
        {
            this.GetPageIndex(view, out index);
        }

        public void GetItemCount(out int count)
        {
            count = this.GetDrawnObjects().Count;
        }

        public void DrawGrid(ItemListView view)
        {
            view.ShowGrid = true;
        }
    }
}
