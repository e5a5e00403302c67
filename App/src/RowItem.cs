namespace App
{
    /// <summary>A line style (record 101): its name and description, and the lengths of its
    /// dashes and gaps in turn (none: a solid line).</summary>
    public partial class RowItem
    {
        public string Name = "";
        public string Description = "";
        public float[] Values = new float[0];

        protected override void ReadFields(IPathStream stream)
        {
            this.Name = stream.ReadString();
            this.Description = stream.ReadString();
            this.Values = new float[stream.ReadInt16()];
            for (int i = 0; i < this.Values.Length; i++)
            {
                this.Values[i] = stream.ReadSingle();
            }
        }

        protected override void WriteFields(IPathStream stream)
        {
            stream.WriteString(this.Name);
            stream.WriteString(this.Description);
            stream.WriteInt16((short)this.Values.Length);
            foreach (float value in this.Values)
            {
                stream.WriteSingle(value);
            }
        }
    }
}
