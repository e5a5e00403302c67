namespace Geometry
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    // The readers of the drawing-object kinds that the first commit dispatches to in ReadSymbol
    // and does not hold. Which file record each kind is, is decided by the hidden kind names, so
    // the record in each summary is deduced from the type it builds. Each reader starts on the
    // subclass marker where ReadSymbol stopped and leaves the next record's code 0 current.
    internal sealed partial class ModelParser
    {
        /// <summary>
        /// Kind 0: an arc.
        /// </summary>
        private Include ReadLineSymbol()
        {
            Include arc = new Include();
            arc.ExtendedData = this.ReadPairs();
            arc.Center = this.Point(10, Vector3.Zero);
            arc.Radius = this.Number(40, 0.0);
            arc.StartAngle = this.Number(50, 0.0);
            arc.EndAngle = this.Number(51, 0.0);
            arc.Thickness = this.Number(39, 0.0);
            arc.Normal = this.Point(210, Vector3.UnitZ);
            return arc;
        }

        /// <summary>
        /// Kind 1: a circle.
        /// </summary>
        private Setting ReadArrowSymbol()
        {
            Setting circle = new Setting();
            circle.ExtendedData = this.ReadPairs();
            circle.Center = this.Point(10, Vector3.Zero);
            circle.Radius = this.Number(40, 0.0);
            circle.Thickness = this.Number(39, 0.0);
            circle.Normal = this.Point(210, Vector3.UnitZ);
            return circle;
        }

        /// <summary>
        /// Kind 3: an ellipse.
        /// </summary>
        private Rule ReadOutlineSymbol()
        {
            Rule ellipse = new Rule();
            ellipse.ExtendedData = this.ReadPairs();
            ellipse.Center = this.Point(10, Vector3.Zero);
            ellipse.MajorAxis = this.Point(11, Vector3.UnitX);
            ellipse.Ratio = this.Number(40, 1.0);
            ellipse.StartParameter = this.Number(41, 0.0);
            ellipse.EndParameter = this.Number(42, 2 * Math.PI);
            ellipse.Normal = this.Point(210, Vector3.UnitZ);
            return ellipse;
        }

        /// <summary>
        /// Kind 4: a filled figure of three or four corners.
        /// </summary>
        private Constant ReadOpenSymbol()
        {
            Constant solid = new Constant();
            solid.ExtendedData = this.ReadPairs();
            solid.FirstVertex = this.Point(10, Vector3.Zero);
            solid.SecondVertex = this.Point(11, Vector3.Zero);
            solid.ThirdVertex = this.Point(12, Vector3.Zero);
            solid.FourthVertex = this.Point(13, solid.ThirdVertex);
            solid.Thickness = this.Number(39, 0.0);
            solid.Normal = this.Point(210, Vector3.UnitZ);
            return solid;
        }

        /// <summary>
        /// Kind 5: a single-line text. As for attributes, the placement decides which point is
        /// kept: the first for Horizontal, the second otherwise.
        /// </summary>
        private Reference ReadBoxSymbol()
        {
            Reference text = new Reference();
            text.ExtendedData = this.ReadPairs();
            text.Alignment = ResolveAlignment(this.Integer(72, 0), this.Integer(73, 0));
            text.Position = text.Alignment == Alignment.Horizontal ? this.Point(10, Vector3.Zero) : this.Point(11, Vector3.Zero);
            text.Value = this.Text(1, string.Empty);
            text.Height = this.Number(40, 0.0);
            text.Rotation = this.Number(50, 0.0);
            text.Style = this.ResolveSettings(this.Text(7, Geometry.FileSettings.Default.Name));
            text.WidthFactor = this.Number(41, text.Style.WidthFactor);
            text.Normal = this.Point(210, Vector3.UnitZ);
            this.fileSettingUsers[text.Style.Name].Add(text);
            return text;
        }

        /// <summary>
        /// Kind 9: a paragraph text, its value made of the code 3 chunks in order and the final
        /// code 1 chunk.
        /// </summary>
        private Mapping ReadReversedSymbol()
        {
            Mapping paragraph = new Mapping();
            paragraph.ExtendedData = this.ReadPairs();
            StringBuilder value = new StringBuilder();
            foreach (IndexedLabel pair in this.entryList)
            {
                if (pair.Code == 3)
                {
                    value.Append(pair.Value);
                }
            }
            paragraph.Value = value.Append(this.Text(1, string.Empty)).ToString();
            paragraph.Position = this.Point(10, Vector3.Zero);
            paragraph.Height = this.Number(40, 0.0);
            paragraph.RectangleWidth = this.Number(41, 0.0);
            paragraph.AttachmentPoint = this.Integer(71, 1);
            paragraph.Rotation = this.Number(50, 0.0);
            paragraph.Style = this.ResolveSettings(this.Text(7, Geometry.FileSettings.Default.Name));
            paragraph.Normal = this.Point(210, Vector3.UnitZ);
            this.fileSettingUsers[paragraph.Style.Name].Add(paragraph);
            return paragraph;
        }

        /// <summary>
        /// Kind 10: a point. The file angle runs the other way (the writer stores 360 minus the
        /// rotation), so it is turned back here.
        /// </summary>
        private Group ReadDotSymbol()
        {
            Group point = new Group();
            point.ExtendedData = this.ReadPairs();
            point.Position = this.Point(10, Vector3.Zero);
            point.Thickness = this.Number(39, 0.0);
            point.Rotation = Geometry2.NormalizeAngle(360.0 - this.Number(50, 0.0));
            point.Normal = this.Point(210, Vector3.UnitZ);
            return point;
        }

        /// <summary>
        /// Kind 11: a polyline and the vertex records after it, up to its end marker.
        /// </summary>
        private Attribute2 ParseShape()
        {
            Attribute2 polyline = new Attribute2();
            polyline.ExtendedData = this.ReadPairs();
            polyline.Flags = this.Integer(70, 0);
            polyline.SmoothType = this.Integer(75, 0);
            polyline.Normal = this.Point(210, Vector3.UnitZ);
            while (this.currentToken.Value != TextResources.GetText(4013))
            {
                if (this.currentToken.Code == 0 && this.currentToken.Value == TextResources.GetText(3381))
                {
                    polyline.Vertices.Add(this.ReadVertex());
                }
                else
                {
                    this.currentToken = this.ReadToken();
                }
            }
            this.ReadEndSequence(polyline.EndSequence);
            return polyline;
        }

        /// <summary>
        /// Kind 13: a vertex record read on its own.
        /// </summary>
        private Block ParseMarker()
        {
            return this.ReadVertex();
        }

        private Block ReadVertex()
        {
            Block vertex = new Block();
            vertex.ExtendedData = this.ReadPairs();
            vertex.Handle = this.Text(5, null);
            vertex.Position = this.Point(10, Vector3.Zero);
            vertex.Flags = this.Integer(70, 0);
            return vertex;
        }

        /// <summary>
        /// Reads an end marker's pairs: its handle and layer.
        /// </summary>
        private void ReadEndSequence(AttributeSet end)
        {
            this.ReadPairs();
            end.Handle = this.Text(5, null);
            end.Layer = this.ResolveOptions(this.Text(8, Geometry.ConnectionOptions.Default.Name));
        }

        /// <summary>
        /// Kind 19: a face mesh and its records up to the end marker; a record with flag 64 is a
        /// vertex, any other a face of up to four vertex numbers (codes 71 to 74).
        /// </summary>
        private Macro ReadAlternateSymbol()
        {
            Macro mesh = new Macro();
            mesh.ExtendedData = this.ReadPairs();
            mesh.Flags = this.Integer(70, 64);
            mesh.Normal = this.Point(210, Vector3.UnitZ);
            while (this.currentToken.Value != TextResources.GetText(4013))
            {
                if (this.currentToken.Code != 0 || this.currentToken.Value != TextResources.GetText(3381))
                {
                    this.currentToken = this.ReadToken();
                    continue;
                }
                this.ReadPairs();
                int flags = this.Integer(70, 0);
                if ((flags & 64) != 0)
                {
                    CurvePoint vertex = new CurvePoint();
                    vertex.Handle = this.Text(5, null);
                    vertex.Position = this.Point(10, Vector3.Zero);
                    vertex.Flags = flags;
                    mesh.Vertices.Add(vertex);
                    continue;
                }
                List<int> indexes = new List<int>();
                for (int code = 71; code <= 74 && this.entryPairs.ContainsKey(code); code++)
                {
                    indexes.Add(this.Integer(code, 0));
                }
                LinePoint face = new LinePoint(indexes.ToArray());
                face.Handle = this.Text(5, null);
                mesh.Faces.Add(face);
            }
            this.ReadEndSequence(mesh.EndSequence);
            return mesh;
        }

        /// <summary>
        /// Kind 15: an image. Size and turn come from the pixel vectors (codes 11 and 12) and the
        /// pixel counts (13 and 23); the definition is bound by its handle (340) once the whole
        /// file is read.
        /// </summary>
        private Marker ReadFrameSymbol()
        {
            Marker image = new Marker();
            image.ExtendedData = this.ReadPairs();
            Vector3 u = this.Point(11, Vector3.UnitX);
            Vector3 v = this.Point(12, Vector3.UnitY);
            Vector3 normal = Vector3.CrossProduct(u, v);
            normal.Normalize();
            image.Normal = normal;
            image.Position = this.Point(10, Vector3.Zero);
            Vector3 direction = Geometry2.Transform(u, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);
            image.Rotation = Vector2.AngleBetween(Vector2.Zero, new Vector2(direction.X, direction.Y)) * (180.0 / Math.PI);
            image.Width = u.Modulus() * this.Number(13, 1.0);
            image.Height = v.Modulus() * this.Number(23, 1.0);
            image.DisplayOptions = (EdgeFlags)this.Integer(70, 7);
            image.Clipping = this.Integer(280, 0) != 0;
            image.Brightness = (float)this.Number(281, 50.0);
            image.Contrast = (float)this.Number(282, 50.0);
            image.Fade = (float)this.Number(283, 0.0);
            List<Vector2> vertices = new List<Vector2>();
            foreach (IndexedLabel pair in this.entryList)
            {
                if (pair.Code == 14)
                {
                    vertices.Add(new Vector2(double.Parse(pair.Value, System.Globalization.CultureInfo.InvariantCulture), 0.0));
                }
                else if (pair.Code == 24 && vertices.Count > 0)
                {
                    vertices[vertices.Count - 1] = new Vector2(vertices[vertices.Count - 1].X, double.Parse(pair.Value, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            if (this.Integer(71, 1) == (int)PolygonKind.Rectangular && vertices.Count == 2)
            {
                image.ClippingBoundary = new Polygon(vertices[0], vertices[1]);
            }
            else if (vertices.Count >= 3)
            {
                image.ClippingBoundary = new Polygon(vertices);
            }
            this.markerNames.Add(image, this.Text(340, null));
            return image;
        }

        /// <summary>
        /// Kind 2: a dimension. The shared part runs up to the kind's subclass marker; the low
        /// bits of the type (code 70) pick the reader of the rest, bit 64 marks an ordinate
        /// dimension measured along X. The block is bound by name, later when deferResolve.
        /// </summary>
        private PlotEntity ReadFilledSymbol(bool deferResolve)
        {
            string blockName = null;
            string styleName = Geometry.RateSettings.Default.Name;
            Vector3 definitionPoint = Vector3.Zero;
            Vector3 textPoint = Vector3.Zero;
            Vector3 normal = Vector3.UnitZ;
            int type = 0;
            int attachment = 5;
            int spacingStyle = 1;
            double spacingFactor = 1.0;
            double direction = 0.0;
            this.currentToken = this.ReadToken();
            while (this.currentToken.Code != 100 && this.currentToken.Code != 0)
            {
                double number;
                double.TryParse(this.currentToken.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
                switch (this.currentToken.Code)
                {
                    case 2: blockName = this.currentToken.Value; break;
                    case 3: styleName = this.currentToken.Value; break;
                    case 10: definitionPoint.X = number; break;
                    case 20: definitionPoint.Y = number; break;
                    case 30: definitionPoint.Z = number; break;
                    case 11: textPoint.X = number; break;
                    case 21: textPoint.Y = number; break;
                    case 31: textPoint.Z = number; break;
                    case 70: type = (int)number; break;
                    case 71: attachment = (int)number; break;
                    case 72: spacingStyle = (int)number; break;
                    case 41: spacingFactor = number; break;
                    case 51: direction = number; break;
                    case 210: normal.X = number; break;
                    case 220: normal.Y = number; break;
                    case 230: normal.Z = number; break;
                }
                this.currentToken = this.ReadToken();
            }
            PlotEntity dimension;
            Dictionary<string, NodeGroup> extendedData;
            switch ((EntityKind2)(type & 0x0f))
            {
                case EntityKind2.Text2:
                    extendedData = this.ReadPairs();
                    dimension = new TextEntity(this.Point(13, Vector3.Zero), this.Point(14, Vector3.Zero), this.Number(50, 0.0));
                    dimension.ExtendedData = extendedData;
                    break;
                case EntityKind2.Line:
                    extendedData = this.ReadPairs();
                    dimension = new LineEntity2(this.Point(13, Vector3.Zero), this.Point(14, Vector3.Zero));
                    dimension.ExtendedData = extendedData;
                    break;
                case EntityKind2.Solid:
                    dimension = this.ReadSmoothCurve(definitionPoint);
                    break;
                case EntityKind2.Donut:
                    dimension = this.ReadSegment(definitionPoint, normal);
                    break;
                case EntityKind2.Circle:
                    dimension = this.ReadRadius(definitionPoint, normal);
                    break;
                case EntityKind2.Rectangle:
                    dimension = this.ReadCubicCurve(definitionPoint);
                    break;
                default:
                    dimension = this.ReadArc(definitionPoint, (type & 64) != 0 ? ArcSweep.Horizontal : ArcSweep.Vertical, normal, Geometry2.NormalizeAngle(360.0 - direction));
                    break;
            }
            dimension.DefinitionPoint = definitionPoint;
            dimension.TextPoint = textPoint;
            dimension.Attachment = attachment;
            dimension.LineSpacingStyle = spacingStyle;
            dimension.LineSpacingFactor = spacingFactor;
            dimension.Normal = normal;
            dimension.Style = this.ResolveDimensionStyle(styleName);
            this.rateSettingUsers[dimension.Style.Name].Add(dimension);
            if (blockName != null && deferResolve)
            {
                this.plotEntityNames.Add(dimension, blockName);
            }
            else if (blockName != null)
            {
                dimension.Block = this.GetBundle(blockName);
                this.resourceBundleUsers[blockName].Add(dimension);
            }
            return dimension;
        }

        /// <summary>
        /// The rest of a radial dimension: the point on the curve (codes 15, 25, 35) gives the
        /// radius and, in the plane of the normal, its direction in degrees.
        /// </summary>
        private CircleEntity ReadRadius(Vector3 center, Vector3 normal)
        {
            Dictionary<string, NodeGroup> extendedData = this.ReadPairs();
            Vector3 point = this.Point(15, Vector3.Zero);
            Vector3 from = Geometry2.Transform(center, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);
            Vector3 to = Geometry2.Transform(point, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);
            double angle = Vector2.AngleBetween(new Vector2(from.X, from.Y), new Vector2(to.X, to.Y)) * (180.0 / Math.PI);
            CircleEntity radial = new CircleEntity(center, Vector3.DistanceTo(center, point), angle);
            radial.ExtendedData = extendedData;
            return radial;
        }
    }
}
