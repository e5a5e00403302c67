using System;

namespace App
{
    /// <summary>
    /// A circular arc of an alignment's horizontal line (record 402): it leaves StartPoint on
    /// StartHeading and turns along Radius for Length; a positive radius turns counterclockwise
    /// (left), a negative one clockwise. Its record is MotionStateBase's followed by the radius.
    /// </summary>
    public partial class PrimaryRecordBase : MotionStateBase
    {
        public double Radius;

        public PrimaryRecordBase(uint ownerId) : base(ownerId)
        {
        }

        public override int GetRecordType()
        {
            return 402;
        }

        public override ushort GetVersion()
        {
            return 1;
        }

        public override void Load(IPathStream stream, long position, uint ownerId)
        {
            base.Load(stream, position, ownerId);
            this.Radius = stream.ReadDouble();
            this.UpdateEndPoint();
        }

        public override void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                base.Save(stream);
                if (this.IsValid)
                {
                    stream.WriteDouble(this.Radius);
                    stream.EndRecord();
                }
            }
            this.UpdateEndPoint();
        }

        /// <summary>The centre of the arc's circle.</summary>
        private Point2D2 Center
        {
            get
            {
                double angle = Geometry.HeadingToAngle(this.StartHeading);
                return new Point2D2(this.StartPoint.X - this.Radius * Math.Sin(angle), this.StartPoint.Y + this.Radius * Math.Cos(angle));
            }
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

        /// <summary>The point at station (measured like StartTime), offset to the right, with the
        /// heading there and the curvature (1 / Radius). False off the arc or for a zero radius.</summary>
        public override bool GetPointAt(double station, double offset, out Point2D2 point, out double heading, out double curvature)
        {
            point = default(Point2D2);
            heading = 0d;
            curvature = 0d;
            double distance = station - this.StartTime;
            if (this.Radius == 0d || this.Length <= 0d || distance < 0d || distance > this.Length)
            {
                return false;
            }
            Point2D2 center = this.Center;
            double angle = Geometry.HeadingToAngle(this.StartHeading) + distance / this.Radius;
            point.X = center.X + this.Radius * Math.Sin(angle) + offset * Math.Sin(angle);
            point.Y = center.Y - this.Radius * Math.Cos(angle) - offset * Math.Cos(angle);
            heading = Geometry.HeadingToAngle(angle);
            curvature = 1d / this.Radius;
            return true;
        }

        /// <summary>The station and offset (positive to the right) of point, and its foot on the
        /// arc; false when the foot falls outside the arc.</summary>
        public override bool ProjectPoint(Point2D2 point, out double station, out double offset, out Point2D2 projected)
        {
            station = 0d;
            offset = 0d;
            projected = default(Point2D2);
            if (this.Radius == 0d || this.Length <= 0d)
            {
                return false;
            }
            Point2D2 center = this.Center;
            double radius = Math.Abs(this.Radius);
            double away = Geometry.CenterDistance(center.X, center.Y, point.X, point.Y);
            if (away == 0d)
            {
                return false;
            }
            double startAngle = Geometry.Angle(center.X, center.Y, this.StartPoint.X, this.StartPoint.Y);
            double angle = Geometry.Angle(center.X, center.Y, point.X, point.Y);
            double sweep = Geometry.NormalizeAngle(this.Radius > 0d ? angle - startAngle : startAngle - angle);
            double along = sweep * radius;
            if (along > this.Length)
            {
                return false;
            }
            station = this.StartTime + along;
            // The centre lies left of a left turn, so farther out is to the right; and the
            // other way round for a right turn.
            offset = this.Radius > 0d ? away - radius : radius - away;
            projected.X = center.X + radius * Math.Cos(angle);
            projected.Y = center.Y + radius * Math.Sin(angle);
            return true;
        }

        public override bool Draw(ItemListView view, UpdateMode mode, short color, short style, short width, float zoom)
        {
            if (this.Radius == 0d || this.Length <= 0d)
            {
                return false;
            }
            Point2D2 center = this.Center;
            double startAngle = Geometry.Angle(center.X, center.Y, this.StartPoint.X, this.StartPoint.Y);
            double endAngle = Geometry.Angle(center.X, center.Y, this.EndPoint.X, this.EndPoint.Y);
            if (view.DrawArc(center.X, center.Y, 0d, Math.Abs(this.Radius), startAngle, endAngle, this.Radius > 0d, color, style, (short)(2 * width), this.lineWidth * zoom, mode))
            {
                view.DrawMarker(this.StartPoint.X, this.StartPoint.Y, 0d);
                return true;
            }
            return false;
        }
    }

    /// <summary>The record under the name the repair reads it by.</summary>
    public sealed class SymbolPointRecord : PrimaryRecordBase
    {
        public SymbolPointRecord(uint ownerId) : base(ownerId)
        {
        }
    }
}
