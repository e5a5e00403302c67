namespace App
{
    /// <summary>A point or vector in three dimensions, such as an earth-centred (ECEF) position.</summary>
    public struct Vector3
    {
        public double X;
        public double Y;
        public double Z;
    }
}
