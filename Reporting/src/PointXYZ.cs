/*
 * Mutable value type for a 3D point; the loader reads its Z for 3D records.
 */
namespace Reporting
{
 public struct PointXYZ
    {
        public double X;

        public double Y;

        public double Z;

        public PointXYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
