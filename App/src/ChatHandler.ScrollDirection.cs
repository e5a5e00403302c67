namespace App
{
    public sealed partial class ChatHandler
    {
        /// <summary>The sense the list screens scroll in: forward, or back when the user asks
        /// for reversed scrolling or the document is offline.</summary>
        public int DefaultDirection { get { return 1; } }
        public int AlternateDirection { get { return -1; } }
    }
}
