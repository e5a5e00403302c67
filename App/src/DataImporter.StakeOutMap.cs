namespace App
{
    /// <summary>What the stake-out screens' map views ask the context while they draw: the
    /// view's page (GetIndex), how many objects the drawing holds (GetLength), the view's and the
    /// screen's size, the grid under the drawing and clearing what they drew over it.</summary>
    public sealed partial class DataImporter
    {
        public void GetSelectedIndex(ItemListView view, out int index)
        {
            this.GetIndex(view, out index);
        }

        public void GetItemCount(out int count)
        {
            this.GetLength(out count);
        }

        /// <summary>The view's size and the screen's: the shorter side, pixels.</summary>
        public void GetControlSize(ItemListView view, out int size)
        {
            size = System.Math.Min(view.Width, view.Height);
        }

        public void GetScreenSize(out int size)
        {
            size = System.Math.Min(DisplayMetrics.ScreenSize.Width, DisplayMetrics.ScreenSize.Height);
        }

        /// <summary>Clears what a screen drew over the drawing.</summary>
        public void ClearCanvas(ItemListView view)
        {
            view.ClearTemporaryGraphics();
        }

        public void DrawGrid(ItemListView view)
        {
            view.ShowGrid = true;
        }
    }
}
