namespace App.Resources
{
    /// <summary>
    /// What a Checkpoint captures and restores: the caller's source with its read position and its
    /// step and mark.
    /// </summary>
    public abstract class PlaybackSource
    {
        public abstract long Position { get; }
        public abstract ushort GetStep();
        public abstract long GetMark();
        public abstract void SetStep(ushort step);
        public abstract void SetMark(long mark);
    }
}
