// Moved here from LorviVel.Types.cs, which is not in the build yet (its delegates need EntryEventArgs,
// PlotUnit and RecordHeader): MeasurementComparer sorts it.
namespace App {
    using System;
    using System.Runtime.InteropServices;

    [Serializable, StructLayout(LayoutKind.Sequential)]
    public struct NamedValue
    {
        public double Ordinal;
        public string Text2;
    }
}
