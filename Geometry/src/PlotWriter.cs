/*
 * Serializes geometry objects into an output stream of numeric code and value pairs, and the order
 * of the Emit calls is the order of the output. Each Write method starts with a marker text looked
 * up by number in TextResources, then writes the object's fields, and most end by calling
 * WriteExtendedData. Objects that own child records (BlockInsert with attributes, Attribute2,
 * Macro) write each child as its own record headed by a code 0 name and a code 5 handle. Those
 * objects then close with a record built from their EndSequence. Moving a call changes where a
 * value lands in the stream.
 */
using System;
using System.Collections.Generic;

namespace Geometry
{
    internal sealed partial class PlotWriter
    {
        private void WriteSnapshot(Marker2 a)
        {
            Emit(100, TextResources.GetText(5519));
            // Flags go out as an integer with 2048 added when IsExtended is true, so flags of 8 on
            // an extended marker produce 2056.
            int num = (int)a.Flags;
            if (a.IsExtended)
            {
                num += 2048;
            }
            Emit(70, num);
            Emit(71, a.Degree);
            // The knot and control point counts are written before either list, so a reader knows
            // how many values to expect.
            Emit(72, a.Knots.Length);
            Emit(73, a.ControlPoints.Count);
            foreach (double item in a.Knots)
            {
                double val = (double)item;
                Emit(40, val);
            }
            // Each control point writes its weight first, then its X, Y and Z.
            foreach (PathSegment item2 in a.ControlPoints)
            {
                Emit(41, item2.Weight);
                Emit(10, item2.Position.X);
                Emit(20, item2.Position.Y);
                Emit(30, item2.Position.Z);
            }
            WriteExtendedData(a.ExtendedData);
        }

        private void WriteSession(BlockInsert a)
        {
            Emit(100, TextResources.GetText(5540));
            Emit(2, a.Block.Name);
            // The position is written after transforming it with the normal and the Geometry2
            // defaults, so the raw Position value never appears in the output.
            Vector3 location = Geometry2.Transform(a.Position, a.Normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);
            Emit(10, location.X);
            Emit(20, location.Y);
            Emit(30, location.Z);
            Emit(41, a.Scale.X);
            Emit(42, a.Scale.Y);
            Emit(43, a.Scale.Z);
            Emit(50, a.Rotation);
            Emit(210, a.Normal.X);
            Emit(220, a.Normal.Y);
            Emit(230, a.Normal.Z);
            // Only a block with attributes gets the code 66 entry, the attribute records and a
            // closing record. Extended data comes before the attributes, and a block without
            // attributes writes only its extended data.
            if (a.Attributes.Count > 0)
            {
                Emit(66, TextResources.GetText(5577));
                WriteExtendedData(a.ExtendedData);
                using (List<BlockInstance>.Enumerator enumerator = a.Attributes.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        BlockInstance current = enumerator.Current;
                        WriteBlockInstance(current);
                    }
                }
                // The closing record takes its name, handle and layer from EndSequence rather than
                // from the block.
                Emit(0, a.EndSequence.CodeName);
                Emit(5, a.EndSequence.Handle);
                Emit(100, TextResources.GetText(5318));
                Emit(8, a.EndSequence.Layer);
            }
            else
            {
                WriteExtendedData(a.ExtendedData);
            }
        }

        private void WriteCalibration(LineEntity a)
        {
            Emit(100, TextResources.GetText(5580));
            Emit(10, a.StartPoint.X);
            Emit(20, a.StartPoint.Y);
            Emit(30, a.StartPoint.Z);
            Emit(11, a.EndPoint.X);
            Emit(21, a.EndPoint.Y);
            Emit(31, a.EndPoint.Z);
            Emit(39, a.Thickness);
            Emit(210, a.Normal.X);
            Emit(220, a.Normal.Y);
            Emit(230, a.Normal.Z);
            WriteExtendedData(a.ExtendedData);
        }

        private void WriteStartPose(Anchor a)
        {
            Emit(100, TextResources.GetText(5597));
            Emit(10, a.Origin.X);
            Emit(20, a.Origin.Y);
            Emit(30, a.Origin.Z);
            Emit(11, a.Direction.X);
            Emit(21, a.Direction.Y);
            Emit(31, a.Direction.Z);
            WriteExtendedData(a.ExtendedData);
        }

        private void WriteEndPose(Collider a)
        {
            Emit(100, TextResources.GetText(5612));
            Emit(10, a.Origin.X);
            Emit(20, a.Origin.Y);
            Emit(30, a.Origin.Z);
            Emit(11, a.Direction.X);
            Emit(21, a.Direction.Y);
            Emit(31, a.Direction.Z);
            WriteExtendedData(a.ExtendedData);
        }

        private void WriteTrajectory(Alias a)
        {
            Emit(100, TextResources.GetText(5631));
            // The vertex count precedes the flags and the vertex data.
            Emit(90, a.Vertices.Count);
            Emit(70, (int)a.Flags);
            Emit(38, a.Elevation);
            Emit(39, a.Thickness);
            // Each vertex writes only X and Y, followed by its start width, end width and bulge.
            // No Z value is written per vertex.
            foreach (Segment item in a.Vertices)
            {
                Emit(10, item.Position.X);
                Emit(20, item.Position.Y);
                Emit(40, item.StartWidth);
                Emit(41, item.EndWidth);
                Emit(42, item.Bulge);
            }
            Emit(210, a.Normal.X);
            Emit(220, a.Normal.Y);
            Emit(230, a.Normal.Z);
            WriteExtendedData(a.ExtendedData);
        }

        private void WriteTrailer(Attribute2 a)
        {
            Emit(100, TextResources.GetText(5656));
            // A zero point is always written here, whatever the object's contents.
            Emit(10, 0d);
            Emit(20, 0d);
            Emit(30, 0d);
            Emit(70, (int)a.Flags);
            Emit(75, (int)a.SmoothType);
            Emit(210, a.Normal.X);
            Emit(220, a.Normal.Y);
            Emit(230, a.Normal.Z);
            WriteExtendedData(a.ExtendedData);
            // Each vertex record takes its layer and color from the parent object, not from the
            // vertex. Code 420 is added only when the color is a true color.
            foreach (Block item in a.Vertices)
            {
                Emit(0, item.CodeName);
                Emit(5, item.Handle);
                Emit(100, TextResources.GetText(5318));
                Emit(8, a.Layer);
                Emit(62, a.Color.Index);
                if (a.Color.IsTrueColor)
                {
                    Emit(420, DataSource.ToTrueColor(a.Color));
                }
                Emit(100, TextResources.GetText(5685));
                Emit(100, TextResources.GetText(5706));
                Emit(10, item.Position.X);
                Emit(20, item.Position.Y);
                Emit(30, item.Position.Z);
                Emit(70, (int)item.Flags);
            }
            // After the last vertex, the sequence is closed with the EndSequence record.
            Emit(0, a.EndSequence.CodeName);
            Emit(5, a.EndSequence.Handle);
            Emit(100, TextResources.GetText(5318));
            Emit(8, a.EndSequence.Layer);
        }

        private void WriteFrames(Macro a)
        {
            Emit(100, TextResources.GetText(5747));
            Emit(70, (int)a.Flags);
            Emit(71, a.Vertices.Count);
            Emit(72, a.Faces.Count);
            Emit(10, 0d);
            Emit(20, 0d);
            Emit(30, 0d);
            Emit(210, a.Normal.X);
            Emit(220, a.Normal.Y);
            Emit(230, a.Normal.Z);
            // This is the one writer that checks ExtendedData for null before writing it.
            if (a.ExtendedData != null)
            {
                WriteExtendedData(a.ExtendedData);
            }
            // All vertex records are written before any face record, and each carries the parent's
            // layer and color.
            foreach (CurvePoint item in a.Vertices)
            {
                Emit(0, item.CodeName);
                Emit(5, item.Handle);
                Emit(100, TextResources.GetText(5318));
                Emit(8, a.Layer);
                Emit(62, a.Color.Index);
                if (a.Color.IsTrueColor)
                {
                    Emit(420, DataSource.ToTrueColor(a.Color));
                }
                Emit(100, TextResources.GetText(5685));
                Emit(100, TextResources.GetText(5780));
                Emit(70, (int)item.Flags);
                Emit(10, item.Position.X);
                Emit(20, item.Position.Y);
                Emit(30, item.Position.Z);
            }
            foreach (LinePoint item2 in a.Faces)
            {
                Emit(0, item2.CodeName);
                Emit(5, item2.Handle);
                Emit(100, TextResources.GetText(5318));
                Emit(8, a.Layer);
                Emit(62, a.Color.Index);
                if (a.Color.IsTrueColor)
                {
                    Emit(420, DataSource.ToTrueColor(a.Color));
                }
                Emit(100, TextResources.GetText(5825));
                // Every face record writes a fixed flag value of 128 and a zero position, followed
                // by its vertex indexes.
                Emit(70, 128);
                Emit(10, 0);
                Emit(20, 0);
                Emit(30, 0);
                // The first index is always read, so an empty Indexes array throws here. Up to
                // three more are written if present: a length of 3 writes codes 71, 72 and 73 and
                // omits 74. Any index past the fourth is ignored.
                Emit(71, item2.Indexes[0]);
                if (item2.Indexes.Length > 1)
                {
                    Emit(72, item2.Indexes[1]);
                }
                if (item2.Indexes.Length > 2)
                {
                    Emit(73, item2.Indexes[2]);
                }
                if (item2.Indexes.Length > 3)
                {
                    Emit(74, item2.Indexes[3]);
                }
            }
            // The closing record is written even when the Vertices and Faces lists are empty.
            Emit(0, a.EndSequence.CodeName);
            Emit(5, a.EndSequence.Handle);
            Emit(100, TextResources.GetText(5318));
            Emit(8, a.EndSequence.Layer);
        }

        private void WriteCorrection(Group a)
        {
            Emit(100, TextResources.GetText(5854));
            Emit(10, a.Position.X);
            Emit(20, a.Position.Y);
            Emit(30, a.Position.Z);
            Emit(39, a.Thickness);
            Emit(210, a.Normal.X);
            Emit(220, a.Normal.Y);
            Emit(230, a.Normal.Z);
            // Rotation is written as 360 minus the stored value, so 30 becomes 330 and 0 becomes
            // 360.
            Emit(50, 360.0 - a.Rotation);
            WriteExtendedData(a.ExtendedData);
        }
    }
}
