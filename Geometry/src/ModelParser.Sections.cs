namespace Geometry
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    internal sealed partial class ModelParser
    {
        /// <summary>
        /// Reads the next group-code and value pair and advances the counters: two lines and one
        /// pair per call.
        /// </summary>
        private IndexedLabel ReadToken()
        {
            IndexedLabel token = ReadToken(this.reader);
            this.lineNumber += 2;
            this.position++;
            return token;
        }

        /// <summary>
        /// Reads one pair: a line with the group code, which may be padded with blanks, and a line
        /// with the value, kept exactly as written. A stream that ends within or before a pair
        /// throws EndOfStreamException; a code that is not an integer throws FormatException.
        /// </summary>
        internal static IndexedLabel ReadToken(TextReader textReader)
        {
            string code = textReader.ReadLine();
            string value = textReader.ReadLine();
            if (code == null || value == null)
            {
                throw new EndOfStreamException();
            }
            return new IndexedLabel(int.Parse(code.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture), value);
        }

        /// <summary>
        /// Reads one application's extended data, starting at its 1001 pair: the pairs with codes
        /// 1000 to 1071 that follow, up to the next 1001 or any other code, which is left current.
        /// </summary>
        private NodeGroup ReadExtendedData(string applicationName)
        {
            NodeGroup group = new NodeGroup(this.ResolveApplication(applicationName));
            this.currentToken = this.ReadToken();
            while (this.currentToken.Code >= 1000 && this.currentToken.Code <= 1071 && this.currentToken.Code != 1001)
            {
                group.Items.Add(this.currentToken);
                this.currentToken = this.ReadToken();
            }
            return group;
        }

        // Each resolver returns the entry of that name, making an empty one (with an empty user
        // list) when the file uses a name it does not define.

        private CaseInsensitiveTag ResolveApplication(string name)
        {
            CaseInsensitiveTag application;
            if (!this.caseInsensitiveTags.TryGetValue(name, out application))
            {
                application = new CaseInsensitiveTag(name);
                this.caseInsensitiveTags.Add(name, application);
                this.caseInsensitiveTagUsers.Add(name, new List<NamedEntity>());
            }
            return application;
        }

        private ConnectionOptions ResolveOptions(string name)
        {
            ConnectionOptions layer;
            if (!this.connectionOptions.TryGetValue(name, out layer))
            {
                layer = new ConnectionOptions(name);
                this.connectionOptions.Add(name, layer);
                this.connectionOptionUsers.Add(name, new List<NamedEntity>());
            }
            return layer;
        }

        private DiscreteFilter ResolveFilter(string name)
        {
            DiscreteFilter linetype;
            if (!this.discreteFilters.TryGetValue(name, out linetype))
            {
                linetype = new DiscreteFilter(name);
                this.discreteFilters.Add(name, linetype);
                this.discreteFilterUsers.Add(name, new List<NamedEntity>());
            }
            return linetype;
        }

        private FileSettings ResolveSettings(string name)
        {
            FileSettings style;
            if (!this.fileSettings.TryGetValue(name, out style))
            {
                style = new FileSettings(name, Geometry.FileSettings.Default.FileName);
                this.fileSettings.Add(name, style);
                this.fileSettingUsers.Add(name, new List<NamedEntity>());
            }
            return style;
        }

        private RateSettings ResolveDimensionStyle(string name)
        {
            RateSettings style;
            if (!this.rateSettings.TryGetValue(name, out style))
            {
                style = new RateSettings(name);
                this.rateSettings.Add(name, style);
                this.rateSettingUsers.Add(name, new List<NamedEntity>());
            }
            return style;
        }

        /// <summary>
        /// Blocks are all read before the drawing objects, so an unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        private ResourceBundle GetBundle(string name)
        {
            return this.resourceBundles[name];
        }

        /// <summary>
        /// Returns null for a multiline style the file does not define; its user list is made all
        /// the same, so Load can record the multiline under that name.
        /// </summary>
        private Converter GetConverter(string name)
        {
            Converter style;
            this.converters.TryGetValue(name, out style);
            if (!this.converterUsers.ContainsKey(name))
            {
                this.converterUsers.Add(name, new List<NamedEntity>());
            }
            return style;
        }

        /// <summary>
        /// Text placement from the horizontal (72) and vertical (74, or 73 for plain text) codes;
        /// pairs outside the defined ones give Horizontal.
        /// </summary>
        private static Alignment ResolveAlignment(int horizontalCode, int verticalCode)
        {
            if (verticalCode == 0 && horizontalCode >= 0 && horizontalCode <= 5)
            {
                return (Alignment)horizontalCode;
            }
            if (verticalCode >= 1 && verticalCode <= 3 && horizontalCode >= 0 && horizontalCode <= 2)
            {
                return Alignment.BottomLeft + ((verticalCode - 1) * 3) + horizontalCode;
            }
            return Alignment.Horizontal;
        }

        /// <summary>
        /// Skips the rest of a record whose name the kind table does not hold and notes, in
        /// Messages, the line where it ended.
        /// </summary>
        private void ReportUnknownSymbol()
        {
            while (this.currentToken.Code != 0)
            {
                this.currentToken = this.ReadToken();
            }
            this.messages.Add(this.lineNumber.ToString(CultureInfo.InvariantCulture));
        }

        private bool AtSectionEnd => this.currentToken.Value == TextResources.GetText(2159);

        /// <summary>
        /// Keeps each header variable (code 9) with the pairs that follow it.
        /// </summary>
        private void ReadHeaderSection()
        {
            this.currentToken = this.ReadToken();
            while (!this.AtSectionEnd)
            {
                if (this.currentToken.Code != 9)
                {
                    this.currentToken = this.ReadToken();
                    continue;
                }
                string name = this.currentToken.Value;
                List<IndexedLabel> values = new List<IndexedLabel>();
                this.currentToken = this.ReadToken();
                while (this.currentToken.Code != 9 && this.currentToken.Code != 0)
                {
                    values.Add(this.currentToken);
                    this.currentToken = this.ReadToken();
                }
                this.state.Variables.Add(new KeyValuePair<string, List<IndexedLabel>>(name, values));
            }
        }

        /// <summary>
        /// Steps over a section the model keeps nothing of. The objects in the objects section
        /// are told apart only by their names, which the first commit never gives.
        /// </summary>
        private void SkipSection()
        {
            this.currentToken = this.ReadToken();
            while (!this.AtSectionEnd)
            {
                this.currentToken = this.ReadToken();
            }
        }

        private void ReadClassesSection()
        {
            this.SkipSection();
        }

        private void ReadObjectsSection()
        {
            this.SkipSection();
        }

        private void ReadThumbnailSection()
        {
            this.SkipSection();
        }

        /// <summary>
        /// Reads the table entries, each known by its record name, which is the code name of the
        /// type that holds it; other records are stepped over.
        /// </summary>
        private void ReadTablesSection()
        {
            this.currentToken = this.ReadToken();
            while (!this.AtSectionEnd)
            {
                string kind = this.currentToken.Code == 0 ? this.currentToken.Value : null;
                if (kind == TextResources.GetText(1633))
                {
                    this.ReadLayer();
                }
                else if (kind == TextResources.GetText(1622))
                {
                    this.ReadLinetype();
                }
                else if (kind == TextResources.GetText(1644))
                {
                    this.ReadTextStyle();
                }
                else if (kind == TextResources.GetText(1655))
                {
                    this.ReadDimensionStyle();
                }
                else if (kind == TextResources.GetText(1681))
                {
                    this.ReadCoordinateSystem();
                }
                else if (kind == TextResources.GetText(1688))
                {
                    this.ReadPairs();
                    this.ResolveApplication(this.Text(2, null));
                }
                else if (kind == TextResources.GetText(0x1d1))
                {
                    this.ReadBlockRecord();
                }
                else
                {
                    this.currentToken = this.ReadToken();
                }
            }
        }

        private Dictionary<int, string> entryPairs;
        private List<IndexedLabel> entryList;

        /// <summary>
        /// Reads a record's pairs after the current one, up to the next code 0, into entryPairs
        /// (the last value of each code) and entryList (every pair in order), and returns its
        /// extended data by application name; groups of one application are joined. Codes 1000
        /// to 1071 outside a 1001 group throw ModelParseException.
        /// </summary>
        private Dictionary<string, NodeGroup> ReadPairs()
        {
            this.entryPairs = new Dictionary<int, string>();
            this.entryList = new List<IndexedLabel>();
            Dictionary<string, NodeGroup> extendedData = new Dictionary<string, NodeGroup>();
            this.currentToken = this.ReadToken();
            while (this.currentToken.Code != 0)
            {
                if (this.currentToken.Code == 1001)
                {
                    NodeGroup group = this.ReadExtendedData(this.currentToken.Value);
                    if (extendedData.ContainsKey(group.Application.Name))
                    {
                        extendedData[group.Application.Name].Items.AddRange(group.Items);
                    }
                    else
                    {
                        extendedData.Add(group.Application.Name, group);
                    }
                    continue;
                }
                if (this.currentToken.Code >= 1000 && this.currentToken.Code <= 1071)
                {
                    throw new ModelParseException(this.currentToken.Code, this.currentToken.Value, TextResources.GetText(3456));
                }
                this.entryPairs[this.currentToken.Code] = this.currentToken.Value;
                this.entryList.Add(this.currentToken);
                this.currentToken = this.ReadToken();
            }
            return extendedData;
        }

        private string Text(int code, string fallback)
        {
            string value;
            return this.entryPairs.TryGetValue(code, out value) ? value : fallback;
        }

        private double Number(int code, double fallback)
        {
            string value;
            return this.entryPairs.TryGetValue(code, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : fallback;
        }

        private int Integer(int code, int fallback)
        {
            string value;
            return this.entryPairs.TryGetValue(code, out value) ? int.Parse(value.Trim(), CultureInfo.InvariantCulture) : fallback;
        }

        private Vector3 Point(int code, Vector3 fallback)
        {
            return this.entryPairs.ContainsKey(code)
                ? new Vector3(this.Number(code, 0), this.Number(code + 10, 0), this.Number(code + 20, 0))
                : fallback;
        }

        /// <summary>
        /// A layer: colour (negative when the layer is off), true colour, line pattern, line
        /// weight and flags (bit 1 frozen).
        /// </summary>
        private void ReadLayer()
        {
            this.ReadPairs();
            ConnectionOptions layer = this.ResolveOptions(this.Text(2, null));
            short index = (short)this.Integer(62, 7);
            layer.IsVisible = index >= 0;
            layer.Source = this.entryPairs.ContainsKey(420) ? DataSource.FromRgb(this.Integer(420, 0)) : DataSource.FromValue(Math.Abs(index));
            layer.Filter = this.ResolveFilter(this.Text(6, Geometry.DiscreteFilter.Continuous.Name));
            layer.Margin = Margin.FromValue((short)this.Integer(370, -3));
            layer.IsEnabled = (this.Integer(70, 0) & 1) == 0;
        }

        /// <summary>
        /// A line pattern: description and segment lengths (code 49).
        /// </summary>
        private void ReadLinetype()
        {
            this.ReadPairs();
            DiscreteFilter linetype = this.ResolveFilter(this.Text(2, null));
            linetype.Description = this.Text(3, null);
            linetype.Segments.Clear();
            foreach (IndexedLabel pair in this.entryList)
            {
                if (pair.Code == 49)
                {
                    linetype.Segments.Add(double.Parse(pair.Value, CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// A text style: font file, height, width factor, oblique angle and flags. Entries without
        /// a name (shape files) are not kept.
        /// </summary>
        private void ReadTextStyle()
        {
            this.ReadPairs();
            string name = this.Text(2, null);
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            FileSettings style = new FileSettings(name, this.Text(3, Geometry.FileSettings.Default.FileName));
            style.Height = this.Number(40, 0.0);
            style.WidthFactor = this.Number(41, 1.0);
            style.ObliqueAngle = this.Number(50, 0.0);
            style.IsVertical = (this.Integer(70, 0) & 4) != 0;
            style.IsBackward = (this.Integer(71, 0) & 2) != 0;
            style.IsUpsideDown = (this.Integer(71, 0) & 4) != 0;
            this.fileSettings[name] = style;
            if (!this.fileSettingUsers.ContainsKey(name))
            {
                this.fileSettingUsers.Add(name, new List<NamedEntity>());
            }
        }

        /// <summary>
        /// A dimension style: the sizes, gaps, precision and text placement it sets.
        /// </summary>
        private void ReadDimensionStyle()
        {
            this.ReadPairs();
            RateSettings style = this.ResolveDimensionStyle(this.Text(2, null));
            style.Flags = this.Integer(70, style.Flags);
            style.Size = this.Number(41, style.Size);
            style.Offset = this.Number(42, style.Offset);
            style.Extension = this.Number(44, style.Extension);
            style.Height = this.Number(140, style.Height);
            style.CenterSize = this.Number(141, style.CenterSize);
            style.Gap = this.Number(147, style.Gap);
            style.Precision = this.Integer(271, style.Precision);
            style.Alignment = this.Integer(77, style.Alignment);
            style.Justification = this.Integer(280, style.Justification);
        }

        /// <summary>
        /// A coordinate system: origin, X and Y directions and elevation.
        /// </summary>
        private void ReadCoordinateSystem()
        {
            this.ReadPairs();
            string name = this.Text(2, null);
            Transform2D system = new Transform2D(name, this.Point(10, Vector3.Zero), this.Point(11, Vector3.UnitX), this.Point(12, Vector3.UnitY));
            system.Elevation = this.Number(146, 0.0);
            this.transforms[name] = system;
            if (!this.transformUsers.ContainsKey(name))
            {
                this.transformUsers.Add(name, new List<NamedEntity>());
            }
        }

        /// <summary>
        /// A block record: the units of the block of the same name.
        /// </summary>
        private void ReadBlockRecord()
        {
            this.ReadPairs();
            NodeHandle record = new NodeHandle(this.Text(2, null));
            record.Locator = (ResourceLocator)this.Integer(70, 0);
            this.nodeHandles[record.Name] = record;
        }

        /// <summary>
        /// Reads every block with its drawing objects, then binds what was read by name inside
        /// blocks: the block of each insert and dimension, and the definition of each attribute.
        /// </summary>
        private void ReadBlocksSection()
        {
            this.currentToken = this.ReadToken();
            while (!this.AtSectionEnd)
            {
                if (this.currentToken.Code == 0 && this.currentToken.Value == TextResources.GetText(0x1b9))
                {
                    this.ReadBundle();
                }
                else
                {
                    this.currentToken = this.ReadToken();
                }
            }
            foreach (KeyValuePair<BlockInsert, string> pair in this.blockInsertNames)
            {
                BlockInsert insert = pair.Key;
                insert.Block = this.GetBundle(pair.Value);
                this.resourceBundleUsers[pair.Value].Add(insert);
                foreach (BlockInstance attribute in insert.Attributes)
                {
                    string tag;
                    if (this.blockInstanceNames.TryGetValue(attribute, out tag))
                    {
                        BlockDefinition definition;
                        insert.Block.Definitions.TryGetValue(tag, out definition);
                        attribute.Definition = definition;
                    }
                }
            }
            foreach (KeyValuePair<PlotEntity, string> pair in this.plotEntityNames)
            {
                pair.Key.Block = this.GetBundle(pair.Value);
                this.resourceBundleUsers[pair.Value].Add(pair.Key);
            }
        }

        /// <summary>
        /// One block: its header (name, layer, base point), its drawing objects up to the end
        /// record, and the end record's handle.
        /// </summary>
        private void ReadBundle()
        {
            this.ReadPairs();
            string name = this.Text(2, null);
            ResourceBundle bundle = new ResourceBundle(name, false);
            bundle.Origin = this.Point(10, Vector3.Zero);
            bundle.Options = this.ResolveOptions(this.Text(8, Geometry.ConnectionOptions.Default.Name));
            NodeHandle record;
            if (this.nodeHandles.TryGetValue(name, out record))
            {
                bundle.Record = record;
            }
            while (this.currentToken.Value != TextResources.GetText(0x1c4))
            {
                if (this.currentToken.Code != 0)
                {
                    this.currentToken = this.ReadToken();
                    continue;
                }
                Entity entity = this.ReadSymbol(true);
                if (entity != null)
                {
                    bundle.Entities.Add(entity);
                }
            }
            this.ReadPairs();
            bundle.End.Handle = this.Text(5, null);
            this.resourceBundles[name] = bundle;
            if (!this.resourceBundleUsers.ContainsKey(name))
            {
                this.resourceBundleUsers.Add(name, new List<NamedEntity>());
            }
        }

        /// <summary>
        /// Reads the drawing objects outside blocks into the list of their type.
        /// </summary>
        private void ReadEntitiesSection()
        {
            this.currentToken = this.ReadToken();
            while (!this.AtSectionEnd)
            {
                if (this.currentToken.Code != 0)
                {
                    this.currentToken = this.ReadToken();
                    continue;
                }
                switch (this.ReadSymbol(false))
                {
                    case Include arc: this.includes.Add(arc); break;
                    case Setting circle: this.settings.Add(circle); break;
                    case PlotEntity dimension: this.plotEntities.Add(dimension); break;
                    case Rule ellipse: this.rules.Add(ellipse); break;
                    case Constant solid: this.constants.Add(solid); break;
                    case Reference text: this.references.Add(text); break;
                    case BlockInsert insert: this.blockInserts.Add(insert); break;
                    case LineEntity line: this.lines.Add(line); break;
                    case Alias polyline: this.aliases.Add(polyline); break;
                    case Mapping paragraph: this.mappings.Add(paragraph); break;
                    case Group point: this.groups.Add(point); break;
                    case Attribute2 polyline: this.attributes.Add(polyline); break;
                    case Tag face: this.tags.Add(face); break;
                    case Marker2 spline: this.secondaryMarkers.Add(spline); break;
                    case Marker image: this.markers.Add(image); break;
                    case Variable multiline: this.variables.Add(multiline); break;
                    case Anchor ray: this.anchors.Add(ray); break;
                    case Collider line: this.colliders.Add(line); break;
                    case Macro mesh: this.macros.Add(mesh); break;
                }
            }
        }
    }
}
