/*
 * Parses a byte buffer into a record with bounds, parts of 2-D points, one extra double per point
 * in M, and a minimum and maximum stored as Mmin and Mmax. The constructor uses the base
 * constructor that does no parsing and sets its own Kind. It creates the M list, then calls
 * ReadMeasuredParts. That method writes the inherited Header and EntryGroups fields through out
 * parameters and fills Mmin, Mmax and M as it goes. M must exist before ReadMeasuredParts runs,
 * because that method clears it and appends to it.
 */
namespace Reporting
{
    using System;
    using System.Collections.Generic;

    public sealed class ExtendedKeyRecord : KeyRecordBase
    {
        private double mMin;
        private double mMax;
        private List<double> mValues;

        /// <summary>
        /// The base constructor called here takes no data, so only ReadMeasuredParts reads the
        /// buffer; the Kind assigned below replaces the Value3 that KeyRecordBase passes up.
        /// </summary>
        protected internal ExtendedKeyRecord(int recordId, System.Collections.Specialized.StringDictionary attributes, byte[] data) : base(recordId, attributes)
        {
            this.Kind = ObservationKind.Value23;
            this.M = new List<double>();
            this.ReadMeasuredParts(data, out this.Header, out this.EntryGroups);
        }

        public double Mmax
        {
            get
            {
                return this.mMax;
            }
            protected set
            {
                this.mMax = value;
            }
        }

        public double Mmin
        {
            get
            {
                return this.mMin;
            }
            protected set
            {
                this.mMin = value;
            }
        }

        public List<double> M
        {
            get
            {
                return this.mValues;
            }
            protected set
            {
                this.mValues = value;
            }
        }

        /// <summary>
        /// Offsets are in bytes: bounds at 12, part count p at 44, point count n at 48, then p
        /// four-byte part start indexes from 52, then n X/Y pairs of 16 bytes, then Mmin and Mmax,
        /// then n M doubles. The length must be exactly 68 + 4p + 24n; for p = 2 and n = 5 that is
        /// 196.
        /// </summary>
        private void ReadMeasuredParts(byte[] data, out BoundingBox bounds, out List<PointXY[]> parts)
        {
            bounds = default(BoundingBox);
            parts = null;
            if (data == null)
            {
                throw new ArgumentNullException(EmbeddedStrings.GetString(0x1a59));
            }
            if (data.Length < 0x2c)
            {
                throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
            }
            bounds = this.ReadBoundingBox(data, 12, ToggleState.Enabled);
            int partCount = EndianBitConverter.ReadInt32(data, 0x2c, ToggleState.Enabled);
            int pointCount = EndianBitConverter.ReadInt32(data, 0x30, ToggleState.Enabled);
            // The expected length is summed in long so that huge counts cannot overflow int and
            // slip past the equality check.
            if ((partCount < 0) || (pointCount < 0) || (data.Length != (0x34L + (4L * partCount)) + (0x10L + ((8L * pointCount) + (0x10L * pointCount)))))
            {
                throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
            }
            int pointsOffset = 0x34 + (4 * partCount);
            parts = new List<PointXY[]>(partCount);
            for (int i = 0; i < partCount; i++)
            {
                int partIndex = EndianBitConverter.ReadInt32(data, 0x34 + (4 * i), ToggleState.Enabled);
                if ((partIndex < 0) || (partIndex > pointCount))
                {
                    throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
                }
                // Indexes count points, so each is scaled by the 16-byte point size; with p = 2
                // and indexes 0 and 3, the parts start at 60 and 108.
                int partStart = (partIndex * 0x10) + pointsOffset;
                int partLength = 0;
                if (i == (partCount - 1))
                {
                    // The last part runs to the end of the point array: subtracting the n trailing
                    // M doubles and the 16 bytes of Mmin and Mmax gives, in the example, 196 - 108
                    // - 56 = 32 bytes, which is two points.
                    partLength = (data.Length - partStart) - ((pointCount * 8) + 0x10);
                }
                else
                {
                    int nextIndex = EndianBitConverter.ReadInt32(data, 0x34 + (4 * (i + 1)), ToggleState.Enabled);
                    // Indexes may not decrease, so a part length is never negative; two equal
                    // indexes give an empty part.
                    if ((nextIndex < partIndex) || (nextIndex > pointCount))
                    {
                        throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
                    }
                    int nextStart = (nextIndex * 0x10) + pointsOffset;
                    partLength = nextStart - partStart;
                }
                int partPointCount = partLength / 0x10;
                PointXY[] partPoints = new PointXY[partPointCount];
                for (int j = 0; j < partPointCount; j++)
                {
                    partPoints[j] = new PointXY(EndianBitConverter.ReadDouble(data, partStart + (0x10 * j), ToggleState.Enabled), EndianBitConverter.ReadDouble(data, partStart + 8 + (0x10 * j), ToggleState.Enabled));
                }
                parts.Add(partPoints);
            }
            // Mmin and Mmax sit right after the point array, at 140 and 148 in the example, and
            // the M values follow from 156 to 196.
            this.Mmin = EndianBitConverter.ReadDouble(data, (0x34 + (4 * partCount)) + (0x10 * pointCount), ToggleState.Enabled);
            this.Mmax = EndianBitConverter.ReadDouble(data, (0x3c + (4 * partCount)) + (pointCount * 0x10), ToggleState.Enabled);
            // Clearing first keeps a repeated call from appending to values read earlier.
            this.M.Clear();
            for (int k = 0; k < pointCount; k++)
            {
                double mValue = EndianBitConverter.ReadDouble(data, (((0x44 + (4 * partCount)) + (0x10 * pointCount)) + (k * 8)), ToggleState.Enabled);
                this.M.Add(mValue);
            }
        }
    }
}
