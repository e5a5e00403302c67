// Moved here from LorviVel.Types.cs, which is not in the build yet (its delegates need EntryEventArgs,
// PlotUnit and RecordHeader). Its lines are as they were; the grid-cell fields that
// GridInterpolator writes in SetPrimaryCell/SetSecondaryCell and reads in its lookups are added at
// the end.
namespace App {
    using System.Runtime.InteropServices;

    /// <summary>
    /// The arrays are plain references with no fixed size declared here, so every instance must
    /// allocate Text2 and Reserved itself. A default struct has both null.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SurveyRecord
    {
        public char[] Text2;
        public int Id;
        public short Type;
        public double Latitude;
        public double Longitude;
        public int Flags;
        public int Count;
        public double Easting;
        public double Northing;
        public double Height;
        public double Accuracy;
        public bool IsFixed;
        public bool IsValid;
        public short Limits;
        public bool IsDeleted;
        public bool IsSelected;
        public byte[] Reserved;
        /// <summary>Grid cell bounds in radians, steps in radians, node counts, and whether the
        /// columns run from the largest longitude down.</summary>
        public double MinLongitude;
        public double MaxLongitude;
        public double MinLatitude;
        public double MaxLatitude;
        public double LongitudeStep;
        public double LatitudeStep;
        public int LongitudeCount;
        public int LatitudeCount;
        public bool Descending;
    }
}
