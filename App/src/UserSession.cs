using System;
using System.Drawing;

namespace App
{
    /// <summary>
    /// The running session (DataImporter.UserSession): when it started, the user's rights, the
    /// clock, fonts and zoom of the screens, memory use, and the length conversion between the
    /// display unit and the internal unit (metres).
    /// </summary>
    public sealed partial class UserSession : SettingsChapter
    {
        private readonly DataImporter owner;
        private readonly DateTime startTime = DateTime.Now;

        public UserSession(DataImporter owner)
        {
            this.owner = owner;
            this.AccessRights = Access.Allowed | Access.Write | Access.Edit;
            this.TimeZone = System.TimeZone.CurrentTimeZone.StandardName;
            this.ZoomLevel = 1f;
            this.Octave = 1f;
            this.LineWidth = 1f;
            this.PointerRadius = 4f;
            this.MemoryLimit = 64L * 1024L * 1024L;
            this.ImagePath = "";
        }

        /// <summary>What the user may do (not kept in the settings file).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public Access AccessRights { get; set; }
        public Access Rights { get { return this.AccessRights; } }

        // The clock shown on the screens.
        public bool ShowClock { get; set; }
        public bool ClockEnabled { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public string TimeZone { get; set; }
        public TimeSpan UtcOffset { get { return System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now); } }
        public DateTime StartTime { get { return this.startTime; } }
        public TimeSpan Elapsed { get { return DateTime.Now - this.startTime; } }

        // Fonts, zoom and drawing of the screens.
        public Font PrimaryFont { get { return DisplayMetrics.NormalFont; } }
        public Font SecondaryFont { get { return DisplayMetrics.SmallFont; } }
        public float ZoomLevel { get; set; }
        public float Octave { get; set; }
        public float LineWidth { get; set; }
        public float PointerRadius { get; set; }
        public int AutoCalcMode { get; set; }
        public ReceiverModel Receiver { get; set; }

        // The image shown beside the list.
        public bool HasImage { get { return this.ImagePath.Length > 0; } }
        public string ImagePath { get; set; }

        // Memory: what the program uses, the limit above which it counts as low, and what is
        // released when a screen starts.
        public int ImageCache { get; set; }
        public int DatasetCache { get; set; }
        public int LayerCache { get; set; }
        public long MemoryUsage { get { return GC.GetTotalMemory(false); } }
        public long MemoryLimit { get; set; }
        public bool IsLowMemory { get { return this.MemoryUsage > this.MemoryLimit; } }
        /// <summary>On mains power; false where the system cannot tell (Mono has no power status).</summary>
        public bool IsCharging
        {
            get
            {
                try
                {
                    return System.Windows.Forms.SystemInformation.PowerStatus.PowerLineStatus == System.Windows.Forms.PowerLineStatus.Online;
                }
                catch (NotImplementedException)
                {
                    return false;
                }
            }
        }
        public bool ReleaseOnInit { get; set; }

        /// <summary>A value typed in the display unit, in metres.</summary>
        public double ToInternal(double value)
        {
            return this.owner.Items2.ToInternalLength(value);
        }

        public double ConvertLength(double value)
        {
            return this.ToInternal(value);
        }

        public double ConvertDistance(double metres)
        {
            return this.ToDisplayUnits(metres);
        }

        /// <summary>A value in metres, in the display unit.</summary>
        public double ToDisplayUnits(double metres)
        {
            return this.owner.Items2.ToDisplayLength(metres);
        }
    }
}
