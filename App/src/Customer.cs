using System.Drawing;

namespace App
{
    /// <summary>
    /// The customer and site the work is done for (DataImporter.Customer): names, the logo and
    /// header of their lists, and the site's position when one is known.
    /// </summary>
    public sealed class Customer
    {
        private Point2D choices;

        public string Name { get; set; }
        public string Title { get; set; }
        public string SystemName { get; set; }
        public Image Logo { get; set; }
        public Image HeaderImage { get; set; }
        public Color TitleColor { get; set; }
        public Font HeaderFont { get; set; }
        public int ItemHeight { get; set; }
        public int IndentSize { get; set; }

        /// <summary>The unit the site's values are kept in; Empty while it has none.</summary>
        public RangeUnit Unit { get; set; }

        /// <summary>The site's position, and whether one is known.</summary>
        public Point2D Choices { get { return this.choices; } set { this.choices = value; } }
        public bool HasPosition { get; set; }

        /// <summary>The site's elevation.</summary>
        public float Elevation { get; set; }

        public Customer()
        {
            this.Unit = RangeUnit.Empty;
            this.Name = "";
            this.Title = "";
            this.SystemName = "";
            this.TitleColor = SystemColors.ControlText;
            this.HeaderFont = DisplayMetrics.TitleFont;
            this.ItemHeight = 20 * DisplayMetrics.Factor;
            this.IndentSize = 8 * DisplayMetrics.Factor;
        }
    }
}
