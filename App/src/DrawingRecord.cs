namespace App
{
    /// <summary>
    /// A drawing record whose content beyond its id (and the fields a kind names) no caller
    /// reads: what follows is kept as it was read and written back unchanged, so copying and
    /// repairing lose nothing. Its record type, version and owner are those it was read with, or
    /// its kind's own for a new one. Timestamp is its position in the file (0: not written yet).
    /// </summary>
    public abstract partial class DrawingRecord : BrushTool
    {
        private short recordType;
        private ushort recordVersion;
        protected uint owner;
        private byte[] rest = new byte[0];

        protected DrawingRecord(short recordType)
        {
            this.recordType = recordType;
            this.recordVersion = 1;
        }

        public override int GetRecordType()
        {
            return this.recordType;
        }

        /// <summary>Reads the fields a kind names, after the id.</summary>
        protected virtual void ReadFields(IPathStream stream)
        {
        }

        /// <summary>Writes the fields a kind names, after the id.</summary>
        protected virtual void WriteFields(IPathStream stream)
        {
        }

        public void Load(IPathStream stream, long position)
        {
            this.Load(stream, position, stream.Version);
        }

        public void Load(IPathStream stream, long position, ushort version)
        {
            this.Timestamp = position;
            this.recordType = stream.RecordType;
            this.recordVersion = version;
            this.owner = stream.Size;
            this.Id = stream.ReadUInt32();
            this.ReadFields(stream);
            this.rest = stream.ReadToEnd();
        }

        public void Load(IPathStream stream, long position, uint owner)
        {
            this.Load(stream, position, stream.Version);
            this.owner = owner;
        }

        /// <summary>Writes the record: a new one (with a new id) while Timestamp is 0, else
        /// the one at Timestamp again.</summary>
        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.Id == 0u)
                {
                    this.Id = stream.NextId();
                }
                if (stream.CreateOrOpenRecord(ref this.startTick, this.recordType, this.recordVersion, this.owner))
                {
                    stream.WriteUInt32(this.Id);
                    this.WriteFields(stream);
                    stream.Write(this.rest);
                    stream.CommitRecord();
                }
            }
        }

        public void Write(IPathStream stream)
        {
            this.Save(stream);
        }
    }

    /// <summary>A vertex of a line drawn through three points (records 601, and 202 of the
    /// older form): the three points' ids, the circle through them and its layer.</summary>
    public partial class PointEntry : DrawingRecord
    {
        public uint Layer;
        public int Index;
        public uint FirstId;
        public uint SecondId;
        public uint ThirdId;
        public Point2D Center;
        public double Radius;

        public PointEntry() : this(true)
        {
        }

        public PointEntry(bool isNew) : base(isNew ? (short)601 : (short)202)
        {
        }

        protected override void ReadFields(IPathStream stream)
        {
            this.Layer = stream.ReadUInt32();
            this.Index = stream.ReadInt32();
            this.FirstId = stream.ReadUInt32();
            this.SecondId = stream.ReadUInt32();
            this.ThirdId = stream.ReadUInt32();
            this.Center = stream.ReadPoint();
            this.Radius = stream.ReadDouble();
        }

        protected override void WriteFields(IPathStream stream)
        {
            stream.WriteUInt32(this.Layer);
            stream.WriteInt32(this.Index);
            stream.WriteUInt32(this.FirstId);
            stream.WriteUInt32(this.SecondId);
            stream.WriteUInt32(this.ThirdId);
            stream.WritePoint(this.Center);
            stream.WriteDouble(this.Radius);
        }
    }

    /// <summary>A line-to vertex (records 604, and 203 of the older form). It is written as it
    /// is (IsStraight); ArcPart is the record written when it is not.</summary>
    public partial class CircleEntry : DrawingRecord
    {
        public CircleEntry() : this(true)
        {
        }

        public CircleEntry(bool isNew) : base(isNew ? (short)604 : (short)203)
        {
        }

        public bool IsStraight { get { return true; } }

        public CircleEntry ArcPart { get { return this; } }
    }

    /// <summary>Record 204.</summary>
    public partial class NameRecord : DrawingRecord
    {
        public NameRecord() : base(204)
        {
        }
    }

    /// <summary>Record 201.</summary>
    public partial class Record04 : DrawingRecord
    {
        public Record04() : base(201)
        {
        }
    }

    /// <summary>Record 305.</summary>
    public partial class Record07 : DrawingRecord
    {
        public Record07() : base(305)
        {
        }
    }

    /// <summary>A numbered object of the drawing: its record holds the number after the header.</summary>
    public abstract class NumberedNode : DrawingRecord
    {
        public string Number = "";

        protected NumberedNode(short recordType) : base(recordType)
        {
        }

        protected override void ReadFields(IPathStream stream)
        {
            this.Number = stream.ReadString();
        }

        protected override void WriteFields(IPathStream stream)
        {
            stream.WriteString(this.Number);
        }
    }

    /// <summary>A numbered object of the drawing (record 303).</summary>
    public partial class FileNode : NumberedNode
    {
        public FileNode() : base(303)
        {
        }
    }

    /// <summary>A numbered object of the drawing (record 304).</summary>
    public partial class LinkNode : NumberedNode
    {
        public LinkNode() : base(304)
        {
        }
    }

    /// <summary>Record 307.</summary>
    public partial class Record15 : DrawingRecord
    {
        public Record15() : base(307)
        {
        }
    }

    /// <summary>Record 308.</summary>
    public partial class Record16 : DrawingRecord
    {
        public Record16() : base(308)
        {
        }
    }

    /// <summary>The drawing's project header (record 350).</summary>
    public partial class ProjectRecord : DrawingRecord
    {
        public ProjectRecord() : base(350)
        {
        }
    }

    /// <summary>Record 100.</summary>
    public partial class BorderWidthRecord : DrawingRecord
    {
        public BorderWidthRecord() : base(100)
        {
        }
    }

    /// <summary>Record 101.</summary>
    public partial class RowItem : DrawingRecord
    {
        public RowItem() : base(101)
        {
        }
    }

    /// <summary>A line's start (records 602, and 205 of the older form).</summary>
    public partial class LineStartRecord : DrawingRecord
    {
        public LineStartRecord(bool isNew) : base(isNew ? (short)602 : (short)205)
        {
        }
    }

    /// <summary>An element of an alignment (record 417), kept with its alignment (owner).</summary>
    public partial class Record27 : DrawingRecord
    {
        public Record27(uint ownerId) : base(417)
        {
            this.owner = ownerId;
        }
    }
}
