// Moved here from LorviVel.Types.cs (its delegates and StationInfo need EntryEventArgs, PlotUnit,
// RecordHeader and Vector3) and LorviVel.Data.cs (FailureEventArgs needs LoadResult), which are
// not in the build yet: the types ItemStorage and its settings records use. Their lines are as
// they were, except the fields of the fix record that ItemStorage.FixElements writes, added at the end of
// GpsFixRecord.
namespace App {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout keeps the fields in declaration order in memory, so reordering, inserting
    /// or removing a field changes the struct's layout for any code that copies it as a block.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential)]
    public struct GpsFixRecord
    {
        public short SatellitesTracked;
        public short SatellitesUsed;
        public short Epoch;
        public bool IsValid;
        public bool HasPosition;
        public bool HasHeight;
        public bool HasVelocity;
        public bool HasTime;
        public short Interval;
        public ReminderType Reminder;
        public QualityKind Quality;
        public bool IsRecording;
        public double HorizontalAccuracy;
        public double VerticalAccuracy;
        public int Id;
        public int ParentId;
        public int Number;
        public bool IsActive;
        public int Sequence;
        public bool IsFixed;
        public bool IsVisible;
        public bool IsSelected;
        public int FixType;
        public double Latitude;
        public double Longitude;
    }

    [Serializable, StructLayout(LayoutKind.Sequential)]
    public struct Distance
    {
        public double Value;
    }

    public enum QualityKind
    {
        Low = 0,
        High = 1
    }

    public enum DeviceStatus
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Busy = 3,
        Error = 4,
        // The publishing levels of the channel wizard's list and the receiver's names for them.
        Default = 0,
        Low = 1,
        Medium = 2,
        High = 3,
        Highest = 4,
        OFF = Low,
        PUBLISH = Medium,
        GPSONLY = High,
        GPSONLY2 = Highest
    }

    public enum TrackingStatus
    {
        None,
        Status1 = 1,
        Status2 = 2,
        Status3 = 3,
        Status4 = 4,
        Status5 = 5,
        Status6 = 6,
        Status7 = 7,
        Status8 = 8,
        Status9 = 9,
        Status10 = 10,
        // How the channel wizard's receivers take corrections (network or radio, by group).
        NetworkThree = Status1,
        NetworkFour = Status2,
        RadioThree = Status3,
        RadioFour = Status4,
        RadioA = Status5,
        RadioB = Status6,
        RadioC = Status7
    }

    public enum DirectionKind
    {
        None = 0,
        Alpha = 1,
        Beta = 2,
        Gamma = 3,
        Delta = 4
    }

    /// <summary>
    /// The numeric values may be persisted or exchanged as codes, so new formats must be added
    /// after RTCM3MSM = 9 rather than renumbering existing entries.
    /// </summary>
    public enum CorrectionFormat
    {
        RTCM3 = 0,
        // The list's first entry: no format of its own is asked for.
        NO = RTCM3,
        None = NO,
        RTCM2 = 1,
        RTCA = 2,
        CMRPLUS = 3,
        CMR = 4,
        DGPS = 5,
        AlrinorProprietary = 6,
        NOVATELX = 7,
        GeoMaxX = 8,
        RTCM3MSM = 9
    }
}
