using System.Drawing;

namespace App
{
    /// <summary>
    /// The catalogue as a measuring screen's distance view: one row, the distance (metres) from
    /// the position to the target, after the image of the receiver measuring it.
    /// </summary>
    internal partial class CatalogSource
    {
        private double distance;

        /// <summary>Whether the list shows a title row: the distance view shows none.</summary>
        public bool ShowTitle { get; set; }

        public Font LabelFont { get { return this.Font; } set { this.Font = value; } }

        /// <summary>The receiver the distance is measured with (ReceiverMode).</summary>
        public ReceiverModel Receiver { get { return this.ReceiverMode; } set { this.ReceiverMode = value; } }

        /// <summary>The images of the receiver: normal, pressed, and for small rows.</summary>
        public Image NormalImage { get; set; }
        public Image PressedImage { get; set; }
        public Image SmallImage { get; set; }

        /// <summary>The distance shown, in metres, as the list's one row.</summary>
        public double Distance
        {
            get { return this.distance; }
            set
            {
                this.distance = value;
                this.SetItems(new[] { Geometry.FormatDistance(value, 0, 3, true) });
            }
        }
    }
}
