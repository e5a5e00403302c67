namespace Geometry
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// A drawing: its tables, blocks and drawing objects, and the running handle number that
    /// gives every object its own handle. Adding an object attaches what it uses (layer, line
    /// pattern, text and dimension styles, block, image, multiline style, applications of its
    /// extended data) to the tables and records it as a user of each, which keeps those entries
    /// from being removed while it is there.
    /// </summary>
    public sealed partial class CacheHost
    {
        private readonly List<Entity> entities;
        private readonly Dictionary<string, Entity> addedEntities;

        public CacheHost()
        {
            this.HandleSeed = 1;
            this.entities = new List<Entity>();
            this.addedEntities = new Dictionary<string, Entity>(StringComparer.InvariantCultureIgnoreCase);
            this.ApplicationTable = new SimpleEntryCollection(this);
            this.OwnerCache = new FlatNodeCache(this);
            this.SettingsTable = new OwnedNodeCache(this);
            this.PatternTable = new PlainNodeCache(this);
            this.DimensionStyleTable = new ParentedEntryCollection(this);
            this.CoordinateTable = new BasicNodeCache(this);
            this.MultilineStyleTable = new ParentNodeCache(this);
            this.ImageTable = new PlainEntryCollection(this);
            this.BlockTable = new LinkedEntryCollection(this);
            this.GroupTable = new GeneratedNameCollection(this);
            this.Header = new ParseState();
        }

        /// <summary>
        /// Reads a drawing file. Nothing is returned unless the whole file is read.
        /// </summary>
        public static CacheHost Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                return Load(stream);
            }
        }

        /// <summary>
        /// Reads a drawing, then attaches what was read to a new drawing: the tables, the blocks
        /// with their objects, then the objects outside blocks, type by type.
        /// </summary>
        public static CacheHost Load(Stream stream)
        {
            ModelParser parser = new ModelParser();
            parser.Load(stream);
            CacheHost drawing = new CacheHost();
            drawing.Header = parser.State;
            foreach (CaseInsensitiveTag application in parser.CaseInsensitiveTags.Values)
            {
                drawing.ApplicationTable.Attach(application);
            }
            foreach (DiscreteFilter linetype in parser.DiscreteFilters.Values)
            {
                drawing.OwnerCache.Attach(linetype);
            }
            foreach (FileSettings style in parser.FileSettings.Values)
            {
                drawing.PatternTable.Attach(style);
            }
            foreach (ConnectionOptions layer in parser.ConnectionOptions.Values)
            {
                drawing.SettingsTable.Attach(layer);
            }
            foreach (RateSettings style in parser.RateSettings.Values)
            {
                drawing.DimensionStyleTable.Attach(style);
            }
            foreach (Transform2D system in parser.Transforms.Values)
            {
                drawing.CoordinateTable.Attach(system);
            }
            foreach (Converter style in parser.Converters.Values)
            {
                drawing.MultilineStyleTable.Attach(style);
            }
            foreach (Handler image in parser.Handlers.Values)
            {
                drawing.ImageTable.Attach(image);
            }
            foreach (ResourceBundle block in parser.ResourceBundles.Values)
            {
                drawing.BlockTable.Attach(block);
            }
            foreach (IEnumerable<Entity> list in new IEnumerable<Entity>[]
            {
                parser.Includes, parser.Settings, parser.PlotEntities, parser.Rules, parser.Constants, parser.References,
                parser.BlockInserts, parser.Lines, parser.Aliases, parser.Mappings, parser.Groups, parser.Attributes,
                parser.Tags, parser.SecondaryMarkers, parser.Markers, parser.Variables, parser.Anchors, parser.Colliders, parser.Macros
            })
            {
                foreach (Entity entity in list)
                {
                    drawing.AddEntity(entity);
                }
            }
            foreach (Formatter group in parser.Formatters.Values)
            {
                drawing.GroupTable.Attach(group);
            }
            return drawing;
        }

        /// <summary>
        /// The header variables as they were read.
        /// </summary>
        internal ParseState Header { get; private set; }

        /// <summary>
        /// Writes the drawing to a file. The whole text is made first, so a failure leaves an
        /// earlier file of that name as it was.
        /// </summary>
        public void Save(string fileName)
        {
            StringWriter text = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            new PlotWriter(text).Write(this);
            File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// The number the next handle is made from.
        /// </summary>
        internal long HandleSeed { get; set; }

        /// <summary>
        /// The number of names generated for unnamed groups so far.
        /// </summary>
        internal int NameCounter { get; set; }

        public SimpleEntryCollection ApplicationTable { get; }

        /// <summary>
        /// Line patterns.
        /// </summary>
        public FlatNodeCache OwnerCache { get; }

        /// <summary>
        /// Layers.
        /// </summary>
        public OwnedNodeCache SettingsTable { get; }

        /// <summary>
        /// Text styles.
        /// </summary>
        public PlainNodeCache PatternTable { get; }

        public ParentedEntryCollection DimensionStyleTable { get; }
        public BasicNodeCache CoordinateTable { get; }
        public ParentNodeCache MultilineStyleTable { get; }
        public PlainEntryCollection ImageTable { get; }
        public LinkedEntryCollection BlockTable { get; }
        public GeneratedNameCollection GroupTable { get; }

        /// <summary>
        /// The drawing objects outside blocks, in the order they were added.
        /// </summary>
        public IList<Entity> Entities => this.entities.AsReadOnly();

        internal bool AddEntity(Entity entity)
        {
            return this.AddEntity(entity, false);
        }

        /// <summary>
        /// Gives the object its handles and attaches what it uses; an object of a block
        /// (isBlockEntity) is not listed among the drawing's objects. Returns false, changing
        /// nothing, when the object is already in the drawing.
        /// </summary>
        internal bool AddEntity(Entity entity, bool isBlockEntity)
        {
            if (entity.Handle != null && this.addedEntities.ContainsKey(entity.Handle))
            {
                return false;
            }
            this.HandleSeed = entity.AssignHandles(this.HandleSeed);
            this.addedEntities.Add(entity.Handle, entity);
            entity.Layer = this.SettingsTable.Attach(entity.Layer);
            this.SettingsTable.DependencyTable[entity.Layer.Name].Add(entity);
            entity.Linetype = this.OwnerCache.Attach(entity.Linetype);
            this.OwnerCache.DependencyTable[entity.Linetype.Name].Add(entity);
            foreach (NodeGroup group in entity.ExtendedData.Values)
            {
                CaseInsensitiveTag application = this.ApplicationTable.Attach(group.Application);
                this.ApplicationTable.DependencyTable[application.Name].Add(entity);
            }
            BlockInsert insert = entity as BlockInsert;
            if (insert != null)
            {
                insert.Block = this.BlockTable.Attach(insert.Block);
                this.BlockTable.DependencyTable[insert.Block.Name].Add(insert);
                foreach (BlockInstance attribute in insert.Attributes)
                {
                    attribute.Layer = this.SettingsTable.Attach(attribute.Layer);
                    this.SettingsTable.DependencyTable[attribute.Layer.Name].Add(attribute);
                    attribute.Linetype = this.OwnerCache.Attach(attribute.Linetype);
                    this.OwnerCache.DependencyTable[attribute.Linetype.Name].Add(attribute);
                    attribute.Settings = this.PatternTable.Attach(attribute.Settings);
                    this.PatternTable.DependencyTable[attribute.Settings.Name].Add(attribute);
                }
            }
            PlotEntity dimension = entity as PlotEntity;
            if (dimension != null)
            {
                dimension.Style = this.DimensionStyleTable.Attach(dimension.Style);
                this.DimensionStyleTable.DependencyTable[dimension.Style.Name].Add(dimension);
                if (dimension.Block != null)
                {
                    dimension.Block = this.BlockTable.Attach(dimension.Block);
                    this.BlockTable.DependencyTable[dimension.Block.Name].Add(dimension);
                }
            }
            Marker image = entity as Marker;
            if (image != null)
            {
                image.Definition = this.ImageTable.Attach(image.Definition);
                this.ImageTable.DependencyTable[image.Definition.Name].Add(image);
            }
            Variable multiline = entity as Variable;
            if (multiline != null && multiline.Converter != null)
            {
                multiline.Converter = this.MultilineStyleTable.Attach(multiline.Converter);
                this.MultilineStyleTable.DependencyTable[multiline.Converter.Name].Add(multiline);
            }
            Reference text = entity as Reference;
            if (text != null)
            {
                text.Style = this.PatternTable.Attach(text.Style);
                this.PatternTable.DependencyTable[text.Style.Name].Add(text);
            }
            Mapping paragraph = entity as Mapping;
            if (paragraph != null)
            {
                paragraph.Style = this.PatternTable.Attach(paragraph.Style);
                this.PatternTable.DependencyTable[paragraph.Style.Name].Add(paragraph);
            }
            if (!isBlockEntity)
            {
                this.entities.Add(entity);
            }
            return true;
        }

        internal bool RemoveEntity(Entity entity)
        {
            return this.RemoveEntity(entity, false);
        }

        /// <summary>
        /// Undoes AddEntity: the object stops counting as a user of the entries it was attached
        /// to and leaves the drawing. Returns false when it is not in the drawing.
        /// </summary>
        internal bool RemoveEntity(Entity entity, bool isBlockEntity)
        {
            if (entity.Handle == null || !this.addedEntities.Remove(entity.Handle))
            {
                return false;
            }
            this.SettingsTable.DependencyTable[entity.Layer.Name].Remove(entity);
            this.OwnerCache.DependencyTable[entity.Linetype.Name].Remove(entity);
            foreach (NodeGroup group in entity.ExtendedData.Values)
            {
                this.ApplicationTable.DependencyTable[group.Application.Name].Remove(entity);
            }
            BlockInsert insert = entity as BlockInsert;
            if (insert != null)
            {
                this.BlockTable.DependencyTable[insert.Block.Name].Remove(insert);
                foreach (BlockInstance attribute in insert.Attributes)
                {
                    this.SettingsTable.DependencyTable[attribute.Layer.Name].Remove(attribute);
                    this.OwnerCache.DependencyTable[attribute.Linetype.Name].Remove(attribute);
                    this.PatternTable.DependencyTable[attribute.Settings.Name].Remove(attribute);
                }
            }
            PlotEntity dimension = entity as PlotEntity;
            if (dimension != null)
            {
                this.DimensionStyleTable.DependencyTable[dimension.Style.Name].Remove(dimension);
                if (dimension.Block != null)
                {
                    this.BlockTable.DependencyTable[dimension.Block.Name].Remove(dimension);
                }
            }
            Marker image = entity as Marker;
            if (image != null)
            {
                this.ImageTable.DependencyTable[image.Definition.Name].Remove(image);
            }
            Variable multiline = entity as Variable;
            if (multiline != null && multiline.Converter != null)
            {
                this.MultilineStyleTable.DependencyTable[multiline.Converter.Name].Remove(multiline);
            }
            Reference text = entity as Reference;
            if (text != null)
            {
                this.PatternTable.DependencyTable[text.Style.Name].Remove(text);
            }
            Mapping paragraph = entity as Mapping;
            if (paragraph != null)
            {
                this.PatternTable.DependencyTable[paragraph.Style.Name].Remove(paragraph);
            }
            if (!isBlockEntity)
            {
                this.entities.Remove(entity);
            }
            return true;
        }
    }
}
