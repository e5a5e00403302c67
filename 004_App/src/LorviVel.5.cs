// Moved here from LorviVel.3.cs, which is not in the build yet: the modes the app
// context's options, station and customer hold. Their lines are as they were.
namespace App {

    public enum TransmitMode
    {
        Off = 0,
        Time = 1,
        Distance = 2
    }
}
