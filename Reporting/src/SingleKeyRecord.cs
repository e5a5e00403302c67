/*
 * Reads one 2-D point, tagged Value1, from a buffer that must be exactly 28 bytes.
 */
namespace Reporting
{
    using System;

    public sealed class SingleKeyRecord : RecordBase
    {
        private PointXY point;

        protected internal SingleKeyRecord(int recordId, System.Collections.Specialized.StringDictionary attributes, byte[] data) : base(ObservationKind.Value1, recordId, attributes)
        {
            if (data == null)
            {
                throw new ArgumentNullException(EmbeddedStrings.GetString(0x1a59));
            }
            // 28 bytes are 12 leading bytes plus X at offset 12 and Y at offset 20, each an 8-byte
            // double; any other length, shorter or longer, is rejected.
            if (data.Length != 0x1c)
            {
                throw new InvalidOperationException(EmbeddedStrings.GetString(0x1a6c));
            }
            this.point = new PointXY(EndianBitConverter.ReadDouble(data, 12, ToggleState.Enabled), EndianBitConverter.ReadDouble(data, 20, ToggleState.Enabled));
        }

        public PointXY Point
        {
            get
            {
                return this.point;
            }
        }
    }
}
