using System;

namespace App
{
    /// <summary>
    /// An entry of the drawing (record 300): a named point with its position, orientation and
    /// geographic position, its texts, layer, number and kind. The record holds the fields below
    /// in the order Save writes them; IsModified and Selected are not kept. Timestamp is the
    /// record's position in the file (0: not written yet). On the map it is a drawn object of
    /// kind 300.
    /// </summary>
    public partial class EntryEventArgs : BrushTool
    {
        public string Name = "";
        public string Code = "";
        public string Description = "";
        public string Comment = "";
        public string Remark = "";
        public Point2D Position;
        public Measurement Orientation;
        public BoundsInfo GeoPosition;
        public uint Layer;
        public int Number;
        public FilterKind Filter;
        public int Style;
        public int Phase;
        public uint GroupId;
        public uint DatasetId;
        public bool IsDeleted;
        public bool IsVisible = true;
        public bool HasPosition;
        public bool HasProjected;
        public bool HasGeographic;
        public bool IsReference;
        public bool IsManual;

        /// <summary>Changed since it was read or written.</summary>
        public bool IsModified;

        /// <summary>The name the entry is found by.</summary>
        public string Key { get { return this.Name; } set { this.Name = value ?? ""; } }

        public FilterKind Kind { get { return this.Filter; } set { this.Filter = value; } }

        public void Load(IPathStream stream, long position, ushort version)
        {
            this.Timestamp = position;
            this.Id = stream.ReadUInt32();
            this.Name = stream.ReadString();
            this.Code = stream.ReadString();
            this.Description = stream.ReadString();
            this.Comment = stream.ReadString();
            this.Remark = stream.ReadString();
            this.Position = stream.ReadPoint();
            this.Orientation = stream.ReadMeasurement();
            this.GeoPosition = stream.ReadBounds();
            this.Layer = stream.ReadUInt32();
            this.Number = stream.ReadInt32();
            this.Filter = (FilterKind)stream.ReadInt16();
            this.Style = stream.ReadInt32();
            this.Phase = stream.ReadInt32();
            this.GroupId = stream.ReadUInt32();
            this.DatasetId = stream.ReadUInt32();
            this.IsDeleted = stream.ReadBoolean();
            this.IsVisible = stream.ReadBoolean();
            this.HasPosition = stream.ReadBoolean();
            this.HasProjected = stream.ReadBoolean();
            this.HasGeographic = stream.ReadBoolean();
            this.IsReference = stream.ReadBoolean();
            this.IsManual = stream.ReadBoolean();
            this.IsModified = false;
        }

        /// <summary>Writes the entry: a new record (and a new id) while Timestamp is 0, else the
        /// one at Timestamp again.</summary>
        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (!this.BeginWrite(stream, 1))
                {
                    return;
                }
                stream.WriteUInt32(this.Id);
                stream.WriteString(this.Name);
                stream.WriteString(this.Code);
                stream.WriteString(this.Description);
                stream.WriteString(this.Comment);
                stream.WriteString(this.Remark);
                stream.WritePoint(this.Position);
                stream.WriteMeasurement(this.Orientation);
                stream.WriteBounds(this.GeoPosition);
                stream.WriteUInt32(this.Layer);
                stream.WriteInt32(this.Number);
                stream.WriteInt16((short)(this.Filter == FilterKind.Selected ? this.OwnKind : this.Filter));
                stream.WriteInt32(this.Style);
                stream.WriteInt32(this.Phase);
                stream.WriteUInt32(this.GroupId);
                stream.WriteUInt32(this.DatasetId);
                stream.WriteBoolean(this.IsDeleted);
                stream.WriteBoolean(this.IsVisible);
                stream.WriteBoolean(this.HasPosition);
                stream.WriteBoolean(this.HasProjected);
                stream.WriteBoolean(this.HasGeographic);
                stream.WriteBoolean(this.IsReference);
                stream.WriteBoolean(this.IsManual);
                stream.CommitRecord();
                this.IsModified = false;
            }
        }

        public void Store(IPathStream stream)
        {
            this.Save(stream);
        }
    }

    /// <summary>An entry (record 300) under the name the repair reads it by, with its
    /// orientation under the name the repair wraps it by.</summary>
    public sealed class ChainRecord : EntryEventArgs
    {
        public ref Measurement Geometry { get { return ref this.Orientation; } }
    }
}
