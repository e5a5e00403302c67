namespace Import
{
    /// <summary>A section point. A struct: copies are independent and two equal pairs are equal.</summary>
    internal struct Coordinate
    {
        public double X;
        public double Y;

        public Coordinate(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
