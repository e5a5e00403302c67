namespace Reporting
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Base of the shape record classes. Every record's data starts with the 8-byte record header
    /// and the 4-byte shape type, so its own fields begin at offset 12. The helpers decode the
    /// part-based layouts: bounding box at 12, part count at 44, point count at 48, the part start
    /// indices from 52, then 16 bytes per X/Y point; the Z kinds add a Z range and one Z per point
    /// after the points, and may end with a measure block of the same form.
    /// </summary>
    public abstract class RecordBase : IShapeRecord
    {
        private ObservationKind kind;

        /// <summary>
        /// The record number and attributes are not kept: no caller reads them back.
        /// </summary>
        protected RecordBase(ObservationKind kind, int recordId, System.Collections.Specialized.StringDictionary attributes)
        {
            this.kind = kind;
        }

        public ObservationKind Kind
        {
            get { return this.kind; }
            protected set { this.kind = value; }
        }

        public ObservationKind ShapeType
        {
            get { return this.kind; }
        }

        protected BoundingBox ReadBoundingBox(byte[] data, int offset, ToggleState state)
        {
            return new BoundingBox(EndianBitConverter.ReadDouble(data, offset, state), EndianBitConverter.ReadDouble(data, offset + 8, state),
                EndianBitConverter.ReadDouble(data, offset + 16, state), EndianBitConverter.ReadDouble(data, offset + 24, state));
        }

        protected void ReadParts(byte[] data, out BoundingBox bounds, out List<PointXY[]> parts)
        {
            int pointCount;
            int[] starts = this.ReadPartStarts(data, false, out bounds, out pointCount);
            parts = new List<PointXY[]>(starts.Length);
            for (int i = 0; i < starts.Length; i++)
            {
                PointXY[] partPoints = new PointXY[PartEnd(starts, i, pointCount) - starts[i]];
                for (int j = 0; j < partPoints.Length; j++)
                {
                    int offset = PointOffset(starts, starts[i] + j);
                    partPoints[j] = new PointXY(EndianBitConverter.ReadDouble(data, offset, ToggleState.Enabled), EndianBitConverter.ReadDouble(data, offset + 8, ToggleState.Enabled));
                }
                parts.Add(partPoints);
            }
        }

        protected void ReadPartsZ(byte[] data, out BoundingBox bounds, out List<PointXYZ[]> parts)
        {
            int pointCount;
            int[] starts = this.ReadPartStarts(data, true, out bounds, out pointCount);
            // The Z values follow the points and the 16-byte Z range.
            int zOffset = PointOffset(starts, pointCount) + 0x10;
            parts = new List<PointXYZ[]>(starts.Length);
            for (int i = 0; i < starts.Length; i++)
            {
                PointXYZ[] partPoints = new PointXYZ[PartEnd(starts, i, pointCount) - starts[i]];
                for (int j = 0; j < partPoints.Length; j++)
                {
                    int index = starts[i] + j;
                    int offset = PointOffset(starts, index);
                    partPoints[j] = new PointXYZ(EndianBitConverter.ReadDouble(data, offset, ToggleState.Enabled), EndianBitConverter.ReadDouble(data, offset + 8, ToggleState.Enabled),
                        EndianBitConverter.ReadDouble(data, zOffset + (8 * index), ToggleState.Enabled));
                }
                parts.Add(partPoints);
            }
        }

        /// <summary>
        /// Checks the record length against its counts, as the other record classes do, and
        /// returns the part start indices, which must not decrease.
        /// </summary>
        private int[] ReadPartStarts(byte[] data, bool hasZ, out BoundingBox bounds, out int pointCount)
        {
            if (data == null)
            {
                throw new ArgumentNullException(EmbeddedStrings.GetString(0x1a59));
            }
            if (data.Length < 0x34)
            {
                throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
            }
            bounds = this.ReadBoundingBox(data, 12, ToggleState.Enabled);
            int partCount = EndianBitConverter.ReadInt32(data, 0x2c, ToggleState.Enabled);
            pointCount = EndianBitConverter.ReadInt32(data, 0x30, ToggleState.Enabled);
            long length = 0x34L + (4L * partCount) + (0x10L * pointCount);
            long block = 0x10L + (8L * pointCount);
            bool lengthOk = hasZ ? (data.Length == length + block || data.Length == length + (2 * block)) : (data.Length == length);
            if ((partCount < 0) || (pointCount < 0) || !lengthOk)
            {
                throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
            }
            int[] starts = new int[partCount];
            for (int i = 0; i < partCount; i++)
            {
                starts[i] = EndianBitConverter.ReadInt32(data, 0x34 + (4 * i), ToggleState.Enabled);
                if ((starts[i] < 0) || (starts[i] > pointCount) || ((i > 0) && (starts[i] < starts[i - 1])))
                {
                    throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
                }
            }
            return starts;
        }

        private static int PartEnd(int[] starts, int part, int pointCount)
        {
            return (part == starts.Length - 1) ? pointCount : starts[part + 1];
        }

        private static int PointOffset(int[] starts, int pointIndex)
        {
            return 0x34 + (4 * starts.Length) + (0x10 * pointIndex);
        }
    }
}
