namespace App
{
    /// <summary>The reading strip as the stake-out screen sets it: the slope distance of the
    /// reading it took, shown until the session's next observation.</summary>
    internal sealed partial class CanvasRenderer
    {
        private Measurement measurement;

        public Measurement Measurement
        {
            get { return this.measurement; }
            set
            {
                this.measurement = value;
                this.Text = value.IsSet ? this.profile.FormatDistance(value.Value) : "";
                this.Invalidate();
            }
        }
    }
}
