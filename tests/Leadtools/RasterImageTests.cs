using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Leadtools;
using Xunit;

namespace Tests.Leadtools
{
    public class RasterImageTests
    {
        /// <summary>A 3 x 2 image in RGB order: top row red, green, blue; bottom row black, white, gray.</summary>
        static RasterImage Create()
        {
            byte[] data =
            {
                255, 0, 0, 0, 255, 0, 0, 0, 255, 0, 0, 0,
                0, 0, 0, 255, 255, 255, 128, 128, 128, 0, 0, 0,
            };
            return new RasterImage(RasterMemoryFlags.Conventional, 3, 2, 24, RasterByteOrder.Rgb, RasterViewPerspective.TopLeft, null, data);
        }

        static Bitmap Paint(RasterImage image)
        {
            var target = new Bitmap(image.ImageWidth, image.ImageHeight, PixelFormat.Format24bppRgb);
            using (var graphics = Graphics.FromImage(target))
                image.Paint(graphics, new Rectangle(0, 0, image.Width, image.Height), new Rectangle(0, 0, image.Width, image.Height),
                    new Rectangle(0, 0, target.Width, target.Height), new Rectangle(0, 0, target.Width, target.Height), RasterPaintProperties.Default);
            return target;
        }

        [Fact]
        public void PixelsAndRowsFollowTheByteOrder()
        {
            using (RasterImage image = Create())
            {
                Assert.Equal(12, image.BytesPerLine);
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixelColor(0, 2).ToArgb());
                Assert.Equal(new byte[] { 0, 255, 0 }, image.GetPixelData(0, 1));

                image.SetPixelColor(1, 0, Color.FromArgb(10, 20, 30));
                byte[] row = new byte[12];
                Assert.Equal(12, image.GetRow(1, row, 0, 12));
                Assert.Equal(new byte[] { 10, 20, 30 }, new[] { row[0], row[1], row[2] });

                Assert.Equal(3, image.SetRowColumn(1, 2, new byte[] { 1, 2, 3 }, 0, 3));
                Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), image.GetPixelColor(1, 2).ToArgb());
            }
        }

        [Fact]
        public void PalettePixelsTakeTheNearestColor()
        {
            Color[] palette = { Color.Black, Color.White, Color.Red, Color.Blue };
            using (var image = new RasterImage(RasterMemoryFlags.Conventional, 5, 1, 4, RasterByteOrder.Bgr, RasterViewPerspective.TopLeft, palette, null))
            {
                image.SetPixelColor(0, 3, Color.FromArgb(200, 30, 20));
                Assert.Equal(new byte[] { 0x02 }, image.GetPixelData(0, 3));
                Assert.Equal(Color.Red.ToArgb(), image.GetPixelColor(0, 3).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), image.GetPixelColor(0, 2).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), image.Palette[3].ToArgb());
            }
        }

        [Fact]
        public void SetPaletteChangesOnlyTheEntriesFromStartIndex()
        {
            Color[] palette = { Color.Black, Color.White, Color.Red, Color.Blue };
            using (var image = new RasterImage(RasterMemoryFlags.Conventional, 5, 1, 4, RasterByteOrder.Bgr, RasterViewPerspective.TopLeft, palette, null))
            {
                image.SetPalette(new[] { Color.Lime }, 2, 1);
                Assert.Equal(new[] { Color.Black, Color.White, Color.Lime, Color.Blue }.Select(c => c.ToArgb()), image.Palette.Take(4).Select(c => c.ToArgb()));
            }
        }

        [Fact]
        public void CloneOfARectangleCopiesItsPixels()
        {
            using (RasterImage image = Create())
            using (RasterImage part = image.Clone(new Rectangle(3, 2, -2, -2)))
            {
                Assert.Equal(new Size(2, 2), new Size(part.Width, part.Height));
                Assert.Equal(Color.Lime.ToArgb(), part.GetPixelColor(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), part.GetPixelColor(1, 1).ToArgb());
                image.Dispose();
                Assert.Equal(Color.Blue.ToArgb(), part.GetPixelColor(0, 1).ToArgb());
            }
        }

        [Fact]
        public void FlippedPerspectivePaintsUpsideDown()
        {
            using (RasterImage image = Create())
            {
                image.FlipViewPerspective(false);
                Assert.Equal(RasterViewPerspective.BottomLeft, image.ViewPerspective);
                Assert.True(image.IsFlipped);
                Assert.Equal(new Point(2, 1), image.PointFromImage(RasterViewPerspective.TopLeft, new Point(2, 0)));
                using (Bitmap painted = Paint(image))
                {
                    Assert.Equal(Color.Black.ToArgb(), painted.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), painted.GetPixel(2, 1).ToArgb());
                }
            }
        }

        [Fact]
        public void ChangedPerspectiveKeepsTheDisplayedImage()
        {
            using (RasterImage image = Create())
            {
                image.RotateViewPerspective(90);
                Assert.Equal(RasterViewPerspective.RightTop, image.ViewPerspective);
                Assert.Equal(new Size(2, 3), new Size(image.ImageWidth, image.ImageHeight));
                using (Bitmap rotated = Paint(image))
                {
                    image.ChangeViewPerspective(RasterViewPerspective.TopLeft);
                    Assert.Equal(new Size(2, 3), new Size(image.Width, image.Height));
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixelColor(0, 1).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), image.GetPixelColor(0, 0).ToArgb());
                    using (Bitmap changed = Paint(image))
                        for (int y = 0; y < 3; y++)
                            for (int x = 0; x < 2; x++)
                                Assert.Equal(rotated.GetPixel(x, y).ToArgb(), changed.GetPixel(x, y).ToArgb());
                }
                Assert.Equal(new Rectangle(0, 1, 2, 1), image.RectangleToImage(RasterViewPerspective.BottomLeft, new Rectangle(0, 1, 2, 1)));
            }
        }
    }
}
