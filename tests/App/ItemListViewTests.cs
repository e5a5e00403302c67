using System;
using System.Drawing;
using System.Windows.Forms;
using App;
using App.Resources;
using Xunit;
using DrawMode = App.DrawMode;

namespace Tests.App
{
    public class ItemListViewTests
    {
        private static ItemListView View(PlotUnit unit)
        {
            ItemListView view = new ItemListView(OptionLimit.None, unit) { Size = new Size(200, 100), ShowGrid = false, ShowHeader = false };
            view.ZoomTo(0.0, 0.0, 100.0, 100.0);
            return view;
        }

        private static Bitmap Picture(ItemListView view)
        {
            Bitmap picture = new Bitmap(view.Width, view.Height);
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                view.Render(graphics);
            }
            return picture;
        }

        private static bool IsPalette(Color color, int index)
        {
            return color.ToArgb() == unchecked((int)ItemListView.Colors[index]);
        }

        [Fact]
        public void ScreenPositionsGoBackToTheSameMapPoint()
        {
            foreach (PlotUnit unit in new[] { PlotUnit.Meter, PlotUnit.Inverted })
            {
                using (ItemListView view = View(unit))
                {
                    int x, y, north, south;
                    view.ToScreen(37.5, 62.5, 0.0, out x, out y);
                    double backX, backY, backZ;
                    view.ToPictCoord(x, y, out backX, out backY, out backZ);
                    Assert.True(Math.Abs(backX - 37.5) <= view.PixelsToUnits(1));
                    Assert.True(Math.Abs(backY - 62.5) <= view.PixelsToUnits(1));

                    view.ToScreen(50.0, 90.0, 0.0, out x, out north);
                    view.ToScreen(50.0, 10.0, 0.0, out x, out south);
                    // North is up, unless the plot is inverted.
                    Assert.Equal(unit != PlotUnit.Inverted, north < south);
                }
            }
        }

        [Fact]
        public void ZoomToShowsTheWholeBoxWithAMargin()
        {
            using (ItemListView view = View(PlotUnit.Meter))
            {
                BoundingBox visible = view.GetVisibleBounds();
                Assert.True(visible.MinX < 0.0 && visible.MaxX > 100.0 && visible.MinY < 0.0 && visible.MaxY > 100.0);
                // The height limits the 200 by 100 view: 100 m fill 100 pixels, less a tenth.
                Assert.Equal(110.0, view.PixelsToUnits(100), 6);
                Assert.Equal(100.0 / 110.0 * 50.0, view.ToScreenLength(50.0), 6);
            }
        }

        [Fact]
        public void ZoomKeepsTheMapPointUnderTheCursor()
        {
            using (ItemListView view = View(PlotUnit.Meter))
            {
                Point cursor = new Point(30, 70);
                double x, y, z, afterX, afterY;
                view.ToPictCoord(cursor.X, cursor.Y, out x, out y, out z);
                double width = view.PixelsToUnits(view.Width);

                view.ZoomAbout(cursor, 2.0);

                view.ToPictCoord(cursor.X, cursor.Y, out afterX, out afterY, out z);
                Assert.Equal(x, afterX, 9);
                Assert.Equal(y, afterY, 9);
                Assert.Equal(width / 2.0, view.PixelsToUnits(view.Width), 9);
            }
        }

        [Fact]
        public void WhatThePaintCallbacksDrawIsPaintedAndItsPointsAreTheItemsTapsSelect()
        {
            using (ItemListView view = View(PlotUnit.Meter))
            {
                short id = 0;
                view.PaintLines += () => view.DrawLine(10.0, 50.0, 0.0, 90.0, 50.0, 0.0, 0, 0, 3, 1f, UpdateMode.Immediate);
                view.PaintPoints += () => view.DrawPoint(80.0, 20.0, 0.0, "", "", default(Measurement), 6, 4, -1, 1, UpdateMode.Deferred, DrawMode.Marker, false, ref id);
                int selected = -1, selections = 0, lineX, lineY, pointX, pointY;
                view.ItemClicked += (sender, index) => selected = index;
                view.SelectionChanged += delegate { selections++; };
                view.ToScreen(50.0, 50.0, 0.0, out lineX, out lineY);
                view.ToScreen(80.0, 20.0, 0.0, out pointX, out pointY);

                using (Bitmap picture = Picture(view))
                {
                    Assert.True(IsPalette(picture.GetPixel(lineX, lineY), 0));
                    Assert.True(IsPalette(picture.GetPixel(pointX, pointY), 4));
                    Assert.Equal(Color.White.ToArgb(), picture.GetPixel(lineX, lineY + 20).ToArgb());
                }

                view.Tap(new Point(pointX + 2, pointY - 2));
                Assert.Equal(0, selected);
                Assert.Equal(1, selections);
                view.Tap(new Point(lineX, lineY + 30));
                Assert.Equal(1, selections);
            }
        }

        [Fact]
        public void DrawingOutsideAPaintStaysUntilTheTemporaryGraphicsAreCleared()
        {
            using (ItemListView view = View(PlotUnit.Meter))
            {
                int x, y;
                view.ToScreen(50.0, 50.0, 0.0, out x, out y);
                Assert.True(view.DrawCircle(50.0, 50.0, 0.0, 20.0, 4, 0, 3, 1f, UpdateMode.Normal));
                Assert.False(view.DrawLine(500.0, 500.0, 0.0, 600.0, 500.0, 0.0, 4, 0, 1, 1f, UpdateMode.Normal));
                int radius = (int)Math.Round(view.ToScreenLength(20.0));
                using (Bitmap picture = Picture(view))
                {
                    Assert.True(IsPalette(picture.GetPixel(x + radius, y), 4));
                }

                view.ClearTemporaryGraphics();

                using (Bitmap picture = Picture(view))
                {
                    Assert.Equal(Color.White.ToArgb(), picture.GetPixel(x + radius, y).ToArgb());
                }
            }
        }

        private sealed class ShownView : ItemListView
        {
            public ShownView() : base(OptionLimit.None, PlotUnit.Meter) { }

            public Bitmap Screen()
            {
                Bitmap screen = new Bitmap(Width, Height);
                using (Graphics graphics = Graphics.FromImage(screen))
                {
                    OnPaint(new PaintEventArgs(graphics, ClientRectangle));
                }
                return screen;
            }
        }

        /// <summary>The navigation map moves its heading line by drawing the old one again, and
        /// draws it anew after the picture is made again (its paint callbacks reset it).</summary>
        [Fact]
        public void AnInvertingPenLineGoesWhenDrawnAgainOrWhenThePictureIsMadeAgain()
        {
            using (ShownView view = new ShownView { Size = new Size(200, 100), ShowGrid = false, ShowHeader = false })
            {
                view.ZoomTo(0.0, 0.0, 100.0, 100.0);
                int x, y;
                view.ToScreen(50.0, 50.0, 0.0, out x, out y);
                Func<bool> shown = () => { using (Bitmap screen = view.Screen()) { return IsPalette(screen.GetPixel(x, y), 4); } };
                Assert.False(shown());
                view.DrawLine(0.0, 50.0, 100.0, 50.0, 4, 1, PenStyle.Solid);
                Assert.True(shown());
                view.DrawLine(0.0, 50.0, 100.0, 50.0, 4, 1, PenStyle.Solid);
                Assert.False(shown());
                view.DrawLine(0.0, 50.0, 100.0, 50.0, 4, 1, PenStyle.Solid);
                Assert.True(shown());
                view.Redraw();
                Assert.False(shown());
            }
        }

        [Fact]
        public void ZoomToExtentShowsEverythingTheCallbacksDraw()
        {
            using (ItemListView view = View(PlotUnit.Meter))
            {
                view.PaintLines += () => view.DrawLine(1000.0, 2000.0, 0.0, 1400.0, 2100.0, 0.0, 0, 0, 1, 1f, UpdateMode.Deferred);
                view.PaintPoints += () => view.ExtendBounds(1200.0, 2300.0, 0.0);

                view.ZoomToExtent();

                BoundingBox visible = view.GetVisibleBounds();
                Assert.True(visible.MinX <= 1000.0 && visible.MaxX >= 1400.0 && visible.MinY <= 2000.0 && visible.MaxY >= 2300.0);
                Assert.True(visible.MaxY - visible.MinY < 400.0);
            }
        }

        [Fact]
        public void WaitForTapAnswersTheTappedMapPointOrFalseWhenCancelled()
        {
            using (Form form = new Form())
            using (ItemListView view = View(PlotUnit.Meter))
            {
                form.Controls.Add(view);
                Assert.NotEqual(IntPtr.Zero, view.Handle);
                int screenX, screenY;
                view.ToScreen(25.0, 75.0, 0.0, out screenX, out screenY);
                double x, y, z;

                view.BeginInvoke((Action)(() => view.Tap(new Point(screenX, screenY))));
                Assert.True(view.WaitForTap(LocationQuery.Point, out x, out y, out z));
                Assert.True(Math.Abs(x - 25.0) <= view.PixelsToUnits(1) && Math.Abs(y - 75.0) <= view.PixelsToUnits(1));

                view.BeginInvoke((Action)view.CancelEdit);
                Assert.False(view.TryGetPoint(LocationQuery.Cross, out x, out y, out z));
            }
        }

        [Fact]
        public void AColourFindsItsPaletteEntry()
        {
            Color pale = Color.FromArgb((int)ItemListView.Colors[140]);
            Assert.Equal(140, ItemListView.CreateStyle(pale, false));
            Color near = Color.FromArgb(pale.R ^ 1, pale.G, pale.B);
            Assert.Equal(-1, ItemListView.CreateStyle(near, false));
            Assert.Equal(140, ItemListView.CreateTint(near, true));
        }
    }
}
