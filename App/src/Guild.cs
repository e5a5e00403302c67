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
        /// A geoid model: it gives the height above the geoid for a position. Load reads the grid
        /// file the options name (ChatHandler.GeoidFile) through Geodesy's grid reader into the
        /// program's grid lookup (GridInterpolator); without one, heights stay ellipsoidal.
        /// </summary>
        public sealed class GeoidGrid
        {
            private readonly GridInterpolator grid = new GridInterpolator();

            /// <summary>The height Apply found last.</summary>
            public double Height { get; private set; }

            public bool IsLoaded()
            {
                return this.grid.IsReady;
            }

            /// <summary>Reads the geoid grid file at path (longitude and latitude in degrees, the
            /// geoid's height over the ellipsoid as the first value of each node); false, and no
            /// model, when it is missing or no grid.</summary>
            public bool Load(string path)
            {
                this.grid.IsReady = false;
                using (Geodesy.GeoidGridInterpolator file = new Geodesy.GeoidGridInterpolator(path))
                {
                    if (!file.IsValid())
                    {
                        return false;
                    }
                    int columns = file.ColumnCount, rows = file.RowCount;
                    this.grid.Reset();
                    this.grid.StartLongitude = file.MinX;
                    this.grid.StartLatitude = file.MinY;
                    this.grid.LongitudeStep = Geometry.ToRadians(file.CellWidth);
                    this.grid.LatitudeStep = Geometry.ToRadians(file.CellHeight);
                    this.grid.LongitudeCount = columns;
                    this.grid.LatitudeCount = rows;
                    this.grid.PrimaryValues = new double[columns * rows];
                    // The lookup's columns run from the largest longitude down; a node without
                    // data gives no height.
                    for (int i = 0; i < columns; i++)
                    {
                        for (int j = 0; j < rows; j++)
                        {
                            double undulation, unused;
                            this.grid.PrimaryValues[j + i * rows] = file.TryReadNode(columns - 1 - i, j, out undulation, out unused) ? undulation : double.NaN;
                        }
                    }
                    this.grid.SetPrimaryCell();
                    this.grid.IsReady = true;
                }
                return true;
            }

            /// <summary>Finds the height above the geoid of position (radians, ellipsoidal
            /// height); false when no model covers it.</summary>
            public bool Apply(BoundsInfo position)
            {
                double undulation;
                if (!this.grid.IsReady || !this.grid.TryInterpolate(position.Longitude, position.Latitude, out undulation) || double.IsNaN(undulation))
                {
                    return false;
                }
                this.Height = position.Altitude - undulation;
                return true;
            }
        }
    }
}
