/*
 * Parses a buffer into bounds, a point count and one flat array of 2-D points, tagged Value8, with
 * no split into parts. The constructor checks the fixed 48-byte head and reads the count. It
 * requires an exact length match before it allocates and reads the points.
 */
namespace Reporting
{
    using System;

    public sealed class WrappedKeyRecord : RecordBase
    {
        private BoundingBox header;
        private int pointCount;
        private PointXY[] points;

        protected internal WrappedKeyRecord(int recordId, System.Collections.Specialized.StringDictionary attributes, byte[] data) : base(ObservationKind.Value8, recordId, attributes)
        {
            if (data == null)
            {
                throw new ArgumentNullException(EmbeddedStrings.GetString(0x1a59));
            }
            // 48 bytes cover the 12 leading bytes, the bounds read from offset 12 and the count at
            // 44.
            if (data.Length < 0x30)
            {
                throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
            }
            this.header = this.ReadBoundingBox(data, 12, ToggleState.Enabled);
            this.pointCount = EndianBitConverter.ReadInt32(data, 0x2c, ToggleState.Enabled);
            // Long arithmetic keeps a huge count from overflowing; 3 points need exactly 96 bytes,
            // and a negative count is rejected before the array is allocated.
            if ((this.pointCount < 0) || (data.Length != (0x30L + (0x10L * this.pointCount))))
            {
                throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
            }
            this.points = new PointXY[this.pointCount];
            for (int i = 0; i < this.pointCount; i++)
            {
                // Point i has X at 48 + 16i and Y eight bytes later, so the last of 3 points reads
                // 80 and 88.
                this.points[i] = new PointXY(EndianBitConverter.ReadDouble(data, 0x30 + (0x10 * i), ToggleState.Enabled), EndianBitConverter.ReadDouble(data, 0x38 + (0x10 * i), ToggleState.Enabled));
            }
        }

        public BoundingBox Bounds
        {
            get
            {
                return this.header;
            }
        }

        /// <summary>
        /// Always equals Points.Length, since the array is sized from this count.
        /// </summary>
        public int PointCount
        {
            get
            {
                return this.pointCount;
            }
        }

        public PointXY[] Points
        {
            get
            {
                return this.points;
            }
        }
    }
}
