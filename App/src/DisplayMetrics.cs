using System;
using System.Drawing;
using System.Globalization;

namespace App
{
    /// <summary>
    /// The device profile every screen lays itself out by (screen class, size in pixels and the
    /// scale factor all sizes are multiplied by), the fonts for it, and the number, date and text
    /// helpers the screens share. One profile is in force; Initialize sets another.
    /// </summary>
    internal static partial class DisplayMetrics
    {
        private static DeviceModel mode;
        private static Size screenSize;
        private static int factor;
        private static Font[] fonts;

        static DisplayMetrics()
        {
            Initialize(DeviceModel.Vga, 480, 640, 2);
        }

        /// <summary>Puts a device profile in force: its screen class, its screen size in pixels
        /// and the factor that turns the layouts' QVGA units into pixels.</summary>
        public static void Initialize(DeviceModel screenClass, int width, int height, int scale)
        {
            mode = screenClass;
            screenSize = new Size(width, height);
            factor = scale;
            fonts = new Font[FontCount];
        }

        public static DeviceModel Mode { get { return mode; } }

        /// <summary>The hardware model, where the code tells one apart.</summary>
        public static DeviceModel Model = DeviceModel.PocketPC;

        public static int Factor { get { return factor; } }

        public static Size ScreenSize { get { return screenSize; } }

        /// <summary>Whether the Leadtools toolkit reads the raster images (ImagePage); the
        /// context sets it from the options (ChatHandler.UseLeadtools) when it is made.</summary>
        public static bool UseLeadtools;

        // Layout: the profile's screen in layout units (pixels divided by the factor).
        private static int LogicalWidth { get { return screenSize.Width / factor; } }
        private static int LogicalHeight { get { return screenSize.Height / factor; } }

        public static bool IsPortrait { get { return screenSize.Height > screenSize.Width; } }
        public static bool PortraitMode { get { return IsPortrait; } }
        public static bool IsLandscape { get { return !IsPortrait; } }

        /// <summary>VGA-wide screens (480 pixels or more across, portrait or landscape): room for the
        /// longer menus; QVGA ones are narrow.</summary>
        public static bool IsWide { get { return screenSize.Width >= 480; } }

        public static bool IsHighResolution { get { return factor > 1; } }
        public static bool IsHighRes { get { return IsHighResolution; } }
        public static bool IsHiRes { get { return IsHighResolution; } }
        public static bool HighResolution { get { return IsHighResolution; } }
        public static bool IsHighDpi { get { return IsHighResolution; } }
        public static bool IsHiDpi { get { return IsHighResolution; } }
        public static bool IsVga { get { return IsHighResolution; } }
        public static bool cfa5892faef79bdc69abc0be549a7f5f6 { get { return IsHighResolution; } }

        /// <summary>Screens less than 320 units high (landscape and square ones) get the compact
        /// layouts.</summary>
        public static bool IsCompactLayout { get { return LogicalHeight < 320; } }
        public static bool IsCompact { get { return IsCompactLayout; } }

        public static bool IsTablet { get { return mode == DeviceModel.LargeTablet; } }
        public static bool IsLargeScreen { get { return IsTablet || LogicalWidth >= 480; } }
        public static bool IsLargeLayout { get { return IsLargeScreen; } }
        public static bool IsLarge { get { return IsLargeScreen; } }
        /// <summary>Screens 240 units wide (portrait): the layouts' rows and palettes fit 240 units
        /// there, 320 elsewhere.</summary>
        public static bool IsSmallScreen { get { return LogicalWidth < 320; } }

        public static bool IsSmartphone
        {
            get
            {
                return mode == DeviceModel.Keypad || mode == DeviceModel.KeypadWide
                    || mode == DeviceModel.SmartphoneSymbolMC9190G;
            }
        }
        public static bool IsPocketPC { get { return !IsSmartphone; } }
        public static bool IsWindowsCE { get { return Environment.OSVersion.Platform == PlatformID.WinCE; } }

        public static bool IsMonochrome { get { return false; } }
        /// <summary>Option buttons are shaded when selected, or only marked on a screen without
        /// colour.</summary>
        public static OptionDrawingMode ButtonDrawingMode { get { return IsMonochrome ? OptionDrawingMode.Flat : OptionDrawingMode.Shaded; } }
        public static bool HighColor { get { return true; } }
        public static bool CanDo3d { get { return true; } }
        public static bool HasStatusBar { get { return false; } }

        /// <summary>Narrow screens stack captions over their fields.</summary>
        public static bool IsMultilineCaptions { get { return LogicalWidth < 320; } }

        public static bool UseLargeToolbar { get { return IsHighResolution; } }
        public static bool UseLargeIcons { get { return IsHighResolution; } }
        public static bool HasLargeImages { get { return IsHighResolution; } }
        public static bool UseIconToolbar { get { return !IsCompactLayout; } }
        public static bool FullToolbar { get { return !IsCompactLayout; } }
        public static bool ShowPanelTitles { get { return !IsCompactLayout; } }
        public static bool ShowToolbarImages { get { return true; } }
        public static bool c243b28844a45f923d78bd7fd9665f29f { get { return ShowToolbarImages; } }

        // Fonts: sizes are the device's points at QVGA, scaled by the factor.
        private const int FontCount = 9;

        private static Font GetFont(int slot, float points, FontStyle style)
        {
            if (fonts[slot] == null)
            {
                fonts[slot] = new Font(FontFamily.GenericSansSerif, points * factor, style, GraphicsUnit.Pixel);
            }
            return fonts[slot];
        }

        public static Font VerySmallFont { get { return GetFont(0, 10f, FontStyle.Regular); } }
        public static Font SmallFont { get { return GetFont(1, 11f, FontStyle.Regular); } }
        public static Font NormalFont { get { return GetFont(2, 12f, FontStyle.Regular); } }
        public static Font BoldFont { get { return GetFont(3, 12f, FontStyle.Bold); } }
        public static Font ItalicFont { get { return GetFont(4, 12f, FontStyle.Italic); } }
        public static Font LargeFont { get { return GetFont(5, 14f, FontStyle.Regular); } }
        public static Font TitleFont { get { return GetFont(6, 13f, FontStyle.Bold); } }
        public static Font SmallBoldFont { get { return GetFont(7, 11f, FontStyle.Bold); } }
        public static Font PhoneMediumFont { get { return GetFont(8, 16f, FontStyle.Regular); } }

        public static Font RegularFont { get { return NormalFont; } }
        public static Font TextFont { get { return NormalFont; } }
        public static Font LabelFont { get { return NormalFont; } }
        public static Font ListFont { get { return NormalFont; } }
        public static Font RowFont { get { return NormalFont; } }
        public static Font DialogFont { get { return NormalFont; } }
        public static Font ButtonFont { get { return NormalFont; } }
        public static Font MenuRowFont { get { return NormalFont; } }
        public static Font DetailFont { get { return SmallFont; } }
        public static Font FooterFont { get { return SmallFont; } }
        public static Font StatusFont { get { return SmallFont; } }
        public static Font MenuInfoFont { get { return SmallFont; } }
        public static Font ToolbarFont { get { return SmallFont; } }
        public static Font SmallToolbarFont { get { return VerySmallFont; } }
        public static Font CompactToolbarFont { get { return VerySmallFont; } }
        public static Font CaptionFont { get { return SmallBoldFont; } }
        public static Font HeaderFont { get { return TitleFont; } }

        /// <summary>The style (colour index) new entries of the drawing are drawn with.</summary>
        public static int DefaultStyle = 0;

        // Text pieces put between parts of a message.
        public const string NewLine = "\r\n";
        public const string ErrorSeparator = ": ";
        public const string ItemSeparator = ": ";
        public const string TextSeparator = " ";
        public const string Separator = " ";

        /// <summary>Reads a number written with either '.' or ',' as the decimal separator.
        /// Text that is no number gives 0 and sets failed.</summary>
        public static double ParseDouble(string text, out bool failed)
        {
            double value = 0d;
            failed = text == null || !double.TryParse(text.Trim().Replace(',', '.'),
                NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return failed ? 0d : value;
        }

        public static double ParseDouble(string text)
        {
            bool failed;
            return ParseDouble(text, out failed);
        }

        /// <summary>Reads a whole number; text that is no number gives 0.</summary>
        public static int ParseInt(string text)
        {
            int value;
            if (text == null || !int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return 0;
            }
            return value;
        }

        public static int ParseNumber(string text) { return ParseInt(text); }
        public static int ToInt(string text) { return ParseInt(text); }

        public static string FormatDate(DateTime time)
        {
            return time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture);
        }

        public static string FormatTime(DateTime time)
        {
            return time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, CultureInfo.CurrentCulture);
        }

        /// <summary>Label texts come from the label tables ready to show.</summary>
        public static string FormatLabel(string text) { return text; }
        public static string Localize(string text) { return text; }

        public static void Swap<T>(ref T first, ref T second)
        {
            T kept = first;
            first = second;
            second = kept;
        }

        /// <summary>Gives a push button the standard size (100 by 24 units) and button font.</summary>
        public static void ApplyButtonStyle(System.Windows.Forms.Control button)
        {
            button.Size = new Size(100 * factor, 24 * factor);
            button.Font = ButtonFont;
        }

        public static void ApplyButtonSize(System.Windows.Forms.Control button) { ApplyButtonStyle(button); }
        public static void ApplyPortableSymbols(System.Windows.Forms.Control button) { ApplyButtonStyle(button); }

        /// <summary>The seed the licence key hashes start from. The product's own seed is one of
        /// its hidden strings, which are not shipped: this is an opaque token in its place.</summary>
        public static string Source { get { return Strings.Get(0); } }
        public static string HashSeed { get { return Source; } }
    }
}
