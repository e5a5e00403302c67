using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
    /// <summary>The value field as a measuring screen makes it over its session: its caption's
    /// font setting, its side button and its frame.</summary>
    internal partial class ColorScheme
    {
        public ColorScheme(DataSource source, ConnectionState state, AppContext2 session, Control caption)
            : this(source, state, (DataImporter)null, caption)
        {
        }

        /// <summary>The profile's font setting of the caption.</summary>
        public OptionLimit CaptionFont { get; set; }

        /// <summary>Whether the side button (ButtonClick) shows.</summary>
        public bool ShowButton
        {
            get { return this.ButtonType != ButtonDisplayMode.None; }
            set { this.ButtonType = value ? ButtonDisplayMode.EllipsisButton : ButtonDisplayMode.None; }
        }

        /// <summary>The side button's colour.</summary>
        public Color ButtonColor
        {
            get { return this.Controls.Count > 0 ? this.Controls[0].BackColor : this.BackColor; }
            set
            {
                if (this.Controls.Count > 0)
                {
                    this.Controls[0].BackColor = value;
                }
            }
        }

        public bool ShowBorder
        {
            get { return this.BorderStyle != BorderStyle.None; }
            set { this.BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
        }

        public bool CenterText
        {
            get { return this.TextAlign == HorizontalAlignment.Center; }
            set { this.TextAlign = value ? HorizontalAlignment.Center : HorizontalAlignment.Left; }
        }
    }
}
