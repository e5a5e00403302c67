namespace App
{
    /// <summary>
    /// A parabolic curve of an alignment's vertical line (record 413): from Start (station,
    /// height) its grade changes evenly from StartAngle to EndAngle over Length. The record is
    /// TrackSegment's with nothing after it.
    /// </summary>
    public partial class ShiftedSegment : TrackSegment
    {
        public ShiftedSegment(uint ownerId) : base(ownerId)
        {
        }

        public override int GetRecordType()
        {
            return 413;
        }

        public override ushort GetChunkCount()
        {
            return 1;
        }

        public override void ReadSegment(IPathStream stream, long offset, uint ownerId)
        {
            base.ReadSegment(stream, offset, ownerId);
            this.UpdateEnd();
        }

        public override void WriteSegment(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                base.WriteSegment(stream);
                if (this.IsLoaded)
                {
                    stream.EndRecord();
                }
            }
            this.UpdateEnd();
        }

        private void UpdateEnd()
        {
            this.End.X = this.Start.X + this.Length;
            this.End.Y = this.Start.Y + (this.StartAngle + this.EndAngle) / 2d * this.Length;
        }

        public override string GetDescription()
        {
            return NavigationForm.Instance.Project.Session.FormatDistance(this.Length);
        }

        /// <summary>The height at station x: y = y0 + g1·d + (g2 − g1)·d² / 2L.</summary>
        public override bool TryGetYForX(double x, out double y)
        {
            y = 0d;
            double d = x - this.Start.X;
            if (this.Length <= 0d || d < -0.0001 || d > this.Length + 0.0001)
            {
                return false;
            }
            y = this.Start.Y + this.StartAngle * d + (this.EndAngle - this.StartAngle) * d * d / (2d * this.Length);
            return true;
        }

        public override bool TryDraw(ItemListView view, UpdateMode mode, short left, short top, short halfWidth, float scale)
        {
            if (this.Length <= 0d)
            {
                return false;
            }
            const int steps = 16;
            double fromY, toY;
            this.TryGetYForX(this.Start.X, out fromY);
            for (int i = 1; i <= steps; i++)
            {
                double x = this.Start.X + this.Length * i / steps;
                this.TryGetYForX(x, out toY);
                view.DrawLine(x - this.Length / steps, fromY, 0d, x, toY, 0d, left, top, (short)(2 * halfWidth), this.lineWidth * scale, mode);
                fromY = toY;
            }
            view.MarkPosition(this.Start.X, this.Start.Y, 0d);
            return true;
        }
    }

    /// <summary>The record under the name the repair reads it by.</summary>
    public sealed class ModelPointRecord : ShiftedSegment
    {
        public ModelPointRecord(uint ownerId) : base(ownerId)
        {
        }
    }
}
