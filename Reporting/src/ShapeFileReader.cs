namespace Reporting
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Reads a shape (.shp) file: the 100-byte header, checked by ShapeFileHeader, then each
    /// record by its big-endian header (record number, content length in 16-bit words). Each
    /// record class gets the whole record, header included. Null shapes and kinds without a
    /// record class are skipped. No attribute (.dbf) file is read, so attributes are null.
    /// </summary>
    internal sealed class ShapeFileReader : IEnumerable<IShapeRecord>
    {
        private const int RecordHeaderSize = 8;

        private FileStream stream;

        public ShapeFileReader(string path)
        {
            this.stream = new FileStream(path, FileMode.Open, FileAccess.Read);
            try
            {
                byte[] header = new byte[ShapeFileHeader.HeaderSize];
                System.Array.Resize(ref header, this.stream.Read(header, 0, header.Length));
                new ShapeFileHeader(header);
            }
            catch
            {
                this.stream.Close();
                throw;
            }
        }

        public IEnumerator<IShapeRecord> GetEnumerator()
        {
            this.stream.Position = ShapeFileHeader.HeaderSize;
            byte[] recordHeader = new byte[RecordHeaderSize];
            while (this.stream.Read(recordHeader, 0, RecordHeaderSize) == RecordHeaderSize)
            {
                int recordId = EndianBitConverter.ReadInt32(recordHeader, 0, ToggleState.Disabled);
                int contentLength = EndianBitConverter.ReadInt32(recordHeader, 4, ToggleState.Disabled) * 2;
                byte[] data = new byte[RecordHeaderSize + contentLength];
                System.Array.Copy(recordHeader, data, RecordHeaderSize);
                if (this.stream.Read(data, RecordHeaderSize, contentLength) < contentLength)
                {
                    throw new EndOfStreamException();
                }
                IShapeRecord record = CreateRecord(recordId, data);
                if (record != null)
                {
                    yield return record;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Close()
        {
            this.stream.Close();
        }

        private static IShapeRecord CreateRecord(int recordId, byte[] data)
        {
            switch ((ObservationKind)EndianBitConverter.ReadInt32(data, RecordHeaderSize, ToggleState.Enabled))
            {
                case ObservationKind.Value1: return new SingleKeyRecord(recordId, null, data);
                case ObservationKind.Value3: return new KeyRecordBase(recordId, null, data);
                case ObservationKind.Value5: return new MultiKeyRecord(recordId, null, data);
                case ObservationKind.Value8: return new WrappedKeyRecord(recordId, null, data);
                case ObservationKind.Value11: return new RecordKeyBlob(recordId, null, null, data);
                case ObservationKind.Value13: return new RecordKeyList(recordId, null, data);
                case ObservationKind.Value15: return new MultiRecordKey(recordId, null, data);
                case ObservationKind.Value23: return new ExtendedKeyRecord(recordId, null, data);
                default: return null;
            }
        }
    }
}
