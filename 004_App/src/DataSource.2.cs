namespace App
{
    /// <summary>The correction stream the receiver is to take: the caster (server, port, account,
    /// mount point) the screens connect the source to. The receiver stand-in takes no
    /// corrections, so the source keeps the stream's settings and names its mount point as its
    /// provider.</summary>
    public sealed partial class DataSource
    {
        public string CorrectionServer { get; private set; }
        public int CorrectionPort { get; private set; }
        public string CorrectionUser { get; private set; }
        public bool CorrectionSecure { get; private set; }
        public int CorrectionTimeout { get; private set; }

        public void Connect(string server, int port, string userName, string password, string resource, bool secure, int timeout)
        {
            this.CorrectionServer = server ?? "";
            this.CorrectionPort = port;
            this.CorrectionUser = userName ?? "";
            this.CorrectionSecure = secure;
            this.CorrectionTimeout = timeout;
            this.Provider = resource ?? "";
        }
    }
}
