/*
 * A named, mutable bag of viewing parameters: a target point and direction, width and height,
 * rotation, lens length, front and back clip distances and a boundary shape. No setter validates
 * its value or ties it to another, so Width and Height, for example, may be set independently and
 * to any number, and the clip planes need not be ordered.
 */
namespace Geometry
{
    public sealed class PlotSettings : NamedComponent
    {
        private double rotation;

        private CurveShape boundary;

        private double frontClipPlane;

        private double backClipPlane;

        /// <summary>
        /// The defaults put the target at the origin looking along +Z, with a 1 by 1 extent and a
        /// lens length of 40. Rotation and both clip planes start at 0, and Boundary starts at
        /// null.
        /// </summary>
        private Vector3 target = Vector3.Zero;

        private Vector3 direction = Vector3.UnitZ;

        private double height = 1.0;

        private double width = 1.0;

        private double lensLength = 40.0;
        public Vector3 Target
        {
            get => target;
            set => target = value;
        }

        public Vector3 Direction
        {
            get => direction;
            set => direction = value;
        }

        public double Height
        {
            get => height;
            set => height = value;
        }

        public double Width
        {
            get => width;
            set => width = value;
        }

        public double Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        public CurveShape Boundary
        {
            get => boundary;
            set => boundary = value;
        }

        public double LensLength
        {
            get => lensLength;
            set => lensLength = value;
        }

        public double FrontClipPlane
        {
            get
            {
                return frontClipPlane;
            }
            set
            {
                frontClipPlane = value;
            }
        }

        public double BackClipPlane
        {
            get
            {
                return backClipPlane;
            }
            set
            {
                backClipPlane = value;
            }
        }

        public PlotSettings(string name)
            : base(name, TextResources.GetText(1672), true)
        {
            // Every instance is unreserved regardless of name.
            isReserved = false;
        }
    }
}
