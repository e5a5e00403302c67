namespace App
{
    public sealed partial class DrawingHeader
    {
        private PointSelection channel;

        /// <summary>The points selected on the drawing's coordinate system.</summary>
        internal PointSelection Channel { get { return this.channel ?? (this.channel = new PointSelection(this)); } }
    }
}
