using App;
using Xunit;

namespace Tests.App
{
    public class DisplayMetricsTests
    {
        [Theory]
        [InlineData(" -0,25 ", -0.25)]
        public void ParseDoubleTakesEitherDecimalSeparator(string text, double expected)
        {
            bool failed;
            Assert.Equal(expected, DisplayMetrics.ParseDouble(text, out failed));
            Assert.False(failed);
        }

        [Theory]
        [InlineData("12.5m")]
        [InlineData(null)]
        public void ParseDoubleRefusesTextThatIsNoNumber(string text)
        {
            bool failed;
            Assert.Equal(0d, DisplayMetrics.ParseDouble(text, out failed));
            Assert.True(failed);
            Assert.Equal(0d, DisplayMetrics.ParseDouble(text));
        }

        [Fact]
        public void ParseIntGivesZeroForTextThatIsNoNumber()
        {
            Assert.Equal(38400, DisplayMetrics.ParseInt("38400"));
            Assert.Equal(0, DisplayMetrics.ParseInt("fast"));
        }

        [Fact]
        public void ProfileDecidesFactorAndOrientation()
        {
            try
            {
                DisplayMetrics.Initialize(DeviceModel.LandscapeScreen, 320, 240, 1);
                Assert.Equal(1, DisplayMetrics.Factor);
                Assert.True(DisplayMetrics.IsLandscape);
                Assert.True(DisplayMetrics.IsCompactLayout);
                Assert.False(DisplayMetrics.IsHighResolution);
                Assert.Equal(12f, DisplayMetrics.NormalFont.Size);

                DisplayMetrics.Initialize(DeviceModel.Vga, 480, 640, 2);
                Assert.True(DisplayMetrics.IsPortrait);
                Assert.False(DisplayMetrics.IsCompactLayout);
                Assert.True(DisplayMetrics.IsHighResolution);
                Assert.Equal(24f, DisplayMetrics.NormalFont.Size);
            }
            finally
            {
                DisplayMetrics.Initialize(DeviceModel.Vga, 480, 640, 2);
            }
        }
    }
}
