namespace App
{
    /// <summary>The correction stream the receiver is to take: the caster (server, port, account,
    /// mount point) the screens connect the source to. The receiver stand-in takes no
    /// corrections, so the source only names the stream's mount point as its provider.</summary>
    public sealed partial class DataSource
    {
        public void Connect(string server, int port, string userName, string password, string resource, bool secure, int timeout)
        {
            this.Provider = resource ?? "";
        }
    }
}
