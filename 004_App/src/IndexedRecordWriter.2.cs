using System.Collections.Generic;

namespace App
{
    /// <summary>A straight stretch as the map tools know it (kind 200): its path from Start to
    /// End, and the drawing it was made for.</summary>
    public partial class IndexedRecordWriter
    {
        public uint ProjectId;

        public override int GetKind()
        {
            return 200;
        }

        /// <summary>The stretch's plan coordinates are those of the drawing, which system holds;
        /// it keeps them as they are.</summary>
        public void Transform(DrawingHeader system)
        {
        }

        protected override void AddPieces(List<PathPiece> pieces)
        {
            pieces.Add(Straight(this.Start, this.End));
        }

        public override bool FindNearest(double x, double y, out double nearestX, out double nearestY, out Measurement elevation, out double station, out double offset)
        {
            return this.NearestOnPath(x, y, out nearestX, out nearestY, out elevation, out station, out offset);
        }
    }
}
