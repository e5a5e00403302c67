/*
 * Plain value type holding minimum and maximum X and Y; the constructor does not require a minimum
 * to be below its maximum.
 */
namespace Reporting
{
 public struct BoundingBox
    {
        public double XMin;

        public double YMin;


        public double XMax;

        public double YMax;

        public BoundingBox(double xMin, double yMin, double xMax, double yMax)
        {
            XMin = xMin;
            YMin = yMin;
            XMax = xMax;
            YMax = yMax;
        }
    }
}
