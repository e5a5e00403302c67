/*
 * Represents a named local coordinate frame made of an origin, three axis vectors and an elevation
 * value. The axes come from one of three sources: two perpendicular directions, a direction plus a
 * second vector, or the rows of a rotation matrix built around a normal. Origin and Elevation are
 * freely settable. The axes are exposed read-only and change only through SetEndpoints or the
 * factories.
 */
using System;

namespace Geometry
{
    public sealed class Transform2D : NamedComponent
    {
        private Vector3 origin;

        private Vector3 xAxis;

        private Vector3 yAxis;

        private Vector3 zAxis;

        private double elevation;

        public Vector3 Origin
        {
            get => origin;
            set => origin = value;
        }

        public Vector3 XAxis => xAxis;

        public Vector3 YAxis => yAxis;

        public Vector3 ZAxis => zAxis;

        public double Elevation
        {
            get
            {
                return elevation;
            }
            set
            {
                elevation = value;
            }
        }

        public Transform2D(string name)
            : base(name, TextResources.GetText(1681), true)
        {
            origin = Vector3.Zero;
            xAxis = Vector3.UnitX;
            yAxis = Vector3.UnitY;
            zAxis = Vector3.UnitZ;
        }


        public Transform2D(string name, Vector3 origin, Vector3 xDirection, Vector3 yDirection)
            : base(name, TextResources.GetText(1681), true)
        {
            // Perpendicularity is checked on the raw inputs before normalizing; a failing pair
            // throws ArgumentException with no field assigned.
            if (!Vector3.ArePerpendicular(xDirection, yDirection))
            {
                throw new ArgumentException(TextResources.GetText(12180));
            }
            this.origin = origin;
            xAxis = xDirection;
            xAxis.Normalize();
            yAxis = yDirection;
            yAxis.Normalize();
            // With both axes unit length and perpendicular, their cross product is a unit Z axis:
            // X = (1,0,0) and Y = (0,1,0) give Z = (0,0,1).
            zAxis = Vector3.CrossProduct(xAxis, yAxis);
        }

        /// <summary>
        /// Rebuilds the axes as the four-argument constructor does but keeps Origin and Elevation.
        /// If the check fails, the old axes stay unchanged.
        /// </summary>
        public void SetEndpoints(Vector3 xDirection, Vector3 yDirection)
        {
            if (!Vector3.ArePerpendicular(xDirection, yDirection))
            {
                throw new ArgumentException(TextResources.GetText(12180));
            }
            xAxis = xDirection;
            xAxis.Normalize();
            yAxis = yDirection;
            yAxis.Normalize();
            zAxis = Vector3.CrossProduct(xAxis, yAxis);
        }

        public static Transform2D CreateFromPoints(string name, Vector3 origin, Vector3 xDirection, Vector3 pointOnPlane)
        {
            Transform2D result = new Transform2D(name);
            result.origin = origin;
            result.xAxis = xDirection;
            result.xAxis.Normalize();
            // pointOnPlane is used directly as a vector, not relative to origin. For example,
            // xDirection (2,0,0) and pointOnPlane (0,3,0) give Z = (0,0,6), normalized to (0,0,1).
            result.zAxis = Vector3.CrossProduct(xDirection, pointOnPlane);
            result.zAxis.Normalize();
            // Y is rebuilt from Z and the unit X, so it is perpendicular to both even when
            // pointOnPlane was not; continuing the example, (0,0,1) × (1,0,0) = (0,1,0).
            result.yAxis = Vector3.CrossProduct(result.zAxis, result.xAxis);
            return result;
        }

        public static Transform2D CreateRotated(string name, Vector3 origin, Vector3 normal, double rotation)
        {
            Matrix3x3 matrix = Geometry2.ArbitraryAxis(normal);
            Matrix3x3 transform = Matrix3x3.RotationZ(rotation);
            // The Z rotation is the left factor, so the in-plane turn combines with the frame that
            // ArbitraryAxis builds for the normal.
            transform = Matrix3x3.Multiply(transform, matrix);
            Transform2D result = new Transform2D(name);
            result.origin = origin;
            // Rows of the combined matrix become the X, Y and Z axes, and Elevation keeps its
            // default of 0.
            result.xAxis = new Vector3(transform.M11, transform.M12, transform.M13);
            result.yAxis = new Vector3(transform.M21, transform.M22, transform.M23);
            result.zAxis = new Vector3(transform.M31, transform.M32, transform.M33);
            return result;
        }
    }
}
