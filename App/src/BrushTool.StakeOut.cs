using System;

namespace App
{
    /// <summary>The object as the stake-out screens use it: the colour it is drawn in, its
    /// path's length, the point at a station, and the side of the path a position lies on.</summary>
    public abstract partial class BrushTool
    {
        /// <summary>The colour the object is drawn in (a palette index, -1 the view's own), as the
        /// stake-out screens set it while they draw the object as their target.</summary>
        public short Layer { get { return this.tintStyle; } set { this.tintStyle = value; } }
        public short Mode { get { return this.tintStyle; } set { this.tintStyle = value; } }

        public double GetTotalLength()
        {
            return this.GetLength();
        }

        /// <summary>
        /// The point at station along the path and offset to its right, the path's height there,
        /// its unit direction there and its grade (rise per metre, where the path has heights).
        /// False for an object without a path.
        /// </summary>
        public bool Locate(double station, double offset, out double x, out double y, out Measurement height, out double directionX, out double directionY, out Measurement grade)
        {
            x = y = directionX = directionY = 0d;
            height = grade = default(Measurement);
            Point2D before, point, after;
            if (!this.PointAtStation(station, out point) || !this.PointAtStation(station - 0.001, out before) || !this.PointAtStation(station + 0.001, out after))
            {
                return false;
            }
            double length = Geometry.CenterDistance(before, after);
            if (length > 0d)
            {
                directionX = (after.X - before.X) / length;
                directionY = (after.Y - before.Y) / length;
            }
            x = point.X + offset * directionY;
            y = point.Y - offset * directionX;
            height = point.Z;
            if (before.Z.IsSet && after.Z.IsSet && length > 0d)
            {
                grade = new Measurement((after.Z.Value - before.Z.Value) / length, true);
            }
            return true;
        }

        public bool TryLocate(double station, double offset, out double x, out double y, out Measurement height, out double directionX, out double directionY, out Measurement grade)
        {
            return this.Locate(station, offset, out x, out y, out height, out directionX, out directionY, out grade);
        }

        /// <summary>The point of the path nearest to (x, y), its height, the station and the
        /// offset (positive to the right); false for an object without a path.</summary>
        public bool TrySolve(double x, double y, out double nearestX, out double nearestY, out Measurement height, out double station, out double offset)
        {
            return this.FindNearest(x, y, out nearestX, out nearestY, out height, out station, out offset);
        }

        /// <summary>1 when (x, y) lies right of the path at station (or on it), else -1.</summary>
        protected int SideOf(double x, double y, double station)
        {
            Point2D before, after;
            if (!this.PointAtStation(station - 0.001, out before) || !this.PointAtStation(station + 0.001, out after))
            {
                return 1;
            }
            double cross = (after.X - before.X) * (y - before.Y) - (after.Y - before.Y) * (x - before.X);
            return cross > 0d ? -1 : 1;
        }
    }
}
