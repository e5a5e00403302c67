using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;

namespace App
{
    /// <summary>
    /// A source of the page list PageSelectionForm offers for a profile: the streams (mount points)
    /// of the caster the profile's correction entry names. The entry keeps the caster as
    /// EntryDialog edits it: its source is the host, its first three parameters the port, the user
    /// and the password.
    /// </summary>
    internal abstract class PageProvider : ConnectionState
    {
        // Hidden strings the sources send or show.
        private const int LoadingText = 100341;
        protected const int ClearCommand = 100342;
        protected const int TableCommand = 100343;

        protected readonly OptionsContext options;
        protected readonly object owner;

        protected PageProvider(OptionsContext options, object owner)
        {
            this.options = options;
            this.owner = owner;
        }

        protected PageEntry Caster { get { return options.Correction.Stream; } }

        protected void Report(StatusCallback status)
        {
            if (status != null)
            {
                status(Strings.Get(LoadingText) + Caster.Source);
            }
        }

        /// <summary>The streams of a caster's table in text, which ends at the table's end line
        /// (the one ServerConnection ends it at); true when it held any.</summary>
        protected static bool AddEntries(string text, List<PageEntry2> pages)
        {
            int end = text.IndexOf(Strings.Get(0x63c7));
            if (end >= 0)
            {
                text = text.Substring(0, end);
            }
            foreach (string line in text.Split('\r', '\n'))
            {
                ConnectionState.AddEntry(pages, line);
            }
            return pages.Count > 0;
        }
    }

    /// <summary>The caster asked by this device itself (ServerConnection.QueryServer): the
    /// receivers of group one.</summary>
    internal sealed class LocalPageProvider : PageProvider
    {
        public LocalPageProvider(OptionsContext options, object owner)
            : base(options, owner)
        {
        }

        public override bool LoadPageList(bool addNew, List<PageEntry2> pages, StatusCallback status, bool deleteSettings)
        {
            Report(status);
            using (ServerConnection connection = new ServerConnection())
            {
                connection.Configure(Caster.Source, Caster.Parameter1, Caster.Parameter2, Caster.Parameter3);
                return connection.QueryServer(pages);
            }
        }
    }

    /// <summary>
    /// The caster asked by the receiver's own modem (groups three and four): the receiver is
    /// reached on its serial port (the port named by hand, else the Bluetooth device), asked to
    /// clear its stored settings first when the user chose so, and then for the caster's table;
    /// it answers as a modem does, ending in OK (or ERROR). The commands are hidden strings.
    /// </summary>
    internal sealed class RemotePageProvider : PageProvider
    {
        private readonly PortConnection port = new PortConnection();

        public RemotePageProvider(OptionsContext options, object owner)
            : base(options, owner)
        {
        }

        public override void Open(bool wait, bool quiet)
        {
            OptionsContext.DeviceSettings device = options.Device;
            string name = device.ManualName.Length > 0 ? device.ManualName : device.Name;
            port.Open(name, options.Correction.BaudRate, 8, 0, 1, device.Address, "", device.Pin, Handshake.None, 5000, owner);
        }

        public override bool IsOpen { get { return port.IsOpen; } }

        public override bool LoadPageList(bool addNew, List<PageEntry2> pages, StatusCallback status, bool deleteSettings)
        {
            Report(status);
            string answer;
            if (deleteSettings && !port.SendCommand(Strings.Get(ClearCommand) + DisplayMetrics.NewLine, out answer))
            {
                return false;
            }
            string command = Strings.Get(TableCommand) + string.Join(",", new[] { Caster.Source, Caster.Parameter1, Caster.Parameter2, Caster.Parameter3 });
            return port.SendCommand(command + DisplayMetrics.NewLine, out answer) && AddEntries(answer, pages);
        }

        public override void Close(bool save)
        {
            port.Close();
        }

        public override void Release(bool dispose)
        {
            port.Release(dispose);
        }
    }

    /// <summary>The caster's table over HTTP (group two): a GET of the caster's root with the
    /// user's credentials. The licence the caller hands in is not needed for it.</summary>
    internal sealed class WebPageProvider : PageProvider
    {
        public WebPageProvider(OptionsContext options, object owner, AppHost host)
            : base(options, owner)
        {
        }

        public override bool LoadPageList(bool addNew, List<PageEntry2> pages, StatusCallback status, bool deleteSettings)
        {
            Report(status);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new UriBuilder(Uri.UriSchemeHttp, Caster.Source, int.Parse(Caster.Parameter1)).Uri);
            request.Timeout = 10000;
            if (Caster.Parameter2.Length > 0)
            {
                request.Credentials = new NetworkCredential(Caster.Parameter2, Caster.Parameter3);
                request.PreAuthenticate = true;
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return AddEntries(reader.ReadToEnd(), pages);
            }
        }
    }

    /// <summary>The list last saved for the profile (ItemStorage.SavePages), read again.</summary>
    internal class CachedPageProvider : PageProvider
    {
        public CachedPageProvider(OptionsContext options, object owner)
            : base(options, owner)
        {
        }

        public override bool LoadPageList(bool addNew, List<PageEntry2> pages, StatusCallback status, bool deleteSettings)
        {
            Report(status);
            ArrayList saved = new ArrayList();
            ItemStorage.LoadPages(NavigationForm.StoreDirectory, options.Configuration.Channel.Name, saved);
            foreach (PageEntry2 page in saved)
            {
                pages.Add(page);
            }
            return pages.Count > 0;
        }
    }

    /// <summary>The archived list: the one kept in the settings file, as the cached source reads it.</summary>
    internal sealed class ArchivePageProvider : CachedPageProvider
    {
        public ArchivePageProvider(OptionsContext options, object owner)
            : base(options, owner)
        {
        }
    }
}
