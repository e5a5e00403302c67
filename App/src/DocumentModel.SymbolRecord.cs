namespace App
{
    /// <summary>
    /// The symbol record of the drawing (record 103, version 16): Save writes the values of
    /// Options, Limits, General, Style and Status in the order StateReader reads them back; the
    /// values StateReader reads only to step over go out as zeros and empty texts.
    /// </summary>
    public partial class DocumentModel
    {
        private const ushort SymbolVersion = 16;

        /// <summary>Reads the symbol record; a profile that is not a symbol (StateReader) keeps
        /// no values in a drawing, so it reads none.</summary>
        public virtual void Deserialize(IPathStream stream, long address, ushort version)
        {
            this.Address = address;
        }

        /// <summary>Writes the symbol record: a new one while Timestamp is 0, else the one at
        /// Timestamp again.</summary>
        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                long position = this.Timestamp;
                bool ready = stream.CreateOrOpenRecord(ref position, 103, SymbolVersion, 0u);
                this.Timestamp = position;
                if (!ready)
                {
                    return;
                }
                stream.WriteInt16((short)this.Options.Header);
                stream.WriteInt16((short)this.Options.Exponent);
                stream.WriteInt16((short)this.Options.EditMode);
                stream.WriteInt16((short)this.Options.FlagState);
                stream.WriteInt16((short)this.Options.Marker);
                stream.WriteInt16(this.Limits.Limit1);
                stream.WriteInt16(this.Limits.Limit2);
                stream.WriteInt16(this.Limits.Limit3);
                stream.WriteInt16(this.Limits.Limit4);
                stream.WriteInt16(this.Limits.Limit5);
                stream.WriteInt16(this.Limits.Limit6);
                stream.WriteInt16(this.Limits.Limit7);
                stream.WriteInt16(this.Limits.Limit8);
                stream.WriteBoolean(this.General.Enabled);
                stream.WriteString(this.General.Code);
                stream.WriteString(this.General.Name);
                stream.WriteString(this.General.Description);
                stream.WriteUInt16(0);
                stream.WriteString(this.Style.Patterns[0]);
                stream.WriteString(this.Style.FillPattern);
                stream.WriteString(this.Style.BorderPattern);
                stream.WriteString(this.Style.CapStyle);
                stream.WriteBoolean(this.Style.IsFilled);
                stream.WriteBoolean(this.Style.HasBorder);
                stream.WriteString(this.Style.SymbolName);
                stream.WriteBoolean(this.Style.IsVisible);
                stream.WriteString(this.Style.BottomHollow);
                stream.WriteBoolean(this.Style.IsDashed);
                stream.WriteString(this.Style.DashHollow);
                stream.WriteString(this.Style.Offset);
                stream.WriteInt16((short)this.General.PlotUnit);
                stream.WriteString(this.Style.HeadSymbol);
                stream.WriteString(this.Style.TailSymbol);
                stream.WriteString(this.Status.Text);
                stream.WriteBoolean(this.Status.Flag1);
                stream.WriteBoolean(this.Status.Flag2);
                stream.WriteBoolean(this.Status.Flag3);
                stream.WriteBoolean(this.Status.Flag4);
                stream.WriteBoolean(this.Status.Flag5);
                stream.WriteBoolean(this.Status.Flag6);
                stream.WriteBoolean(this.Status.Flag7);
                stream.WriteInt16((short)this.Options.SecondaryExponent);
                stream.WriteInt16(this.Limits.CombineMode);
                stream.WriteDouble(0d);
                stream.WriteDouble(0d);
                stream.WriteDouble(0d);
                stream.WriteInt32(0);
                stream.WriteInt32(0);
                stream.WriteString("");
                stream.WriteInt16((short)this.Options.RouteFlags);
                stream.WriteInt32(0);
                stream.CommitRecord();
            }
        }
    }
}
