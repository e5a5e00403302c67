namespace Geometry
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The kind of a drawing object, fixed at construction.
    /// </summary>
    public enum EntityKind
    {
        Line,
        Insert,
        Image,
        Attribute,
        Vertex,
        Point,
        Face3D,
        Spline,
        LightWeightPolyline,
        Polyline,
        PolyfaceMesh,
        MLine,
        Ray,
        XLine,
        Dimension,
        Arc,
        Circle,
        Ellipse,
        Solid,
        Text,
        MText
    }

    /// <summary>
    /// Base of every drawing object: the display properties it shares with all others (layer,
    /// line pattern, colour, line weight, transparency, plane normal, pattern scale, visibility)
    /// and its extended data, keyed by application name. A new object is on the default layer,
    /// takes pattern, colour and weight from its layer, lies in the world XY plane and is visible.
    /// </summary>
    public abstract class Entity : NamedEntity, ICloneable
    {
        private readonly EntityKind entityType;
        protected ConnectionOptions layer;
        protected DiscreteFilter linetype;
        protected DataSource color;
        protected Margin lineweight;
        protected int transparency;
        protected Vector3 normal;
        protected double linetypeScale;
        private bool isVisible;
        private Dictionary<string, NodeGroup> extendedData;

        protected Entity(EntityKind kind, string codeName) : base(codeName)
        {
            this.entityType = kind;
            this.layer = ConnectionOptions.Default;
            this.linetype = DiscreteFilter.ByLayer;
            this.color = DataSource.Inherited;
            this.lineweight = Margin.Inherited;
            this.normal = Vector3.UnitZ;
            this.linetypeScale = 1.0;
            this.isVisible = true;
            this.extendedData = new Dictionary<string, NodeGroup>();
        }


        public ConnectionOptions Layer
        {
            get { return this.layer; }
            set { this.layer = value; }
        }

        public DiscreteFilter Linetype
        {
            get { return this.linetype; }
            set { this.linetype = value; }
        }

        public DataSource Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        public Margin Lineweight
        {
            get { return this.lineweight; }
            set { this.lineweight = value; }
        }

        public int Transparency
        {
            get { return this.transparency; }
            set { this.transparency = value; }
        }

        public Vector3 Normal
        {
            get { return this.normal; }
            set { this.normal = value; }
        }

        public double LinetypeScale
        {
            get { return this.linetypeScale; }
            set { this.linetypeScale = value; }
        }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }

        internal Dictionary<string, NodeGroup> ExtendedData
        {
            get { return this.extendedData; }
            set { this.extendedData = value; }
        }

        /// <summary>
        /// Gives this object the next handle and returns the number after it; objects that own
        /// others number those first.
        /// </summary>
        internal virtual long AssignHandles(long handle)
        {
            return this.Advance(handle);
        }

        public abstract object Clone();

        /// <summary>
        /// Copies the shared display properties and the extended data onto a clone.
        /// </summary>
        protected T CopyCommon<T>(T copy) where T : Entity
        {
            copy.Layer = this.layer;
            copy.Linetype = this.linetype;
            copy.Color = this.color;
            copy.Lineweight = this.lineweight;
            copy.Transparency = this.transparency;
            copy.Normal = this.normal;
            copy.LinetypeScale = this.linetypeScale;
            copy.IsVisible = this.isVisible;
            copy.ExtendedData = new Dictionary<string, NodeGroup>(this.extendedData);
            return copy;
        }
    }

    /// <summary>
    /// Extended data of one application on an object: the application entry and its group-code
    /// and value pairs in file order.
    /// </summary>
    internal sealed class NodeGroup
    {
        private readonly CaseInsensitiveTag application;
        private readonly List<IndexedLabel> items;

        public NodeGroup(CaseInsensitiveTag application)
        {
            this.application = application;
            this.items = new List<IndexedLabel>();
        }

        public CaseInsensitiveTag Application => this.application;

        public List<IndexedLabel> Items => this.items;
    }

    /// <summary>
    /// A colour: an index into the 256-colour palette (0 takes the colour of the enclosing block,
    /// 256 that of the layer) or a true colour given as 0xRRGGBB. A true colour keeps index 7 for
    /// readers that know only indexes.
    /// </summary>
    public sealed class DataSource
    {
        private readonly short index;
        private readonly int rgb;
        private readonly bool isTrueColor;

        private DataSource(short index, int rgb, bool isTrueColor)
        {
            this.index = index;
            this.rgb = rgb;
            this.isTrueColor = isTrueColor;
        }

        public static DataSource Default => new DataSource(7, 0, false);

        public static DataSource Inherited => new DataSource(256, 0, false);

        public static DataSource FromValue(short index)
        {
            return new DataSource(index, 0, false);
        }

        public static DataSource FromRgb(int rgb)
        {
            return new DataSource(7, rgb & 0xffffff, true);
        }

        public static int ToTrueColor(DataSource color)
        {
            return color.rgb;
        }

        public short Index => this.index;

        public bool IsTrueColor => this.isTrueColor;

        public bool IsFromParent => !this.isTrueColor && this.index == 256;

        public bool IsFromGroup => !this.isTrueColor && this.index == 0;
    }

    /// <summary>
    /// A line weight in hundredths of a millimetre, or one of the special values -1 (from the
    /// layer), -2 (from the block) and -3 (the drawing default).
    /// </summary>
    public sealed class Margin
    {
        private readonly short value;

        private Margin(short value)
        {
            this.value = value;
        }

        public static Margin Default => new Margin(-3);

        public static Margin Inherited => new Margin(-1);

        public static Margin FromValue(short value)
        {
            return new Margin(value);
        }

        public short Value => this.value;
    }

    /// <summary>
    /// The record that closes the attributes of a block reference.
    /// </summary>
    internal sealed class AttributeSet : NamedEntity
    {
        private ConnectionOptions layer;

        public AttributeSet() : base(TextResources.GetText(4013))
        {
            this.layer = ConnectionOptions.Default;
        }

        public ConnectionOptions Layer
        {
            get { return this.layer; }
            set { this.layer = value; }
        }

        internal long AssignHandles(long handle)
        {
            return this.Advance(handle);
        }
    }
}
