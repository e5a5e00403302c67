/*
 * Declares shared value types: enums pinned to fixed numbers, delegate signatures, three structs
 * with sequential layout and one holder of static lookup dictionaries. Several enums give one
 * number more than one name, so code that compares values sees the aliases as equal, while
 * printing such a value may show any of its names. The delegates hand results back through out
 * parameters. The only shared state is the set of static dictionaries in LookupTables, which are
 * declared here but not filled.
 */
namespace App {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Nine short fields laid out in declaration order, so an instance takes 18 bytes with no
    /// padding between fields.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential)]
    public struct ChannelSettings
    {
        public short Channel;
        public short Frequency;
        public short Protocol;
        public short Power;
        public short Bandwidth;
        public short StationId;
        public short Retries;
        public short Timeout;
        public short Delay;
    }

    /// <summary>
    /// Numbering starts at 1, so default(AntennaType), which is 0, matches none of the members.
    /// </summary>
    public enum AntennaType
    {
        Unspecified = 1,
        Standard = 2,
        Choke = 3,
        Geodetic = 4,
        Custom = 5
    }

    public delegate void EpochCallback(short iEpoch);

    internal enum InternalLevel
    {
        Low = 0,
        Medium = 1,
        High = 2
    }

    public delegate void ModeChangedHandler(ReductionMode mode, bool bReduced);

    /// <summary>
    /// An implementation must assign all nine out values on every return path, including the one
    /// that returns false; the bool result tells the caller whether to use them.
    /// </summary>
    public delegate bool GpsReadingCallback(out double dHAgps, out double dVAgps, out Point2D posENZ, out RecordHeader quality, out bool bGoodAccuracy, out bool bGpsHardware, out bool bGoodDistance, out double dSearchWinAngleHA, out double dSearchWinAngleVA);

    public enum SurveyMethod
    {
        Static,
        Kinematic = 1,
        Rapid = 2,
        StopAndGo = 3,
        // The height method of a stake-out parameter set (ReportExporter) under these numbers.
        None = Static,
        Standard = Kinematic,
        Extended = Rapid,
        Player = StopAndGo,
        Ceiling = Standard,
        Basement = Extended,
        Both = Player
    }

    public enum ReceiverState
    {
        Hidden = 0,
        Ready = 1,
        Busy = 2,
        Connected = 3,
        Closed = 4
    }

    public enum DataRate
    {
        None,
        Rate1 = 1,
        Rate2 = 2,
        Rate3 = 3,
        Rate4 = 4,
        Rate5 = 5,
        Rate6 = 6
    }

    public enum PointType
    {
        Unknown,
        Measured = 1,
        Stakeout = 2,
        Control = 3,
        Reference = 4,
        Computed = 5,
        Imported = 6
    }

    public delegate void SurfaceCallback(uint iIDSurface);

    internal delegate void TimerCallback(IntPtr lpParameter, int TimerOrWaitFired);

    public enum ConnectionKind : short
    {
        Undefined = 0,
        Cable = 1,
        Radio = 2,
        Empty = 3
    }

    /// <summary>
    /// Each named member is a single bit, so members combine with |: Bit0 | Bit2 is 5 and prints as
    /// "Bit0, Bit2". No member is 0x20, so a value with that bit set prints as a plain number.
    /// </summary>
    [Flags]
    public enum OptionFlags
    {
        None,
        Bit0 = 1,
        Bit1 = 2,
        Bit2 = 4,
        Bit3 = 8,
        Bit4 = 0x10,
        Bit6 = 0x40,
        Bit7 = 0x80
    }

    public delegate void ReceiverCallback(string sReceiver);

    public delegate void SurfaceLookupCallback(string sName, out uint iIDSurface);

    /// <summary>
    /// A default instance has a null Name and every Use flag false.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ReceiverOptions
    {
        public string Name;
        public bool UseTracking;
        public bool UseCorrections;
        public bool UseLogging;
        public bool UseFilter;
        public bool UseSmoothing;
        public bool UseAveraging;
        public bool UseTilt;
    }

    public delegate bool GeodeticToNeuConverter(double dLat, double dLong, double dHeight, out double dE, out double dN, out double dZ);

    public enum ErrorCode
    {
        None = 0,
        Warning = 1,
        Timeout = 2,
        Standard = 3,
        Secondary = 4,
        // The modes CoordinateEditor's prompts take: which footer buttons a prompt enables.
        // Extended (Full where TryRunStep asks) enables start, next and cancel; the prompts that
        // step back on cancel ask with it under their own names.
        Extended = Secondary,
        Full = Secondary,
        Cancelable = Secondary,
        Alternate = Secondary,
        Default = Secondary,
        /// <summary>
        /// Numbering resumes after the aliases of 4, and no member is 7, so Minimal is 8 and Search
        /// is 9.
        /// </summary>
        Basic = 5,
        Reduced = 6,
        Minimal = 8,
        Search = 9
    }

    public enum ReceiverMessage
    {
        None = 0,
        Message1 = 1,
        Message2 = 2,
        Message3 = 3,
        Message4 = 4,
        Message5 = 5,
        Message6 = 6,
        Message7 = 7,
        Message8 = 8,
        Message9 = 9,
        Message10 = 10
    }

    public delegate bool HourAngleFilter(double dHA);

    /// <summary>
    /// The caller passes an index. An implementation fills every out value, including the point
    /// names and the two residuals, on every path, and returns a bool alongside them.
    /// </summary>
    public delegate bool PointLookupCallback(int index, out string sGPSPointName, out Vector3 pECEF, out string sXYZPointName, out Point2D pXYZ, out double dHres, out double dVres, out bool bUseHoriz, out bool bUseVert);

    public enum ToggleSetting
    {
        Off = 0,
        On = 1
    }

    public delegate void SurfaceCallback3D(ArrayList X, ArrayList Y, ArrayList Z, bool bClosed);

    public delegate void ReceiverNameCallback(string sReceiver);

    public enum SatelliteSystem
    {
        None = 0,
        Gps = 1,
        Glonass = 2
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct StationInfo
    {
        /// <summary>
        /// In a default instance IsSet is false and the strings are null, so IsSet shows whether
        /// the other fields were filled.
        /// </summary>
        public bool IsSet;
        public string Name;
        public string Code;
        public string Description;
        public PlotUnit Unit;
    }

    /// <summary>
    /// What a document state switches on: Tracking (positions taken from the receiver) and
    /// Content (the shown content) each have a bit of their own.
    /// </summary>
    [Flags]
    public enum ToggleFlags
    {
        Off = 0,
        /// <summary>
        /// Off is 0, so HasFlag(Off) is true for every value; test for a bit with HasFlag(On),
        /// HasFlag(Tracking) or HasFlag(Content). Tracking | Content is 6.
        /// </summary>
        On = 1,
        Tracking = 2,
        Content = 4
    }

    public enum ErrorLevel
    {
        None = 0,
        /// <summary>
        /// None and Level0 share 0, so an equality test cannot tell them apart.
        /// </summary>
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Manual = 5,
        Automatic = 6,
        Unknown = 7,
        Level8 = 8,
        Level9 = 9,
        // Positions on a local grid whose origin is the place given (CheckoutScreen).
        LocalGrid = 10
    }

    public delegate void ObservationCallback(double dHorizAngle, double dVertAngle, Measurement dSlopeDist);

    [Flags]
    public enum RecordFlags
    {
        None = 0,
        Marked = 1
    }

    public enum UnitKind
    {
        Meter = 0,
        Foot = 1,
        UsFoot = 2,
        Kilometer = 3,
        Mile = 4,
        Inch = 5
    }

    public delegate void AntennaHeightCallback(double dAntennaHeight);

    /// <summary>
    /// The underlying type is short, so values need a cast to and from short.
    /// </summary>
    public enum BaudRate : short
    {
        Auto = 0,
        Custom = 1,
        Rate2 = 2,
        Rate3 = 3,
        Rate4 = 4,
        Rate5 = 5,
        Manual = 6,
        Rate7 = 7,
        Rate8 = 8,

        /// <summary>The kind a new databook entry starts with.</summary>
        Default = Auto
    }

    public delegate void ReceiverNameHandler(string sReceiver);

    public delegate void SelectedPointCallback(EntryEventArgs pSelPoint);

    public enum ReductionMode
    {
        Normal = 0,
        Reduced = 1
    }

    public enum FixQuality
    {
        Invalid = 0,
        Gps = 1,
        Dgps = 2
    }

    public enum AlarmLevel
    {
        None = 0,
        Warning = 1,
        Error = 2,
        Critical = 3
    }

    public delegate void ModeInfoCallback(out int iHorizMode, out int iVertMode, out string HorizMode, out string HorizModeDesc, out string VertMode, out string VertModeDesc, out string Geoid);

    /// <summary>
    /// Holds only static fields and no instance state.
    /// </summary>
    internal sealed class LookupTables
    {
        /// <summary>
        /// None of these string-to-int maps has an initializer, so each is null until it is
        /// assigned, and a lookup before then throws NullReferenceException.
        /// </summary>
        internal static Dictionary<string, int> HorizModeLookup;
        internal static Dictionary<string, int> VertModeLookup;
        internal static Dictionary<string, int> GeoidLookup;
        internal static Dictionary<string, int> StatusLookup;
        internal static Dictionary<string, int> MessageLookup;
        internal static Dictionary<string, int> UnitLookup;
        internal static Dictionary<string, int> ErrorLookup;
        internal static Dictionary<string, int> ChannelLookup;
        internal static Dictionary<string, int> CommandLookup;
        internal static Dictionary<string, int> RecordLookup;
        internal static Dictionary<string, int> PortLookup;
        internal static Dictionary<string, int> ParityLookup;
        internal static Dictionary<string, int> SatelliteLookup;
        internal static Dictionary<string, int> FormatLookup;
        internal static Dictionary<string, int> StateLookup;
    }
}
