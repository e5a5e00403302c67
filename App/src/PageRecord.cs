using System;

namespace App
{
    /// <summary>
    /// An observation of the drawing (record 306): a measured point's angles, distance and
    /// heights, its station, its position (plan and geographic) and the quality of its GNSS
    /// solution, and its texts. The record holds the fields below in the order Save writes them.
    /// RecordId is the record's position in the file (0: not written yet); Timestamp, when it
    /// was measured (UTC).
    /// </summary>
    public partial class PageRecord
    {
        public uint Id;
        public long RecordId;
        public uint PointId;
        public string Name = "";
        public string Code = "";
        public string Description = "";
        public string Remark = "";
        public string Note = "";
        public string Comment = "";
        public string StationName = "";
        public string Operator = "";
        public string Weather = "";
        public int Number;
        public Point2D Position;
        public double Latitude;
        public double Longitude;
        public Measurement Height;
        public double HorizontalAngle;
        public double ZenithAngle;
        public Measurement SlopeDistance;
        public double TargetHeight;
        public double InstrumentHeight;
        public double Error1;
        public double Error2;
        public double Error3;
        public double Error4;
        public double Error5;
        public double Error6;
        public StateKind State;
        public JobState Status;
        public FixState Fix;
        public int SatelliteCount;
        public double Pdop;
        public double CorrectionAge;
        public bool IsDeleted;

        /// <summary>The id under the name the repair keeps the highest of.</summary>
        public uint Version { get { return this.Id; } }

        public StateKind PrecisionKind { get { return this.State; } set { this.State = value; } }
        public double Direction { get { return this.HorizontalAngle; } set { this.HorizontalAngle = value; } }
        public double VerticalAngle { get { return this.ZenithAngle; } set { this.ZenithAngle = value; } }

        public void Load(IPathStream stream, long position, ushort version)
        {
            this.RecordId = position;
            this.Id = stream.ReadUInt32();
            this.PointId = stream.ReadUInt32();
            this.Name = stream.ReadString();
            this.Code = stream.ReadString();
            this.Description = stream.ReadString();
            this.Remark = stream.ReadString();
            this.Note = stream.ReadString();
            this.Comment = stream.ReadString();
            this.StationName = stream.ReadString();
            this.Operator = stream.ReadString();
            this.Weather = stream.ReadString();
            this.Number = stream.ReadInt32();
            this.Position = stream.ReadPoint();
            this.Latitude = stream.ReadDouble();
            this.Longitude = stream.ReadDouble();
            this.Height = stream.ReadMeasurement();
            this.HorizontalAngle = stream.ReadDouble();
            this.ZenithAngle = stream.ReadDouble();
            this.SlopeDistance = stream.ReadMeasurement();
            this.TargetHeight = stream.ReadDouble();
            this.InstrumentHeight = stream.ReadDouble();
            this.Error1 = stream.ReadDouble();
            this.Error2 = stream.ReadDouble();
            this.Error3 = stream.ReadDouble();
            this.Error4 = stream.ReadDouble();
            this.Error5 = stream.ReadDouble();
            this.Error6 = stream.ReadDouble();
            this.State = (StateKind)stream.ReadInt16();
            this.Status = (JobState)stream.ReadInt16();
            this.Fix = (FixState)stream.ReadInt16();
            this.SatelliteCount = stream.ReadInt32();
            this.Pdop = stream.ReadDouble();
            this.CorrectionAge = stream.ReadDouble();
            this.IsDeleted = stream.ReadBoolean();
            this.ReadMeasuredFields(stream);
        }

        /// <summary>Writes the observation: a new record (and a new id) while RecordId is 0,
        /// else the one at RecordId again.</summary>
        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.Id == 0u)
                {
                    this.Id = stream.NextId();
                }
                if (!stream.CreateOrOpenRecord(ref this.RecordId, 306, 1, 0u))
                {
                    return;
                }
                stream.WriteUInt32(this.Id);
                stream.WriteUInt32(this.PointId);
                stream.WriteString(this.Name);
                stream.WriteString(this.Code);
                stream.WriteString(this.Description);
                stream.WriteString(this.Remark);
                stream.WriteString(this.Note);
                stream.WriteString(this.Comment);
                stream.WriteString(this.StationName);
                stream.WriteString(this.Operator);
                stream.WriteString(this.Weather);
                stream.WriteInt32(this.Number);
                stream.WritePoint(this.Position);
                stream.WriteDouble(this.Latitude);
                stream.WriteDouble(this.Longitude);
                stream.WriteMeasurement(this.Height);
                stream.WriteDouble(this.HorizontalAngle);
                stream.WriteDouble(this.ZenithAngle);
                stream.WriteMeasurement(this.SlopeDistance);
                stream.WriteDouble(this.TargetHeight);
                stream.WriteDouble(this.InstrumentHeight);
                stream.WriteDouble(this.Error1);
                stream.WriteDouble(this.Error2);
                stream.WriteDouble(this.Error3);
                stream.WriteDouble(this.Error4);
                stream.WriteDouble(this.Error5);
                stream.WriteDouble(this.Error6);
                stream.WriteInt16((short)this.State);
                stream.WriteInt16((short)this.Status);
                stream.WriteInt16((short)this.Fix);
                stream.WriteInt32(this.SatelliteCount);
                stream.WriteDouble(this.Pdop);
                stream.WriteDouble(this.CorrectionAge);
                stream.WriteBoolean(this.IsDeleted);
                this.WriteMeasuredFields(stream);
                stream.CommitRecord();
            }
        }
    }
}
