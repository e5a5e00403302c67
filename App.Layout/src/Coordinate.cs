/*
 * Holds a longitude, latitude and optional altitude, and writes them as one element. The element's
 * text is the longitude, then the latitude, then the altitude when it is set, joined by a
 * separator taken from StringTable.
 */
using System.Globalization;
using System.Xml;

namespace App.Layout
{
    public sealed class Coordinate : GeoElement
    {
        public Longitude Lon;
        public Latitude Lat;
        public float Altitude;

        /// <summary>
        /// NaN marks an unset altitude, which ToCoordinateString leaves out.
        /// </summary>
        public Coordinate(Latitude lat, Longitude lon) : this(lat, lon, float.NaN)
        {
        }

        public Coordinate(Latitude lat, Longitude lon, float altitude)
        {
            this.Altitude = altitude;
            this.Lat = lat;
            this.Lon = lon;
        }

        public override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteElementString(StringTable.GetString(521), this.ToCoordinateString());
        }

        public string ToCoordinateString()
        {
            string text = Lon.ToString() + StringTable.GetString(518) + Lat.ToString();
            // Single.Equals treats NaN as equal to NaN, so this test detects the unset altitude; a
            // != comparison would not.
            if (!Altitude.Equals(float.NaN))
            {
                // The invariant culture keeps a period as the decimal separator whatever the
                // current culture is.
                text = text + StringTable.GetString(518) + Altitude.ToString(CultureInfo.InvariantCulture);
            }
            return text;
        }
    }
}
