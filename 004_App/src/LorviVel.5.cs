// Moved here from LorviVel.3.cs, which is not in the build yet: the units and modes the app
// context's options, station and customer hold. Their lines are as they were.
namespace App {

    public enum TransmitMode
    {
        Off = 0,
        Time = 1,
        Distance = 2
    }

    public enum RangeUnit
    {
        None,
        Unit1 = 1,
        Unit2 = 2,
        Unit3 = 3,
        Unit4 = 4,
        Unit5 = 5,
        Unit6 = 6,
        Empty = 7,
        Unit8 = 8
    }
}
