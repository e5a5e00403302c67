using System;

namespace App
{
    /// <summary>
    /// A transition curve (clothoid) of an alignment's horizontal line (record 403): it leaves
    /// StartPoint on StartHeading with the radius StartRadius and reaches EndRadius after Length,
    /// its curvature changing evenly along it. A radius of 0 means straight (no curvature); a
    /// positive radius turns counterclockwise, a negative one clockwise. Distance is the length
    /// given instead, when Length is 0, and Scale the factor the element was entered with. The
    /// record is MotionStateBase's followed by the two radii, Distance and Scale.
    /// </summary>
    public partial class AmountRecord : MotionStateBase
    {
        private const int Steps = 64;

        public double StartRadius;
        public double EndRadius;
        public double Distance;
        public double Scale;

        public AmountRecord(uint ownerId) : base(ownerId)
        {
        }

        public override int GetRecordType()
        {
            return 403;
        }

        public override ushort GetVersion()
        {
            return 1;
        }

        public override void Load(IPathStream stream, long position, uint ownerId)
        {
            base.Load(stream, position, ownerId);
            this.StartRadius = stream.ReadDouble();
            this.EndRadius = stream.ReadDouble();
            this.Distance = stream.ReadDouble();
            this.Scale = stream.ReadDouble();
            this.UpdateEndPoint();
        }

        public override void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                base.Save(stream);
                if (this.IsValid)
                {
                    stream.WriteDouble(this.StartRadius);
                    stream.WriteDouble(this.EndRadius);
                    stream.WriteDouble(this.Distance);
                    stream.WriteDouble(this.Scale);
                    stream.EndRecord();
                }
            }
            this.UpdateEndPoint();
        }

        private void UpdateEndPoint()
        {
            this.Progress = 0d;
            double heading, curvature;
            if (!this.GetPointAt(this.StartTime + this.Length, 0d, out this.EndPoint, out heading, out curvature))
            {
                this.EndPoint = default(Point2D2);
            }
        }

        private static double Curvature(double radius)
        {
            return radius == 0d ? 0d : 1d / radius;
        }

        /// <summary>The direction of travel (angle) and the curvature after distance.</summary>
        private void Turn(double distance, out double angle, out double curvature)
        {
            double first = Curvature(this.StartRadius);
            double change = (Curvature(this.EndRadius) - first) / this.Length;
            angle = Geometry.HeadingToAngle(this.StartHeading) + first * distance + change * distance * distance / 2d;
            curvature = first + change * distance;
        }

        /// <summary>The point after distance along the curve (Simpson's rule over the direction).</summary>
        private Point2D2 PointAfter(double distance)
        {
            int steps = Steps;
            double h = distance / steps;
            double sumX = 0d, sumY = 0d, angle, curvature;
            for (int i = 0; i <= steps; i++)
            {
                double weight = i == 0 || i == steps ? 1d : (i % 2 == 1 ? 4d : 2d);
                this.Turn(i * h, out angle, out curvature);
                sumX += weight * Math.Cos(angle);
                sumY += weight * Math.Sin(angle);
            }
            return new Point2D2(this.StartPoint.X + sumX * h / 3d, this.StartPoint.Y + sumY * h / 3d);
        }

        public override bool GetPointAt(double station, double offset, out Point2D2 point, out double heading, out double curvature)
        {
            point = default(Point2D2);
            heading = 0d;
            curvature = 0d;
            double distance = station - this.StartTime;
            if (this.Length <= 0d || distance < 0d || distance > this.Length)
            {
                return false;
            }
            double angle;
            this.Turn(distance, out angle, out curvature);
            point = this.PointAfter(distance);
            point.X += offset * Math.Sin(angle);
            point.Y -= offset * Math.Cos(angle);
            heading = Geometry.HeadingToAngle(angle);
            return true;
        }

        /// <summary>The station and offset (positive to the right) of point, and its foot on the
        /// curve: the nearest of points along it, then narrowed down between its neighbours.</summary>
        public override bool ProjectPoint(Point2D2 point, out double station, out double offset, out Point2D2 projected)
        {
            station = 0d;
            offset = 0d;
            projected = default(Point2D2);
            if (this.Length <= 0d)
            {
                return false;
            }
            int samples = Steps;
            double best = 0d, bestAway = double.MaxValue;
            for (int i = 0; i <= samples; i++)
            {
                double along = this.Length * i / samples;
                Point2D2 on = this.PointAfter(along);
                double away = Geometry.CenterDistance(on.X, on.Y, point.X, point.Y);
                if (away < bestAway)
                {
                    bestAway = away;
                    best = along;
                }
            }
            double low = Math.Max(0d, best - this.Length / samples);
            double high = Math.Min(this.Length, best + this.Length / samples);
            for (int i = 0; i < 40; i++)
            {
                double a = low + (high - low) / 3d, b = high - (high - low) / 3d;
                Point2D2 pa = this.PointAfter(a), pb = this.PointAfter(b);
                if (Geometry.CenterDistance(pa.X, pa.Y, point.X, point.Y) < Geometry.CenterDistance(pb.X, pb.Y, point.X, point.Y))
                {
                    high = b;
                }
                else
                {
                    low = a;
                }
            }
            best = (low + high) / 2d;
            projected = this.PointAfter(best);
            double angle, curvature;
            this.Turn(best, out angle, out curvature);
            double dx = point.X - projected.X, dy = point.Y - projected.Y;
            // The foot must be square to the curve; at either end the point may lie beyond it.
            double alongError = dx * Math.Cos(angle) + dy * Math.Sin(angle);
            if (Math.Abs(alongError) > 1e-6 * Math.Max(1d, this.Length))
            {
                return false;
            }
            station = this.StartTime + best;
            offset = dx * Math.Sin(angle) - dy * Math.Cos(angle);
            return true;
        }

        public override bool Draw(ItemListView view, UpdateMode mode, short color, short style, short width, float zoom)
        {
            if (this.Length <= 0d)
            {
                return false;
            }
            Point2D2 from = this.StartPoint;
            for (int i = 1; i <= Steps; i++)
            {
                Point2D2 to = this.PointAfter(this.Length * i / Steps);
                view.DrawLine(from.X, from.Y, 0d, to.X, to.Y, 0d, color, style, (short)(2 * width), this.lineWidth * zoom, mode);
                from = to;
            }
            view.DrawMarker(this.StartPoint.X, this.StartPoint.Y, 0d);
            return true;
        }
    }
}
