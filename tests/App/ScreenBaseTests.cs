using System.Drawing;
using System.Windows.Forms;
using App;
using Xunit;

namespace Tests.App
{
    public class ScreenBaseTests
    {
        private sealed class Screen : ScreenBase
        {
            public void Tap(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }

            public void TapRightSoftKey() { Tap(ClientSize.Width - 4, ClientSize.Height - 4); }

            public void TapCloseBox() { Tap(ClientSize.Width - 4, 4); }

            public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        }

        [Fact]
        public void ShowModalReturnsToTheScreenThatOpenedAnother()
        {
            Screen outer = new Screen(), inner = new Screen();
            Form activeInInner = null, ownerOfInner = null, activeAfterInner = null;
            DialogResult innerResult = DialogResult.None;
            inner.RightButtonText = "[1]";
            inner.Shown += delegate
            {
                activeInInner = ScreenBase.ActiveScreen;
                ownerOfInner = inner.Owner;
                inner.Press(Keys.F2); // the right soft key, with no handler of its own, closes with OK
            };
            outer.Shown += delegate
            {
                innerResult = ScreenBase.ShowModal(inner);
                activeAfterInner = ScreenBase.ActiveScreen;
                outer.TapCloseBox();
            };

            DialogResult outerResult = ScreenBase.ShowModal(outer);

            Assert.Same(inner, activeInInner);
            Assert.Same(outer, ownerOfInner);
            Assert.Equal(DialogResult.OK, innerResult);
            Assert.Same(outer, activeAfterInner);
            Assert.Equal(DialogResult.Cancel, outerResult);
            Assert.Null(ScreenBase.ActiveScreen);
        }

        [Fact]
        public void EveryNameOfTheRightSoftKeyIsTheSameKey()
        {
            using (Screen screen = new Screen())
            {
                int taps = 0;
                screen.OkClicked += delegate { taps++; };
                screen.ActionClick += delegate { taps++; };
                screen.RightSoftKeyReleased += delegate { taps++; };
                screen.OkButtonText = "[2]";
                Assert.Equal("[2]", screen.RightToolText);

                screen.TapRightSoftKey();
                Assert.Equal(3, taps);

                screen.EnableRightTool = false;
                screen.TapRightSoftKey();
                screen.OkButtonEnabled = true;
                screen.BeginBusy();
                screen.TapRightSoftKey();
                Assert.Equal(3, taps);
                screen.EndOperation(true);
                screen.TapRightSoftKey();
                Assert.Equal(6, taps);
            }
        }

        [Fact]
        public void WorkingAreaIsWhatTheShownBarsLeave()
        {
            using (Screen screen = new Screen())
            {
                Rectangle both = screen.ContentBounds;
                Assert.True(both.Top > 0 && both.Bottom < screen.ClientSize.Height);
                Assert.Equal(screen.ClientSize.Width, both.Width);

                screen.ShowTitleBar = false;
                Assert.Equal(0, screen.ClientArea.Top);
                Assert.Equal(both.Bottom, screen.ClientArea.Bottom);

                screen.IsFullScreen = true;
                Assert.Equal(new Rectangle(Point.Empty, screen.ClientSize), screen.WorkArea);
            }
        }
    }
}
