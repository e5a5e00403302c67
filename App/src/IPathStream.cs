using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace App
{
    public delegate void OpenedHandler(IPathStream stream);

    public delegate void ClosedHandler(object sender, EventArgs e);

    /// <summary>
    /// The drawing file: a header, then one record after the other. The file is laid out as
    /// <code>
    /// header: "LVDR", u16 format (1), u32 created-in program version, u32 last id handed out
    /// record: i16 type, u16 version, u32 owner, i32 payload length, payload bytes
    /// </code>
    /// all little-endian; strings are length-prefixed UTF-8, a point is x, y, z (doubles) and the
    /// z flag, a measurement is its value and flag, bounds are three doubles.
    /// A record is known by its position: its place in the file (1 for the first record, 2 for the
    /// next, and so on; a record made later gets the next place, and a record written again keeps
    /// its own) tagged with the opening it came from, so that a position from another opening
    /// opens nothing here. The whole file is read on Open; what is written is kept until Close (or Propagate)
    /// writes the file. A record whose bytes end early is read as far as it goes: reading past its
    /// end throws, and the step past it (NextSegment) fails.
    /// </summary>
    public class IPathStream
    {
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("LVDR");
        private const ushort FormatVersion = 1;

        private sealed class Record
        {
            public short Type;
            public ushort Version;
            public uint Owner;
            public byte[] Payload;
            public bool Damaged;
        }

        private static int openings;
        private readonly int chunkSize;
        private long tag;
        private readonly object syncRoot = new object();
        private readonly List<Record> records = new List<Record>();
        private string path = "";
        private bool isOpen;
        private bool writable;
        private bool dirty;
        private uint createdVersion;
        private uint lastId;
        private int current;
        private BinaryReader reader;
        private Record writing;
        private MemoryStream writeBuffer;
        private BinaryWriter writer;

        public event OpenedHandler Opened;
        public event ClosedHandler Closed;

        public IPathStream(int chunkSize)
        {
            this.chunkSize = chunkSize > 0 ? chunkSize : 4096;
            this.UpdateCreatedVersion = true;
        }

        /// <summary>The version of this program, stamped into a file it writes.</summary>
        public static uint ProgramVersion
        {
            get
            {
                Version version = typeof(IPathStream).Assembly.GetName().Version;
                return (uint)(version.Major * 100 + version.Minor);
            }
        }

        public object SyncRoot { get { return this.syncRoot; } }
        public object Synchronization { get { return this.syncRoot; } }

        public string FilePath { get { return this.path; } }
        public string Filename { get { return this.path; } }
        public string Path { get { return this.path; } }

        /// <summary>When set (the default), Close stamps the file with this program's version;
        /// when cleared, the version the file came with (or CopyHeaderFrom took) stays.</summary>
        public bool UpdateCreatedVersion { get; set; }

        /// <summary>Opens the file at path; for writing, a missing file is made new. False when
        /// the file can't be read or is not a drawing file.</summary>
        public bool Open(string path, bool write)
        {
            this.Close();
            this.records.Clear();
            this.tag = (long)System.Threading.Interlocked.Increment(ref openings) << 32;
            this.path = path;
            this.writable = write;
            this.dirty = false;
            this.createdVersion = ProgramVersion;
            this.lastId = 0;
            try
            {
                if (File.Exists(path))
                {
                    if (!this.Parse(File.ReadAllBytes(path)))
                    {
                        return false;
                    }
                }
                else if (write)
                {
                    this.dirty = true;
                }
                else
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            this.isOpen = true;
            this.current = 0;
            this.SelectCurrent();
            if (this.Opened != null)
            {
                this.Opened(this);
            }
            return true;
        }

        /// <summary>Writes what was written since Open (for a file opened for writing), then
        /// closes it.</summary>
        public void Close()
        {
            if (!this.isOpen)
            {
                return;
            }
            lock (this.syncRoot)
            {
                this.CommitRecord();
                if (this.writable && this.dirty)
                {
                    this.WriteFile();
                }
                this.isOpen = false;
                this.reader = null;
            }
            if (this.Closed != null)
            {
                this.Closed(this, EventArgs.Empty);
            }
        }

        private bool Parse(byte[] bytes)
        {
            if (bytes.Length < 14 || bytes[0] != Magic[0] || bytes[1] != Magic[1] || bytes[2] != Magic[2] || bytes[3] != Magic[3])
            {
                return false;
            }
            BinaryReader input = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8);
            input.ReadBytes(4);
            if (input.ReadUInt16() > FormatVersion)
            {
                return false;
            }
            this.createdVersion = input.ReadUInt32();
            this.lastId = input.ReadUInt32();
            long position = 14;
            while (position < bytes.Length)
            {
                Record record = new Record();
                long left = bytes.Length - position;
                if (left < 12)
                {
                    // A header cut short: the record can't be read, nor stepped past.
                    record.Payload = new byte[0];
                    record.Damaged = true;
                    this.records.Add(record);
                    break;
                }
                record.Type = input.ReadInt16();
                record.Version = input.ReadUInt16();
                record.Owner = input.ReadUInt32();
                int length = input.ReadInt32();
                left -= 12;
                if (length < 0 || length > left)
                {
                    record.Payload = input.ReadBytes((int)left);
                    record.Damaged = true;
                    this.records.Add(record);
                    break;
                }
                record.Payload = input.ReadBytes(length);
                this.records.Add(record);
                position += 12 + length;
            }
            return true;
        }

        private void WriteFile()
        {
            using (FileStream file = new FileStream(this.path, FileMode.Create, FileAccess.Write, FileShare.None, this.chunkSize))
            {
                BinaryWriter output = new BinaryWriter(file, Encoding.UTF8);
                output.Write(Magic);
                output.Write(FormatVersion);
                output.Write(this.UpdateCreatedVersion ? ProgramVersion : this.createdVersion);
                output.Write(this.lastId);
                foreach (Record record in this.records)
                {
                    output.Write(record.Type);
                    output.Write(record.Version);
                    output.Write(record.Owner);
                    output.Write(record.Payload.Length);
                    output.Write(record.Payload);
                }
                output.Flush();
            }
            this.dirty = false;
        }

        /// <summary>Takes the created-in version and the id counter of another file.</summary>
        public void CopyHeaderFrom(IPathStream source)
        {
            this.createdVersion = source.createdVersion;
            if (source.lastId > this.lastId)
            {
                this.lastId = source.lastId;
            }
            this.dirty = true;
        }

        // Walking the records: ReadFirst, then RecordType/Offset/Version/Size of the record the
        // stream stands on and the Read* of its fields, then ReadNext until AtEnd.

        public bool ReadFirst()
        {
            this.current = 0;
            this.SelectCurrent();
            return this.current < this.records.Count;
        }

        public bool ReadHeader() { return this.ReadFirst(); }

        /// <summary>Steps to the next record; false when the record the stream stands on is
        /// damaged, so it can't be stepped past.</summary>
        public bool ReadNext()
        {
            if (this.current >= this.records.Count || this.records[this.current].Damaged)
            {
                return false;
            }
            this.current++;
            this.SelectCurrent();
            return true;
        }

        public bool NextSegment() { return this.ReadNext(); }

        public bool AtEnd()
        {
            return !this.isOpen || this.current >= this.records.Count;
        }

        public bool IsEndOfFile() { return this.AtEnd(); }

        private Record Current
        {
            get { return this.current < this.records.Count ? this.records[this.current] : null; }
        }

        public short RecordType { get { return this.Current == null ? (short)0 : this.Current.Type; } }
        public short SegmentType { get { return this.RecordType; } }

        /// <summary>The position of the record the stream stands on (see the class notes).</summary>
        public long Offset { get { return this.Current == null ? 0L : this.tag + this.current + 1; } }
        public long SegmentUtc { get { return this.Offset; } }

        public ushort Version { get { return this.Current == null ? (ushort)0 : this.Current.Version; } }
        public ushort CreatedInProgramVersion { get { return this.Version; } }

        /// <summary>The third number of the record header: its owner, or what its writer keeps
        /// there.</summary>
        public uint Size { get { return this.Current == null ? 0u : this.Current.Owner; } }
        public uint CreatedInFileVersion { get { return this.Size; } }

        private void SelectCurrent()
        {
            Record record = this.Current;
            this.reader = record == null ? null : new BinaryReader(new MemoryStream(record.Payload, false), Encoding.UTF8);
        }

        private BinaryReader In
        {
            get
            {
                if (this.reader == null)
                {
                    throw new EndOfStreamException();
                }
                return this.reader;
            }
        }

        // Making and writing records.

        /// <summary>Hands out the next id of the file's objects (1, 2, ...).</summary>
        public uint NextId()
        {
            lock (this.syncRoot)
            {
                this.lastId++;
                this.dirty = true;
                return this.lastId;
            }
        }

        public uint AllocateId() { return this.NextId(); }

        /// <summary>Adds a record at the end and opens it for writing; returns its position, or 0
        /// when the file is not open for writing.</summary>
        public long CreateRecord(short type, ushort version, uint owner)
        {
            if (!this.isOpen || !this.writable)
            {
                return 0L;
            }
            this.CommitRecord();
            Record record = new Record();
            record.Type = type;
            record.Version = version;
            record.Owner = owner;
            record.Payload = new byte[0];
            this.records.Add(record);
            this.dirty = true;
            this.StartWriting(record);
            return this.tag + this.records.Count;
        }

        public long AllocateRecord(short type, ushort version, uint owner) { return this.CreateRecord(type, version, owner); }
        public long WriteRecord(short type, ushort version, uint owner) { return this.CreateRecord(type, version, owner); }
        public long CreateChapter(short type, ushort version, uint owner) { return this.CreateRecord(type, version, owner); }
        public long BeginRecord(short type, ushort version, uint owner) { return this.CreateRecord(type, version, owner); }

        /// <summary>Opens the record at position for writing it again; its fields are written
        /// anew. False when there is no such record or the file is not open for writing.</summary>
        public bool OpenRecord(long position)
        {
            long place = position - this.tag;
            if (!this.isOpen || !this.writable || place < 1 || place > this.records.Count)
            {
                return false;
            }
            this.CommitRecord();
            this.StartWriting(this.records[(int)place - 1]);
            return true;
        }

        /// <summary>Makes a record of the type while position is 0 (position then holds where it
        /// stands), else opens the one at position again; false when neither works.</summary>
        public bool CreateOrOpenRecord(ref long position, short type, ushort version, uint owner)
        {
            if (position == 0L)
            {
                position = this.CreateRecord(type, version, owner);
                return position > 0L;
            }
            return this.OpenRecord(position);
        }

        public bool SeekRecord(long position) { return this.OpenRecord(position); }
        public bool SeekChapter(long position) { return this.OpenRecord(position); }
        public bool UpdateRecordByID(long position) { return this.OpenRecord(position); }

        private void StartWriting(Record record)
        {
            this.writing = record;
            this.writeBuffer = new MemoryStream(this.chunkSize);
            this.writer = new BinaryWriter(this.writeBuffer, Encoding.UTF8);
        }

        /// <summary>Ends the record being written: its fields become its content.</summary>
        public void CommitRecord()
        {
            if (this.writing == null)
            {
                return;
            }
            this.writer.Flush();
            this.writing.Payload = this.writeBuffer.ToArray();
            this.writing.Damaged = false;
            this.writing = null;
            this.writer = null;
            this.writeBuffer = null;
            this.dirty = true;
        }

        public void EndRecord() { this.CommitRecord(); }
        public void FinishRecord() { this.CommitRecord(); }
        public void EndChapter() { this.CommitRecord(); }
        public void EndWrite() { this.CommitRecord(); }

        /// <summary>Writes the file now when the record at position is in it, so what was
        /// written so far is on disk.</summary>
        public void Propagate(long position)
        {
            lock (this.syncRoot)
            {
                long place = position - this.tag;
                if (this.isOpen && this.writable && place >= 1 && place <= this.records.Count)
                {
                    this.CommitRecord();
                    this.WriteFile();
                }
            }
        }

        private BinaryWriter Out
        {
            get
            {
                if (this.writer == null)
                {
                    throw new InvalidOperationException("no record is open for writing");
                }
                return this.writer;
            }
        }

        // Fields.

        public bool ReadBoolean() { return this.In.ReadBoolean(); }
        public bool ReadBool() { return this.ReadBoolean(); }
        public byte ReadByte() { return this.In.ReadByte(); }
        public short ReadInt16() { return this.In.ReadInt16(); }
        public ushort ReadUInt16() { return this.In.ReadUInt16(); }
        public int ReadInt32() { return this.In.ReadInt32(); }
        public int ReadInt() { return this.ReadInt32(); }
        public uint ReadUInt32() { return this.In.ReadUInt32(); }
        public uint ReadUInt() { return this.ReadUInt32(); }
        public uint ReadId() { return this.ReadUInt32(); }
        public long ReadInt64() { return this.In.ReadInt64(); }
        public float ReadSingle() { return this.In.ReadSingle(); }
        public float ReadFloat() { return this.ReadSingle(); }
        public float ReadFlags() { return this.ReadSingle(); }
        public float ReadPayload() { return this.ReadSingle(); }
        public double ReadDouble() { return this.In.ReadDouble(); }
        public double ReadValue() { return this.ReadDouble(); }
        public Point2D ReadStyle() { return this.ReadPoint(); }
        public string ReadString() { return this.In.ReadString(); }

        /// <summary>The rest of the record the stream stands on.</summary>
        public byte[] ReadToEnd()
        {
            BinaryReader input = this.In;
            return input.ReadBytes((int)(input.BaseStream.Length - input.BaseStream.Position));
        }

        /// <summary>The rest of the record the stream stands on, left to be read.</summary>
        public byte[] PeekToEnd()
        {
            BinaryReader input = this.In;
            long position = input.BaseStream.Position;
            byte[] rest = this.ReadToEnd();
            input.BaseStream.Position = position;
            return rest;
        }

        public Point2D ReadPoint()
        {
            double x = this.ReadDouble();
            double y = this.ReadDouble();
            double z = this.ReadDouble();
            return new Point2D(x, y, z, this.ReadBoolean());
        }

        public Measurement ReadMeasurement()
        {
            double value = this.ReadDouble();
            return new Measurement(value, this.ReadBoolean());
        }

        public BoundsInfo ReadBounds()
        {
            BoundsInfo bounds = default(BoundsInfo);
            bounds.Latitude = this.ReadDouble();
            bounds.Longitude = this.ReadDouble();
            bounds.Altitude = this.ReadDouble();
            return bounds;
        }

        public void Write(bool value) { this.Out.Write(value); }
        public void Write(byte value) { this.Out.Write(value); }
        public void Write(short value) { this.Out.Write(value); }
        public void Write(ushort value) { this.Out.Write(value); }
        public void Write(int value) { this.Out.Write(value); }
        public void Write(uint value) { this.Out.Write(value); }
        public void Write(long value) { this.Out.Write(value); }
        public void Write(float value) { this.Out.Write(value); }
        public void Write(double value) { this.Out.Write(value); }
        public void Write(string value) { this.Out.Write(value ?? ""); }
        public void Write(byte[] value) { this.Out.Write(value); }

        public void WriteBoolean(bool value) { this.Write(value); }
        public void WriteBool(bool value) { this.Write(value); }
        public void WriteByte(byte value) { this.Write(value); }
        public void WriteInt16(short value) { this.Write(value); }
        public void WriteUInt16(ushort value) { this.Write(value); }
        public void WriteInt32(int value) { this.Write(value); }
        public void WriteUInt32(uint value) { this.Write(value); }
        public void WriteInt64(long value) { this.Write(value); }
        public void WriteSingle(float value) { this.Write(value); }
        public void WriteDouble(double value) { this.Write(value); }
        public void WriteString(string value) { this.Write(value); }

        /// <summary>Writes a record position as an id field: the record's place in the file.</summary>
        public void WriteId(long position) { this.Write((uint)(position & 0xFFFFFFFFL)); }

        public void WritePoint(Point2D point)
        {
            this.Write(point.X);
            this.Write(point.Y);
            this.Write(point.Z.Value);
            this.Write(point.Z.IsSet);
        }

        public void WritePoint(Point2D2 point)
        {
            this.WritePoint(new Point2D(point.X, point.Y, 0d, false));
        }

        public void WriteMeasurement(Measurement value)
        {
            this.Write(value.Value);
            this.Write(value.IsSet);
        }

        public void WriteBounds(BoundsInfo bounds)
        {
            this.Write(bounds.Latitude);
            this.Write(bounds.Longitude);
            this.Write(bounds.Altitude);
        }
    }
}
