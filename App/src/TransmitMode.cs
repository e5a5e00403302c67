// Moved here from LorviVel.Types.cs, which is not in the build yet: the transmit modes of the app
// context's options. Their lines are as they were.
namespace App {

    public enum TransmitMode
    {
        Off = 0,
        Time = 1,
        Distance = 2
    }
}
