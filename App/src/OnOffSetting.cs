// Moved here from LorviVel.Types.cs, which is not in the build yet (its delegates need EntryEventArgs,
// PlotUnit and RecordHeader): CoordinateRecord's Format (CoordinateRecord.cs) uses it.
namespace App {
    public enum OnOffSetting
    {
        Off = 0,
        On = 1,
        Default = Off
    }
}
