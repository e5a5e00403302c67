// Stand-in for GpsToolsNET.CustomDatum (GpsTools.NET GPS library, not shipped): the seven parameters of
// a user-defined datum shift that App's HelmertTransform.LoadDatum reads.
namespace GpsToolsNET
{
    public class CustomDatum
    {
        /// <summary>Translation of the datum origin, in metres.</summary>
        public double DeltaX { get; set; }
        public double DeltaY { get; set; }
        public double DeltaZ { get; set; }

        /// <summary>Rotations about the axes, in arc seconds.</summary>
        public double RotX { get; set; }
        public double RotY { get; set; }
        public double RotZ { get; set; }

        /// <summary>Scale difference (the transform applies 1 - ScaleFactor).</summary>
        public double ScaleFactor { get; set; }
    }
}
