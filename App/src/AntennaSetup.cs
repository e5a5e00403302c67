namespace App
{
    /// <summary>The antenna of a GNSS point: its height, its offset and, when one was measured,
    /// the slant height.</summary>
    public struct AntennaSetup
    {
        public double Height;
        public double Offset;
        public Measurement Slant;

        public static AntennaSetup Read(IPathStream stream)
        {
            AntennaSetup antenna = default(AntennaSetup);
            antenna.Height = stream.ReadDouble();
            antenna.Offset = stream.ReadDouble();
            antenna.Slant = stream.ReadMeasurement();
            return antenna;
        }

        public void Write(IPathStream stream)
        {
            stream.WriteDouble(this.Height);
            stream.WriteDouble(this.Offset);
            stream.WriteMeasurement(this.Slant);
        }
    }
}
