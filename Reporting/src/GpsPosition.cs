namespace Reporting
{
    /// <summary>
    /// A geodetic position: latitude and longitude as the host passes them, and the height.
    /// </summary>
    public struct GpsPosition
    {
        public double Latitude;
        public double Longitude;
        public double Height;

        public GpsPosition(double latitude, double longitude, double height)
        {
            Latitude = latitude;
            Longitude = longitude;
            Height = height;
        }
    }
}
