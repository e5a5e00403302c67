namespace Geometry
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Image display flags (code 70).
    /// </summary>
    [Flags]
    public enum EdgeFlags
    {
        ShowImage = 1,
        ShowImageWhenNotAligned = 2,
        UseClippingBoundary = 4,
    }

    /// <summary>
    /// Kind of an image clipping boundary (code 71).
    /// </summary>
    public enum PolygonKind
    {
        Rectangular = 1,
        Polygonal = 2
    }

    /// <summary>
    /// View mode flags (code 71 of a view).
    /// </summary>
    [Flags]
    public enum CurveShape
    {
        None = 0,
        Perspective = 1,
    }

    /// <summary>
    /// Drawing units of a block record (code 70).
    /// </summary>
    public enum ResourceLocator
    {
        None = 0
    }

    /// <summary>
    /// An image definition: the picture file, its size in pixels and the drawing units of one
    /// pixel. Providers holds, for each image shown, the reactor object that links it back,
    /// keyed by the image's handle.
    /// </summary>
    public sealed class Handler : NamedComponent
    {
        private readonly Dictionary<string, Provider> providers;

        internal Handler(string name, string codeName) : base(name, codeName, true)
        {
            this.providers = new Dictionary<string, Provider>(StringComparer.InvariantCultureIgnoreCase);
            this.Resolution = new Vector2(1.0, 1.0);
        }

        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public Vector2 Resolution { get; internal set; }

        internal Dictionary<string, Provider> Providers => this.providers;
    }

    /// <summary>
    /// The reactor object that ties one image to its definition.
    /// </summary>
    public sealed class Provider : NamedEntity
    {
        internal Provider(string imageHandle, string codeName) : base(codeName)
        {
            this.ImageHandle = imageHandle;
        }

        public string ImageHandle { get; }
    }

    /// <summary>
    /// A named group of drawing objects; an unnamed group is given a generated name when it is
    /// attached.
    /// </summary>
    public sealed class Formatter : NamedComponent
    {
        private readonly List<Entity> entities;

        internal Formatter(string name, string codeName) : base(name, codeName, !string.IsNullOrEmpty(name))
        {
            this.IsUnnamed = string.IsNullOrEmpty(name);
            this.entities = new List<Entity>();
        }

        public bool IsUnnamed { get; }

        public List<Entity> Entities => this.entities;
    }

    /// <summary>
    /// One element of a multiline style: its offset, colour and line pattern.
    /// </summary>
    public sealed class ChildNode
    {
        public ChildNode(double offset)
        {
            this.Offset = offset;
            this.Color = DataSource.Inherited;
            this.Filter = DiscreteFilter.ByLayer;
        }

        public double Offset { get; set; }
        public DataSource Color { get; set; }
        public DiscreteFilter Filter { get; set; }
    }

    /// <summary>
    /// A multiline style: its elements in order.
    /// </summary>
    public sealed class Converter : NamedComponent
    {
        private readonly List<ChildNode> children;

        internal Converter(string name, string codeName) : base(name, codeName, true)
        {
            this.children = new List<ChildNode>();
        }

        public List<ChildNode> Children => this.children;
    }

    /// <summary>
    /// The named-object dictionary of the drawing, read from the objects section.
    /// </summary>
    public sealed class Catalog : NamedEntity
    {
        internal Catalog(string codeName) : base(codeName)
        {
        }
    }

    /// <summary>
    /// Raster display settings of the drawing, read from the objects section.
    /// </summary>
    public sealed class ContentSettings : NamedEntity
    {
        internal ContentSettings(string codeName) : base(codeName)
        {
        }
    }

    /// <summary>
    /// The layout a block record belongs to, kept by its handle.
    /// </summary>
    internal sealed class ResourceLoader
    {
        public ResourceLoader(string handle)
        {
            this.Handle = handle;
        }

        public string Handle { get; }
    }

    /// <summary>
    /// A hatch pattern: its lines, and the angle in degrees and scale it is drawn with.
    /// </summary>
    public sealed class Drawing
    {
        public Drawing()
        {
            this.Lines = new List<ViewCoordinates>();
            this.Scale = 1.0;
        }

        public List<ViewCoordinates> Lines { get; }
        public double Angle { get; set; }
        public double Scale { get; set; }
    }
}
