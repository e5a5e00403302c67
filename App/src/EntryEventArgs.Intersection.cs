namespace App
{
    /// <summary>
    /// A point as the intersection screen stores it: its position in the drawing's projection
    /// where the drawing has one (Projected, Converted), the profile's defaults, and its
    /// writing to the drawing and onto the map (Update).
    /// </summary>
    public partial class EntryEventArgs
    {
        /// <summary>The position converted by the drawing's projection; not kept in the record.</summary>
        public Point2D Projected;

        /// <summary>Whether Projected holds a converted position (HasProjected).</summary>
        public bool Converted { get { return this.HasProjected; } set { this.HasProjected = value; } }

        /// <summary>Takes the defaults of the profile given (AttachSession).</summary>
        public void ApplyDefaults(DocumentModel profile)
        {
            this.AttachSession(profile);
        }

        /// <summary>Writes the entry to the open drawing (none: nothing) and draws it on the view.</summary>
        public void Update(DataImporter context, ItemListView view, UpdateMode mode)
        {
            this.Bind(context.Storage);
            this.Draw(context, view, mode);
            view.Redraw();
        }
    }
}
