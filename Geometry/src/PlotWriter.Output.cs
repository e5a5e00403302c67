namespace Geometry
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Writes a drawing as group-code and value lines. Numbers are written in the invariant
    /// culture, doubles with enough digits to read back the same value and whole ones with a
    /// decimal point. Records and subclass markers whose names the first commit does not give
    /// are not written: the wrappers around each table, the objects section, and the drawing
    /// objects the first commit holds no writer for (arcs, circles, ellipses, solids, texts,
    /// paragraph texts, lone vertices, 3D faces, multilines); attributes go without their
    /// subclass markers.
    /// </summary>
    internal sealed partial class PlotWriter
    {
        private readonly TextWriter writer;

        internal PlotWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        internal void Emit(int code, string value)
        {
            this.writer.WriteLine(code.ToString(CultureInfo.InvariantCulture));
            this.writer.WriteLine(value ?? string.Empty);
        }

        internal void Emit(int code, int value)
        {
            this.Emit(code, value.ToString(CultureInfo.InvariantCulture));
        }

        internal void Emit(int code, double value)
        {
            bool whole = value == Math.Floor(value) && Math.Abs(value) < 1e15;
            this.Emit(code, value.ToString(whole ? "0.0" : "R", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes the object's text: a table entry writes its name.
        /// </summary>
        internal void Emit(int code, object value)
        {
            this.Emit(code, value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Each application's group: its name (1001) and its pairs as read.
        /// </summary>
        internal void WriteExtendedData(Dictionary<string, NodeGroup> extendedData)
        {
            foreach (KeyValuePair<string, NodeGroup> pair in extendedData)
            {
                this.Emit(1001, pair.Key);
                foreach (IndexedLabel item in pair.Value.Items)
                {
                    this.Emit(item.Code, item.Value);
                }
            }
        }

        /// <summary>
        /// The header variables as loaded, the tables, the blocks, the drawing objects and the
        /// end-of-file marker.
        /// </summary>
        internal void Write(CacheHost drawing)
        {
            this.StartSection(1570);
            foreach (KeyValuePair<string, List<IndexedLabel>> variable in drawing.Header.Variables)
            {
                this.Emit(9, variable.Key);
                foreach (IndexedLabel value in variable.Value)
                {
                    this.Emit(value.Code, value.Value);
                }
            }
            this.Emit(0, TextResources.GetText(2159));
            this.StartSection(1598);
            foreach (DiscreteFilter linetype in drawing.OwnerCache)
            {
                this.StartEntry(linetype, 0);
                this.Emit(3, linetype.Description);
                this.Emit(72, 65);
                this.Emit(73, linetype.Segments.Count);
                this.Emit(40, linetype.TotalMagnitude());
                foreach (double segment in linetype.Segments)
                {
                    this.Emit(49, segment);
                }
            }
            foreach (ConnectionOptions layer in drawing.SettingsTable)
            {
                this.StartEntry(layer, layer.IsEnabled ? 0 : 1);
                this.Emit(62, layer.IsVisible ? layer.Source.Index : -layer.Source.Index);
                if (layer.Source.IsTrueColor)
                {
                    this.Emit(420, DataSource.ToTrueColor(layer.Source));
                }
                this.Emit(6, layer.Filter);
                this.Emit(370, layer.Margin.Value);
            }
            foreach (FileSettings style in drawing.PatternTable)
            {
                this.StartEntry(style, style.IsVertical ? 4 : 0);
                this.Emit(40, style.Height);
                this.Emit(41, style.WidthFactor);
                this.Emit(50, style.ObliqueAngle);
                this.Emit(71, (style.IsBackward ? 2 : 0) | (style.IsUpsideDown ? 4 : 0));
                this.Emit(3, style.FileName);
            }
            foreach (CaseInsensitiveTag application in drawing.ApplicationTable)
            {
                this.StartEntry(application, 0);
            }
            foreach (RateSettings style in drawing.DimensionStyleTable)
            {
                this.StartEntry(style, style.Flags);
                this.Emit(41, style.Size);
                this.Emit(42, style.Offset);
                this.Emit(44, style.Extension);
                this.Emit(140, style.Height);
                this.Emit(141, style.CenterSize);
                this.Emit(147, style.Gap);
                this.Emit(271, style.Precision);
                this.Emit(77, style.Alignment);
                this.Emit(280, style.Justification);
            }
            foreach (Transform2D system in drawing.CoordinateTable)
            {
                this.StartEntry(system, 0);
                this.EmitPoint(10, system.Origin);
                this.EmitPoint(11, system.XAxis);
                this.EmitPoint(12, system.YAxis);
                this.Emit(146, system.Elevation);
            }
            foreach (ResourceBundle block in drawing.BlockTable)
            {
                this.Emit(0, block.Record.CodeName);
                this.Emit(5, block.Record.Handle);
                this.Emit(2, block.Name);
                this.Emit(70, (int)block.Locator);
            }
            this.Emit(0, TextResources.GetText(2159));
            this.StartSection(1699);
            foreach (ResourceBundle block in drawing.BlockTable)
            {
                this.Emit(0, block.CodeName);
                this.Emit(5, block.Handle);
                this.Emit(100, TextResources.GetText(5318));
                this.Emit(8, block.Options);
                this.Emit(2, block.Name);
                this.Emit(70, 0);
                this.EmitPoint(10, block.Origin);
                this.Emit(3, block.Name);
                foreach (Entity entity in block.Entities)
                {
                    this.WriteEntity(entity);
                }
                this.Emit(0, block.End.CodeName);
                this.Emit(5, block.End.Handle);
                this.Emit(100, TextResources.GetText(5318));
                this.Emit(8, block.End.Options);
            }
            this.Emit(0, TextResources.GetText(2159));
            this.StartSection(1712);
            foreach (Entity entity in drawing.Entities)
            {
                this.WriteEntity(entity);
            }
            this.Emit(0, TextResources.GetText(2159));
            this.Emit(0, TextResources.GetText(2055));
        }

        private void StartSection(int nameOffset)
        {
            this.Emit(0, TextResources.GetText(1975));
            this.Emit(2, TextResources.GetText(nameOffset));
        }

        private void StartEntry(NamedComponent entry, int flags)
        {
            this.Emit(0, entry.CodeName);
            this.Emit(5, entry.Handle);
            this.Emit(2, entry.Name);
            this.Emit(70, flags);
        }

        private void EmitPoint(int code, Vector3 point)
        {
            this.Emit(code, point.X);
            this.Emit(code + 10, point.Y);
            this.Emit(code + 20, point.Z);
        }

        /// <summary>
        /// The record name, handle and the properties every drawing object shares.
        /// </summary>
        private void WriteCommon(Entity entity)
        {
            this.Emit(0, entity.CodeName);
            this.Emit(5, entity.Handle);
            this.Emit(100, TextResources.GetText(5318));
            this.Emit(8, entity.Layer);
            this.Emit(62, entity.Color.Index);
            if (entity.Color.IsTrueColor)
            {
                this.Emit(420, DataSource.ToTrueColor(entity.Color));
            }
            this.Emit(6, entity.Linetype);
            this.Emit(370, entity.Lineweight.Value);
            this.Emit(48, entity.LinetypeScale);
            if (!entity.IsVisible)
            {
                this.Emit(60, 1);
            }
        }

        private void WriteEntity(Entity entity)
        {
            switch (entity)
            {
                case Marker2 spline: this.WriteCommon(entity); this.WriteSnapshot(spline); break;
                case BlockInsert insert: this.WriteCommon(entity); this.WriteSession(insert); break;
                case LineEntity line: this.WriteCommon(entity); this.WriteCalibration(line); break;
                case Anchor ray: this.WriteCommon(entity); this.WriteStartPose(ray); break;
                case Collider line: this.WriteCommon(entity); this.WriteEndPose(line); break;
                case Alias polyline: this.WriteCommon(entity); this.WriteTrajectory(polyline); break;
                case Attribute2 polyline: this.WriteCommon(entity); this.WriteTrailer(polyline); break;
                case Macro mesh: this.WriteCommon(entity); this.WriteFrames(mesh); break;
                case Group point: this.WriteCommon(entity); this.WriteCorrection(point); break;
                case PlotEntity dimension: this.WriteCommon(entity); this.WritePlotEntity(dimension); break;
                case Marker image: this.WriteCommon(entity); this.WriteMarker(image); break;
            }
        }

        /// <summary>
        /// An attribute of a block reference: placement, value, text style, tag and flags.
        /// </summary>
        private void WriteBlockInstance(BlockInstance attribute)
        {
            int index = (int)attribute.Alignment;
            int horizontal = index <= (int)Alignment.Fit ? index : (index - (int)Alignment.BottomLeft) % 3;
            int vertical = index <= (int)Alignment.Fit ? 0 : ((index - (int)Alignment.BottomLeft) / 3) + 1;
            this.WriteCommon(attribute);
            this.EmitPoint(10, attribute.Position);
            this.Emit(40, attribute.Height);
            this.Emit(1, attribute.Value);
            this.Emit(50, attribute.Rotation);
            this.Emit(41, attribute.WidthFactor);
            this.Emit(7, attribute.Settings);
            this.Emit(72, horizontal);
            this.EmitPoint(11, attribute.Position);
            this.EmitPoint(210, attribute.Normal);
            this.Emit(2, attribute.Definition != null ? attribute.Definition.Tag : attribute.DefinitionName);
            this.Emit(70, (int)attribute.Mode);
            this.Emit(74, vertical);
            this.WriteExtendedData(attribute.ExtendedData);
        }
    }
}
