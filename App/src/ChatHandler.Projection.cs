namespace App
{
    /// <summary>
    /// The drawing's projection (DataImporter.Clock projects with it while IsProjectionSet): a
    /// transverse Mercator on the WGS84 ellipsoid with its central meridian and origin latitude
    /// (degrees) and its false easting and northing (metres).
    /// </summary>
    public sealed partial class ChatHandler
    {
        public double CentralMeridian { get; set; }
        public double OriginLatitude { get; set; }
        public double FalseEasting { get; set; }
        public double FalseNorthing { get; set; }

        /// <summary>The geoid grid file of the data folder heights are reduced with
        /// (DataImporter.Guild); none: heights stay ellipsoidal.</summary>
        public string GeoidFile { get; set; }
    }
}
