using System;

namespace App
{
    /// <summary>
    /// A point measured with a GNSS receiver (record 302): where and how it was measured, the
    /// receiver's quality figures and the point's texts. Its record is the drawn object's header
    /// (read by Apply) followed by the fields below in the order Save writes them.
    /// </summary>
    public partial class FolderNode : BrushTool
    {
        public string Name = "";
        public string Code = "";
        public string Description = "";
        public string Comment = "";
        public string Remark = "";
        public string Category = "";
        public string Number = "";
        public string ReferenceName = "";

        /// <summary>Latitude and longitude (radians) and the ellipsoidal height.</summary>
        public BoundsInfo Position;
        public BoundsInfo ReferencePosition;

        /// <summary>The orientation of the error ellipse.</summary>
        public Measurement Orientation;
        public AntennaSetup Antenna;

        public ChannelFlags Flags;
        public FixMode Mode;
        public int ItemType;
        public uint Layer;
        public uint PointId;
        public uint ReferenceId;
        /// <summary>When the point was measured (UTC); the record's place in the file is
        /// RecordId.</summary>
        public new DateTime Timestamp;
        public DateTime StartTime;
        public DateTime EndTime;
        public double Duration;
        public short Interval;
        public int Epochs;
        public int EpochCount;
        public int Satellites;
        public int UsedSatellites;
        public int VisibleSatellites;
        public int GpsSatellites;
        public int GlonassSatellites;
        public double Pdop;
        public double Hdop;
        public double Vdop;
        public double Tdop;
        public double Rms;
        public double HorizontalPrecision;
        public double VerticalPrecision;
        public double CorrectionAge;
        public double SigmaEast;
        public double SigmaNorth;
        public double SigmaHeight;
        public double SigmaPosition;
        public double SemiMajor;
        public double SemiMinor;
        public double StdNorth;
        public double StdEast;
        public double StdHeight;
        public double CovarianceXX;
        public double CovarianceXY;
        public double CovarianceXZ;
        public double CovarianceYY;
        public double CovarianceYZ;
        public double CovarianceZZ;
        public float ModelOffset;
        public float ReceiverOffset;
        public uint Revision;
        public bool IsFlagged;
        public bool IsEmpty;

        public override int GetRecordType()
        {
            return 302;
        }

        /// <summary>The flags under the name the exports read them by.</summary>
        public ChannelFlags Channels { get { return this.Flags; } set { this.Flags = value; } }

        /// <summary>The ellipse's orientation under the name the repair wraps it by.</summary>
        public ref Measurement Shape { get { return ref this.Orientation; } }

        /// <summary>Reads the header of the object's record.</summary>
        public virtual void Apply(IPathStream stream)
        {
            this.ReadHeader(stream);
        }

        public void Load(IPathStream stream, long position, ushort version)
        {
            this.startTick = position;
            this.Apply(stream);
            this.Name = stream.ReadString();
            this.Code = stream.ReadString();
            this.Description = stream.ReadString();
            this.Comment = stream.ReadString();
            this.Remark = stream.ReadString();
            this.Category = stream.ReadString();
            this.Number = stream.ReadString();
            this.ReferenceName = stream.ReadString();
            this.Position = stream.ReadBounds();
            this.ReferencePosition = stream.ReadBounds();
            this.Orientation = stream.ReadMeasurement();
            this.Antenna = AntennaSetup.Read(stream);
            this.Flags = (ChannelFlags)stream.ReadInt32();
            this.Mode = (FixMode)stream.ReadInt16();
            this.ItemType = stream.ReadInt32();
            this.Layer = stream.ReadUInt32();
            this.PointId = stream.ReadUInt32();
            this.ReferenceId = stream.ReadUInt32();
            this.Timestamp = new DateTime(stream.ReadInt64());
            this.StartTime = new DateTime(stream.ReadInt64());
            this.EndTime = new DateTime(stream.ReadInt64());
            this.Duration = stream.ReadDouble();
            this.Interval = stream.ReadInt16();
            this.Epochs = stream.ReadInt32();
            this.EpochCount = stream.ReadInt32();
            this.Satellites = stream.ReadInt32();
            this.UsedSatellites = stream.ReadInt32();
            this.VisibleSatellites = stream.ReadInt32();
            this.GpsSatellites = stream.ReadInt32();
            this.GlonassSatellites = stream.ReadInt32();
            this.Pdop = stream.ReadDouble();
            this.Hdop = stream.ReadDouble();
            this.Vdop = stream.ReadDouble();
            this.Tdop = stream.ReadDouble();
            this.Rms = stream.ReadDouble();
            this.HorizontalPrecision = stream.ReadDouble();
            this.VerticalPrecision = stream.ReadDouble();
            this.CorrectionAge = stream.ReadDouble();
            this.SigmaEast = stream.ReadDouble();
            this.SigmaNorth = stream.ReadDouble();
            this.SigmaHeight = stream.ReadDouble();
            this.SigmaPosition = stream.ReadDouble();
            this.SemiMajor = stream.ReadDouble();
            this.SemiMinor = stream.ReadDouble();
            this.StdNorth = stream.ReadDouble();
            this.StdEast = stream.ReadDouble();
            this.StdHeight = stream.ReadDouble();
            this.CovarianceXX = stream.ReadDouble();
            this.CovarianceXY = stream.ReadDouble();
            this.CovarianceXZ = stream.ReadDouble();
            this.CovarianceYY = stream.ReadDouble();
            this.CovarianceYZ = stream.ReadDouble();
            this.CovarianceZZ = stream.ReadDouble();
            this.ModelOffset = stream.ReadSingle();
            this.ReceiverOffset = stream.ReadSingle();
            this.Revision = stream.ReadUInt32();
            this.IsFlagged = stream.ReadBoolean();
            this.IsEmpty = stream.ReadBoolean();
            this.ReadReadings(stream);
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (!this.BeginWrite(stream, 1))
                {
                    return;
                }
                this.WriteHeader(stream);
                stream.WriteString(this.Name);
                stream.WriteString(this.Code);
                stream.WriteString(this.Description);
                stream.WriteString(this.Comment);
                stream.WriteString(this.Remark);
                stream.WriteString(this.Category);
                stream.WriteString(this.Number);
                stream.WriteString(this.ReferenceName);
                stream.WriteBounds(this.Position);
                stream.WriteBounds(this.ReferencePosition);
                stream.WriteMeasurement(this.Orientation);
                this.Antenna.Write(stream);
                stream.WriteInt32((int)this.Flags);
                stream.WriteInt16((short)this.Mode);
                stream.WriteInt32(this.ItemType);
                stream.WriteUInt32(this.Layer);
                stream.WriteUInt32(this.PointId);
                stream.WriteUInt32(this.ReferenceId);
                stream.WriteInt64(this.Timestamp.Ticks);
                stream.WriteInt64(this.StartTime.Ticks);
                stream.WriteInt64(this.EndTime.Ticks);
                stream.WriteDouble(this.Duration);
                stream.WriteInt16(this.Interval);
                stream.WriteInt32(this.Epochs);
                stream.WriteInt32(this.EpochCount);
                stream.WriteInt32(this.Satellites);
                stream.WriteInt32(this.UsedSatellites);
                stream.WriteInt32(this.VisibleSatellites);
                stream.WriteInt32(this.GpsSatellites);
                stream.WriteInt32(this.GlonassSatellites);
                stream.WriteDouble(this.Pdop);
                stream.WriteDouble(this.Hdop);
                stream.WriteDouble(this.Vdop);
                stream.WriteDouble(this.Tdop);
                stream.WriteDouble(this.Rms);
                stream.WriteDouble(this.HorizontalPrecision);
                stream.WriteDouble(this.VerticalPrecision);
                stream.WriteDouble(this.CorrectionAge);
                stream.WriteDouble(this.SigmaEast);
                stream.WriteDouble(this.SigmaNorth);
                stream.WriteDouble(this.SigmaHeight);
                stream.WriteDouble(this.SigmaPosition);
                stream.WriteDouble(this.SemiMajor);
                stream.WriteDouble(this.SemiMinor);
                stream.WriteDouble(this.StdNorth);
                stream.WriteDouble(this.StdEast);
                stream.WriteDouble(this.StdHeight);
                stream.WriteDouble(this.CovarianceXX);
                stream.WriteDouble(this.CovarianceXY);
                stream.WriteDouble(this.CovarianceXZ);
                stream.WriteDouble(this.CovarianceYY);
                stream.WriteDouble(this.CovarianceYZ);
                stream.WriteDouble(this.CovarianceZZ);
                stream.WriteSingle(this.ModelOffset);
                stream.WriteSingle(this.ReceiverOffset);
                stream.WriteUInt32(this.Revision);
                stream.WriteBoolean(this.IsFlagged);
                stream.WriteBoolean(this.IsEmpty);
                this.WriteReadings(stream);
                stream.CommitRecord();
            }
        }
    }
}
