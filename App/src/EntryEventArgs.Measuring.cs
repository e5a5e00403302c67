namespace App
{
    /// <summary>
    /// A point as the measuring screen makes it: its projected position (the plan position), its
    /// coordinate system, and the texts it is set up with.
    /// </summary>
    public partial class EntryEventArgs
    {
        /// <summary>The point's projected (map) position: the plan position the record keeps.</summary>
        public ref Point2D ProjectedPoint { get { return ref this.Position; } }

        /// <summary>Whether the point was made without a projection (local grid); not kept in the record.</summary>
        public bool LocalGrid;

        /// <summary>The dataset category and name format a point is set up with; not kept in the
        /// record.</summary>
        public string Category = "";
        public string Format = "";

        /// <summary>Takes the coordinate system of the drawing's header.</summary>
        public void AssignCoordinateSystem(DrawingHeader header)
        {
            this.LocalGrid = header.UsesLocalGrid;
        }

        /// <summary>What has been done with the point (a stake-out target used); not kept in the record.</summary>
        public EntryFlags Flags;

        /// <summary>The point's id, under the name an observation of it refers to it by.</summary>
        public uint Channel { get { return this.Id; } }

        /// <summary>Writes the point into the open drawing (store), which gives it its id.</summary>
        public void Initialize(IPathStream store)
        {
            if (store != null)
            {
                this.Save(store);
            }
        }

        /// <summary>Makes the point a local addition to the drawing of the profile given: the
        /// default style, marked modified so the drawing's next save writes it.</summary>
        public void AttachSession(DocumentModel profile)
        {
            this.Style = DisplayMetrics.DefaultStyle;
            this.IsModified = true;
        }
    }
}
