namespace App
{
    /// <summary>The reading strip as the points screen refreshes it each second.</summary>
    internal sealed partial class CanvasRenderer
    {
        /// <summary>Shows the latest reading again.</summary>
        public void Advance()
        {
            this.Invalidate();
        }
    }
}
