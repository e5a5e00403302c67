using System;

namespace Geodesy
{
    /// <summary>
    /// Plane similarity (2D Helmert) shift: x' = A + s(x cos θ - y sin θ), y' = B + s(x sin θ + y cos θ),
    /// with the scale s = 1 + C·10⁻⁶ (C in parts per million) and the rotation θ = D arc seconds.
    /// </summary>
    internal sealed class PolynomialShift
    {
        private double shiftX;

        private double shiftY;

        private double scaledCos;

        private double scaledSin;

        public PolynomialShift(double a, double b, double c, double d)
        {
            this.shiftX = a;
            this.shiftY = b;
            double scale = 1 + c * 1E-6;
            double rotation = d / 3600.0 * Math.PI / 180.0;
            this.scaledCos = scale * Math.Cos(rotation);
            this.scaledSin = scale * Math.Sin(rotation);
        }

        public void Apply(double x, double y, out double shiftedX, out double shiftedY)
        {
            shiftedX = this.shiftX + this.scaledCos * x - this.scaledSin * y;
            shiftedY = this.shiftY + this.scaledSin * x + this.scaledCos * y;
        }
    }
}
