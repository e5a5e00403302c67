using System.Drawing;
using Resco.Controls.AdvancedList;

namespace App
{
    /// <summary>
    /// The program's list (a Resco AdvancedList) and the theme its rows are drawn in: the colours
    /// and gradients of titles, headers, rows, selected rows, footers and separators, and the
    /// helpers that give a row or button cell the theme's look.
    /// </summary>
    internal class DateCellSet : AdvancedList
    {
        /// <summary>Set while the list's active row is moved by code, so that its handlers can
        /// tell that from the user's choice.</summary>
        public bool bIgnoreActive;

        /// <summary>Ends a batch of changes; true once the last one has ended and the list draws
        /// again.</summary>
        public new bool EndUpdate()
        {
            base.EndUpdate();
            return !IsUpdating;
        }

        private static readonly Color Blue = Color.FromArgb(44, 74, 120);
        private static readonly Color LightBlue = Color.FromArgb(214, 226, 242);

        private static GradientColor Gradient(Color top, Color bottom)
        {
            return new GradientColor(top, top, bottom, bottom, FillDirection.Vertical);
        }

        // Text colours
        public static readonly Color TitleForeColor = Color.White;
        public static readonly Color SelectedForeColor = Color.White;
        public static readonly Color FooterForeColor = Color.FromArgb(64, 64, 64);
        public static readonly Color MessageForeColor = Color.FromArgb(160, 0, 0);
        public static readonly Color StatusForeColor = Color.FromArgb(64, 64, 64);
        public static readonly Color ValueColor = Blue;
        public static readonly Color ValueForeColor = Blue;
        public static readonly Color SecondaryTextColor = Color.Gray;
        public static readonly Color SummaryForeColor = Color.Black;
        public static readonly Color ControlFontColor = Color.White;
        public static readonly Color AccentForeColor = Color.White;

        // Plain background colours
        public static readonly Color ListBackColor = Color.White;
        public static readonly Color SeparatorColor = Color.Silver;
        public static readonly Color SeparatorBackColor = Color.Silver;
        public static readonly Color DividerBackColor = Color.Silver;
        public static readonly Color SpacerBackColor = Color.Silver;

        // Gradients
        public static readonly GradientColor TitleBackGradientColor = Gradient(Color.FromArgb(74, 110, 160), Blue);
        public static readonly GradientColor HeaderGradient = Gradient(Color.FromArgb(74, 110, 160), Blue);
        public static readonly GradientColor SelectedGradient = Gradient(Color.FromArgb(60, 100, 170), Color.FromArgb(30, 60, 120));
        public static readonly GradientColor SelectedBackColor = SelectedGradient;
        public static readonly GradientColor ControlColorHighlight = SelectedGradient;
        public static readonly GradientColor AccentGradient = SelectedGradient;
        public static readonly GradientColor RowGradient = Gradient(Color.White, Color.FromArgb(236, 239, 244));
        public static readonly GradientColor RowGradientColor = RowGradient;
        public static readonly GradientColor RowBackColor = RowGradient;
        public static readonly GradientColor NormalBackColor = RowGradient;
        public static readonly GradientColor ControlColorEnd = RowGradient;
        public static readonly GradientColor AlternateGradient = Gradient(Color.FromArgb(236, 242, 250), LightBlue);
        public static readonly GradientColor AlternateBackColor = AlternateGradient;
        public static readonly GradientColor SummaryGradientColor = Gradient(LightBlue, Color.FromArgb(190, 206, 230));

        /// <summary>Gives a footer row the footer's colours.</summary>
        public static void ApplyFooterStyle(RowTemplate row)
        {
            row.ForeColor = FooterForeColor;
            row.GradientBackColor = SummaryGradientColor;
        }

        /// <summary>Gives a plain row the theme's text colour and row gradient.</summary>
        public static void StyleRowTemplate(RowTemplate row)
        {
            row.ForeColor = Color.Black;
            row.GradientBackColor = RowGradient;
        }

        /// <summary>Sizes a button cell of a row (60 by 24 units) in the theme's text colour.</summary>
        public static void StyleButtonCell(ButtonCell cell)
        {
            cell.Size = new Size(60 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            cell.ForeColor = Color.Black;
        }

        /// <summary>Sizes a small, square button cell (24 units).</summary>
        public static void AddCellSmall(ButtonCell cell)
        {
            cell.Size = new Size(24 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            cell.ForeColor = Color.Black;
        }
    }
}
