namespace App
{
    internal static partial class GeodeticMath
    {
        /// <summary>The correction of a projected map position: the drawing defines none, so the
        /// position stays as it is.</summary>
        public static void ApplyCorrection(ref double x, ref double y, ref double z)
        {
        }
    }
}
