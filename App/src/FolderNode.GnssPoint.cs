namespace App
{
    /// <summary>
    /// A GNSS point as the measuring screen fills it: its solution under the name the receiver
    /// status gives it (FixHeader, kept as Mode), its projected position and that of its
    /// reference, and what it was measured with.
    /// </summary>
    public partial class FolderNode
    {
        /// <summary>The point's and its reference's projected (map) positions.</summary>
        public Point2D Point;
        public Point2D ReferencePoint;
        public short StationId;
        public ReceiverModel ReceiverModel;
        public PositionMode Source;

        /// <summary>Whether the point was made without a projection (local grid).</summary>
        public bool LocalGrid;

        /// <summary>The receiver's solution, kept as Mode (a solution without a fix as autonomous).</summary>
        public RecordHeader FixHeader
        {
            get
            {
                switch (this.Mode)
                {
                    case FixMode.Differential: return RecordHeader.Differential;
                    case FixMode.RtkFloat: return RecordHeader.Float;
                    case FixMode.RtkFixed: return RecordHeader.Fixed;
                    default: return RecordHeader.Autonomous;
                }
            }
            set
            {
                switch (value)
                {
                    case RecordHeader.Differential: this.Mode = FixMode.Differential; break;
                    case RecordHeader.Float: this.Mode = FixMode.RtkFloat; break;
                    case RecordHeader.Fixed: this.Mode = FixMode.RtkFixed; break;
                    default: this.Mode = FixMode.Autonomous; break;
                }
            }
        }

        /// <summary>Takes the coordinate system of the drawing's header.</summary>
        public void AssignCoordinateSystem(DrawingHeader header)
        {
            this.LocalGrid = header.UsesLocalGrid;
        }

        /// <summary>Binds the record to the drawing of the profile given: nothing to do, the drawing's save writes every GNSS point of Project.Records.</summary>
        public void BindSession(DocumentModel profile)
        {
        }
    }
}
