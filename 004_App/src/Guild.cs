namespace App
{
    /// <summary>
    /// The geoid settings (DataImporter.Guild): the geoid model heights are reduced with, and the
    /// offset stored with a reduced height. The drawing keeps it as one record.
    /// </summary>
    public sealed partial class Guild
    {
        private readonly GeoidGrid geoidModel = new GeoidGrid();

        public GeoidGrid GeoidModel { get { return this.geoidModel; } }

        /// <summary>The offset between the model's heights and the local heights.</summary>
        public float Offset { get; set; }

        /// <summary>The drawing record's time stamp.</summary>
        public long Timestamp { get; set; }

        /// <summary>
        /// A geoid model: it gives the height above the geoid for a position. No geoid grid is
        /// shipped with the program, so none is loaded and heights stay ellipsoidal.
        /// </summary>
        public sealed class GeoidGrid
        {
            /// <summary>The height Apply found last.</summary>
            public double Height { get; private set; }

            public bool IsLoaded()
            {
                return false;
            }

            /// <summary>Finds the height above the geoid of position; false when no model covers
            /// it.</summary>
            public bool Apply(BoundsInfo position)
            {
                return false;
            }
        }
    }
}
