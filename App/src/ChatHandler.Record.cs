namespace App
{
    /// <summary>The options as a record of the drawing (106).</summary>
    public sealed partial class ChatHandler
    {
        public void Load(IPathStream stream, long position, ushort version)
        {
            this.Timestamp = position;
            this.ReadChapter(stream);
        }

        public void Save(IPathStream stream)
        {
            this.Timestamp = this.WriteChapter(stream, 106, this.Timestamp);
        }
    }
}
