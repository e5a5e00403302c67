namespace App
{
    public partial class DocumentModel
    {
        /// <summary>The other names the data transfer panel reads the units of its angle and
        /// length fields by.</summary>
        public sealed partial class HeadingOptions
        {
            public int MaterialDataSource { get { return this.AngleUnit; } }
            public int GPSCoordinatesDataSource { get { return this.LengthUnit; } }
        }

        /// <summary>The other names the detail screen reads the value fields' format by, and the
        /// units it keeps with its rate and density fields.</summary>
        public sealed partial class ValueFormat
        {
            public int LengthUnit { get { return this.Unit; } }
            public int DecimalPlaces { get { return this.Decimals; } }
            public int RateScale { get { return this.Decimals; } }
            public int Fine { get { return this.Decimals; } }

            /// <summary>The unit of rates, kept with the rate field.</summary>
            public int RateUnit { get; set; }

            /// <summary>The kind of unit of densities and its base unit, kept with the density field.</summary>
            public int UnitKind { get; set; }
            public int BaseUnit { get; set; }
        }
    }
}
