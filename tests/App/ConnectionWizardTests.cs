using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using global::App;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The connection wizard (AudioOptionsForm) driven through its own handlers: the page each
    /// catalogue device routes to, and the connection set up, tested against a receiver on a socat
    /// pseudo-terminal pair and saved into the settings file.
    /// </summary>
    public class ConnectionWizardTests : FolderTest
    {
        private readonly Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> box = Logger.Box;
        private readonly Func<string, string, string[], int> choice = Logger.Choice;
        private readonly List<string> shown = new List<string>();
        private readonly NavigationForm hub;

        public ConnectionWizardTests()
            : base("Connection")
        {
            Logger.Box = (text, caption, buttons, icon) => { shown.Add(text); return DialogResult.OK; };
            // The finish page shows the offset in the hub's angle unit.
            hub = new NavigationForm(new DataImporter(folder));
        }

        public override void Dispose()
        {
            hub.Dispose();
            Logger.Box = box;
            Logger.Choice = choice;
            base.Dispose();
        }

        private static T Field<T>(object form, string name)
        {
            return DialogDriver.Field<T>(form, name);
        }

        private static int Page(AudioOptionsForm form)
        {
            return Field<Resco.Controls.CommonControls.TabControl>(form, "pageTabs").SelectedIndex;
        }

        /// <summary>Picks a device on the first page, as a tap on each list would.</summary>
        private static void Choose(AudioOptionsForm form, string category, string device)
        {
            AmountComboBox categories = Field<AmountComboBox>(form, "secondaryCombo");
            categories.SelectedIndex = categories.Items.IndexOf(category);
            AmountComboBox devices = Field<AmountComboBox>(form, "tertiaryCombo");
            devices.SelectedIndex = devices.Items.IndexOf(device);
        }

        private static void Next(AudioOptionsForm form)
        {
            DialogDriver.Call(form, "OnNextClicked");
        }

        [Fact]
        public void EachCatalogueDeviceGoesToItsPage()
        {
            // Standalone (the first category's device), network, serial and a device of no
            // connection: the pages next passes through, and back from the finish page.
            var routes = new[]
            {
                new { Category = ItemStorage.Category4, Device = ItemStorage.Category4Item1, Pages = new[] { 4 }, Back = 0 },
                new { Category = ItemStorage.Category5, Device = ItemStorage.Category5Item1, Pages = new[] { 1, 2, 4 }, Back = 2 },
                new { Category = ItemStorage.Category8, Device = ItemStorage.Category8Item1, Pages = new[] { 1, 2, 4 }, Back = 2 },
                new { Category = ItemStorage.Category9, Device = ItemStorage.Category9Item2, Pages = new[] { 1, 2, 4 }, Back = 2 },
                new { Category = ItemStorage.Category6, Device = ItemStorage.Category6Item2, Pages = new[] { 1, 4 }, Back = 1 },
            };
            foreach (var route in routes)
            {
                using (AudioOptionsForm form = new AudioOptionsForm(null, null, true))
                {
                    DialogDriver.Call(form, "OnFormLoad");
                    Choose(form, route.Category, route.Device);
                    List<int> pages = new List<int>();
                    while (pages.Count == 0 || pages[pages.Count - 1] != 4)
                    {
                        Next(form);
                        pages.Add(Page(form));
                    }
                    Assert.Equal(route.Pages, pages);
                    DialogDriver.Call(form, "OnBackClicked");
                    Assert.Equal(route.Back, Page(form));
                }
            }
        }

        [Fact]
        public void SerialConnectionIsTestedAgainstTheReceiverAndSaved()
        {
            using (SerialPeer receiver = new SerialPeer(folder, "receiver"))
            {
                receiver.Answer = line => line.StartsWith(Strings.Get(35066)) ? "A,B,C,on" : Strings.Get(100410);
                DataImporter importer = new DataImporter(folder);
                ConnectionSettings2 stored = new ConnectionSettings2();
                stored.Port.PortName = receiver.ProgramEnd;
                stored.Port.Timeout = 500;
                stored.Save(importer.SettingsFile);

                AudioOptionsForm form = (AudioOptionsForm)AudioOptionsForm.Open(importer);
                form.Shown += delegate
                {
                    DialogDriver.Call(form, "OnFormLoad");
                    // An empty name is refused for the device's own name.
                    Field<InputBox>(form, "valueInput").Text = " ";
                    Choose(form, ItemStorage.Category7, ItemStorage.Category7Item1);
                    Next(form);
                    Next(form);
                    Assert.Equal(2, Page(form));
                    // The test is offered once the options box is ticked.
                    Field<ConfirmBox>(form, "options").Checked = true;
                    Assert.Equal(Field<string[]>(form, "captions")[29], form.MenuButtonText);
                    // The first value typed into its box, which is then left.
                    DialogDriver.Type(form, "firstIndicator", "3");
                    DialogDriver.Call(Field<AngleIndicator>(form, "firstIndicator"), "OnLeave", EventArgs.Empty);
                    Logger.Choice = (text, caption, answers) => 0;
                    DialogDriver.Call(form, "OnConnectionTestRequested");
                    Next(form);
                    Assert.Equal(3, Page(form));
                    Field<ConfirmBox>(form, "secondaryOption").Checked = true;
                    Field<ValueField>(form, "lowerField").Value = 2;
                    Field<ValueField>(form, "upperField").Value = 7;
                    Next(form);
                    Assert.Equal(4, Page(form));
                    // The check box and the angle row, below the group's bottom, scroll into view.
                    GroupPanel group = Field<GroupPanel>(form, "optionsPanel");
                    foreach (string row in new[] { "confirmBox", "angleIndicator" })
                    {
                        Control control = Field<Control>(form, row);
                        group.ScrollControlIntoView(control);
                        Assert.True(group.ClientRectangle.Contains(control.Bounds), row);
                    }
                    AmountComboBox baud = Field<AmountComboBox>(form, "secondBox");
                    baud.SelectedIndex = baud.Items.IndexOf("38400");
                    Field<AmountComboBox>(form, "fourthBox").SelectedIndex = 2;
                    Field<AmountComboBox>(form, "fifthBox").SelectedIndex = 3;
                    Assert.True(Field<ConfirmBox>(form, "confirmBox").Enabled);
                    Field<ConfirmBox>(form, "confirmBox").Checked = true;
                    Next(form);
                };
                Assert.Equal(DialogResult.OK, ScreenBase.ShowModal(form));

                // The receiver was asked for its configuration and found ready.
                string[] configuration = receiver.WaitFor(1);
                Assert.Single(configuration);
                Assert.StartsWith(Strings.Get(35066), configuration[0]);
                Assert.Equal(new[] { "[96.42]" }, shown.ToArray());

                ConnectionSettings2 saved = new ConnectionSettings2();
                Assert.True(saved.Load(importer.SettingsFile));
                Assert.Equal(ItemStorage.Category7 + Strings.Get(6642) + ItemStorage.Category7Item1, saved.Name);
                Assert.Equal(ItemStorage.SerialKind, saved.Kind);
                Assert.Equal(receiver.ProgramEnd, saved.Port.PortName);
                Assert.Equal(new[] { 38400, 8, 2, 1 }, new[] { saved.Port.BaudRate, saved.Port.DataBits, saved.Port.Parity, saved.Port.StopBits });
                Assert.Equal(ConnectionState3.Third, saved.Connection.State);
                Assert.True(saved.Connection.Confirm);
                Assert.True(saved.Alerts.Enabled);
                Assert.Equal(3, saved.Alerts.FirstValue);
                Assert.True(saved.Range.Enabled);
                Assert.Equal(new[] { 2.0, 7.0 }, new[] { saved.Range.Lower, saved.Range.Upper });

                // Opened again, the box shows the value kept.
                using (AudioOptionsForm again = (AudioOptionsForm)AudioOptionsForm.Open(importer))
                {
                    DialogDriver.Call(again, "OnFormLoad");
                    Next(again);
                    Next(again);
                    Assert.Equal("3", Field<AngleIndicator>(again, "firstIndicator").Text);
                }
            }
        }

        [Fact]
        public void AlternateDeviceUsesTheConfiguredSessionAndAStoredOneIsShownAsItsDevice()
        {
            using (SerialPeer receiver = new SerialPeer(folder, "receiver"))
            {
                receiver.Answer = line => "A,B,C," + Strings.Get(23473);
                ConnectionSettings2 settings = new ConnectionSettings2();
                settings.Kind = ItemStorage.SerialAltKind;
                settings.Name = "Base";
                settings.Port.PortName = receiver.ProgramEnd;
                settings.Port.Timeout = 500;
                settings.Alerts.Enabled = true;
                settings.Connection.State = ConnectionState3.First;
                using (AudioOptionsForm form = new AudioOptionsForm(null, settings, true))
                {
                    DialogDriver.Call(form, "OnFormLoad");
                    // The stored alternate device is shown as its device with the alternate session.
                    Assert.Equal(ItemStorage.Category7Item1, Field<AmountComboBox>(form, "tertiaryCombo").Text);
                    Next(form);
                    Assert.Equal(2, Field<AmountComboBox>(form, "kindCombo").SelectedIndex);
                    ConnectionSettings2 saved = new ConnectionSettings2();
                    DialogDriver.Call(form, "SaveSettings", saved);
                    Assert.Equal(ItemStorage.SerialAltKind, saved.Kind);
                    Assert.Equal("Base", saved.Name);

                    // The alternate device itself is tested through the configured session, which
                    // reads the configuration once it opens and sends no output commands; its
                    // answer marks the receiver unavailable.
                    DialogDriver.Call(form, "OnBackClicked");
                    Choose(form, ItemStorage.Category7, ItemStorage.Category7Item2);
                    Next(form);
                    Next(form);
                    Logger.Choice = (text, caption, answers) => 2;
                    DialogDriver.Call(form, "OnConnectionTestRequested");
                    Assert.Single(receiver.WaitFor(1));
                    Assert.Equal(new[] { "[96.47]" }, shown.ToArray());
                    Next(form);
                    Next(form);
                    // A configured session starts no output: only "none" is offered.
                    Assert.Equal(1, Field<AmountComboBox>(form, "fifthBox").Items.Count);
                }
            }
        }
    }
}
