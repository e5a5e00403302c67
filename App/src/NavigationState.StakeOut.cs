using System;
using System.Drawing;

namespace App
{
    /// <summary>
    /// The header strip as the total-station stake-out screen uses it: titled with the customer's title over
    /// its header image, its button (OnButtonClick) and save (OnSave, unless NoSave) taps, and the
    /// measurement it shows: the reading's angles and distance, the target height and the point
    /// the reading gave (AnchorPoint).
    /// </summary>
    internal sealed partial class NavigationState
    {
        private Measurement measurement;
        private Point2D anchorPoint;

        public event EventHandler OnButtonClick;
        public event EventHandler OnSave;

        public string TitleCaption { get { return this.title; } set { this.title = value ?? ""; this.Invalidate(); } }
        public Image Back { get { return this.BackgroundImage; } set { this.BackgroundImage = value; } }
        public bool NoSave { get; set; }

        /// <summary>The reading's horizontal and zenith angles (radians).</summary>
        public double Left { get; set; }
        public double PointerY { get; set; }
        public double TargetHeight { get; set; }

        /// <summary>The reading's slope distance; the readings shown follow it.</summary>
        public Measurement Measurement
        {
            get { return this.measurement; }
            set
            {
                this.measurement = value;
                this.readings = value.IsSet ? this.profile.FormatHorizontalAngle(this.Left, true) + "  " + this.profile.FormatVerticalAngle(this.PointerY, true)
                    + "  " + this.profile.FormatDistance(value.Value) : "";
                this.Invalidate();
            }
        }

        /// <summary>The point the reading gave.</summary>
        public Point2D AnchorPoint
        {
            get { return this.anchorPoint; }
            set
            {
                this.anchorPoint = value;
                this.Measurement = this.measurement;
            }
        }

        /// <summary>A tap on the strip: its button, or save where saving is on.</summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            EventHandler handler = this.NoSave ? this.OnButtonClick : this.OnSave;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
