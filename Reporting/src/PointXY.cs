/*
 * Mutable value type for a 2D point with public X and Y.
 */
namespace Reporting
{
 public struct PointXY
    {
        public double X;

        public double Y;

        public PointXY(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
