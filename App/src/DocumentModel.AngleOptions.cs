namespace App
{
    public partial class DocumentModel
    {
        /// <summary>The sense angles are counted in (AngleDirection: 0 counterclockwise, 1
        /// clockwise, as a bearing from north).</summary>
        public sealed partial class HeadingOptions
        {
            public int AngleDirection { get; set; } = 1;

            /// <summary>The display format of fixed values (the free station's coordinates).</summary>
            public OptionLimit Fixed { get { return this.Format; } }
        }

        /// <summary>The units and the origin and sense of the angles the intersection screen's
        /// second page takes its lengths and angles in.</summary>
        public sealed partial class EditorOptions
        {
            public int LengthUnit { get; set; }
            public int AngleUnit { get; set; }
            public int AngleOrigin { get; set; } = 1;
            public int AngleDirection { get; set; } = 1;
        }

        /// <summary>The decimals lengths (Distance, LengthDecimals) and angles (Angle) are typed
        /// with on the intersection screen.</summary>
        public sealed partial class DisplayOptions
        {
            public int Distance { get { return this.LengthDecimals; } }
            public int Angle { get { return this.AngleDecimals; } }
        }

        /// <summary>The decimals the way-to-target screen shows its distance with.</summary>
        public sealed partial class FormatOptions
        {
            public int Precision { get; set; } = 3;
        }
    }
}
