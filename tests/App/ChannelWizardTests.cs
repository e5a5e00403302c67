using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using global::App;
using Microsoft.Win32;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The channel wizard (ChannelWizardForm) and the stream list (PageSelectionForm) driven
    /// through their own handlers over a settings file of their own: the page each receiver routes
    /// to, a profile set up page by page, and the streams of a caster asked by this device (a
    /// caster on 127.0.0.1) or by the receiver (a socat pseudo-terminal pair).
    /// </summary>
    public class ChannelWizardTests : FolderTest
    {
        private readonly string previousFolder = NavigationForm.DataFolder;
        private readonly Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> box = Logger.Box;
        private readonly List<string> shown = new List<string>();
        private readonly NavigationForm hub;
        private readonly bool createdSettingsKey;

        public ChannelWizardTests()
            : base("Channel")
        {
            NavigationForm.DataFolder = folder;
            // The page list's question (group three) is answered No: the receiver clears its settings.
            Logger.Box = (text, caption, buttons, icon) => { shown.Add(text); return buttons == MessageBoxButtons.YesNoCancel ? DialogResult.No : DialogResult.OK; };
            hub = new NavigationForm(new DataImporter(folder));
            // ServerConnection reads its log switch below this key, which the device always has.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Strings.Get(0x5c5e)))
                createdSettingsKey = key == null;
            if (createdSettingsKey)
                Registry.LocalMachine.CreateSubKey(Strings.Get(0x5c5e)).Close();
        }

        public override void Dispose()
        {
            hub.Dispose();
            ResetProfile();
            Logger.Box = box;
            if (createdSettingsKey)
                Registry.LocalMachine.DeleteSubKeyTree(Strings.Get(0x5c5e));
            NavigationForm.DataFolder = previousFolder == NavigationForm.AppPath ? null : previousFolder;
            base.Dispose();
        }

        private static T Field<T>(object form, string name)
        {
            return DialogDriver.Field<T>(form, name);
        }

        private static AmountComboBox List(object form, string name)
        {
            return Field<AmountComboBox>(form, name);
        }

        private static int Page(ChannelWizardForm form)
        {
            return Field<Resco.Controls.CommonControls.TabControl>(form, "wizardTabs").SelectedIndex;
        }

        private static void Pick(AmountComboBox list, string text)
        {
            list.SelectedIndex = list.Items.IndexOf(text);
            Assert.NotEqual(-1, list.SelectedIndex);
        }

        /// <summary>Picks the receiver on the first page: its list (0 Alpha, 1 Beta), category and device.</summary>
        private static void Choose(ChannelWizardForm form, int list, string category, string device)
        {
            List(form, "bandLowValue").SelectedIndex = list;
            Pick(List(form, "bandHighValue"), category);
            Pick(List(form, "bandStepValue"), device);
        }

        private static void Next(ChannelWizardForm form)
        {
            DialogDriver.Call(form, "OnActionClicked");
        }

        /// <summary>The caster's entry and an access in the settings file, as EntryDialog and the
        /// flag items keep them.</summary>
        private void StoreCaster(string host, string port)
        {
            ItemStorage.Save(NavigationForm.StoreDirectory, new CurrencyOptions());
            ItemStorage.SaveFlagItems(NavigationForm.StoreDirectory, new ArrayList { new FlagItemRecord { Name = "Access", Enabled = true } });
            string file = NavigationForm.StoreDirectory + Strings.Get(80711);
            XmlDocument document = new XmlDocument();
            document.Load(file);
            XmlElement entry = document.CreateElement(XmlConvert.EncodeLocalName(Strings.Get(83820)));
            string[][] values = { new[] { "[13839]", "Caster" }, new[] { "[83843]", host }, new[] { "[83848]", port }, new[] { "[83630]", "surveyor" }, new[] { "[83643]", "secret" } };
            foreach (string[] value in values)
                entry.SetAttribute(XmlConvert.EncodeLocalName(value[0]), value[1]);
            document.DocumentElement.AppendChild(entry);
            document.Save(file);
        }

        /// <summary>Puts the profile in use back at its defaults, as a new start finds it.</summary>
        private void ResetProfile()
        {
            string defaults = Path.Combine(folder, "defaults.xml");
            new OptionsContext(true).Save(defaults);
            OptionsContext.Current.Load(defaults);
        }

        private static string Table(params string[] mounts)
        {
            StringBuilder table = new StringBuilder(Strings.Get(0x63a2) + "\r\n");
            foreach (string mount in mounts)
                table.Append(Strings.Get(100409) + ";" + mount + ";" + mount + "-id;RTCM 3.2;1005(10);2;GPS;NET;DEU;50.1;8.7;0;0;x;none;B;N;9600;\r\n");
            return table.Append(Strings.Get(0x63c7)).ToString();
        }

        [Fact]
        public void EachReceiverGoesToItsPagesAndBackRetracesThem()
        {
            var routes = new[]
            {
                // The internal receiver has no Bluetooth page; with the internet it sets up a caster.
                new { List = 0, Category = ItemStorage.Category2, Device = ItemStorage.Category2Item1, Source = 1, Pages = new[] { 0, 2, 3, 5, 7 } },
                new { List = 1, Category = ItemStorage.Category2, Device = ItemStorage.Category2Item2, Source = 0, Pages = new[] { 0, 1, 2, 5, 7 } },
                // Group one with a radio, group four with a modem, group three with no source.
                new { List = 0, Category = ItemStorage.Category3, Device = ItemStorage.Category3Item1, Source = 1, Pages = new[] { 0, 1, 2, 4, 5, 6, 7 } },
                new { List = 1, Category = ItemStorage.Category1, Device = ItemStorage.Category1Item12, Source = 4, Pages = new[] { 0, 1, 2, 3, 5, 6, 7 } },
                new { List = 0, Category = ItemStorage.Category1, Device = ItemStorage.Category1Item14, Source = 0, Pages = new[] { 0, 1, 2, 5, 6, 7 } },
            };
            foreach (var route in routes)
            {
                using (ChannelWizardForm form = new ChannelWizardForm(new OptionsContext(true), true))
                {
                    DialogDriver.Call(form, "OnFormLoad");
                    Choose(form, route.List, route.Category, route.Device);
                    List<int> pages = new List<int> { Page(form) };
                    while (Page(form) != 7)
                    {
                        Next(form);
                        pages.Add(Page(form));
                        if (Page(form) == 2)
                            List(form, "channelValue").SelectedIndex = route.Source;
                    }
                    Assert.Equal(route.Pages, pages);
                    List<int> back = new List<int> { Page(form) };
                    while (Page(form) != 0)
                    {
                        DialogDriver.Call(form, "OnNavigateClicked");
                        back.Add(Page(form));
                    }
                    Assert.Equal(route.Pages.Reverse(), back);
                }
            }
        }

        [Fact]
        public void RadioProfileIsWrittenFromThePages()
        {
            OptionsContext profile = new OptionsContext(true);
            using (ChannelWizardForm form = new ChannelWizardForm(profile, true))
            {
                DialogDriver.Call(form, "OnFormLoad");
                // An empty name is the device's category and name.
                Field<InputBox>(form, "bandSelector").Text = "";
                Choose(form, 0, ItemStorage.Category3, ItemStorage.Category3Item1);
                Next(form);
                Next(form);
                List(form, "channelValue").SelectedIndex = 1;
                List(form, "channelNoteValue").SelectedIndex = 2;
                Field<ConfirmBox>(form, "lowBandToggle").Checked = true;
                Next(form);
                Assert.Equal(4, Page(form));
                // The low band's eight channels and the entry for none.
                AmountComboBox channels = List(form, "reviewValue");
                Assert.Equal(9, channels.Items.Count);
                channels.SelectedIndex = 3;
                Pick(List(form, "finishTitleValue"), Field<string>(form, "channelTitle"));
                Assert.True(Field<CountField>(form, "finishSpinner").Enabled);
                Field<CountField>(form, "finishSpinner").Value = 17;
                Next(form);
                Next(form);
                Next(form);
                Assert.Equal(7, Page(form));
                ((IValueEditor)Field<ValueField>(form, "stepGrid")).Value = 1.85;
                Next(form);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal(ItemStorage.Category3 + Strings.Get(6642) + ItemStorage.Category3Item1, profile.Name);
            Assert.Equal(4, profile.Kind);
            Assert.Equal(PageKind.Radio, profile.Correction.Source);
            Assert.Equal(4, profile.Correction.Channel);
            Assert.Equal(2, profile.Correction.Protocol);
            Assert.Equal(1, profile.Correction.LowBand);
            Assert.Equal("442.000,442.125,442.250,442.375,442.500,442.625,442.750,442.875".Replace(",", Strings.Get(1473)), profile.Correction.ChannelList);
            Assert.Equal(CorrectionFormat.CMR, profile.Correction.Format);
            Assert.Equal("17", profile.Correction.Parameter);
            Assert.Equal(1.85, profile.Step.Height, 3);
            // The wizard sets the receivers of the groups to the 200 interval.
            Assert.Equal(200, profile.GpsFix.Interval);
        }

        [Fact]
        public void InternetProfileWithNoAccessOrCasterPickedIsStillWritten()
        {
            OptionsContext profile = new OptionsContext(true);
            using (ChannelWizardForm form = new ChannelWizardForm(profile, true))
            {
                DialogDriver.Call(form, "OnFormLoad");
                // The internal receiver with the internet, its channel page left as it opens.
                Choose(form, 0, ItemStorage.Category2, ItemStorage.Category2Item1);
                Next(form);
                List(form, "channelValue").SelectedIndex = 1;
                Next(form);
                Assert.Equal(-1, List(form, "setupValue").SelectedIndex);
                Next(form);
                Next(form);
                Next(form);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal(PageKind.Internet, profile.Correction.Source);
            Assert.Equal("", profile.Correction.StreamName);
        }

        [Fact]
        public void FinishedProfileIsKeptInTheSettingsFileAndReadAtTheStart()
        {
            StoreCaster("caster.example", "2101");
            HubDriver.RunRow(folder, 6, 75, screen =>
            {
                ChannelWizardForm form = (ChannelWizardForm)screen;
                // The internal receiver with the internet: a caster's stream.
                Choose(form, 0, ItemStorage.Category2, ItemStorage.Category2Item1);
                Field<InputBox>(form, "bandSelector").Text = "Rover";
                Next(form);
                List(form, "channelValue").SelectedIndex = 1;
                Next(form);
                Pick(List(form, "setupValue"), "Access");
                Pick(List(form, "setupUnitValue"), "Caster");
                Field<DomainTextBox>(form, "setupPicker").Text = "MOUNT1";
                Next(form);
                Next(form);
                ((IValueEditor)Field<ValueField>(form, "stepGrid")).Value = 1.85;
                Next(form);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            });
            // A new start: the profile in use at its defaults until the context reads the data folder.
            ResetProfile();
            new DataImporter(folder);
            OptionsContext kept = OptionsContext.Current;
            Assert.Equal("Rover", kept.Name);
            Assert.Equal(ItemStorage.Internal, kept.Kind);
            Assert.Equal(PageKind.Internet, kept.Correction.Source);
            Assert.Equal("Access", kept.Correction.Server.Name);
            Assert.Equal("caster.example", kept.Correction.Stream.Source);
            Assert.Equal("MOUNT1", kept.Correction.StreamName);
            Assert.Equal(1.85, kept.Step.Height, 3);
        }

        [Fact]
        public void ReceiverModemListsTheCastersStreamsForTheChannelPage()
        {
            using (SerialPeer receiver = new SerialPeer(folder, "receiver"))
            {
                receiver.Answer = line => line.StartsWith(Strings.Get(100343)) ? Table("MOUNT1", "MOUNT2") + "\r\n" + Strings.Get(100410) : line == Strings.Get(100342) ? Strings.Get(100410) : null;
                StoreCaster("caster.example", "2101");
                // The receiver is a Bluetooth device kept in the settings file, its address and PIN beside it.
                ItemStorage.SaveItems(NavigationForm.StoreDirectory, new ArrayList { new ItemRecord { Name = receiver.ProgramEnd, Path = "00A0F1020304", Value = "1234" } });
                OptionsContext profile = new OptionsContext(true);
                using (System.Windows.Forms.Timer picker = new System.Windows.Forms.Timer { Interval = 50 })
                using (ChannelWizardForm form = new ChannelWizardForm(profile, true))
                {
                    bool picked = false;
                    // The stream list, once open over the wizard: loaded from the receiver, then a row tapped.
                    picker.Tick += delegate
                    {
                        PageSelectionForm list = Application.OpenForms.OfType<PageSelectionForm>().FirstOrDefault(f => f.Visible);
                        if (list == null || picked)
                            return;
                        picked = true;
                        DialogDriver.Call(list, "buttonOk_Click");
                        Field<DateCellSet>(list, "advancedList1").ActiveRowIndex = 1;
                    };
                    form.Shown += delegate
                    {
                        DialogDriver.Call(form, "OnFormLoad");
                        // Group three: the list's first device.
                        Choose(form, 0, ItemStorage.Category1, ItemStorage.Category1Item11);
                        Next(form);
                        Assert.Equal(0, List(form, "regionValue").SelectedIndex);
                        Assert.Equal(receiver.ProgramEnd, List(form, "regionNoteValue").Text);
                        Next(form);
                        List(form, "channelValue").SelectedIndex = 2;
                        List(form, "channelCountValue").SelectedIndex = 1;
                        Next(form);
                        Assert.Equal(3, Page(form));
                        Pick(List(form, "setupValue"), "Access");
                        Pick(List(form, "setupUnitValue"), "Caster");
                        // The stream field's button opens the list.
                        DomainTextBox stream = Field<DomainTextBox>(form, "setupPicker");
                        Control button = stream.Controls[0];
                        Assert.True(button.Visible);
                        picker.Start();
                        DialogDriver.Call(button, "OnClick", EventArgs.Empty);
                        picker.Stop();
                        Assert.Equal("MOUNT2", stream.Text);
                        List(form, "summaryNoteValue").SelectedIndex = 2;
                        Next(form);
                        Next(form);
                        Next(form);
                        Next(form);
                    };
                    Assert.Equal(DialogResult.OK, ScreenBase.ShowModal(form));
                }
                // The receiver was asked to clear its settings, then for the caster's table.
                Assert.Equal(new[] { Strings.Get(100342), Strings.Get(100343) + "caster.example,2101,surveyor,secret" }, receiver.WaitFor(2));
                Assert.Equal(PageKind.Internet, profile.Correction.Source);
                Assert.Equal(TrackingStatus.NetworkThree, profile.Correction.Tracking);
                Assert.Equal(3, profile.Correction.Mode);
                Assert.Equal("Access", profile.Correction.Server.Name);
                Assert.Equal("caster.example", profile.Correction.Stream.Source);
                Assert.Equal("MOUNT2", profile.Correction.StreamName);
                Assert.Equal(DeviceStatus.PUBLISH, profile.Correction.Status);
                Assert.Equal(receiver.ProgramEnd, profile.Device.Name);
                Assert.Equal("1234", profile.Device.Pin);
            }
            // The list loaded is kept for the profile.
            ArrayList kept = new ArrayList();
            ItemStorage.LoadPages(NavigationForm.StoreDirectory, ItemStorage.Category1 + Strings.Get(6642) + ItemStorage.Category1Item11, kept);
            Assert.Equal(new[] { "MOUNT1", "MOUNT2" }, kept.Cast<PageEntry2>().Select(p => p.Name));
        }

        [Fact]
        public void DeviceAsksTheCasterForItsStreamsAndKeepsTheList()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string request = "";
            Thread caster = new Thread(delegate ()
            {
                using (Socket client = listener.AcceptSocket())
                {
                    byte[] buffer = new byte[2048];
                    request = Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer));
                    client.Send(Encoding.ASCII.GetBytes(Table("NEAR", "FAR") + "\r\n"));
                    Thread.Sleep(300);
                }
            });
            caster.Start();
            try
            {
                StoreCaster("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
                OptionsContext profile = new OptionsContext(true);
                profile.Name = "Rover";
                // Group one: this device asks the caster itself.
                profile.Storage = 3;
                ArrayList entries = new ArrayList();
                ItemStorage.LoadTypedItems(NavigationForm.StoreDirectory, entries);
                profile.Correction.Stream.CopyFrom((PageEntry)entries[0]);
                using (PageSelectionForm form = new PageSelectionForm(profile, false, null))
                {
                    DialogDriver.Call(form, "buttonOk_Click");
                    DateCellSet rows = Field<DateCellSet>(form, "advancedList1");
                    Assert.Equal(2, rows.DataRows.Count);
                    // Each row shows the stream's name.
                    Assert.Equal("NEAR", rows.DataRows[0].StringData[Field<Resco.Controls.AdvancedList.Cell>(form, "nameCell").CellSource.ColumnIndex]);
                    rows.ActiveRowIndex = 0;
                    Assert.Equal("NEAR", form.SelectedName);
                    Assert.Equal("NEAR-id", form.SelectedPath);
                }
                caster.Join(20000);
                // The caster's credentials went with the request.
                Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("surveyor" + Strings.Get(0x461f) + "secret")), request);
                ArrayList kept = new ArrayList();
                ItemStorage.LoadPages(NavigationForm.StoreDirectory, "Rover", kept);
                Assert.Equal(new[] { "NEAR", "FAR" }, kept.Cast<PageEntry2>().Select(p => p.Name));

                // A list that cannot be loaded leaves the one shown and says so.
                listener.Stop();
                using (PageSelectionForm form = new PageSelectionForm(profile, false, null))
                {
                    Assert.Equal(2, Field<DateCellSet>(form, "advancedList1").DataRows.Count);
                    DialogDriver.Call(form, "buttonOk_Click");
                    Assert.Equal(2, Field<DateCellSet>(form, "advancedList1").DataRows.Count);
                    Assert.Equal("[45.4]", shown.Last());
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void WebSourceListsTheCastersStreamsForItsUser()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (HttpListener caster = new HttpListener())
            {
                caster.Prefixes.Add("http://127.0.0.1:" + port + "/");
                caster.AuthenticationSchemes = AuthenticationSchemes.Basic;
                caster.Start();
                string user = null;
                Thread serve = new Thread(delegate ()
                {
                    HttpListenerContext context = caster.GetContext();
                    HttpListenerBasicIdentity identity = (HttpListenerBasicIdentity)context.User.Identity;
                    user = identity.Name + "/" + identity.Password;
                    byte[] body = Encoding.ASCII.GetBytes(Table("WEB1") + "\r\n");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                serve.Start();
                StoreCaster("127.0.0.1", port.ToString());
                OptionsContext profile = new OptionsContext(true);
                // Group two: the table over HTTP.
                profile.Storage = 20;
                ArrayList entries = new ArrayList();
                ItemStorage.LoadTypedItems(NavigationForm.StoreDirectory, entries);
                profile.Correction.Stream.CopyFrom((PageEntry)entries[0]);
                using (PageSelectionForm form = new PageSelectionForm(profile, false, null))
                {
                    DialogDriver.Call(form, "buttonOk_Click");
                    serve.Join(20000);
                    DateCellSet rows = Field<DateCellSet>(form, "advancedList1");
                    Assert.Equal(1, rows.DataRows.Count);
                    rows.ActiveRowIndex = 0;
                    Assert.Equal("WEB1", form.SelectedName);
                }
                Assert.Equal("surveyor/secret", user);
            }
        }
    }
}
