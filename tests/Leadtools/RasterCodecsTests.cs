using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Leadtools;
using Leadtools.Codecs;
using Xunit;

namespace Tests.Leadtools
{
    public class RasterCodecsTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "leadtools-" + Guid.NewGuid().ToString("N"));

        public RasterCodecsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>A 20 x 10 picture, red left half and blue right half, written in the format.</summary>
        string Write(ImageFormat format, string name)
        {
            string file = Path.Combine(_folder, name);
            using (var bitmap = new Bitmap(20, 10, PixelFormat.Format24bppRgb))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.Red);
                    graphics.FillRectangle(Brushes.Blue, 10, 0, 10, 10);
                }
                bitmap.Save(file, format);
            }
            return file;
        }

        static RasterImage Load(string file)
        {
            var codecs = new RasterCodecs();
            CodecsImageInfo info = codecs.GetInformation(file, true);
            return codecs.Load(file, info.BitsPerPixel, CodecsLoadByteOrder.Rgb, 0);
        }

        /// <summary>Paints the image the way App's image page does, into a fresh white bitmap.</summary>
        static Bitmap Paint(RasterImage image, Rectangle source, Rectangle destination, Size size)
        {
            var target = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            using (var graphics = Graphics.FromImage(target))
            {
                graphics.Clear(Color.White);
                RasterPaintProperties properties = default(RasterPaintProperties);
                properties.RasterOperation = RasterPaintProperties.SourceCopy;
                IntPtr hdc = graphics.GetHdc();
                image.Paint(hdc, source, source, destination, destination, properties);
                graphics.ReleaseHdc(hdc);
            }
            return target;
        }

        static void AssertColor(Color expected, Color actual)
        {
            Assert.True(Math.Abs(expected.R - actual.R) < 40 && Math.Abs(expected.G - actual.G) < 40 && Math.Abs(expected.B - actual.B) < 40,
                "expected " + expected + ", got " + actual);
        }

        [Fact]
        public void InformationGivesSizeDepthAndFormat()
        {
            CodecsImageInfo info = new RasterCodecs().GetInformation(Write(ImageFormat.Png, "picture.png"), true);
            Assert.Equal(RasterImageFormat.Png, info.Format);
            Assert.Equal(20, info.Width);
            Assert.Equal(10, info.Height);
            Assert.Equal(24, info.BitsPerPixel);
            Assert.Equal(1, info.TotalPages);
        }

        [Fact]
        public void LoadedImagePaintsScaledIntoTheDestination()
        {
            using (RasterImage image = Load(Write(ImageFormat.Png, "picture.png")))
            using (Bitmap painted = Paint(image, new Rectangle(0, 0, 20, 10), new Rectangle(10, 10, 40, 20), new Size(60, 40)))
            {
                Assert.Equal(RasterImageFormat.Png, image.OriginalFormat);
                Assert.False(image.IsFlipped);
                AssertColor(Color.Red, painted.GetPixel(15, 20));
                AssertColor(Color.Blue, painted.GetPixel(45, 20));
                AssertColor(Color.White, painted.GetPixel(5, 20));
                AssertColor(Color.White, painted.GetPixel(30, 35));
            }
        }

        [Fact]
        public void SavedImageLoadsBackWithItsPixels()
        {
            string copy = Path.Combine(_folder, "copy.bmp");
            var codecs = new RasterCodecs();
            using (RasterImage image = Load(Write(ImageFormat.Jpeg, "picture.jpg")))
                codecs.Save(image, copy, RasterImageFormat.Bmp, 24, 1, CodecsSavePageMode.Overwrite);
            using (RasterImage reloaded = Load(copy))
            {
                Assert.Equal(RasterImageFormat.Bmp, reloaded.OriginalFormat);
                Assert.Equal(new Size(20, 10), new Size(reloaded.Width, reloaded.Height));
                AssertColor(Color.Red, reloaded.GetPixelColor(5, 2));
                AssertColor(Color.Blue, reloaded.GetPixelColor(5, 17));
            }
        }

        [Fact]
        public void MissingAndUnreadableFilesRaiseTheirCodes()
        {
            var codecs = new RasterCodecs();
            var missing = Assert.Throws<RasterException>(() => codecs.GetInformation(Path.Combine(_folder, "none.png"), true));
            Assert.Equal(RasterExceptionType.FileNotFound, missing.Code);
            string drawing = Path.Combine(_folder, "plan.dxf");
            File.WriteAllText(drawing, "0\nSECTION\n2\nENTITIES\n0\nENDSEC\n0\nEOF\n");
            var unreadable = Assert.Throws<RasterException>(() => codecs.Load(drawing, 24, CodecsLoadByteOrder.Rgb, 0));
            Assert.Equal(RasterExceptionType.FileFormat, unreadable.Code);
        }

        [Fact]
        public void LoadWithoutAllocatingIsRefused()
        {
            var codecs = new RasterCodecs();
            codecs.Options.Load.AllocateImage = false;
            Assert.Throws<RasterException>(() => codecs.Load(Write(ImageFormat.Png, "picture.png"), 24, CodecsLoadByteOrder.Rgb, 1));
        }

        [Fact]
        public void FeedLoadInChunksGivesTheImage()
        {
            byte[] bytes = File.ReadAllBytes(Write(ImageFormat.Png, "picture.png"));
            var codecs = new RasterCodecs();
            codecs.StartFeedLoad(24, CodecsLoadByteOrder.Bgr);
            for (int offset = 0; offset < bytes.Length; offset += 50)
                codecs.FeedLoad(bytes, offset, Math.Min(50, bytes.Length - offset));
            using (RasterImage image = codecs.StopFeedLoad())
            {
                Assert.Equal(20, image.Width);
                Assert.Equal(RasterByteOrder.Bgr, image.Order);
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixelColor(9, 19).ToArgb());
            }
            Assert.Null(codecs.StopFeedLoad());
        }

        [Fact]
        public void ConvertScalesIntoTheOtherFormat()
        {
            string converted = Path.Combine(_folder, "converted.bmp");
            new RasterCodecs().Convert(Write(ImageFormat.Png, "picture.png"), converted, RasterImageFormat.Bmp, 40, 20, 24, null);
            CodecsImageInfo info = new RasterCodecs().GetInformation(converted, false);
            Assert.Equal(RasterImageFormat.Bmp, info.Format);
            Assert.Equal(40, info.Width);
            Assert.Equal(20, info.Height);
        }

        [Fact]
        public void ThumbnailKeepsTheAspect()
        {
            var options = CodecsThumbnailOptions.Default;
            using (RasterImage thumbnail = new RasterCodecs().ReadThumbnail(Write(ImageFormat.Png, "picture.png"), options, 1))
            {
                Assert.Equal(80, thumbnail.Width);
                Assert.Equal(40, thumbnail.Height);
                AssertColor(Color.Red, thumbnail.GetPixelColor(20, 10));
            }
        }
    }
}
