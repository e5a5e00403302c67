namespace App
{
    /// <summary>
    /// A point of the map's selection (DataImporter.Clock.Channel): the branch of the current
    /// layer it was stationed on (selected_type), its stationing as "point number@metres"
    /// (msur_num), its grid position (position_mm: easting, northing, height) and its
    /// geographic one (angles: latitude Dg and longitude Dl, degrees), and whether the user set
    /// it and wants it kept.
    /// </summary>
    public sealed partial class Observation
    {
        public string selected_type = "";
        public string msur_num = "";
        public readonly GridPosition position_mm = new GridPosition();
        public readonly GeographicPosition angles = new GeographicPosition();
        public bool user_preferences;
        public bool keep_user_preferences;

        public sealed class GridPosition
        {
            public double E;
            public double N;
            public double Z;
        }

        public sealed class GeographicPosition
        {
            public double Dg;
            public double Dl;
        }
    }
}
