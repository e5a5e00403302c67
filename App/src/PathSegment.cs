/*
 * Holds one path point with a flags word, a radius and an extra flags word. It moves these to and
 * from an IPathStream, and writes them out as tagged text lines. Read takes fields in the order
 * Write emits them. A record save creates the record once and keeps its id in StreamId.
 * WriteHeader writes a segment's own point. ExportArc, called on the segment that ends an arc,
 * uses the previous segment's radius to write a run of chord points.
 */
using System; using System.Collections.Generic; using System.Text; using System.IO; 
namespace App {
public class PathSegment {
 /// <summary>
 /// Zero means no record exists yet. Write then creates one and stores the new id here, and any
 /// later record save reopens that id.
 /// </summary>
 internal long StreamId; 
 public uint ExtraFlags; 
 public Point2D Center; 
 public uint Flags; 
 public double Radius; 
 public PathSegment() { StreamId = 0; Center.Reset(); Flags = 0; Radius = 0; ExtraFlags = 0; }
 /// <summary>
 /// Fields come in Write's order: point, flags, radius, then extra flags only for version 1 and
 /// later. Older data leaves ExtraFlags unchanged.
 /// </summary>
 public virtual void Read(IPathStream stream, long id, ushort version) { StreamId = id; if (version >= 0) { Center = stream.ReadPoint(); Flags = stream.ReadUInt32(); Radius = stream.ReadDouble(); if (version >= 1) ExtraFlags = stream.ReadUInt32(); }}
 /// <summary>
 /// Writing happens under the stream's SyncRoot lock. A record save writes nothing if creation
 /// returns a non-positive id or reopening fails. ExtraFlags and the commit are only written on
 /// record saves, so a plain save writes just point, flags and radius.
 /// </summary>
 public virtual void Write(IPathStream stream, bool asRecord) { bool ready = false; lock (stream.SyncRoot) { if (asRecord) { if (StreamId == 0) { StreamId = stream.CreateRecord(206, 1, 0); ready = (StreamId > 0); } else { ready = stream.OpenRecord(StreamId); }} else ready = true; if (ready) { stream.WritePoint(Center); stream.WriteUInt32(Flags); stream.WriteDouble(Radius); if (asRecord) stream.WriteUInt32(ExtraFlags); if (asRecord) stream.CommitRecord(); }}}
 public virtual void WriteId(IPathStream stream) { stream.WriteId(StreamId); }
 /// <summary>
 /// Reads and sets StreamId itself, so a nonzero value set here makes the next record save reopen
 /// that record.
 /// </summary>
 public long Timestamp { get { return StreamId; } set { StreamId = value; } }
 public void Save(IPathStream stream, bool asRecord) { Write(stream, asRecord); }
 /// <summary>
 /// Chords are cut so each strays at most 0.01 from the true arc: step = 2·acos((r−0.01)/r). For r
 /// = 10 that is 2·acos(0.999) ≈ 0.0894 rad, about 5.1° per chord; below r = 0.005 no point of the
 /// arc strays 0.01 from its chord, so the step is a whole turn. The arc takes its radius from
 /// the previous segment and ends at this segment's point.
 /// </summary>
 public void ExportArc(PathSegment previous, StreamWriter writer, string layer, bool withElevation, DataImporter importer) { if (previous.Radius != 0) { Point2D arcCenter; double arcRadius; bool clockwise; if (Geometry.GetArc(previous.Center.X, previous.Center.Y, Center.X, Center.Y, previous.Radius, out arcCenter.X, out arcCenter.Y, out arcRadius, out double startAngle, out double endAngle, out clockwise) && arcRadius > 0) { double totalLength = Geometry.ArcLength(startAngle, endAngle, arcRadius, clockwise); double step = Math.Acos(Math.Max((arcRadius - 0.01) / arcRadius, -1)) * 2; if (clockwise) step = -step; Geometry.NormalizeAngles(clockwise, ref startAngle, ref endAngle); double angle = startAngle; bool done = false; do { if (clockwise && angle + step <= endAngle || !clockwise && angle + step >= endAngle) { angle = endAngle; done = true; } else angle += step; double length = Geometry.ArcLength(startAngle, angle, arcRadius, clockwise); double x = arcCenter.X + Math.Cos(angle) * arcRadius; double y = arcCenter.Y + Math.Sin(angle) * arcRadius; Measurement elevation = new Measurement(); elevation.HasValue = previous.Center.Elevation.HasValue && Center.Elevation.HasValue; if (elevation.HasValue) elevation.Value = Geometry.Interpolate(0, previous.Center.Elevation.Value, totalLength, Center.Elevation.Value, length); else elevation.Value = 0; writer.WriteLine(Strings.Get(1439)); writer.WriteLine(Strings.Get(19005)); writer.WriteLine(Strings.Get(8352)); writer.WriteLine(layer); writer.WriteLine(Strings.Get(3349)); writer.WriteLine(Geometry.FormatNumber(x, importer.Items2.Options.NumberFormat, 6, false)); writer.WriteLine(Strings.Get(3398)); writer.WriteLine(Geometry.FormatNumber(y, importer.Items2.Options.NumberFormat, 6, false)); if (elevation.HasValue) { if (withElevation) { writer.WriteLine(Strings.Get(15399)); writer.WriteLine(Geometry.FormatNumber(elevation.Value, importer.Items2.Options.NumberFormat, 6, false)); }} if (withElevation) { writer.WriteLine(Strings.Get(18956)); writer.WriteLine(Strings.Get(18935)); }} while (!done); }}}
 /// <summary>
 /// Writes the same tagged lines as one ExportArc point, but for this segment's own point. The
 /// elevation pair needs both withElevation and a stored elevation, and a radius pair follows only
 /// when Radius is nonzero.
 /// </summary>
 public void WriteHeader(StreamWriter writer, string layer, bool withElevation, DataImporter importer) { writer.WriteLine(Strings.Get(1439)); writer.WriteLine(Strings.Get(19005)); writer.WriteLine(Strings.Get(8352)); writer.WriteLine(layer); writer.WriteLine(Strings.Get(3349)); writer.WriteLine(Geometry.FormatNumber(Center.X, importer.Items2.Options.NumberFormat, 6, false)); writer.WriteLine(Strings.Get(3398)); writer.WriteLine(Geometry.FormatNumber(Center.Y, importer.Items2.Options.NumberFormat, 6, false)); if (Center.Elevation.HasValue) { if (withElevation) { writer.WriteLine(Strings.Get(15399)); writer.WriteLine(Geometry.FormatNumber(Center.Elevation.Value, importer.Items2.Options.NumberFormat, 6, false)); }} if (Radius != 0) { writer.WriteLine(Strings.Get(19018)); writer.WriteLine(Radius.ToString(Strings.Get(5511))); } if (withElevation) { writer.WriteLine(Strings.Get(18956)); writer.WriteLine(Strings.Get(18935)); }}}
public sealed class StartSegment : PathSegment {
 public StartSegment() { }
 /// <summary>
 /// Only the point is read, and the other fields are forced to zero. A start segment used as the
 /// previous segment in ExportArc therefore produces no arc.
 /// </summary>
 public override void Read(IPathStream stream, long id, ushort version) { StreamId = id; if (version >= 0) { Center = stream.ReadPoint(); Flags = 0; Radius = 0; ExtraFlags = 0; }}}
}
