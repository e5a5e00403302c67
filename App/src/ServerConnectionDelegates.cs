// Moved here from LorviVel.Types.cs, which is not in the build yet (its other delegates need
// EntryEventArgs, PlotUnit and RecordHeader): the events of ServerConnection.
namespace App {
    public delegate string StringProvider();

    public delegate void DataReceivedCallback(byte[] data);
}
