/*
 * Stores a straight motion segment given by a start point, heading and length, keeps it in a
 * record stream, and works out the end point from heading and length. The abstract base reads and
 * writes the shared fields and gives empty geometric answers. The concrete subclass overrides
 * drawing, station lookup, projection, snapping, hit testing and line intersection using the start
 * point and the computed end point. Save runs inside the stream's SyncRoot lock, and the subclass
 * closes the record only when the base reports it valid. EndPoint is never read from or written to
 * the stream; it is recomputed after each Load and Save.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using App.Resources;

namespace App
{
    public abstract class MotionStateBase : BrushTool
    {
        /// <summary>
        /// StartPoint is stored; EndPoint is derived from StartPoint, StartHeading and Length by
        /// UpdateEndPoint in the subclass.
        /// </summary>
        public Point2D2 StartPoint;
        public Point2D2 EndPoint;

        public double StartHeading;
        /// <summary>
        /// StartTime is the station at StartPoint: a point at distance d along the segment has
        /// station StartTime + d.
        /// </summary>
        public double StartTime;
        /// <summary>
        /// A Length of zero or less marks a degenerate segment, and every subclass override then
        /// returns false or falls back to the base.
        /// </summary>
        public double Length;

        /// <summary>
        /// Reset to 0 each time the end point is recomputed.
        /// </summary>
        public double Progress;

        public bool IsLooped;

        /// <summary>
        /// Set by Save to whether a record position was obtained; the subclass checks it before
        /// closing the record.
        /// </summary>
        protected bool IsValid;

        public abstract bool GetPointAt(double station, double offset, out Point2D2 point, out double heading, out double curvature);
        public abstract bool ProjectPoint(Point2D2 point, out double station, out double offset, out Point2D2 projected);
        public abstract ushort GetVersion();

        public MotionStateBase(uint ownerId)
        {
            OwnerId = ownerId;
        }

        /// <summary>
        /// The position becomes startTick, so a later Save seeks back to this record instead of
        /// starting a new one.
        /// </summary>
        public virtual void Load(IPathStream stream, long position, uint ownerId)
        {
            startTick = position;
            OwnerId = ownerId;

            // The header comes before the fields, as in Save; the field order below must match the
            // write order there.
            ReadHeader(stream);

            StartPoint = stream.ReadPoint();

            StartHeading = stream.ReadDouble();
            StartTime = stream.ReadDouble();
            Length = stream.ReadDouble();
            IsLooped = stream.ReadBool();
        }

        /// <summary>
        /// IsValid is cleared first, so a failed begin or seek leaves it false and no fields are
        /// written.
        /// </summary>
        public virtual void Save(IPathStream stream)
        {
            IsValid = false;
            lock (stream.SyncRoot)
            {
                // An Id of 0 counts as unassigned, so the stream hands out an id once and later
                // saves keep it.
                if (Id == 0u)
                {
                    Id = stream.NextId();
                }
                // A startTick of 0 means the object has never been stored, so a new record is
                // begun with the type, version and owner.
                if (startTick == 0L)
                {
                    startTick = stream.BeginRecord((short)(GetRecordType()), GetVersion(), OwnerId);
                    // A start position of 0 or less from BeginRecord counts as failure.
                    IsValid = (startTick > 0L);
                }
                else
                {
                    IsValid = stream.SeekRecord(startTick);
                }
                if (IsValid)
                {
                    WriteHeader(stream);

                    stream.WritePoint(StartPoint);
                    stream.WriteDouble(StartHeading);
                    stream.WriteDouble(StartTime);
                    stream.WriteDouble(Length);

                    stream.WriteBool(IsLooped);
                }
            }
        }

        /// <summary>
        /// Goes through the virtual Save, so a subclass's record closing and end-point update also
        /// run.
        /// </summary>
        public void Write(IPathStream stream) { this.Save(stream); }

        /// <summary>
        /// Base default: offers no snap point.
        /// </summary>
        public override bool FindSnap(ArrayList results, BrushTool other, bool extend, Emphasis emphasis, double x, double y, Measurement elevation, bool useElevation, Point2D reference, ref double snapX, ref double snapY, ref Measurement snapElevation, ref Emphasis snapEmphasis, ref double distance)
        {
            bool result = false;
            return result;
        }

        public override int IntersectSegment(Point2D start, Point2D end, bool extend, ref ArrayList results)
        {
            return 0;
        }

        public override int IntersectCircle(Point2D center, double radius, ref ArrayList results)
        {
            return 0;
        }

        public override int IntersectArc(Point2D center, double radius, double startAngle, double sweepAngle, bool extend, ref ArrayList results)
        {
            return 0;
        }

        public override bool HitTest(BinaryTextSetting setting, BoundingBox bounds)
        {
            return false;
        }

        public override void Export(StreamWriter writer, DataImporter importer, string layer, bool selectedOnly)
        {

        }

        /// <summary>
        /// The bounds span the start and end points with no elevation, so they depend on EndPoint
        /// being current.
        /// </summary>
        public override BoundingBox GetBounds()
        {
            Point2D startPt = default(Point2D);
            startPt.X = this.StartPoint.X;
            startPt.Y = this.StartPoint.Y;
            startPt.Elevation.HasValue = false;
            startPt.Elevation.Value = 0.0;
            Point2D initPt = default(Point2D);
            initPt.X = this.EndPoint.X;
            initPt.Y = this.EndPoint.Y;
            initPt.Elevation.HasValue = false;
            initPt.Elevation.Value = 0.0;
            return Geometry.BoundsFromPoints(startPt, initPt);
        }

        /// <summary>
        /// Uses the subclass's own projection first; if the point falls outside the segment, the
        /// BrushTool implementation decides.
        /// </summary>
        public override bool FindNearest(double x, double y, out double nearestX, out double nearestY, out Measurement elevation, out double station, out double offset)
        {
            Point2D2 projected;
            if (this.ProjectPoint(new Point2D2(x, y), out station, out offset, out projected))
            {
                nearestX = projected.X;
                nearestY = projected.Y;
                elevation = default(Measurement);
                elevation.HasValue = false;
                elevation.Value = 0.0;
                return true;
            }
            return base.FindNearest(x, y, out nearestX, out nearestY, out elevation, out station, out offset);
        }

        /// <summary>
        /// Default: reports no intersection, with all outputs zeroed.
        /// </summary>
        public virtual bool IntersectLine(double x1, double y1, double x2, double y2, out Point2D2 intersection, out double station)
        {
            intersection = default(Point2D2);
            intersection.X = 0.0;
            intersection.Y = 0.0;
            station = 0.0;
            return false;
        }
    }

    public class CircularMotionState : MotionStateBase
    {
        public CircularMotionState(uint ownerId) :  base(ownerId)
        {
        }
        /// <summary>
        /// The record type and version returned here are what Save passes to BeginRecord for new
        /// records.
        /// </summary>
        public override int GetRecordType()
        {
            return 401;
        }

        public override ushort GetVersion()
        {
            return 1;
        }

        /// <summary>
        /// Draws the segment at twice the given style width, puts a distance label at the midpoint,
        /// and marks the start point. It returns false when Length is not positive or DrawLine
        /// fails.
        /// </summary>
        public override bool Draw(ItemListView view, UpdateMode mode, short color, short style, short width, float zoom)
        {
            if (Length > 0.0)
            {
                if (view.DrawLine(StartPoint.X, StartPoint.Y, 0.0, EndPoint.X, EndPoint.Y, 0.0, color, style, (short)(2 * width), lineWidth * zoom, mode))
                {
                    if (PendingAction.ShowLabels)
                    {
                        // The label appears only when the length in screen units exceeds 100, so
                        // short segments stay unlabelled.
                        double screenLength = view.ToScreenLength(this.Length);
                        if (screenLength > 100.0)
                        {
                            Point2D2 midPoint = default(Point2D2);
                            midPoint.X = (this.StartPoint.X + this.EndPoint.X) / 2.0;
                            midPoint.Y = (this.StartPoint.Y + this.EndPoint.Y) / 2.0;
                            string text = Strings.Get(19353) + NavigationForm.Instance.Project.Session.FormatDistance(this.Length);
                            bool drawn = view.DrawText(text, midPoint.X, midPoint.Y, 0.0, 6, false, true, mode);
                        }
                    }
                    view.DrawMarker(StartPoint.X, StartPoint.Y, 0.0);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// The end point is not stored, so it is rebuilt from the loaded heading and length.
        /// </summary>
        public override void Load(IPathStream stream, long position, uint ownerId)
        {
            base.Load(stream, position, ownerId);
            bool updated = this.UpdateEndPoint();
        }

        /// <summary>
        /// Taking the same SyncRoot again inside base.Save does not deadlock, because a C# lock can
        /// be re-entered by the thread that holds it.
        /// </summary>
        public override void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                base.Save(stream);
                if (this.IsValid)
                {
                    // The record is closed only when the base began or found it.
                    stream.EndRecord();
                }
            }
            bool updated = this.UpdateEndPoint();
        }

        /// <summary>
        /// Example: with StartTime 100 and Length 50, station 120 gives distance 20 and a point 20
        /// along from the start, shifted sideways by offset. Station 160 gives 60 &gt; 50, so the
        /// result is false and the point is (0,0). Heading is always StartHeading and curvature 0,
        /// since the path is straight.
        /// </summary>
        public override bool GetPointAt(double station, double offset, out Point2D2 point, out double heading, out double curvature)
        {
            bool result = false;
            point = default(Point2D2);
            point.X = 0.0;
            point.Y = 0.0;
            heading = 0.0;
            curvature = 0.0;
            double distance = station - this.StartTime;
            if (this.Length > 0.0)
            {
                if (distance >= 0.0 && distance <= this.Length)
                {
                    double dirX;
                    double dirY;
                    Geometry.PointAlong(this.StartPoint.X, this.StartPoint.Y, this.EndPoint.X, this.EndPoint.Y, distance, offset, out point.X, out point.Y, out dirX, out dirY);
                    heading = this.StartHeading;
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The foot point counts only when its along-distance lies in [0, Length]. Example:
        /// StartTime 100, along 30, across -2 gives station 130 and offset -2.
        /// </summary>
        public override bool ProjectPoint(Point2D2 point, out double station, out double offset, out Point2D2 projected)
        {
            bool result = false;
            station = 0.0;
            offset = 0.0;
            projected = default(Point2D2);
            projected.X = 0.0;
            projected.Y = 0.0;
            if (this.Length > 0.0)
            {
                double footX;
                double footY;
                double along;
                double across;
                bool solved = Geometry.SolveTangentParams(this.StartPoint.X, this.StartPoint.Y, this.EndPoint.X, this.EndPoint.Y, point.X, point.Y, out footX, out footY, out along, out across);
                if (along >= 0.0 && along <= this.Length)
                {
                    station = this.StartTime + along;
                    offset = across;
                    projected.X = footX;
                    projected.Y = footY;
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Snapping is passed to a temporary IndexedRecordWriter spanning start to end.
        /// </summary>
        public override bool FindSnap(ArrayList results, BrushTool other, bool extend, Emphasis emphasis, double x, double y, Measurement elevation, bool useElevation, Point2D reference, ref double snapX, ref double snapY, ref Measurement snapElevation, ref Emphasis snapEmphasis, ref double distance)
        {
            if (this.Length > 0.0)
            {
                IndexedRecordWriter segment = new IndexedRecordWriter();
                segment.Start.X = this.StartPoint.X;
                segment.Start.Y = this.StartPoint.Y;
                segment.End.X = this.EndPoint.X;
                segment.End.Y = this.EndPoint.Y;
                return segment.FindSnap(results, other, extend, emphasis, x, y, elevation, useElevation, reference, ref snapX, ref snapY, ref snapElevation, ref snapEmphasis, ref distance);
            }
            return base.FindSnap(results, other, extend, emphasis, x, y, elevation, useElevation, reference, ref snapX, ref snapY, ref snapElevation, ref snapEmphasis, ref distance);
        }

        /// <summary>
        /// Hit testing is passed to the same kind of temporary segment.
        /// </summary>
        public override bool HitTest(BinaryTextSetting setting, BoundingBox bounds)
        {
            if (this.Length > 0.0)
            {
                IndexedRecordWriter segment = new IndexedRecordWriter();
                segment.Start.X = this.StartPoint.X;
                segment.Start.Y = this.StartPoint.Y;
                segment.End.X = this.EndPoint.X;
                segment.End.Y = this.EndPoint.Y;
                return segment.HitTest(setting, bounds);
            }
            return base.HitTest(setting, bounds);
        }

        /// <summary>
        /// The end point is the start plus (cos, sin) of the heading's angle times Length. Example:
        /// angle 0, start (10,5) and Length 4 give end (14,5). A non-positive Length sets the end
        /// to (0,0) and returns false.
        /// </summary>
        private bool UpdateEndPoint()
        {
            this.Progress = 0.0;
            if (this.Length > 0.0)
            {
                double angle = Geometry.HeadingToAngle(this.StartHeading);
                this.EndPoint.X = this.StartPoint.X + Math.Cos(angle) * this.Length;
                this.EndPoint.Y = this.StartPoint.Y + Math.Sin(angle) * this.Length;
                return true;
            }
            this.EndPoint.X = 0.0;
            this.EndPoint.Y = 0.0;
            return false;
        }

        public override bool IntersectLine(double x1, double y1, double x2, double y2, out Point2D2 intersection, out double station)
        {
            bool onSegment;
            intersection = default(Point2D2);
            // A crossing counts only when Geometry.IntersectLines reports it on the segment.
            if (Geometry.IntersectLines(StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y, x1, y1, x2, y2, out intersection.X, out intersection.Y, out onSegment))
            {
                if (onSegment)
                {
                    // The station is StartTime plus the Geometry.CenterDistance value for the
                    // start point and the intersection.
                    station = Geometry.CenterDistance(this.StartPoint.X, this.StartPoint.Y, intersection.X, intersection.Y) + this.StartTime;
                    return true;
                }
            }
            // Outputs are reset so a miss never returns a partly filled intersection.
            intersection = default(Point2D2);
            intersection.X = 0.0;
            intersection.Y = 0.0;
            station = 0.0;
            return false;
        }
    }

    public sealed class SavedMotionState : CircularMotionState
    {
        public SavedMotionState(uint ownerId) : base(ownerId)
        {
        }
        /// <summary>
        /// Reads this type's header layout field by field: id, owner, step count, display mode
        /// byte, depth byte, a string, then line width. Each branch then reads one int, so the
        /// stream ends at the same place whichever mode is set.
        /// </summary>
        public override void ReadHeader(IPathStream stream)
        {
            this.Id = stream.ReadUInt();
            this.OwnerId = stream.ReadUInt();
            this.stepCount = stream.ReadInt();
            DisplayMode2 displayMode = (DisplayMode2)stream.ReadByte();
            this.depth = stream.ReadByte();
            string name = stream.ReadString();
            this.lineWidth = stream.ReadFloat();
            if (displayMode == DisplayMode2.Tinted)
            {
                // In tinted mode that int is read as an ARGB colour and turned into the tint
                // style.
                this.tintStyle = ItemListView.CreateTint(Color.FromArgb(stream.ReadInt()), true);
                return;
            }
            int color = stream.ReadInt();
        }
    }
}
