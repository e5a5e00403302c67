namespace App
{
    // The context's parts the height and entries dialogs call.
    public partial class DataImporter
    {
        /// <summary>Tells the screens that show the project's data that it has changed.</summary>
        public void Refresh()
        {
            ScreenBase.RaiseDataChanged(this);
        }

        /// <summary>Draws the drawing onto a list view (the entries dialog's) on each of its
        /// paints, as the map draws it: the raster images under the objects.</summary>
        public void Attach(ItemListView view)
        {
            view.FocusRequested += delegate { this.Attach(view, false); };
        }
    }
}
