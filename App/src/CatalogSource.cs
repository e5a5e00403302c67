using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// A list of names to pick from, drawn in the font DataSource, each row Octave times the
    /// normal height (the zoom of the list page); a tap selects a row, a double tap
    /// (DoubleClick) opens it. While Checked, the selected row shows OnImage and the others
    /// OffImage.
    /// </summary>
    internal partial class CatalogSource : Control
    {
        private readonly List<string> items = new List<string>();
        private int selectedIndex = -1;
        private double octave = 1d;

        public CatalogSource()
        {
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
        }

        public List<string> Items { get { return this.items; } }

        public Font DataSource { get { return this.Font; } set { this.Font = value; } }

        public double Octave { get { return this.octave; } set { this.octave = value; this.Invalidate(); } }

        public ReceiverModel ReceiverMode { get; set; }

        public int RowHeight { get { return (int)(18 * DisplayMetrics.Factor * this.octave); } }

        /// <summary>The row selected, -1 with none.</summary>
        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                int index = value >= 0 && value < this.items.Count ? value : -1;
                if (index == this.selectedIndex)
                {
                    return;
                }
                this.selectedIndex = index;
                this.Invalidate();
            }
        }

        /// <summary>Names the list again; the selection goes.</summary>
        public void SetItems(IEnumerable<string> names)
        {
            this.items.Clear();
            this.items.AddRange(names);
            this.selectedIndex = -1;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.SelectedIndex = e.Y / this.RowHeight;
        }

        private bool isChecked;

        public bool Checked { get { return this.isChecked; } set { this.isChecked = value; this.Invalidate(); } }
        public Image OnImage { get; set; }
        public Image OffImage { get; set; }

        private Image RowImage(int index)
        {
            if (!this.isChecked)
            {
                return null;
            }
            return index == this.selectedIndex ? this.OnImage : this.OffImage;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int height = this.RowHeight;
            for (int i = 0; i < this.items.Count; i++)
            {
                Rectangle row = new Rectangle(0, i * height, this.Width, height);
                bool selected = i == this.selectedIndex;
                if (selected)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, row);
                }
                Image image = this.RowImage(i);
                if (image != null)
                {
                    e.Graphics.DrawImage(image, row.Left, row.Top, height, height);
                    row = new Rectangle(row.Left + height, row.Top, row.Width - height, height);
                }
                TextRenderer.DrawText(e.Graphics, this.items[i], this.Font, row, selected ? SystemColors.HighlightText : this.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }

    /// <summary>The list page's catalogue of objects.</summary>
    internal sealed class ToggleButton : CatalogSource
    {
    }
}
