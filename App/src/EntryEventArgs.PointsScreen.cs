namespace App
{
    /// <summary>
    /// An entry as the points screen uses it: as the template of the next point, the layer and
    /// route it goes to and where it goes (PointSource); as a picked point, where the session
    /// measures toward (Location) and its own kind (OwnKind, which the record keeps while the
    /// kind is Selected); and its closing when it is deleted. The others are not kept in the
    /// record.
    /// </summary>
    public partial class EntryEventArgs
    {
        public string LayerCode = "";
        public string LayerName = "";
        public string RouteName = "";

        /// <summary>Where the next point goes: the template's position, which it then has.</summary>
        public Point2D PointSource
        {
            get { return this.Position; }
            set
            {
                this.Position = value;
                this.HasPosition = true;
            }
        }

        public ref Point2D Location { get { return ref this.Position; } }

        /// <summary>The point's own kind while it is picked (Kind Selected): given back when it
        /// is no longer picked, and the kind its record keeps meanwhile.</summary>
        public FilterKind OwnKind;

        /// <summary>Closes the entry for deleting by user: marked deleted, so its record is
        /// written so.</summary>
        public void Close(string user)
        {
            this.IsDeleted = true;
            this.IsModified = true;
            this.ModifiedBy = user ?? "";
        }
    }
}
