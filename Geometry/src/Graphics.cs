/*
 * Defines three data types for a drawing model: a view state (angle, origin, delta, dash list), an
 * image-placing entity whose drawn size comes from its Handler's Width and Height times its
 * Resolution, and a polygon boundary stored either as two rectangle corners or as three or more
 * vertices. Angles set through Angle and Rotation pass through Geometry2.NormalizeAngle. Marker
 * keeps a clipping boundary that defaults to the Handler's full extent shifted by half a unit. Its
 * Clone gives the copy its own boundary through Polygon.Clone.
 */
using System;
using System.Collections.Generic;

namespace Geometry {
    /// <summary>
    /// Starts with a zero angle and zero vectors and an empty dash list; DashPattern returns the
    /// stored list reference, so a caller's edits to it change this object.
    /// </summary>
    public sealed class ViewCoordinates {
        private double angle;
        private Vector2 origin;
        private Vector2 delta;
        private List<double> dashPattern;

        public ViewCoordinates() {
            angle = 0;
            origin = Vector2.Zero;
            delta = Vector2.Zero;
            dashPattern = new List<double>();
        }

        public double Angle {
            get { return angle; }
            set { angle = Geometry2.NormalizeAngle(value); }
        }

        public Vector2 Origin {
            get { return origin; }
            set { origin = value; }
        }

        public Vector2 Delta {
            get { return delta; }
            set { delta = value; }
        }

        public List<double> DashPattern {
            get { return dashPattern; }
            set { dashPattern = value; }
        }
    }

    public sealed partial class Marker : Entity {
        private Vector3 position;
        private double width;
        private double height;
        private double rotation;
        private Handler definition;
        private bool clipping;
        private float brightness;
        private float contrast;
        private float fade;
        private EdgeFlags displayOptions;
        private Polygon clippingBoundary;

        /// <summary>
        /// Leaves every field at its default; Clone uses it and then sets each property itself.
        /// </summary>
        internal Marker() : base(EntityKind.Image, TextResources.GetText(3403)) {
        }

        public Marker(Handler definition, Vector3 position) : base(EntityKind.Image, TextResources.GetText(3403)) {
            this.definition = definition;
            this.position = position;
            // Width is the Handler's Width times Resolution.X, e.g. 200 * 0.5 = 100; height is
            // derived the same way on the Y axis.
            width = definition.Width * definition.Resolution.X;
            height = definition.Height * definition.Resolution.Y;
            rotation = 0;
            clipping = false;
            brightness = 50f;
            contrast = 50f;
            fade = 0f;
            displayOptions = EdgeFlags.ShowImage | EdgeFlags.ShowImageWhenNotAligned | EdgeFlags.UseClippingBoundary;
            // The second corner is (Width - 0.5, Height - 0.5), so with Width 200 and Height 100
            // the default boundary runs from (-0.5, -0.5) to (199.5, 99.5).
            clippingBoundary = new Polygon(-0.5, -0.5, definition.Width, (double)definition.Height);
        }

        public Vector3 Position {
            get { return position; }
            set { position = value; }
        }

        public double Height {
            get { return height; }
            // The internal setters write the value straight to the field without checks; in this
            // code only Clone uses them.
            internal set { height = value; }
        }

        public double Width {
            get { return width; }
            internal set { width = value; }
        }

        public double Rotation {
            get { return rotation; }
            set { rotation = Geometry2.NormalizeAngle(value); }
        }

        public Handler Definition {
            get { return definition; }
            internal set { definition = value; }
        }

        public bool Clipping {
            get { return clipping; }
            set { clipping = value; }
        }

        public float Brightness {
            get { return brightness; }
            set {
                // Brightness, Contrast and Fade each accept only 0 to 100 inclusive and throw
                // otherwise, leaving the old value in place.
                if (value < 0f || value > 100f) {
                    throw new ArgumentOutOfRangeException(TextResources.GetText(1), TextResources.GetText(7922));
                }
                brightness = value;
            }
        }

        public float Contrast {
            get { return contrast; }
            set {
                if (value < 0f || value > 100f) {
                    throw new ArgumentOutOfRangeException(TextResources.GetText(1), TextResources.GetText(8017));
                }
                contrast = value;
            }
        }

        public float Fade {
            get { return fade; }
            set {
                if (value < 0f || value > 100f) {
                    throw new ArgumentOutOfRangeException(TextResources.GetText(1), TextResources.GetText(8108));
                }
                fade = value;
            }
        }

        public EdgeFlags DisplayOptions {
            get { return displayOptions; }
            set { displayOptions = value; }
        }

        public Polygon ClippingBoundary {
            get { return clippingBoundary; }
            set {
                // A null value restores the default rectangle, which reads definition, so a
                // Handler must be set first; Clone assigns Definition before ClippingBoundary.
                clippingBoundary = value ?? new Polygon(-0.5, -0.5, definition.Width, (double)definition.Height);
            }
        }

        public void Resize(Vector2 scale) {
            Resize(scale.X, scale.Y);
        }

        public void Resize(double scale) {
            Resize(scale, scale);
        }

        /// <summary>
        /// The scale applies to the Handler's base size, not the current size: Resize(2) twice
        /// leaves width at Width * Resolution.X * 2, not four times that.
        /// </summary>
        public void Resize(double scaleX, double scaleY) {
            width = definition.Width * definition.Resolution.X * scaleX;
            height = definition.Height * definition.Resolution.Y * scaleY;
        }

        /// <summary>
        /// The copy shares the same Handler but gets its own boundary polygon; range-checked values
        /// pass their setters because they were already in range.
        /// </summary>
        public override object Clone() {
            Marker copy = new Marker();
            copy.Layer = layer;
            copy.Linetype = linetype;
            copy.Color = color;
            copy.Lineweight = lineweight;
            copy.Transparency = transparency;
            copy.LinetypeScale = linetypeScale;
            copy.Normal = normal;
            copy.Position = position;
            copy.Height = height;
            copy.Width = width;
            copy.Rotation = rotation;
            copy.Definition = definition;
            copy.Clipping = clipping;
            copy.Brightness = brightness;
            copy.Contrast = contrast;
            copy.Fade = fade;
            copy.DisplayOptions = displayOptions;
            copy.ClippingBoundary = (Polygon)clippingBoundary.Clone();
            return copy;
        }
    }

    public sealed class Polygon : ICloneable {
        private PolygonKind type;
        private List<Vector2> vertexes;

        internal Polygon() {
        }

        public Polygon(double x, double y, double width, double height) {
            type = PolygonKind.Rectangular;
            // Stores only two corners, (x, y) and (x + width, y + height), marked Rectangular.
            vertexes = new List<Vector2> { new Vector2(x, y), new Vector2(x + width, y + height) };
        }

        public Polygon(Vector2 firstCorner, Vector2 secondCorner) {
            type = PolygonKind.Rectangular;
            vertexes = new List<Vector2> { firstCorner, secondCorner };
        }

        public Polygon(List<Vector2> vertexes) {
            // Fewer than three points cannot enclose an area, so they throw; the caller's list is
            // kept as the same reference, not copied.
            if (vertexes.Count < 3) {
                throw new ArgumentException(TextResources.GetText(8191), TextResources.GetText(8383));
            }
            type = PolygonKind.Polygonal;
            this.vertexes = vertexes;
        }

        public PolygonKind Type {
            get { return type; }
            internal set { type = value; }
        }

        public List<Vector2> Vertexes {
            get { return vertexes; }
            internal set { vertexes = value; }
        }

        /// <summary>
        /// Builds a new vertex list, so adding or removing points on the copy leaves the original's
        /// list untouched.
        /// </summary>
        public object Clone() {
            List<Vector2> copyVertexes = new List<Vector2>();
            copyVertexes.AddRange(vertexes);
            Polygon copy = new Polygon();
            copy.Type = type;
            copy.Vertexes = copyVertexes;
            return copy;
        }
    }
}
