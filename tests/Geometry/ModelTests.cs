using System;
using Geometry;
using Xunit;

namespace Tests.Geometry
{
    public class ModelTests
    {
        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.X, actual.X, 12);
            Assert.Equal(expected.Y, actual.Y, 12);
            Assert.Equal(expected.Z, actual.Z, 12);
        }

        [Fact]
        public void VectorProductsDistancesAndNormalizing()
        {
            Near(Vector3.UnitZ, Vector3.CrossProduct(Vector3.UnitX, Vector3.UnitY));
            Near(new Vector3(-3, 6, -3), Vector3.CrossProduct(new Vector3(1, 2, 3), new Vector3(4, 5, 6)));
            Assert.True(Vector3.ArePerpendicular(new Vector3(1, 1, 0), new Vector3(-2, 2, 5)));
            Assert.False(Vector3.ArePerpendicular(new Vector3(1, 1, 0), new Vector3(1, 0, 0)));
            Assert.Equal(5.0, Vector3.DistanceTo(new Vector3(1, 1, 1), new Vector3(4, 5, 1)), 12);
            Near(new Vector3(2, 0, 0), Vector3.Midpoint(Vector3.Zero, new Vector3(4, 0, 0)));
            var v = new Vector3(3, 0, 4);
            v.Normalize();
            Near(new Vector3(0.6, 0, 0.8), v);
            Assert.Equal(Math.PI / 4, Vector2.AngleBetween(Vector2.Zero, new Vector2(1, 1)), 12);
            Assert.Equal(1.5 * Math.PI, Vector2.AngleBetween(new Vector2(1, 1), new Vector2(1, 0)), 12);
        }

        [Fact]
        public void MatricesMultiplyTransposeAndTurn()
        {
            Matrix3x3 turn = Matrix3x3.Multiply(Matrix3x3.RotationZ(0.3), Matrix3x3.RotationZ(0.4));
            Matrix3x3 expected = Matrix3x3.RotationZ(0.7);
            Assert.Equal(expected.M11, turn.M11, 12);
            Assert.Equal(expected.M12, turn.M12, 12);
            Assert.Equal(expected.M21, turn.M21, 12);
            // The first row is the turned X axis, and a turn times its transpose is the identity.
            Near(new Vector3(0, 1, 0), Matrix3x3.Multiply(Matrix3x3.RotationZ(Math.PI / 2).Transpose(), Vector3.UnitX));
            Matrix3x3 identity = Matrix3x3.Multiply(expected, expected.Transpose());
            Assert.Equal(1.0, identity.M11, 12);
            Assert.Equal(0.0, identity.M12, 12);
            Assert.Equal(1.0, identity.M33, 12);
        }

        [Fact]
        public void PlaneSystemsFollowTheArbitraryAxisRule()
        {
            // For +Z the object system is the world system.
            Near(new Vector3(1, 2, 3), Geometry2.Transform(new Vector3(1, 2, 3), Vector3.UnitZ, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale));
            // For -Z the object X axis is world -X (Y × N, since N is within 1/64 of Z).
            Matrix3x3 axes = Geometry2.ArbitraryAxis(new Vector3(0, 0, -1));
            Near(new Vector3(-1, 0, 0), new Vector3(axes.M11, axes.M12, axes.M13));
            Near(new Vector3(-1, 2, -3), Geometry2.Transform(new Vector3(1, 2, 3), new Vector3(0, 0, -1), Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale));
            // Otherwise X is Z × N: for N = +X the object axes are world Y, Z, X.
            Near(new Vector3(2, 3, 1), Geometry2.Transform(new Vector3(1, 2, 3), Vector3.UnitX, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale));
            var normal = new Vector3(0.3, -0.5, 0.8);
            var point = new Vector3(7, -2, 4);
            var local = Geometry2.Transform(point, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);
            Near(point, Geometry2.Transform(local, normal, Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset));
            // Plane points turn by +rotation into the world and back by -rotation.
            Vector2 world = Geometry2.Transform(new Vector2(1, 0), Math.PI / 2, Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset);
            Assert.Equal(0.0, world.X, 12);
            Assert.Equal(1.0, world.Y, 12);
            Vector2 back = Geometry2.Transform(new Vector2(1, 0), Math.PI / 2, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);
            Assert.Equal(-1.0, back.Y, 12);
        }

        [Fact]
        public void AnglesAreKeptWithinOneTurn()
        {
            Assert.Equal(270.0, Geometry2.NormalizeAngle(-90), 12);
            Assert.Equal(90.0, Geometry2.NormalizeAngle(450), 12);
            Assert.Equal(0.0, Geometry2.NormalizeAngle(360), 12);
            var line = new ViewCoordinates { Angle = -45 };
            Assert.Equal(315.0, line.Angle, 12);
        }

        [Fact]
        public void ClippingRectangleHoldsTwoCornersAndClonesItsVertexList()
        {
            var boundary = new Polygon(-0.5, -0.5, 640, 480);
            Assert.Equal(PolygonKind.Rectangular, boundary.Type);
            Assert.Equal(2, boundary.Vertexes.Count);
            Assert.Equal(639.5, boundary.Vertexes[1].X);
            Assert.Equal(479.5, boundary.Vertexes[1].Y);
            var copy = (Polygon)boundary.Clone();
            copy.Vertexes.Add(new Vector2(1, 1));
            Assert.Equal(2, boundary.Vertexes.Count);
        }

        [Fact]
        public void DrawingObjectsStopAtTheUnshippedTextTable()
        {
            // Every drawing object and table entry takes its code name from TextResources, whose
            // encrypted resource is not shipped, so making one stops in its type initialiser.
            var stop = Assert.Throws<TypeInitializationException>(() => new LineEntity());
            Assert.Equal("Geometry.TextResources", stop.TypeName);
            var drawing = new CacheHost();
            Assert.Throws<TypeInitializationException>(() => drawing.SettingsTable.Attach(new ConnectionOptions("survey")));
            Assert.Equal(0, drawing.SettingsTable.Count);
        }
    }
}
