using System;
using System.Globalization;

namespace App
{
    /// <summary>The correction stream the receiver is to take: the caster (server, port, account,
    /// mount point) the screens connect the source to.</summary>
    public sealed partial class DataSource
    {
        /// <summary>Logs in to the caster at server and port for the stream of the mount point
        /// (resource), which becomes the source's provider, and hands what the caster sends to
        /// the receiver as its corrections (Receiver.TakeCorrections). With no caster named
        /// there is no link.</summary>
        public void Connect(string server, int port, string userName, string password, string resource, bool secure, int timeout)
        {
            this.Provider = resource ?? "";
            if (string.IsNullOrEmpty(server) || this.session == null || this.session.Instrument == null)
            {
                return;
            }
            ServerConnection link;
            try
            {
                link = new ServerConnection();
            }
            catch (NullReferenceException e)
            {
                // The caster client reads its log switch from the machine's settings under keys
                // that are hidden strings; where the key is not there the link can't be made.
                Logger.Write(server + DisplayMetrics.ErrorSeparator + e.Message);
                return;
            }
            link.Configure(server, port.ToString(CultureInfo.InvariantCulture), userName ?? "", password ?? "");
            this.session.Instrument.TakeCorrections(link);
            link.Login(this.Provider, "", true, timeout);
        }
    }
}
