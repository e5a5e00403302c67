namespace App
{
    /// <summary>
    /// A point of a plane adjustment (LeastSquaresSolver): its number, its coordinates (the
    /// approximate ones until the solve, the adjusted ones after) and their standard deviations.
    /// A fixed point keeps its coordinates and has no deviations.
    /// </summary>
    internal sealed partial class Matrix
    {
        public readonly int Id;
        public readonly bool IsFixed;
        public double X;
        public double Y;
        public double StdDevX;
        public double StdDevY;

        public Matrix(int id, double x, double y, bool isFixed) : this(2, 1)
        {
            this.Id = id;
            this.X = x;
            this.Y = y;
            this.IsFixed = isFixed;
        }
    }
}
