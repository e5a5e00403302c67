using System;

namespace App
{
    /// <summary>
    /// The arc as the line panel sets it up and solves it: Origin its centre, SpanStart its radius,
    /// SpanEnd and Tolerance its start and end angles, ClampEnds its clockwise sense. A radius of
    /// 0 makes it the straight line from Origin in the direction SpanEnd.
    /// </summary>
    public partial class CircleEntry
    {
        public Point2D Origin { get { return this.Center; } set { this.Center = value; } }
        public double SpanStart { get { return this.Radius; } set { this.Radius = value; } }
        public double SpanEnd { get { return this.StartAngle; } set { this.StartAngle = value; } }
        public double Tolerance { get { return this.EndAngle; } set { this.EndAngle = value; } }
        public bool ClampEnds { get { return this.Clockwise; } set { this.Clockwise = value; } }

        /// <summary>
        /// The point at station along the line or arc from its start (x, y) moved by offset to the
        /// right of the way it runs (negative: to the left), and the point on it at that station
        /// (onX, onY); both take the centre's height. False when there is no line or arc (a
        /// negative or undefined radius).
        /// </summary>
        public bool TrySolve(double station, double offset, out double x, out double y, out Measurement height, out double onX, out double onY, out Measurement onHeight)
        {
            height = this.Center.Z;
            onHeight = this.Center.Z;
            if (!(this.Radius >= 0d))
            {
                x = y = onX = onY = 0d;
                return false;
            }
            if (this.Radius == 0d)
            {
                double dx = Math.Cos(this.StartAngle);
                double dy = Math.Sin(this.StartAngle);
                onX = this.Center.X + station * dx;
                onY = this.Center.Y + station * dy;
                x = onX + offset * dy;
                y = onY - offset * dx;
                return true;
            }
            // Counterclockwise the centre is on the left, so the right is outward; clockwise inward.
            double angle = this.StartAngle + (this.Clockwise ? -station : station) / this.Radius;
            double outward = this.Clockwise ? -offset : offset;
            onX = this.Center.X + this.Radius * Math.Cos(angle);
            onY = this.Center.Y + this.Radius * Math.Sin(angle);
            x = this.Center.X + (this.Radius + outward) * Math.Cos(angle);
            y = this.Center.Y + (this.Radius + outward) * Math.Sin(angle);
            return true;
        }
    }
}
