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

        /// <summary>Brings the stretch into the system given: it is cut from a line of the drawing, already in the drawing's plan coordinates, so it keeps them.</summary>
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
