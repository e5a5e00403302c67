/*
 * Reads and writes track segments as records in a path stream, then derives each segment's end
 * point and, for curves, the centre, radius and arc angles. Each record holds a shared header,
 * then the start point, length, start slope and end slope, then a tail that depends on the type.
 * The base write takes the stream's SyncRoot lock, gives the segment an id, and either allocates a
 * new record or seeks the existing one. Subclasses write their tail and close the record only when
 * IsLoaded reports success. Straight segments interpolate y along a line, and curved segments
 * solve the circle equation.
 */
namespace App
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using App.Resources;

    public sealed class ColorLineRecord : AmountRecord
	{
		public ColorLineRecord(uint ownerId) : base(ownerId)
		{
		}

		/// <summary>
		/// Reads the header fields in a fixed order. A Solid mode is followed by an ARGB colour
		/// that becomes the tint style. Any other mode is followed by one int, which is read so
		/// that the stream ends up past the header.
		/// </summary>
		public override void ReadHeader(IPathStream stream)
		{
			Id = stream.ReadUInt32();
			OwnerId = stream.ReadUInt32();
			stepCount = stream.ReadInt32();
			DisplayMode2 mode = (DisplayMode2)stream.ReadByte();
			depth = stream.ReadByte();
			string label = stream.ReadString();
			lineWidth = stream.ReadFloat();
			if (mode == DisplayMode2.Solid)
			{
				tintStyle = ItemListView.CreateStyle(Color.FromArgb(stream.ReadInt32()), true);
				return;
			}
			int pattern = stream.ReadInt32();
		}
	}

    public abstract class TrackSegment : BrushTool
	{
		/// <summary>
		/// End is never read from the stream; ReadSegment and WriteSegment recompute it in
		/// subclasses.
		/// </summary>
		public Point2D2 Start;

		public Point2D2 End;

		/// <summary>
		/// Horizontal run of the segment: straight segments set End.X to Start.X + Length, and
		/// curves set Length to End.X - Start.X.
		/// </summary>
		public double Length;

		/// <summary>
		/// StartAngle and EndAngle are used as slopes (dy/dx), and the geometry code turns them
		/// into headings with Math.Atan.
		/// </summary>
		public double StartAngle;

		public double EndAngle;

		/// <summary>
		/// Set only by the base WriteSegment; true when a record was allocated or the seek
		/// succeeded, and it gates the subclasses' tail writes.
		/// </summary>
		protected bool IsLoaded;

		public abstract bool TryGetYForX(double x, out double y);

		public abstract ushort GetChunkCount();

		public abstract string GetDescription();

		public TrackSegment(uint ownerId)
		{
			OwnerId = ownerId;
		}

		/// <summary>
		/// Keeps the offset in startTick so a later write seeks this same record; the read order
		/// must match WriteSegment.
		/// </summary>
		public virtual void ReadSegment(IPathStream stream, long offset, uint ownerId)
		{
			startTick = offset;
			OwnerId = ownerId;
			ReadHeader(stream);
			Start = stream.ReadPoint();
			Length = stream.ReadDouble();
			StartAngle = stream.ReadDouble();
			EndAngle = stream.ReadDouble();
		}

		public virtual void WriteSegment(IPathStream stream)
		{
			// Cleared first so that a failed allocation or seek leaves subclasses skipping their
			// tail.
			IsLoaded = false;
			lock (stream.SyncRoot)
			{
				// Zero means no id has been assigned yet, so the stream hands out the next one.
				if (Id == 0u)
				{
					Id = stream.NextId();
				}
				// A zero startTick means this segment has no record yet; AllocateRecord gets the
				// type and chunk count, and only a positive offset counts as success.
				if (startTick == 0L)
				{
					startTick = stream.AllocateRecord((short)this.GetRecordType(), this.GetChunkCount(), OwnerId);
					IsLoaded = (startTick > 0L);
				}
				else
				{
					IsLoaded = stream.SeekRecord(startTick);
				}
				if (IsLoaded)
				{
					WriteHeader(stream);
					stream.WritePoint(Start);
					stream.WriteDouble(Length);
					stream.WriteDouble(StartAngle);
					stream.WriteDouble(EndAngle);
				}
			}
		}

		public void Load(IPathStream stream, long offset, uint ownerId) { this.ReadSegment(stream, offset, ownerId); }

		public void Save(IPathStream stream) { this.WriteSegment(stream); }

		/// <summary>
		/// Default overrides report no hit and no crossings, and TryConnect reports no connection.
		/// </summary>
		public override bool TryIntersect(ArrayList items, BrushTool other, bool reverse, Emphasis emphasis, double offset, double tolerance, Measurement measurement, bool strict, Point2D origin, ref double hitX, ref double hitY, ref Measurement hitMeasurement, ref Emphasis hitEmphasis, ref double distance)
		{
			bool found = false;
			return found;
		}

		public override int CollectCrossings(Point2D from, Point2D to, bool inclusive, ref ArrayList crossings)
		{
			return 0;
		}

		public override int CollectCrossingsAtX(Point2D origin, double x, ref ArrayList crossings)
		{
			return 0;
		}

		public override int CollectCrossingsInBox(Point2D origin, double width, double height, double tolerance, bool inclusive, ref ArrayList crossings)
		{
			return 0;
		}

		public override bool TryConnect(BinaryTextSetting setting, BoundingBox bounds)
		{
			return false;
		}

		public override void WriteDebugInfo(StreamWriter writer, DataImporter importer, string prefix, bool verbose)
		{
		}

		/// <summary>
		/// The box spans only the Start and End points, with elevation left unset.
		/// </summary>
		public override BoundingBox GetBounds()
		{
			Point2D start = default(Point2D);
			start.X = this.Start.X;
			start.Y = this.Start.Y;
			start.Elevation.IsSet = false;
			start.Elevation.Value = 0.0;
			Point2D end = default(Point2D);
			end.X = this.End.X;
			end.Y = this.End.Y;
			end.Elevation.IsSet = false;
			end.Elevation.Value = 0.0;
			return Geometry.GetBoundingBox(start, end);
		}
	}

    public class StraightTrackSegment : TrackSegment
	{
		public Measurement ExtraData;

		public StraightTrackSegment(uint ownerId) : base(ownerId)
		{
		}

		/// <summary>
		/// Passed to AllocateRecord when the segment is first written.
		/// </summary>
		public override int GetRecordType()
		{
			return 411;
		}

		public override ushort GetChunkCount()
		{
			return 1;
		}

		/// <summary>
		/// Draws with the full width (twice halfWidth) and marks the start position only when the
		/// line was drawn.
		/// </summary>
		public override bool TryDraw(ItemListView view, UpdateMode mode, short left, short top, short halfWidth, float scale)
		{
			if (view.DrawLine(this.Start.X, this.Start.Y, 0.0, this.End.X, this.End.Y, 0.0, left, top, (short)(2 * halfWidth), this.lineWidth * scale, mode))
			{
				view.MarkPosition(this.Start.X, this.Start.Y, 0.0);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The measurement tail follows the base fields, and End is derived only after Length and
		/// EndAngle are known.
		/// </summary>
		public override void ReadSegment(IPathStream stream, long offset, uint ownerId)
		{
			base.ReadSegment(stream, offset, ownerId);
			ExtraData = stream.ReadMeasurement();
			UpdateEnd();
		}

		/// <summary>
		/// The base write locks the same SyncRoot again, which Monitor allows on one thread.
		/// UpdateEnd runs even when the write failed.
		/// </summary>
		public override void WriteSegment(IPathStream stream)
		{
			lock (stream.SyncRoot)
			{
				base.WriteSegment(stream);
				if (IsLoaded)
				{
					stream.WriteMeasurement(ExtraData);
					stream.EndRecord();
				}
			}
			UpdateEnd();
		}

		/// <summary>
		/// Uses EndAngle as the slope. Example: Start (0,0), Length 10, EndAngle 0.5 gives End
		/// (10,5).
		/// </summary>
		private void UpdateEnd()
		{
			this.End.X = this.Start.X + this.Length;
			this.End.Y = this.Start.Y + this.Length * this.EndAngle;
		}

		public override string GetDescription()
		{
			return Strings.Get(19353) + NavigationForm.Instance.Project.Session.FormatDistance(this.Length);
		}

		/// <summary>
		/// Accepts x within 0.0001 of either end, assuming End.X &gt;= Start.X. Example: Start
		/// (0,0), End (10,5), x 4 gives y 2.
		/// </summary>
		public override bool TryGetYForX(double x, out double y)
		{
			bool result = false;
			y = 0.0;
			if (x >= this.Start.X - 0.0001)
			{
				if (x <= this.End.X + 0.0001)
				{
					y = Geometry.InterpolateY(this.Start.X, this.Start.Y, this.End.X, this.End.Y, x);
					result = true;
				}
			}
			return result;
		}
	}

    public sealed class StraightTrackSegmentRecord : StraightTrackSegment
	{
		public StraightTrackSegmentRecord(uint ownerId) : base(ownerId)
		{
		}

		public override void ReadHeader(IPathStream stream)
		{
			Id = stream.ReadUInt32();
			OwnerId = stream.ReadUInt32();
			stepCount = stream.ReadInt32();
			DisplayMode2 mode = (DisplayMode2)stream.ReadByte();
			depth = stream.ReadByte();
			string label = stream.ReadString();
			lineWidth = stream.ReadFloat();
			if (mode == DisplayMode2.Solid)
			{
				tintStyle = ItemListView.CreateStyle(Color.FromArgb(stream.ReadInt32()), true);
				return;
			}
			int pattern = stream.ReadInt32();
		}
	}

    public class CurvedTrackSegment : TrackSegment
	{
		public double Radius;

		public Point2D2 Center;

		public double StartArc;

		public double EndArc;

		/// <summary>
		/// Set by UpdateGeometry: true when EndAngle &gt;= StartAngle, false when the slope
		/// decreases.
		/// </summary>
		public bool IsClockwise;

		public CurvedTrackSegment(uint ownerId) : base(ownerId)
		{
		}

		public override int GetRecordType()
		{
			return 412;
		}

		public override ushort GetChunkCount()
		{
			return 1;
		}

		/// <summary>
		/// A zero Radius means no circle was found, so nothing is drawn. The arc uses the absolute
		/// radius, and the counterclockwise flag is the inverse of IsClockwise.
		/// </summary>
		public override bool TryDraw(ItemListView view, UpdateMode mode, short left, short top, short halfWidth, float scale)
		{
			if (this.Radius != 0.0)
			{
				if (view.DrawArc(this.Center.X, this.Center.Y, 0.0, Math.Abs(this.Radius), this.StartArc, this.EndArc, !this.IsClockwise, left, top, (short)(2 * halfWidth), this.lineWidth * scale, mode))
				{
					view.MarkPosition(this.Start.X, this.Start.Y, 0.0);
					return true;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Radius is the curve's only tail field; the centre, End, Length and arcs are rebuilt from
		/// it.
		/// </summary>
		public override void ReadSegment(IPathStream stream, long offset, uint ownerId)
		{
			base.ReadSegment(stream, offset, ownerId);
			this.Radius = stream.ReadDouble();
			bool updated = this.UpdateGeometry();
		}

		public override void WriteSegment(IPathStream stream)
		{
			lock (stream.SyncRoot)
			{
				base.WriteSegment(stream);
				if (this.IsLoaded)
				{
					stream.WriteDouble(this.Radius);
					stream.EndRecord();
				}
			}
			bool updated = this.UpdateGeometry();
		}

		/// <summary>
		/// Three cases. A nonzero Radius gives the centre and End. A zero Radius with a nonzero
		/// Length gives the centre and Radius. If both are zero, everything is reset. The arc
		/// angles are then taken from the centre to each endpoint.
		/// </summary>
		private bool UpdateGeometry()
		{
			int direction = 1;
			this.IsClockwise = true;
			// A falling slope turns the other way, which puts the centre on the opposite side of
			// the start.
			if (this.EndAngle < this.StartAngle)
			{
				direction = -1;
				this.IsClockwise = false;
			}
			if (this.Radius != 0.0)
			{
				double startHeading = Math.Atan(this.StartAngle);
				// Sin(h - π) is -sin h and -Cos(h - π) is cos h, so the centre is |Radius| along
				// the left normal, or the right normal when direction is -1. Example: slope 0,
				// Radius 10 gives a centre 10 above Start.
				this.Center.X = this.Start.X + Math.Sin(startHeading - Math.PI) * Math.Abs(this.Radius) * (double)direction;
				this.Center.Y = this.Start.Y - Math.Cos(startHeading - Math.PI) * Math.Abs(this.Radius) * (double)direction;
				double turnAngle = Math.Abs(Math.Atan(this.EndAngle) - Math.Atan(this.StartAngle));
				// Equal tangents from the corner where both slope lines meet; their length is
				// tan(half the turn) * Radius. Example: slopes 0 and 1 with Radius 10 give a turn
				// of π/4 and a tangent length of about 4.142.
				double tangentLength = Math.Tan(turnAngle / 2.0) * this.Radius;
				// Continuing that example: End.X is 4.142 + 4.142 * 0.7071, about 7.071, and End.Y
				// is about 2.929, which lies 10 from the centre (0,10).
				this.End.X = this.Start.X + tangentLength * Math.Cos(Math.Atan(this.StartAngle)) + tangentLength * Math.Cos(Math.Atan(this.EndAngle));
				this.End.Y = this.Start.Y + tangentLength * Math.Cos(Math.Atan(this.StartAngle)) * this.StartAngle + tangentLength * Math.Cos(Math.Atan(this.EndAngle)) * this.EndAngle;
				// Length becomes the horizontal run, about 7.071 in that example.
				this.Length = this.End.X - this.Start.X;
			}
			else if (this.Radius == 0.0 && this.Length != 0.0)
			{
				double firstPart;
				double secondPart;
				this.SplitLength(out firstPart, out secondPart);
				this.End.X = this.Start.X + firstPart + secondPart;
				this.End.Y = this.Start.Y + firstPart * this.StartAngle + secondPart * this.EndAngle;
				double heading = Math.Atan(this.StartAngle);
				// Normals 100 units long at both ends; their crossing is the centre, and the
				// distance from it to Start becomes the radius.
				double normalStartX = this.Start.X + Math.Sin(heading - Math.PI) * Math.Abs(100.0);
				double normalStartY = this.Start.Y - Math.Cos(heading - Math.PI) * Math.Abs(100.0);
				heading = Math.Atan(this.EndAngle);
				double normalEndX = this.End.X + Math.Sin(heading - Math.PI) * Math.Abs(100.0);
				double normalEndY = this.End.Y - Math.Cos(heading - Math.PI) * Math.Abs(100.0);
				double centerX;
				double centerY;
				bool parallel;
				// If the lines do not meet, Center and Radius keep their earlier values.
				if (Geometry.TryIntersectLines(this.Start.X, this.Start.Y, normalStartX, normalStartY, this.End.X, this.End.Y, normalEndX, normalEndY, out centerX, out centerY, out parallel))
				{
					this.Center.X = centerX;
					this.Center.Y = centerY;
					this.Radius = Geometry.CenterDistance(this.Center.X, this.Center.Y, this.Start.X, this.Start.Y);
				}
			}
			else
			{
				this.Center.X = 0.0;
				this.Center.Y = 0.0;
				this.End.X = 0.0;
				this.End.Y = 0.0;
				this.Radius = 0.0;
				this.Length = 0.0;
			}
			double deltaX;
			double deltaY;
			double extraA;
			double extraB;
			double extraC;
			// The angles come from the offset of each endpoint from the centre.
			Geometry.GetCircleAngles(this.Center.X, this.Center.Y, this.Start.X, this.Start.Y, out deltaX, out deltaY, out extraA, out extraB, out extraC);
			this.StartArc = Geometry.ComputeAngle(deltaX, deltaY);
			Geometry.GetCircleAngles(this.Center.X, this.Center.Y, this.End.X, this.End.Y, out deltaX, out deltaY, out extraA, out extraB, out extraC);
			this.EndArc = Geometry.ComputeAngle(deltaX, deltaY);
			return true;
		}

		/// <summary>
		/// Splits Length into two runs along the start and end tangents so both tangent lengths
		/// match, since equal tangents from a shared corner put the end on a circle touching both
		/// lines. Example: StartAngle 0 and EndAngle 1 give cosines 1 and about 0.7071, so Length
		/// 10 splits into about 5.86 and 4.14.
		/// </summary>
		private void SplitLength(out double firstPart, out double secondPart)
		{
			double startHeading = Math.Atan(this.StartAngle);
			double endHeading = Math.Atan(this.EndAngle);
			firstPart = Length / (Math.Cos(endHeading) / Math.Cos(startHeading) + 1.0);
			secondPart = Length - firstPart;
		}

		public override string GetDescription()
		{
			return Strings.Get(19358) + NavigationForm.Instance.Project.Session.FormatDistance(this.Radius);
		}

		/// <summary>
		/// Solves the circle equation for y; clockwise arcs use the lower half. Example: centre
		/// (0,10), Radius 10, x 7.071 gives dy 7.071 and y 2.929, which matches End.
		/// </summary>
		public override bool TryGetYForX(double x, out double y)
		{
			bool result = false;
			y = 0.0;
			if (x >= this.Start.X - 0.0001)
			{
				if (x <= this.End.X + 0.0001)
				{
					double dx = x - this.Center.X;
					double dy = this.Radius * this.Radius - dx * dx;
					if (dy > 0.0)
					{
						dy = Math.Sqrt(dy);
					}
					if (this.IsClockwise)
					{
						y = this.Center.Y - dy;
					}
					else
					{
						y = this.Center.Y + dy;
					}
					result = true;
				}
			}
			return result;
		}
	}

    /// <summary>
    /// Each record subclass reads the same header layout as ColorLineRecord.
    /// </summary>
    public sealed class CurvedTrackSegmentRecord : CurvedTrackSegment
	{
		public CurvedTrackSegmentRecord(uint ownerId) : base(ownerId)
		{
		}

		public override void ReadHeader(IPathStream stream)
		{
			Id = stream.ReadUInt32();
			OwnerId = stream.ReadUInt32();
			stepCount = stream.ReadInt32();
			DisplayMode2 mode = (DisplayMode2)stream.ReadByte();
			depth = stream.ReadByte();
			string label = stream.ReadString();
			lineWidth = stream.ReadFloat();
			if (mode == DisplayMode2.Solid)
			{
				tintStyle = ItemListView.CreateStyle(Color.FromArgb(stream.ReadInt32()), true);
				return;
			}
			int pattern = stream.ReadInt32();
		}
	}

}
