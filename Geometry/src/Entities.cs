namespace Geometry
{
    using System;
    using System.Collections.Generic;

    // Drawing objects read by ModelParser and written by PlotWriter. Each takes its code name from
    // the kind table of ModelParser.GetSymbolKinds (the text offset of the kind whose reader
    // builds it); which file record each kind is, is decided by that hidden text, so the record
    // named in each summary is deduced from the group codes read and written.

    /// <summary>
    /// A flat face of three or four corners (3D face).
    /// </summary>
    public sealed class Tag : Entity
    {
        public Tag() : base(EntityKind.Face3D, TextResources.GetText(3370))
        {
        }

        public Vector3 FirstVertex { get; set; }
        public Vector3 SecondVertex { get; set; }
        public Vector3 ThirdVertex { get; set; }
        public Vector3 FourthVertex { get; set; }

        /// <summary>
        /// Invisible-edge flags (code 70).
        /// </summary>
        public double Flags { get; set; }

        public override object Clone()
        {
            Tag copy = this.CopyCommon(new Tag());
            copy.FirstVertex = this.FirstVertex;
            copy.SecondVertex = this.SecondVertex;
            copy.ThirdVertex = this.ThirdVertex;
            copy.FourthVertex = this.FourthVertex;
            copy.Flags = this.Flags;
            return copy;
        }
    }

    /// <summary>
    /// A control point of a spline with its weight.
    /// </summary>
    public sealed class PathSegment
    {
        public PathSegment(double x, double y, double z) : this(x, y, z, 1.0)
        {
        }

        public PathSegment(double x, double y, double z, double weight)
        {
            this.Position = new Vector3(x, y, z);
            this.Weight = weight;
        }

        public Vector3 Position { get; set; }
        public double Weight { get; set; }
    }

    /// <summary>
    /// A spline: control points, knot vector and degree.
    /// </summary>
    public sealed class Marker2 : Entity
    {
        private readonly List<PathSegment> controlPoints;
        private readonly double[] knots;
        private readonly short degree;

        public Marker2(List<PathSegment> controlPoints, double[] knots, short degree) : base(EntityKind.Spline, TextResources.GetText(3390))
        {
            this.controlPoints = controlPoints;
            this.knots = knots;
            this.degree = degree;
        }

        public List<PathSegment> ControlPoints => this.controlPoints;
        public double[] Knots => this.knots;
        public short Degree => this.degree;

        /// <summary>
        /// Spline flags (code 70) without the 2048 bit, which IsExtended stands for.
        /// </summary>
        public int Flags { get; set; }
        public bool IsExtended { get; set; }

        public override object Clone()
        {
            List<PathSegment> points = new List<PathSegment>();
            foreach (PathSegment point in this.controlPoints)
            {
                points.Add(new PathSegment(point.Position.X, point.Position.Y, point.Position.Z, point.Weight));
            }
            Marker2 copy = this.CopyCommon(new Marker2(points, this.knots == null ? null : (double[])this.knots.Clone(), this.degree));
            copy.Flags = this.Flags;
            copy.IsExtended = this.IsExtended;
            return copy;
        }
    }

    /// <summary>
    /// Bit 1 of a light polyline's flags (code 70): the last vertex joins the first.
    /// </summary>
    [Flags]
    public enum HeaderOptions
    {
        None = 0,
        Closed = 1
    }

    /// <summary>
    /// A vertex of a light polyline with the widths and bulge of the segment that starts there.
    /// </summary>
    public sealed class Segment
    {
        public Vector2 Position { get; set; }
        public double StartWidth { get; set; }
        public double EndWidth { get; set; }
        public double Bulge { get; set; }
    }

    /// <summary>
    /// A light polyline: plane vertices at one elevation.
    /// </summary>
    public sealed class Alias : Entity
    {
        private readonly List<Segment> vertices = new List<Segment>();

        public Alias() : base(EntityKind.LightWeightPolyline, TextResources.GetText(3310))
        {
        }

        public List<Segment> Vertices => this.vertices;
        public double Elevation { get; set; }
        public double Thickness { get; set; }
        public bool IsClosed { get; set; }

        internal HeaderOptions Flags => this.IsClosed ? HeaderOptions.Closed : HeaderOptions.None;

        public override object Clone()
        {
            Alias copy = this.CopyCommon(new Alias());
            foreach (Segment vertex in this.vertices)
            {
                copy.Vertices.Add(new Segment { Position = vertex.Position, StartWidth = vertex.StartWidth, EndWidth = vertex.EndWidth, Bulge = vertex.Bulge });
            }
            copy.Elevation = this.Elevation;
            copy.Thickness = this.Thickness;
            copy.IsClosed = this.IsClosed;
            return copy;
        }
    }

    /// <summary>
    /// A vertex record of a polyline, or one read on its own; a polyline writes its vertices with
    /// its own layer and colour.
    /// </summary>
    public sealed class Block : Entity
    {
        public Block() : base(EntityKind.Vertex, TextResources.GetText(3381))
        {
        }

        public Vector3 Position { get; set; }
        public int Flags { get; set; }

        public override object Clone()
        {
            Block copy = this.CopyCommon(new Block());
            copy.Position = this.Position;
            copy.Flags = this.Flags;
            return copy;
        }
    }

    /// <summary>
    /// A polyline of vertex records closed by an end marker.
    /// </summary>
    public sealed class Attribute2 : Entity
    {
        private readonly List<Block> vertices = new List<Block>();
        private readonly AttributeSet endSequence = new AttributeSet();

        public Attribute2() : base(EntityKind.Polyline, TextResources.GetText(3353))
        {
        }

        public List<Block> Vertices => this.vertices;
        public int Flags { get; set; }
        public int SmoothType { get; set; }

        internal AttributeSet EndSequence => this.endSequence;

        /// <summary>
        /// Numbers the end marker, then each vertex, then the polyline itself.
        /// </summary>
        internal override long AssignHandles(long handle)
        {
            handle = this.endSequence.AssignHandles(handle);
            foreach (Block vertex in this.vertices)
            {
                handle = vertex.AssignHandles(handle);
            }
            return base.AssignHandles(handle);
        }

        public override object Clone()
        {
            Attribute2 copy = this.CopyCommon(new Attribute2());
            foreach (Block vertex in this.vertices)
            {
                copy.Vertices.Add(new Block { Position = vertex.Position, Flags = vertex.Flags });
            }
            copy.Flags = this.Flags;
            copy.SmoothType = this.SmoothType;
            return copy;
        }
    }

    /// <summary>
    /// A vertex record of a face mesh.
    /// </summary>
    public sealed class CurvePoint : NamedEntity
    {
        public CurvePoint() : base(TextResources.GetText(3381))
        {
        }

        public Vector3 Position { get; set; }
        public int Flags { get; set; }
    }

    /// <summary>
    /// A face record of a face mesh: up to four 1-based vertex numbers, negative for a hidden
    /// edge.
    /// </summary>
    public sealed class LinePoint : NamedEntity
    {
        public LinePoint(int[] indexes) : base(TextResources.GetText(3381))
        {
            this.Indexes = indexes;
        }

        public int[] Indexes { get; set; }
    }

    /// <summary>
    /// A face mesh: vertex records, then face records, closed by an end marker.
    /// </summary>
    public sealed class Macro : Entity
    {
        private readonly List<CurvePoint> vertices = new List<CurvePoint>();
        private readonly List<LinePoint> faces = new List<LinePoint>();
        private readonly AttributeSet endSequence = new AttributeSet();

        public Macro() : base(EntityKind.PolyfaceMesh, TextResources.GetText(3443))
        {
        }

        public List<CurvePoint> Vertices => this.vertices;
        public List<LinePoint> Faces => this.faces;
        public int Flags { get; set; }

        internal AttributeSet EndSequence => this.endSequence;

        internal override long AssignHandles(long handle)
        {
            handle = this.endSequence.AssignHandles(handle);
            foreach (CurvePoint vertex in this.vertices)
            {
                handle = vertex.Advance(handle);
            }
            foreach (LinePoint face in this.faces)
            {
                handle = face.Advance(handle);
            }
            return base.AssignHandles(handle);
        }

        public override object Clone()
        {
            Macro copy = this.CopyCommon(new Macro());
            foreach (CurvePoint vertex in this.vertices)
            {
                copy.Vertices.Add(new CurvePoint { Position = vertex.Position, Flags = vertex.Flags });
            }
            foreach (LinePoint face in this.faces)
            {
                copy.Faces.Add(new LinePoint((int[])face.Indexes.Clone()));
            }
            copy.Flags = this.Flags;
            return copy;
        }
    }

    /// <summary>
    /// A point.
    /// </summary>
    public sealed class Group : Entity
    {
        public Group() : base(EntityKind.Point, TextResources.GetText(3342))
        {
        }

        public Vector3 Position { get; set; }
        public double Thickness { get; set; }

        /// <summary>
        /// Degrees; the file stores 360 minus this value.
        /// </summary>
        public double Rotation { get; set; }

        public override object Clone()
        {
            Group copy = this.CopyCommon(new Group());
            copy.Position = this.Position;
            copy.Thickness = this.Thickness;
            copy.Rotation = this.Rotation;
            return copy;
        }
    }

    /// <summary>
    /// Justification of a multiline (code 70).
    /// </summary>
    public enum ElementKind
    {
        Top = 0,
        Default = 1,
        Bottom = 2
    }

    /// <summary>
    /// Multiline flags (code 71).
    /// </summary>
    [Flags]
    public enum RecordFlags
    {
        None = 0,
        Closed = 2,
        HasHoles = 4,
        ExternalReference = 8
    }

    /// <summary>
    /// A vertex of a multiline: position, segment direction, miter direction and, for each
    /// element of its style, the element parameters.
    /// </summary>
    public sealed class Face
    {
        public Face(Vector2 position, Vector2 direction, Vector2 miter, List<double>[] distances)
        {
            this.Position = position;
            this.Direction = direction;
            this.Miter = miter;
            this.Distances = distances;
        }

        public Vector2 Position { get; }
        public Vector2 Direction { get; }
        public Vector2 Miter { get; }
        public List<double>[] Distances { get; }
    }

    /// <summary>
    /// A multiline drawn with a multiline style.
    /// </summary>
    public sealed class Variable : Entity
    {
        public Variable() : base(EntityKind.MLine, TextResources.GetText(3414))
        {
            this.Vertices = new List<Face>();
            this.Scale = 1.0;
            this.Kind = ElementKind.Default;
        }

        public Converter Converter { get; set; }
        public List<Face> Vertices { get; set; }
        public double Elevation { get; set; }
        public double Scale { get; set; }
        public ElementKind Kind { get; set; }
        public bool IsClosed { get; set; }
        public bool HasHoles { get; set; }
        public bool IsExternalReference { get; set; }

        public override object Clone()
        {
            Variable copy = this.CopyCommon(new Variable());
            copy.Converter = this.Converter;
            copy.Vertices = new List<Face>(this.Vertices);
            copy.Elevation = this.Elevation;
            copy.Scale = this.Scale;
            copy.Kind = this.Kind;
            copy.IsClosed = this.IsClosed;
            copy.HasHoles = this.HasHoles;
            copy.IsExternalReference = this.IsExternalReference;
            return copy;
        }
    }

    /// <summary>
    /// A half-infinite line from an origin along a direction.
    /// </summary>
    public sealed class Anchor : Entity
    {
        public Anchor() : base(EntityKind.Ray, TextResources.GetText(3425))
        {
        }

        public Vector3 Origin { get; set; }
        public Vector3 Direction { get; set; }

        public override object Clone()
        {
            Anchor copy = this.CopyCommon(new Anchor());
            copy.Origin = this.Origin;
            copy.Direction = this.Direction;
            return copy;
        }
    }

    /// <summary>
    /// An infinite line through an origin along a direction.
    /// </summary>
    public sealed class Collider : Entity
    {
        public Collider() : base(EntityKind.XLine, TextResources.GetText(3432))
        {
        }

        public Vector3 Origin { get; set; }
        public Vector3 Direction { get; set; }

        public override object Clone()
        {
            Collider copy = this.CopyCommon(new Collider());
            copy.Origin = this.Origin;
            copy.Direction = this.Direction;
            return copy;
        }
    }

    /// <summary>
    /// An arc: centre, radius and start and end angles in degrees, in the plane of the normal.
    /// </summary>
    public sealed class Include : Entity
    {
        public Include() : base(EntityKind.Arc, TextResources.GetText(3210))
        {
        }

        public Vector3 Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public double Thickness { get; set; }

        public override object Clone()
        {
            Include copy = this.CopyCommon(new Include());
            copy.Center = this.Center;
            copy.Radius = this.Radius;
            copy.StartAngle = this.StartAngle;
            copy.EndAngle = this.EndAngle;
            copy.Thickness = this.Thickness;
            return copy;
        }
    }

    /// <summary>
    /// A circle: centre and radius in the plane of the normal.
    /// </summary>
    public sealed class Setting : Entity
    {
        public Setting() : base(EntityKind.Circle, TextResources.GetText(3217))
        {
        }

        public Vector3 Center { get; set; }
        public double Radius { get; set; }
        public double Thickness { get; set; }

        public override object Clone()
        {
            Setting copy = this.CopyCommon(new Setting());
            copy.Center = this.Center;
            copy.Radius = this.Radius;
            copy.Thickness = this.Thickness;
            return copy;
        }
    }

    /// <summary>
    /// An ellipse: centre, end of the major axis relative to the centre, minor-to-major ratio and
    /// start and end parameters in radians.
    /// </summary>
    public sealed class Rule : Entity
    {
        public Rule() : base(EntityKind.Ellipse, TextResources.GetText(3249))
        {
            this.Ratio = 1.0;
            this.EndParameter = 2 * Math.PI;
        }

        public Vector3 Center { get; set; }
        public Vector3 MajorAxis { get; set; }
        public double Ratio { get; set; }
        public double StartParameter { get; set; }
        public double EndParameter { get; set; }

        public override object Clone()
        {
            Rule copy = this.CopyCommon(new Rule());
            copy.Center = this.Center;
            copy.MajorAxis = this.MajorAxis;
            copy.Ratio = this.Ratio;
            copy.StartParameter = this.StartParameter;
            copy.EndParameter = this.EndParameter;
            return copy;
        }
    }

    /// <summary>
    /// A filled plane figure of three or four corners.
    /// </summary>
    public sealed class Constant : Entity
    {
        public Constant() : base(EntityKind.Solid, TextResources.GetText(3264))
        {
        }

        public Vector3 FirstVertex { get; set; }
        public Vector3 SecondVertex { get; set; }
        public Vector3 ThirdVertex { get; set; }
        public Vector3 FourthVertex { get; set; }
        public double Thickness { get; set; }

        public override object Clone()
        {
            Constant copy = this.CopyCommon(new Constant());
            copy.FirstVertex = this.FirstVertex;
            copy.SecondVertex = this.SecondVertex;
            copy.ThirdVertex = this.ThirdVertex;
            copy.FourthVertex = this.FourthVertex;
            copy.Thickness = this.Thickness;
            return copy;
        }
    }

    /// <summary>
    /// A single-line text in a text style.
    /// </summary>
    public sealed class Reference : Entity
    {
        public Reference() : base(EntityKind.Text, TextResources.GetText(3277))
        {
            this.Style = FileSettings.Default;
            this.WidthFactor = 1.0;
        }

        public Vector3 Position { get; set; }
        public string Value { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public double WidthFactor { get; set; }
        public Alignment Alignment { get; set; }
        public FileSettings Style { get; set; }

        public override object Clone()
        {
            Reference copy = this.CopyCommon(new Reference());
            copy.Position = this.Position;
            copy.Value = this.Value;
            copy.Height = this.Height;
            copy.Rotation = this.Rotation;
            copy.WidthFactor = this.WidthFactor;
            copy.Alignment = this.Alignment;
            copy.Style = this.Style;
            return copy;
        }
    }

    /// <summary>
    /// A paragraph text in a text style, wrapped at a reference width.
    /// </summary>
    public sealed class Mapping : Entity
    {
        public Mapping() : base(EntityKind.MText, TextResources.GetText(3331))
        {
            this.Style = FileSettings.Default;
            this.AttachmentPoint = 1;
        }

        public Vector3 Position { get; set; }
        public string Value { get; set; }
        public double Height { get; set; }
        public double RectangleWidth { get; set; }
        public double Rotation { get; set; }
        public int AttachmentPoint { get; set; }
        public FileSettings Style { get; set; }

        public override object Clone()
        {
            Mapping copy = this.CopyCommon(new Mapping());
            copy.Position = this.Position;
            copy.Value = this.Value;
            copy.Height = this.Height;
            copy.RectangleWidth = this.RectangleWidth;
            copy.Rotation = this.Rotation;
            copy.AttachmentPoint = this.AttachmentPoint;
            copy.Style = this.Style;
            return copy;
        }
    }
}
