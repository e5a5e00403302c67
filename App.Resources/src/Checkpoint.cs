/*
 * Records and restores a PlaybackSource's playback state. Capture copies the source's position,
 * step and mark into the checkpoint, and Apply writes the step and mark back to it; Apply leaves
 * the source's position untouched.
 */
namespace App.Resources
{
    public sealed class Checkpoint
    {
        private const short CheckpointSize = 10;
        private long position;
        private ushort step;
        private long mark;
        private PlaybackSource source;
        public Checkpoint(PlaybackSource a)
        {
            source = a;
            // Until Capture runs, the checkpoint holds step 0, mark -1 and position 0.
            Reset();
        }
        public void Reset()
        {
            this.step = 0;
            this.mark = -1;
            this.position = 0;
        }
        public ushort Step
        {
            get { return this.step; }
            set { this.step = value; }
        }
        public long Mark
        {
            get { return this.mark; }
            set { this.mark = value; }
        }
        public void Capture()
        {
            this.position = this.source.Position;
            this.step = this.source.GetStep();
            this.mark = this.source.GetMark();
        }
        public long Position
        {
            get { return this.position; }
            set { this.position = value; }
        }
        public short Size
        {
            // Returns the constant 10 for every instance, whatever values were captured.
            get { return Checkpoint.CheckpointSize; }
        }
        public void Apply()
        {
            source.SetStep(this.step);
            source.SetMark(this.mark);
        }
    }
}
