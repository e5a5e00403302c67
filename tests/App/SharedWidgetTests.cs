using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using App;
using Xunit;

namespace Tests.App
{
    public class SharedWidgetTests
    {
        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static OptionButton[] Options(Control parent)
        {
            var options = new System.Collections.Generic.List<OptionButton>();
            foreach (Control child in parent.Controls)
            {
                if (child is OptionButton)
                {
                    options.Add((OptionButton)child);
                }
                options.AddRange(Options(child));
            }
            return options.ToArray();
        }

        // The tests paint nothing with text: libgdiplus lays text out through pango, which is not
        // safe while another test class paints text on its own thread.

        [Fact]
        public void TheTrackingChoiceClosesWithTheAnswerOfTheOptionTapped()
        {
            using (ChoiceDialog dialog = new ChoiceDialog("[track]"))
            {
                OptionButton[] options = Options(dialog);

                Click(options[1]);

                // The options are GPS (OK), steps (Cancel) and pedestrian (Retry), in that order.
                Assert.Equal(3, options.Length);
                Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
                Assert.True(options[1].IsSelected);
                Assert.False(options[0].IsSelected || options[2].IsSelected);
            }
        }

        [Fact]
        public void OptionsOfAGroupExcludeEachOtherButOthersDoNot()
        {
            using (GroupPanel group = new GroupPanel())
            {
                OptionButton first = new OptionButton { Tag = GroupPanel.OptionTag }, second = new OptionButton { Tag = GroupPanel.OptionTag }, apart = new OptionButton();
                group.Controls.AddRange(new Control[] { first, second, apart });
                int clicks = 0;
                second.Clicked += delegate { clicks++; };

                Click(first);
                Click(apart);
                Click(second);

                Assert.False(first.IsSelected);
                Assert.True(second.IsSelected && apart.IsSelected);
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void ThePaletteDialogAnswersTheColourItShowsWhereTapped()
        {
            using (ColorPaletteDialog dialog = new ColorPaletteDialog(0))
            {
                // The dialog's grid: 24 columns of ten shades, 13 by 10 layout units apart, from
                // 40 units below the palette's top, the rows shown in the order 8 6 4 2 0 1 3 5 7 9.
                int factor = DisplayMetrics.Factor;
                int top = dialog.ClientRect.Top + (DisplayMetrics.IsSmallScreen ? 6 : -6) * factor;
                int left = DisplayMetrics.IsSmallScreen ? 0 : 4 * factor;
                int cell = DisplayMetrics.IsSmallScreen ? 9 : 12;
                Point tap = new Point(left + 2 * (cell + 1) * factor + 3 * factor, top + 40 * factor + 6 * 10 * factor + 4 * factor);
                Color shown;
                using (Bitmap picture = new Bitmap(dialog.Width, dialog.Height))
                using (Graphics graphics = Graphics.FromImage(picture))
                {
                    // The dialog's own paint handler draws the swatches (its title is ScreenBase's).
                    typeof(ColorPaletteDialog).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(PaintEventArgs) }, null)
                        .Invoke(dialog, new object[] { dialog, new PaintEventArgs(graphics, new Rectangle(Point.Empty, dialog.Size)) });
                    shown = picture.GetPixel(tap.X, tap.Y);
                }

                // The bottom row's swatches stand in columns 3 to 8, (width + 3) units apart from 146
                // units below the top: a tap in column 9 picks nothing and leaves the dialog open.
                int bottomColumn = (DisplayMetrics.IsSmallScreen ? 24 : 32) + 3;
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { new MouseEventArgs(MouseButtons.Left, 1, left + 9 * bottomColumn * factor + factor, top + 150 * factor, 0) });
                Assert.Equal(0, dialog.ksnSelectedColor);
                Assert.Equal(DialogResult.None, dialog.DialogResult);

                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { new MouseEventArgs(MouseButtons.Left, 1, tap.X, tap.Y, 0) });

                // Column 2, shade 3.
                Assert.Equal(32, dialog.ksnSelectedColor);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal(unchecked((int)ItemListView.Colors[32]), shown.ToArgb());
            }
        }
    }
}
