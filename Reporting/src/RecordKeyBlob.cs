/*
 * Builds a single 3-D point, tagged Value11, from a buffer that must be 36 or 44 bytes long.
 */
namespace Reporting
{
    using System;
    using System.Data;

    public sealed class RecordKeyBlob : RecordBase
    {
        private PointXYZ point;

        protected internal RecordKeyBlob(int recordId, System.Collections.Specialized.StringDictionary attributes, IDataRecord record, byte[] data) : base(ObservationKind.Value11, recordId, attributes)
        {
            if (data == null)
            {
                throw new ArgumentNullException(EmbeddedStrings.GetString(0x1a59));
            }
            // Both lengths pass, but the reads below stop at byte 36, so a 44-byte buffer's last 8
            // bytes are not read.
            if ((data.Length != 0x24) && (data.Length != 0x2c))
            {
                throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
            }
            // X, Y and Z are 8-byte doubles at 12, 20 and 28, after 12 leading bytes.
            this.point = new PointXYZ(EndianBitConverter.ReadDouble(data, 12, ToggleState.Enabled), EndianBitConverter.ReadDouble(data, 20, ToggleState.Enabled), EndianBitConverter.ReadDouble(data, 0x1c, ToggleState.Enabled));
        }

        public PointXYZ Point
        {
            get
            {
                return this.point;
            }
        }
    }
}
