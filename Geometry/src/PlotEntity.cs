namespace Geometry
{
    using System;

    /// <summary>
    /// The kind of a dimension; the value is the low part of its type flags (code 70).
    /// </summary>
    public enum EntityKind2
    {
        Text2 = 0,
        Line = 1,
        Solid = 2,
        Donut = 3,
        Circle = 4,
        Rectangle = 5,
        Arc = 6
    }

    /// <summary>
    /// Which axis an ordinate dimension measures along.
    /// </summary>
    public enum ArcSweep
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// A dimension: the block that draws it, its definition and text points, text placement and
    /// the dimension style. The kind-specific points are kept by the subclasses.
    /// </summary>
    public abstract class PlotEntity : Entity
    {
        private readonly EntityKind2 kind;

        protected PlotEntity(EntityKind2 kind) : base(EntityKind.Dimension, TextResources.GetText(3230))
        {
            this.kind = kind;
            this.Style = RateSettings.Default;
            this.Attachment = 5;
            this.LineSpacingStyle = 1;
            this.LineSpacingFactor = 1.0;
        }

        public EntityKind2 Kind => this.kind;
        public ResourceBundle Block { get; set; }
        public Vector3 DefinitionPoint { get; set; }
        public Vector3 TextPoint { get; set; }

        /// <summary>
        /// Text attachment point (code 71), 1 top left to 9 bottom right.
        /// </summary>
        public int Attachment { get; set; }
        public int LineSpacingStyle { get; set; }
        public double LineSpacingFactor { get; set; }
        public RateSettings Style { get; set; }

        protected T CopyDimension<T>(T copy) where T : PlotEntity
        {
            this.CopyCommon(copy);
            copy.Block = this.Block;
            copy.DefinitionPoint = this.DefinitionPoint;
            copy.TextPoint = this.TextPoint;
            copy.Attachment = this.Attachment;
            copy.LineSpacingStyle = this.LineSpacingStyle;
            copy.LineSpacingFactor = this.LineSpacingFactor;
            copy.Style = this.Style;
            return copy;
        }
    }

    /// <summary>
    /// A linear dimension measured along a direction given in degrees.
    /// </summary>
    public sealed class TextEntity : PlotEntity
    {
        public TextEntity(Vector3 firstPoint, Vector3 secondPoint, double angle) : base(EntityKind2.Text2)
        {
            this.FirstPoint = firstPoint;
            this.SecondPoint = secondPoint;
            this.Angle = angle;
        }

        public Vector3 FirstPoint { get; set; }
        public Vector3 SecondPoint { get; set; }
        public double Angle { get; set; }

        public override object Clone()
        {
            return this.CopyDimension(new TextEntity(this.FirstPoint, this.SecondPoint, this.Angle));
        }
    }

    /// <summary>
    /// An aligned dimension between two points.
    /// </summary>
    public sealed class LineEntity2 : PlotEntity
    {
        public LineEntity2(Vector3 firstPoint, Vector3 secondPoint) : base(EntityKind2.Line)
        {
            this.FirstPoint = firstPoint;
            this.SecondPoint = secondPoint;
        }

        public Vector3 FirstPoint { get; set; }
        public Vector3 SecondPoint { get; set; }

        public override object Clone()
        {
            return this.CopyDimension(new LineEntity2(this.FirstPoint, this.SecondPoint));
        }
    }

    /// <summary>
    /// An angular dimension between two lines, the fourth point closing the second line.
    /// </summary>
    public sealed class SolidEntity : PlotEntity
    {
        public SolidEntity(Vector3 firstPoint, Vector3 secondPoint, Vector3 thirdPoint, Vector3 arcPoint, double offset) : base(EntityKind2.Solid)
        {
            this.FirstPoint = firstPoint;
            this.SecondPoint = secondPoint;
            this.ThirdPoint = thirdPoint;
            this.ArcPoint = arcPoint;
            this.Offset = offset;
        }

        public Vector3 FirstPoint { get; set; }
        public Vector3 SecondPoint { get; set; }
        public Vector3 ThirdPoint { get; set; }
        public Vector3 FourthPoint { get; set; }
        public Vector3 ArcPoint { get; set; }
        public double Offset { get; set; }

        public override object Clone()
        {
            SolidEntity copy = this.CopyDimension(new SolidEntity(this.FirstPoint, this.SecondPoint, this.ThirdPoint, this.ArcPoint, this.Offset));
            copy.FourthPoint = this.FourthPoint;
            return copy;
        }
    }

    /// <summary>
    /// A diametric dimension: centre, diameter and the direction of the measured chord in
    /// degrees.
    /// </summary>
    public sealed class DonutEntity : PlotEntity
    {
        public DonutEntity(Vector3 centerPoint, double diameter, double rotation) : base(EntityKind2.Donut)
        {
            this.CenterPoint = centerPoint;
            this.Diameter = diameter;
            this.Rotation = rotation;
        }

        public Vector3 CenterPoint { get; set; }
        public double Diameter { get; set; }
        public double Rotation { get; set; }

        public override object Clone()
        {
            return this.CopyDimension(new DonutEntity(this.CenterPoint, this.Diameter, this.Rotation));
        }
    }

    /// <summary>
    /// A radial dimension: centre, radius and the direction of the measured radius in degrees.
    /// </summary>
    public sealed class CircleEntity : PlotEntity
    {
        public CircleEntity(Vector3 centerPoint, double radius, double rotation) : base(EntityKind2.Circle)
        {
            this.CenterPoint = centerPoint;
            this.Radius = radius;
            this.Rotation = rotation;
        }

        public Vector3 CenterPoint { get; set; }
        public double Radius { get; set; }
        public double Rotation { get; set; }

        public override object Clone()
        {
            return this.CopyDimension(new CircleEntity(this.CenterPoint, this.Radius, this.Rotation));
        }
    }

    /// <summary>
    /// An angular dimension of three points: the vertex (third point) and a point on each leg.
    /// </summary>
    public sealed class RectangleEntity : PlotEntity
    {
        public RectangleEntity(Vector3 thirdPoint, Vector3 startPoint, Vector3 endPoint, double offset) : base(EntityKind2.Rectangle)
        {
            this.ThirdPoint = thirdPoint;
            this.StartPoint = startPoint;
            this.EndPoint = endPoint;
            this.Offset = offset;
        }

        public Vector3 StartPoint { get; set; }
        public Vector3 EndPoint { get; set; }
        public Vector3 ThirdPoint { get; set; }
        public double Offset { get; set; }

        public override object Clone()
        {
            return this.CopyDimension(new RectangleEntity(this.ThirdPoint, this.StartPoint, this.EndPoint, this.Offset));
        }
    }

    /// <summary>
    /// An ordinate dimension: origin, feature point in the dimension's turned plane axes, the
    /// leader length along the measured axis and the turn in degrees.
    /// </summary>
    public sealed class ArcEntity : PlotEntity
    {
        private readonly ArcSweep sweep;

        public ArcEntity(Vector3 origin, Vector2 featurePoint, double length, double rotation, ArcSweep sweep) : base(EntityKind2.Arc)
        {
            this.Origin = origin;
            this.FeaturePoint = featurePoint;
            this.Length = length;
            this.Angle = rotation;
            this.sweep = sweep;
        }

        public Vector3 Origin { get; set; }
        public Vector2 FeaturePoint { get; set; }
        public double Length { get; set; }
        public double Angle { get; set; }

        /// <summary>
        /// The feature point in world coordinates (code 13).
        /// </summary>
        public Vector3 StartPoint => this.ToWorld(this.FeaturePoint);

        /// <summary>
        /// The leader end in world coordinates (code 14): the feature point moved by Length along
        /// the measured axis.
        /// </summary>
        public Vector3 EndPoint => this.ToWorld(this.IsAxisY ? this.FeaturePoint + new Vector2(0, this.Length) : this.FeaturePoint + new Vector2(this.Length, 0));

        public bool IsAxisY => this.sweep == ArcSweep.Vertical;

        public override object Clone()
        {
            return this.CopyDimension(new ArcEntity(this.Origin, this.FeaturePoint, this.Length, this.Angle, this.sweep));
        }

        /// <summary>
        /// Undoes what the reader does to a point: turns it back by Angle, adds the origin in the
        /// plane of the normal and takes the result to world coordinates.
        /// </summary>
        private Vector3 ToWorld(Vector2 point)
        {
            Vector3 origin = Geometry2.Transform(this.Origin, this.Normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);
            Vector2 turned = Geometry2.Transform(point, this.Angle * (Math.PI / 180), Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset);
            Vector3 local = new Vector3(turned.X + origin.X, turned.Y + origin.Y, origin.Z);
            return Geometry2.Transform(local, this.Normal, Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset);
        }
    }
}
