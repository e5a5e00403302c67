using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// A framed group of rows (a caption label and its field on each): it draws a line between its
    /// rows, a caption band, a divider between the captions and the fields, and the separators it is
    /// given; a tap on a row's empty part focuses the row's field. Children tagged SkipHitTest are
    /// no row (a picture beside the rows); OptionButtons tagged OptionTag form one choice, of which
    /// one at a time is selected.
    /// </summary>
    internal partial class GroupPanel : Panel
    {
        public static readonly object OptionTag = new object();
        public static readonly object SkipHitTest = new object();

        private readonly List<int> separators = new List<int>();
        private int captionHeight, rowHeight, dividerPosition;

        public GroupPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        /// <summary>A line across the panel at y.</summary>
        public void AddSeparator(int y)
        {
            separators.Add(y);
            Invalidate();
        }

        /// <summary>A band of this height along the top, under a line.</summary>
        public void SetCaptionHeight(int height)
        {
            captionHeight = height;
            Invalidate();
        }

        public void LineThickness(int height) { SetCaptionHeight(height); }

        /// <summary>Rows of this height, with a line under each, instead of rows found from the
        /// children.</summary>
        public void SetRowHeight(int height)
        {
            rowHeight = height;
            Invalidate();
        }

        /// <summary>A line from top to bottom at x, between the captions and the fields.</summary>
        public void SetDividerPosition(int x)
        {
            dividerPosition = x;
            Invalidate();
        }

        /// <summary>Where lines between rows go: every row height, or midway between one row of
        /// children and the next.</summary>
        private IEnumerable<int> RowLines()
        {
            if (rowHeight > 0)
            {
                for (int y = rowHeight; y < ClientSize.Height; y += rowHeight)
                {
                    yield return y;
                }
                yield break;
            }
            List<Control> rows = Rows();
            rows.Sort((first, second) => first.Top.CompareTo(second.Top));
            int bottom = -1;
            foreach (Control child in rows)
            {
                if (bottom >= 0 && child.Top >= bottom)
                {
                    yield return (bottom + child.Top) / 2;
                }
                bottom = System.Math.Max(bottom, child.Bottom);
            }
        }

        private List<Control> Rows()
        {
            List<Control> rows = new List<Control>();
            foreach (Control child in Controls)
            {
                if (child.Visible && child.Tag != SkipHitTest)
                {
                    rows.Add(child);
                }
            }
            return rows;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            Size size = ClientSize;
            using (Pen pen = new Pen(Color.Silver))
            {
                if (captionHeight > 0)
                {
                    using (Brush band = new SolidBrush(ThemeColors.Background))
                    {
                        graphics.FillRectangle(band, 0, 0, size.Width, captionHeight);
                    }
                    graphics.DrawLine(pen, 0, captionHeight, size.Width, captionHeight);
                }
                foreach (int y in separators)
                {
                    graphics.DrawLine(pen, 0, y, size.Width, y);
                }
                if (separators.Count == 0)
                {
                    foreach (int y in RowLines())
                    {
                        graphics.DrawLine(pen, 0, y, size.Width, y);
                    }
                }
                if (dividerPosition > 0)
                {
                    graphics.DrawLine(pen, dividerPosition, captionHeight, dividerPosition, size.Height);
                }
                graphics.DrawRectangle(pen, 0, 0, size.Width - 1, size.Height - 1);
            }
        }

        /// <summary>A tap beside the children focuses the field of the row tapped: the lowest-right
        /// child that can take the focus and spans the tap's height.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Control field = null;
            foreach (Control child in Rows())
            {
                if (e.Y >= child.Top && e.Y < child.Bottom && child.CanFocus && (field == null || child.Left > field.Left))
                {
                    field = child;
                }
            }
            if (field != null)
            {
                field.Focus();
            }
        }

        /// <summary>Selects chosen and clears the other option buttons of the choice.</summary>
        internal void Choose(OptionButton chosen)
        {
            foreach (Control child in Controls)
            {
                OptionButton option = child as OptionButton;
                if (option != null && option.Tag == OptionTag)
                {
                    option.IsSelected = option == chosen;
                }
            }
        }
    }
}
