namespace App
{
    /// <summary>
    /// A receiver profile as the channel wizard (ChannelWizardForm) sets it up: its name, the
    /// receiver's catalogue code (Storage, which the grid options and page list screens read as
    /// Group and SourceType) and list (Direction), the Bluetooth device, the correction source and
    /// the fix settings. The wizard reads some parts under other names than it writes them: the
    /// properties of each part give both. Kept in the settings file as one chapter.
    /// </summary>
    public sealed class OptionsContext : SettingsChapter
    {
        public string BandLabel = "";
        public DirectionKind Direction = DirectionKind.Alpha;
        public int Storage = ItemStorage.None;
        public readonly DeviceSettings Device = new DeviceSettings();
        public readonly CorrectionSettings Correction = new CorrectionSettings();
        public readonly FixSettings GpsFix;
        public readonly StepSettings Step = new StepSettings();

        /// <summary>The profile in use, which the settings screens show and the channel wizard edits;
        /// the context (DataImporter) reads it from the settings file at start.</summary>
        public static readonly OptionsContext Current = new OptionsContext(true);

        /// <summary>A profile with the defaults (the flag says so; no other profile is made).</summary>
        public OptionsContext(bool defaults)
        {
            GpsFix = new FixSettings(this);
        }

        public string Name { get { return BandLabel; } set { BandLabel = value; } }
        public int Kind { get { return Storage; } set { Storage = value; } }
        public int Group { get { return Storage; } }
        public int SourceType { get { return Storage; } }

        /// <summary>The profile itself, as the page list screen reaches its name
        /// (Configuration.Channel.Name).</summary>
        public OptionsContext Configuration { get { return this; } }
        public FixSettings Channel { get { return GpsFix; } }
        public ReminderSettings Reminder { get { return new ReminderSettings(GpsFix); } }

        /// <summary>The Bluetooth device the receiver is reached through.</summary>
        public sealed class DeviceSettings
        {
            public string ManualName = "";
            public string Name = "";
            public string Address = "";
            public string Pin = "";
        }

        /// <summary>Where corrections come from (a caster's access and stream, a radio channel, a
        /// serial port) and in which format; the channel page reads it as SettingsRoot's
        /// ReceiverOptions, under the names below.</summary>
        public sealed class CorrectionSettings
        {
            public PageKind Source;
            public readonly FlagItemRecord Server = new FlagItemRecord();
            public readonly PageEntry Stream = new PageEntry();
            public string StreamName = "";
            public CorrectionFormat Format;
            public DeviceStatus Status;
            public short Channel = 1;
            public bool PortEnabled;
            public PortMode PortMode;
            public short Protocol;
            public short Spacing;
            public TrackingStatus Tracking;
            public int Mode;
            public string ChannelList = "";
            public string Parameter = "";
            public int LowBand;
            public int BaudRate = 38400;
            public bool HighBand;
            public bool ReviewEnabled;

            public FlagItemRecord CorrectionSource { get { return Server; } }
            public PageEntry BaseStationSource { get { return Stream; } }
            public string DatumName { get { return StreamName; } set { StreamName = value; } }
            public CorrectionFormat BaseCorrectionFormat { get { return Format; } set { Format = value; } }
            public DeviceStatus PublishMode { get { return Status; } set { Status = value; } }
            public bool lPowerSave { get { return PortEnabled; } set { PortEnabled = value; } }
            public PortMode PowerSaveMode { get { return PortMode; } set { PortMode = value; } }
        }

        /// <summary>The fix settings: the angle offset, detail, interval, the four display options
        /// and the reminder; the wizard reads them back under the second names.</summary>
        public sealed class FixSettings
        {
            private readonly OptionsContext owner;
            public bool OffsetEnabled;
            public double StartAngle;
            public double EndAngle;
            public short Detail;
            public int Interval = 1000;
            public bool OptionA;
            public bool OptionB;
            public bool OptionC;
            public bool OptionD;
            public bool ReminderEnabled;
            public int Period = 1000;
            public ReminderType Reminder;

            public FixSettings(OptionsContext owner)
            {
                this.owner = owner;
            }

            /// <summary>The profile's name.</summary>
            public string Name { get { return owner.BandLabel; } }

            public bool MasterEnabled { get { return OffsetEnabled; } set { OffsetEnabled = value; } }
            public double StartValue { get { return StartAngle; } set { StartAngle = value; } }
            public double EndValue { get { return EndAngle; } set { EndAngle = value; } }
            public int Scale { get { return Interval; } set { Interval = value; } }
            public short ReferenceIndex { get { return Detail; } set { Detail = value; } }
            public bool ShowDetailA { get { return OptionA; } set { OptionA = value; } }
            public bool ShowDetailB { get { return OptionB; } set { OptionB = value; } }
            public bool ShowDetailC { get { return OptionC; } set { OptionC = value; } }
            public bool ShowDetailD { get { return OptionD; } set { OptionD = value; } }
        }

        /// <summary>The reminder part of the fix settings, as the summary page reads it.</summary>
        public sealed class ReminderSettings
        {
            private readonly FixSettings fix;

            public ReminderSettings(FixSettings fix)
            {
                this.fix = fix;
            }

            public bool Enabled { get { return fix.ReminderEnabled; } }
            public int Interval { get { return fix.Period; } }
            public ReminderType Type { get { return fix.Reminder; } }
        }

        /// <summary>The step: its label, offsets and height.</summary>
        public sealed class StepSettings
        {
            public string Label = "";
            public double OffsetX;
            public double OffsetY;
            public double Height;
        }
    }

    /// <summary>The settings the channel page starts from: the correction part of the profile in
    /// use.</summary>
    internal static class SettingsRoot
    {
        public static OptionsContext.CorrectionSettings ReceiverOptions { get { return OptionsContext.Current.Correction; } }
    }
}
