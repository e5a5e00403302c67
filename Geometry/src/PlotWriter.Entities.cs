/*
 * Turns drawing entities into an ordered stream of numbered code and value pairs through Emit, so
 * the order of calls is the output layout. WritePlotEntity writes the fields every entity shares,
 * then switches on Kind to one per-kind writer, which adds its own marker text and points and ends
 * with extended data. WritePatternLines writes each pattern line with its origin and offset
 * rotated and scaled from the drawing's angle and scale. WriteMarker writes a position, two
 * direction vectors derived from size, rotation and normal, display settings and a clipping
 * boundary.
 */
namespace Geometry
{
    using System;
    using System.Collections.Generic;

    internal sealed partial class PlotWriter
    {
        // Methods
        private void WritePatternLines(Drawing drawing)
        {
            // Each pattern line writes its angle, origin, offset, dash count and then one value
            // per dash; an empty Lines list writes nothing.
            using (List<ViewCoordinates>.Enumerator enumerator = drawing.Lines.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ViewCoordinates line = enumerator.Current;
                    double scale = drawing.Scale;
                    // Angles are in degrees and add up, so a line angle of 45 in a drawing at 30
                    // is written as 75.
                    double angle = line.Angle + drawing.Angle;
                    this.Emit(0x35, angle);
                    // The origin is rotated by the drawing angle alone and then scaled; with a
                    // drawing angle of 90, origin (1, 0) and scale 2, cos is about 0 and sin is 1,
                    // giving about (0, 2).
                    double sin = Math.Sin((drawing.Angle * Math.PI) / 180.0);
                    double cos = Math.Cos((drawing.Angle * Math.PI) / 180.0);
                    Vector2 origin = new Vector2(((cos * line.Origin.X) * scale) - ((sin * line.Origin.Y) * scale), ((sin * line.Origin.X) * scale) + ((cos * line.Origin.Y) * scale));
                    this.Emit(0x2b, origin.X);
                    this.Emit(0x2c, origin.Y);
                    // The delta is rotated by the combined angle rather than the drawing angle;
                    // with a combined angle of 90, delta (0, 1) and scale 1, the offset is about
                    // (-1, 0).
                    double offsetSin = Math.Sin((angle * Math.PI) / 180.0);
                    double offsetCos = Math.Cos((angle * Math.PI) / 180.0);
                    Vector2 offset = new Vector2(((offsetCos * line.Delta.X) * scale) - ((offsetSin * line.Delta.Y) * scale), ((offsetSin * line.Delta.X) * scale) + ((offsetCos * line.Delta.Y) * scale));
                    this.Emit(0x2d, offset.X);
                    this.Emit(0x2e, offset.Y);
                    // The count goes out before the dash values, so it has to match the number of
                    // 0x31 entries written below.
                    this.Emit(0x4f, line.DashPattern.Count);
                    using (List<double>.Enumerator dashes = line.DashPattern.GetEnumerator())
                    {
                        while (dashes.MoveNext())
                        {
                            double dash = dashes.Current;
                            // Each dash length is multiplied by the drawing scale and keeps its
                            // sign.
                            this.Emit(0x31, dash * scale);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the fields common to every entity kind, then hands off to the writer for its
        /// Kind, so the shared block always comes before the kind-specific one.
        /// </summary>
        private void WritePlotEntity(PlotEntity entity)
        {
            this.Emit(100, TextResources.GetText(0x176f));
            this.Emit(2, entity.Block.Name);
            this.Emit(10, entity.DefinitionPoint.X);
            this.Emit(20, entity.DefinitionPoint.Y);
            this.Emit(30, entity.DefinitionPoint.Z);
            this.Emit(11, entity.TextPoint.X);
            this.Emit(0x15, entity.TextPoint.Y);
            this.Emit(0x1f, entity.TextPoint.Z);
            // If Kind has the value k, flags becomes k + 32, or k + 96 for an arc whose IsAxisY is
            // false; with k = 5 that is 37 or 101.
            int flags = ((int) entity.Kind) + 0x20;
            if (entity.Kind == EntityKind2.Arc)
            {
                // For an arc the 0x33 value comes before the flags and is 360 minus the arc angle,
                // so an angle of 30 is written as 330; the cast assumes Kind Arc means an
                // ArcEntity.
                Emit(0x33, 360.0 - ((ArcEntity) entity).Angle);
                if ((((ArcEntity) entity).IsAxisY) == false)
                {
                    flags += 0x40;
                }
            }
            this.Emit(70, flags);
            this.Emit(0x47, (int) entity.Attachment);
            this.Emit(0x48, (int) entity.LineSpacingStyle);
            this.Emit(0x29, entity.LineSpacingFactor);
            this.Emit(210, entity.Normal.X);
            this.Emit(220, entity.Normal.Y);
            this.Emit(230, entity.Normal.Z);
            this.Emit(3, entity.Style.Name);
            // A Kind not listed here returns after the shared fields, so no kind-specific fields
            // and no extended data are written for it; each cast relies on Kind matching the
            // object's runtime type, or it throws InvalidCastException.
            switch (entity.Kind)
            {
                case EntityKind2.Text2:
                    this.WriteText((TextEntity) entity);
                    return;

                case EntityKind2.Circle:
                    this.WriteCircle((CircleEntity) entity);
                    return;

                case EntityKind2.Donut:
                    this.WriteDonut((DonutEntity) entity);
                    return;

                case EntityKind2.Rectangle:
                    this.WriteRectangle((RectangleEntity) entity);
                    return;

                case EntityKind2.Solid:
                    this.WriteSolid((SolidEntity) entity);
                    return;

                case EntityKind2.Arc:
                    this.WriteArc((ArcEntity) entity);
                    return;

                case EntityKind2.Line:
                    this.WriteLine((LineEntity2) entity);
                    return;
            }
        }

        /// <summary>
        /// Writes both end points under codes 13/23/33 and 14/24/34, the same codes WriteText uses.
        /// </summary>
        private void WriteLine(LineEntity2 line)
        {
            this.Emit(100, TextResources.GetText(0xe1c));
            this.Emit(13, line.FirstPoint.X);
            this.Emit(0x17, line.FirstPoint.Y);
            this.Emit(0x21, line.FirstPoint.Z);
            this.Emit(14, line.SecondPoint.X);
            this.Emit(0x18, line.SecondPoint.Y);
            this.Emit(0x22, line.SecondPoint.Z);
            this.WriteExtendedData(line.ExtendedData);
        }

        private void WriteText(TextEntity text)
        {
            this.Emit(100, TextResources.GetText(0xe1c));
            this.Emit(13, text.FirstPoint.X);
            this.Emit(0x17, text.FirstPoint.Y);
            this.Emit(0x21, text.FirstPoint.Z);
            this.Emit(14, text.SecondPoint.X);
            this.Emit(0x18, text.SecondPoint.Y);
            this.Emit(0x22, text.SecondPoint.Z);
            // The text angle goes between the points and a second marker text, so the text record
            // carries two 100 entries.
            this.Emit(50, text.Angle);
            this.Emit(100, TextResources.GetText(0x178a));
            this.WriteExtendedData(text.ExtendedData);
        }

        /// <summary>
        /// The center goes under 15/25/35, and code 40 is always written as 0.0 whatever the circle
        /// holds.
        /// </summary>
        private void WriteCircle(CircleEntity circle)
        {
            this.Emit(100, TextResources.GetText(0xe45));
            this.Emit(15, circle.CenterPoint.X);
            this.Emit(0x19, circle.CenterPoint.Y);
            this.Emit(0x23, circle.CenterPoint.Z);
            this.Emit(40, 0.0);
            this.WriteExtendedData(circle.ExtendedData);
        }

        /// <summary>
        /// Writes the same codes as WriteCircle; only the marker text differs.
        /// </summary>
        private void WriteDonut(DonutEntity donut)
        {
            this.Emit(100, TextResources.GetText(0xe6c));
            this.Emit(15, donut.CenterPoint.X);
            this.Emit(0x19, donut.CenterPoint.Y);
            this.Emit(0x23, donut.CenterPoint.Z);
            this.Emit(40, 0.0);
            this.WriteExtendedData(donut.ExtendedData);
        }

        /// <summary>
        /// Three points go under the 13, 14 and 15 code families, followed by a fixed 0.0 under
        /// code 40.
        /// </summary>
        private void WriteRectangle(RectangleEntity rectangle)
        {
            this.Emit(100, TextResources.GetText(0xe99));
            this.Emit(13, rectangle.StartPoint.X);
            this.Emit(0x17, rectangle.StartPoint.Y);
            this.Emit(0x21, rectangle.StartPoint.Z);
            this.Emit(14, rectangle.EndPoint.X);
            this.Emit(0x18, rectangle.EndPoint.Y);
            this.Emit(0x22, rectangle.EndPoint.Z);
            this.Emit(15, rectangle.ThirdPoint.X);
            this.Emit(0x19, rectangle.ThirdPoint.Y);
            this.Emit(0x23, rectangle.ThirdPoint.Z);
            this.Emit(40, 0.0);
            this.WriteExtendedData(rectangle.ExtendedData);
        }

        /// <summary>
        /// Four corner points go under the 13 to 16 code families, in First to Fourth order.
        /// </summary>
        private void WriteSolid(SolidEntity solid)
        {
            this.Emit(100, TextResources.GetText(0xece));
            this.Emit(13, solid.FirstPoint.X);
            this.Emit(0x17, solid.FirstPoint.Y);
            this.Emit(0x21, solid.FirstPoint.Z);
            this.Emit(14, solid.SecondPoint.X);
            this.Emit(0x18, solid.SecondPoint.Y);
            this.Emit(0x22, solid.SecondPoint.Z);
            this.Emit(15, solid.ThirdPoint.X);
            this.Emit(0x19, solid.ThirdPoint.Y);
            this.Emit(0x23, solid.ThirdPoint.Z);
            this.Emit(0x10, solid.FourthPoint.X);
            this.Emit(0x1a, solid.FourthPoint.Y);
            this.Emit(0x24, solid.FourthPoint.Z);
            this.Emit(40, 0.0);
            this.WriteExtendedData(solid.ExtendedData);
        }

        /// <summary>
        /// Only the end points go here; the arc's angle and axis flag were already written in
        /// WritePlotEntity.
        /// </summary>
        private void WriteArc(ArcEntity arc)
        {
            this.Emit(100, TextResources.GetText(0xf01));
            this.Emit(13, arc.StartPoint.X);
            this.Emit(0x17, arc.StartPoint.Y);
            this.Emit(0x21, arc.StartPoint.Z);
            this.Emit(14, arc.EndPoint.X);
            this.Emit(0x18, arc.EndPoint.Y);
            this.Emit(0x22, arc.EndPoint.Z);
            this.WriteExtendedData(arc.ExtendedData);
        }

        /// <summary>
        /// Writes the position, then vectors whose lengths are the drawn size per unit of the
        /// definition's size, then the definition's size, handle, display and clipping settings and
        /// boundary vertexes.
        /// </summary>
        private void WriteMarker(Marker marker)
        {
            this.Emit(100, TextResources.GetText(0x1296));
            this.Emit(10, marker.Position.X);
            this.Emit(20, marker.Position.Y);
            this.Emit(30, marker.Position.Z);
            // The U vector starts as (Width / definition width, 0), is rotated by Rotation
            // converted to radians, then oriented by Normal; a width of 200 on a definition 100
            // wide at rotation 90 gives about (0, 2) before the normal step.
            Vector2 uDirection = Geometry2.Transform(new Vector2(marker.Width / ((double) marker.Definition.Width), 0.0), (marker.Rotation * Math.PI) / 180.0, Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset);
            Vector3 uVector = Geometry2.Transform(new Vector3(uDirection.X, uDirection.Y, 0.0), marker.Normal, Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset);
            this.Emit(11, uVector.X);
            this.Emit(0x15, uVector.Y);
            this.Emit(0x1f, uVector.Z);
            // The V vector is built the same way along Y from Height over the definition height,
            // so U and V stay perpendicular before the normal transform.
            Vector2 vDirection = Geometry2.Transform(new Vector2(0.0, marker.Height / ((double) marker.Definition.Height)), (marker.Rotation * Math.PI) / 180.0, Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset);
            Vector3 vVector = Geometry2.Transform(new Vector3(vDirection.X, vDirection.Y, 0.0), marker.Normal, Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset);
            this.Emit(12, vVector.X);
            this.Emit(0x16, vVector.Y);
            this.Emit(0x20, vVector.Z);
            this.Emit(13, marker.Definition.Width);
            this.Emit(0x17, marker.Definition.Height);
            this.Emit(340, marker.Definition.Handle);
            this.Emit(70, (int) marker.DisplayOptions);
            // Clipping is written under code 280 as 1 when true and 0 otherwise.
            int clippingCode = 280;
            bool clipping = marker.Clipping == true;
            this.Emit(clippingCode, clipping == true ? 1 : 0);
            this.Emit(0x119, marker.Brightness);
            this.Emit(0x11a, marker.Contrast);
            this.Emit(0x11b, marker.Fade);
            // The provider is looked up in the definition's Providers by the marker's own Handle,
            // and its handle is written under 360.
            this.Emit(360, marker.Definition.Providers[marker.Handle].Handle);
            // The boundary type and vertex count come first, then each vertex as an X/Y pair under
            // 14 and 24, with no Z.
            this.Emit(0x47, (int) marker.ClippingBoundary.Type);
            this.Emit(0x5b, marker.ClippingBoundary.Vertexes.Count);
            using (List<Vector2>.Enumerator enumerator = marker.ClippingBoundary.Vertexes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Vector2 vertex = enumerator.Current;
                    this.Emit(14, vertex.X);
                    this.Emit(0x18, vertex.Y);
                }
            }
            // Extended data is written last, after all of the marker's fixed fields.
            this.WriteExtendedData(marker.ExtendedData);
        }
    }
}
