using System;

namespace App
{
    /// <summary>
    /// The observation's fields the measuring and report screens keep beyond the record's first
    /// part (stored after it: the time, the target's offset and reflector, the residuals, the
    /// direction's correction, and the station, orientation and corrections it was reduced
    /// with), and the names those screens read the others by.
    /// </summary>
    public partial class PageRecord
    {
        /// <summary>When the observation was made (local time).</summary>
        public DateTime CreatedAt;
        public Measurement Offset;
        public short ReflectorType;
        public double ReflectorConstant;
        public int AnchorCode;
        public double Residual;
        public double CrossResidual;
        public double ElevationResidual;
        public double DirectionCorrection;
        public uint DatasetId;
        public Point2D Origin;
        public double Orientation;
        public double ProjectionParameters;
        public short Zone;
        public short KindCode;
        public float Weight;
        public double CorrectionPpm;

        public DateTime Date { get { return this.CreatedAt; } }
        public DateTime Time { get { return this.CreatedAt; } }

        /// <summary>The measured point's plan position and height.</summary>
        public ref Point2D Measurement { get { return ref this.Position; } }
        public ref Point2D Details { get { return ref this.Position; } }

        public ref Measurement Distance { get { return ref this.SlopeDistance; } }
        public double Inclination { get { return this.ZenithAngle; } set { this.ZenithAngle = value; } }
        public double Accuracy { get { return this.Error1; } set { this.Error1 = value; } }
        public int Index { get { return this.Number; } set { this.Number = value; } }
        public short Symbol { get { return this.ReflectorType; } set { this.ReflectorType = value; } }
        public double SymbolSize { get { return this.ReflectorConstant; } set { this.ReflectorConstant = value; } }

        public string Label { get { return this.Name; } set { this.Name = value ?? ""; } }
        public double StationHeight { get { return this.InstrumentHeight; } set { this.InstrumentHeight = value; } }

        public string GetDescription()
        {
            return this.Description;
        }

        private void ReadMeasuredFields(IPathStream stream)
        {
            this.CreatedAt = new DateTime(stream.ReadInt64());
            this.Offset = stream.ReadMeasurement();
            this.ReflectorType = stream.ReadInt16();
            this.ReflectorConstant = stream.ReadDouble();
            this.AnchorCode = stream.ReadInt32();
            this.Residual = stream.ReadDouble();
            this.CrossResidual = stream.ReadDouble();
            this.ElevationResidual = stream.ReadDouble();
            this.DirectionCorrection = stream.ReadDouble();
            this.DatasetId = stream.ReadUInt32();
            this.Origin = stream.ReadPoint();
            this.Orientation = stream.ReadDouble();
            this.ProjectionParameters = stream.ReadDouble();
            this.Zone = stream.ReadInt16();
            this.KindCode = stream.ReadInt16();
            this.Weight = stream.ReadSingle();
            this.CorrectionPpm = stream.ReadDouble();
        }

        private void WriteMeasuredFields(IPathStream stream)
        {
            stream.WriteInt64(this.CreatedAt.Ticks);
            stream.WriteMeasurement(this.Offset);
            stream.WriteInt16(this.ReflectorType);
            stream.WriteDouble(this.ReflectorConstant);
            stream.WriteInt32(this.AnchorCode);
            stream.WriteDouble(this.Residual);
            stream.WriteDouble(this.CrossResidual);
            stream.WriteDouble(this.ElevationResidual);
            stream.WriteDouble(this.DirectionCorrection);
            stream.WriteUInt32(this.DatasetId);
            stream.WritePoint(this.Origin);
            stream.WriteDouble(this.Orientation);
            stream.WriteDouble(this.ProjectionParameters);
            stream.WriteInt16(this.Zone);
            stream.WriteInt16(this.KindCode);
            stream.WriteSingle(this.Weight);
            stream.WriteDouble(this.CorrectionPpm);
        }
    }
}
