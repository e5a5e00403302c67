/*
 * Describes one cell of a report row: its index, alignments, optional highlight color, text, line
 * style, note, point state and weight.
 */
using System.Drawing;

namespace Reporting
{
    public sealed class ReportItem
    {
        public int Index;
        public HorizontalAlignment Kind;
        public TextAlignment Layout;
        public string HighlightColor;
        public string Text;
        public LineStyle Style;
        public string Note;
        public PointFlags State;
        public int Weight;
        public int Offset;

        public ReportItem(int index, HorizontalAlignment kind, TextAlignment layout)
        {
            Index = index;
            Kind = kind;
            Layout = layout;
            HighlightColor = "";
            Text = "";
            Note = "";
            // Each item gets its own default style of black, size 11, not bold.
            Style = new LineStyle();
            Weight = 0;
        }

        public ReportItem(int index, HorizontalAlignment kind, TextAlignment layout, Color highlight)
        {
            Index = index;
            Kind = kind;
            Layout = layout;
            // Alpha is dropped before the color is stored as hex; the other constructor leaves
            // HighlightColor empty.
            HighlightColor = ColorHex.ToHexString(Color.FromArgb(highlight.R, highlight.G, highlight.B));
            Text = "";
            Note = "";
            Style = new LineStyle();
            Weight = 0;
        }

        /// <summary>
        /// State and Offset are not set by either constructor, so they keep their default values
        /// until assigned.
        /// </summary>
        public bool HasState
        {
        get { return (State != PointFlags.None); }
        }

        public bool HasText
        {
        get { return (string.IsNullOrEmpty(Text) != true); }
        }

        public bool HasWeight
        {
        get { return (Weight != 0); }
        }
    }
}
