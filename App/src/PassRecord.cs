using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// A traverse (record 312): its name, number, length and unit, the station it starts from,
    /// its closures and the ids of the observations along it. The record holds the fields below
    /// in the order Save writes them. RecordId is the record's position in the file (0: not
    /// written yet); Timestamp, when the traverse was measured (UTC), stored last.
    /// </summary>
    public partial class PassRecord
    {
        public long RecordId;
        public DateTime Timestamp;
        public string Name = "";
        public string StationName = "";
        public int Index;
        public double Length;
        public RangeUnit Unit;
        public double Bearing;
        public int ItemId;
        public uint SelectionId;
        public Measurement AngleClosure;
        public Measurement ElevationClosure;
        public Measurement CurrentClosure;
        public Measurement VoltageClosure;
        public readonly List<uint> Entries = new List<uint>();

        public void Load(IPathStream stream, long position, ushort version)
        {
            this.RecordId = position;
            this.Name = stream.ReadString();
            this.StationName = stream.ReadString();
            this.Index = stream.ReadInt32();
            this.Length = stream.ReadDouble();
            this.Unit = (RangeUnit)stream.ReadInt16();
            this.Bearing = stream.ReadDouble();
            this.ItemId = stream.ReadInt32();
            this.SelectionId = stream.ReadUInt32();
            this.AngleClosure = stream.ReadMeasurement();
            this.ElevationClosure = stream.ReadMeasurement();
            this.CurrentClosure = stream.ReadMeasurement();
            this.VoltageClosure = stream.ReadMeasurement();
            this.Entries.Clear();
            int count = stream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                this.Entries.Add(stream.ReadUInt32());
            }
            this.Station = stream.ReadPoint();
            this.Timestamp = new DateTime(stream.ReadInt64());
        }

        /// <summary>Writes the traverse: a new record while RecordId is 0, else the one at
        /// RecordId again.</summary>
        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (!stream.CreateOrOpenRecord(ref this.RecordId, 312, 1, 0u))
                {
                    return;
                }
                stream.WriteString(this.Name);
                stream.WriteString(this.StationName);
                stream.WriteInt32(this.Index);
                stream.WriteDouble(this.Length);
                stream.WriteInt16((short)this.Unit);
                stream.WriteDouble(this.Bearing);
                stream.WriteInt32(this.ItemId);
                stream.WriteUInt32(this.SelectionId);
                stream.WriteMeasurement(this.AngleClosure);
                stream.WriteMeasurement(this.ElevationClosure);
                stream.WriteMeasurement(this.CurrentClosure);
                stream.WriteMeasurement(this.VoltageClosure);
                stream.WriteInt32(this.Entries.Count);
                foreach (uint id in this.Entries)
                {
                    stream.WriteUInt32(id);
                }
                stream.WritePoint(this.Station);
                stream.WriteInt64(this.Timestamp.Ticks);
                stream.CommitRecord();
            }
        }
    }
}
