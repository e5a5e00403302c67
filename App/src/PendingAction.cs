using System;

namespace App
{
    /// <summary>
    /// An alignment (record 400): a named line with a horizontal course (straights, arcs and
    /// transitions, MotionStateBase), a vertical course (grades and curves, TrackSegment),
    /// cross-sections (ImageHandle) and links to other alignments. Its record is the layer's
    /// followed by its kind, start point, length, start station and whether it is active; the
    /// elements are records of their own that name the alignment (Id2) as their owner.
    /// </summary>
    public partial class PendingAction : Widget
    {
        /// <summary>Whether straights draw their length beside them.</summary>
        public static bool ShowLabels;

        public SeriesKind Kind;
        public Point2D2 StartPoint;
        public double Length;
        public double StartStation;
        public bool Active;

        public readonly RecordList Horizontal = new RecordList();
        public readonly RecordList Vertical = new RecordList();
        public readonly RecordList Images = new RecordList();
        public readonly RecordList Links = new RecordList();

        public PendingAction(DataImporter importer, string key) : base(importer, key)
        {
        }

        protected override short RecordType { get { return 400; } }

        /// <summary>The alignment's id under the name the import keeps the highest of.</summary>
        public uint LastId { get { return this.Id2; } }

        public RecordList MotionStates { get { return this.Horizontal; } }
        public RecordList TrackSegments { get { return this.Vertical; } }

        protected override void ReadFields(IPathStream stream, ushort version)
        {
            this.Kind = (SeriesKind)stream.ReadInt16();
            this.StartPoint = stream.ReadPoint();
            this.Length = stream.ReadDouble();
            this.StartStation = stream.ReadDouble();
            this.Active = stream.ReadBoolean();
        }

        protected override void WriteFields(IPathStream stream)
        {
            stream.WriteInt16((short)this.Kind);
            stream.WritePoint(this.StartPoint);
            stream.WriteDouble(this.Length);
            stream.WriteDouble(this.StartStation);
            stream.WriteBoolean(this.Active);
        }

        public void AddLink(Link link)
        {
            this.Links.Add(link);
        }

        /// <summary>The cross-section at station (within a millimetre), or null.</summary>
        public ImageHandle FindImage(double station)
        {
            foreach (ImageHandle image in this.Images)
            {
                if (Math.Abs(image.Station - station) < 0.001)
                {
                    return image;
                }
            }
            return null;
        }

        /// <summary>The point at station, offset to the right, and the unit direction of the
        /// alignment there; false when no horizontal element holds the station.</summary>
        public bool GetPointAt(double station, double offset, out Point2D2 point, out double directionX, out double directionY)
        {
            foreach (MotionStateBase element in this.Horizontal)
            {
                double heading, curvature;
                if (element.GetPointAt(station, offset, out point, out heading, out curvature))
                {
                    double angle = Geometry.HeadingToAngle(heading);
                    directionX = Math.Cos(angle);
                    directionY = Math.Sin(angle);
                    return true;
                }
            }
            point = default(Point2D2);
            directionX = 0d;
            directionY = 0d;
            return false;
        }

        public bool TryGetPoint(double station, double offset, out Point2D2 point, out double directionX, out double directionY)
        {
            return this.GetPointAt(station, offset, out point, out directionX, out directionY);
        }

        /// <summary>The station and offset of point on the element it projects onto (the
        /// nearest when several do), its foot and that element.</summary>
        public bool TryProject(Point2D2 point, out double station, out double offset, out Point2D2 projected, out MotionStateBase state)
        {
            station = 0d;
            offset = 0d;
            projected = default(Point2D2);
            state = null;
            foreach (MotionStateBase element in this.Horizontal)
            {
                double s, o;
                Point2D2 foot;
                if (element.ProjectPoint(point, out s, out o, out foot) && (state == null || Math.Abs(o) < Math.Abs(offset)))
                {
                    station = s;
                    offset = o;
                    projected = foot;
                    state = element;
                }
            }
            return state != null;
        }

        /// <summary>The height at station on the vertical course and the element giving it.</summary>
        public bool TryGetElevation(double station, out double elevation, out TrackSegment segment)
        {
            foreach (TrackSegment element in this.Vertical)
            {
                if (element.TryGetYForX(station, out elevation))
                {
                    segment = element;
                    return true;
                }
            }
            elevation = 0d;
            segment = null;
            return false;
        }
    }
}
