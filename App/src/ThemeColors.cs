using System.Drawing;

namespace App
{
    /// <summary>
    /// The colours of the program's theme and the small state and button images that go with
    /// them. The art is not in the repository: every image is a blank placeholder of its size.
    /// </summary>
    internal static class ThemeColors
    {
        public static readonly Color Background = Color.FromArgb(236, 239, 244);
        public static readonly Color HeaderBackColor = Color.FromArgb(44, 74, 120);
        public static readonly Color OnColor = Color.FromArgb(0, 128, 0);
        public static readonly Color OffColor = Color.FromArgb(128, 128, 128);
        public static readonly Color OnColorLarge = OnColor;
        public static readonly Color OffColorLarge = OffColor;

        private static Bitmap small;
        private static Bitmap large;

        /// <summary>The blank placeholder for a small (16 unit) image.</summary>
        private static Bitmap Small
        {
            get { return small ?? (small = new Bitmap(16 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor)); }
        }

        /// <summary>The blank placeholder for a large (32 unit) image.</summary>
        private static Bitmap Large
        {
            get { return large ?? (large = new Bitmap(32 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor)); }
        }

        public static Bitmap NavigateOn { get { return Small; } }
        public static Bitmap NavigateOff { get { return Small; } }
        public static Bitmap SortOn { get { return Small; } }
        public static Bitmap SortOff { get { return Small; } }
        public static Bitmap SortAlternate { get { return Small; } }
        public static Bitmap SmallEmpty { get { return Small; } }
        public static Bitmap SmallCancel { get { return Small; } }
        public static Bitmap SmallCancelPressed { get { return Small; } }
        public static Bitmap SmallCancelDisabled { get { return Small; } }
        public static Bitmap SmallHelp { get { return Small; } }
        public static Bitmap SmallHelpPressed { get { return Small; } }
        public static Bitmap SmallHelpDisabled { get { return Small; } }
        public static Bitmap NavigateOnLarge { get { return Large; } }
        public static Bitmap NavigateOffLarge { get { return Large; } }
        public static Bitmap SortOnLarge { get { return Large; } }
        public static Bitmap SortOffLarge { get { return Large; } }
        public static Bitmap SortAlternateLarge { get { return Large; } }
        public static Bitmap LargeEmpty { get { return Large; } }
        public static Bitmap LargeCancel { get { return Large; } }
        public static Bitmap LargeCancelPressed { get { return Large; } }
        public static Bitmap LargeCancelDisabled { get { return Large; } }
        public static Bitmap LargeHelp { get { return Large; } }
        public static Bitmap LargeHelpPressed { get { return Large; } }
        public static Bitmap LargeHelpDisabled { get { return Large; } }
    }
}
