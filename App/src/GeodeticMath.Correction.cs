namespace App
{
    internal static partial class GeodeticMath
    {
        /// <summary>The correction of a plane-projected position: the program holds no correction model of that plane, so it stays as it is.</summary>
        public static void ApplyCorrection(ref double x, ref double y, ref double z)
        {
        }
    }
}
