using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using App;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Xunit;

namespace Tests.App
{
    public class StartTests : FolderTest
    {
        private static readonly int[] Options =
        {
            AppHost.ProModule, AppHost.ExpertModule, AppHost.SurveyModule, AppHost.ObjectModule,
            AppHost.ListBackgroundOption, AppHost.SkipTrialPrompt, AppHost.VersionFactor
        };

        private readonly List<Type> closed = new List<Type>();
        private readonly Timer closer = new Timer { Interval = 50 };

        public StartTests()
            : base("A06-")
        {
            // Closes each prompt or screen shown over the hub, as a user would, noting its kind.
            this.closer.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (form.Visible && !(form is NavigationForm))
                    {
                        this.closed.Add(form.GetType());
                        form.Close();
                    }
                }
            };
            this.closer.Start();
        }

        public override void Dispose()
        {
            this.closer.Dispose();
            base.Dispose();
        }

        private static void AssertEveryModuleOff(AppHost host)
        {
            Assert.False(host.IsLicensed);
            foreach (int option in Options)
            {
                Assert.False(host.Options.IsSet(option));
                Assert.False(host.Modules.IsEnabled(option));
                Assert.False(host.Configuration.IsOptionSet(option));
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not a key")]
        [InlineData("0123456789abcdef##LorviVel#anyone#exp=20991231#ver=100#opt=4294967295")]
        public void StartWithoutAValidKeyPromptsForActivationAndLeavesEveryModuleOff(string key)
        {
            SerialLicense license = new SerialLicense();
            license.StoredKey = key == null ? null : Encoding.UTF8.GetBytes(key);

            AppHost host = Program.CheckLicense(license);

            AssertEveryModuleOff(host);
            Assert.Equal(new[] { typeof(ActivationForm) }, this.closed);
        }

        [Fact]
        public void AnExpiredLicenceTextFailsTheTrialCheck()
        {
            SerialLicense license = new SerialLicense();
            license.StoredKey = Encoding.UTF8.GetBytes("key##LorviVel#anyone#exp=20200101#ver=100");
            List<MessageBoxIcon> warnings = new List<MessageBoxIcon>();
            var box = Logger.Box;
            Logger.Box = (text, caption, buttons, icon) => { warnings.Add(icon); return DialogResult.OK; };
            try
            {
                Assert.False(license.CheckTrial());
            }
            finally
            {
                Logger.Box = box;
            }
            Assert.Equal(new[] { MessageBoxIcon.Exclamation }, warnings.ToArray());
            Assert.Equal(new[] { typeof(ActivationForm) }, this.closed);
        }

        private static T Field<T>(NavigationForm hub, string name)
        {
            return (T)typeof(NavigationForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hub);
        }

        // A tap on a toolbar item selects it and lets it go again, as the toolbar does.
        private static void Tap(ToolbarControl toolbar, int item)
        {
            toolbar.SelectedIndex = item;
            toolbar.SelectedIndex = -1;
        }

        [Fact]
        public void HubArrowsTurnThePagesARowOpensItsScreenAndTheLastButtonCloses()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            ToolbarControl header = Field<ToolbarControl>(hub, "headerToolbar");
            ToolbarControl bottom = Field<ToolbarControl>(hub, "bottomToolbar");
            AdvancedList list = Field<AdvancedList>(hub, "itemList");
            List<int> pages = new List<int>();
            int rows = 0, activeRowAfter = 0;
            Form activeAfter = null;
            hub.Shown += delegate
            {
                Tap(header, 2); // the next page
                pages.Add(hub.PageIndex);
                Tap(header, 0); // the previous page
                Tap(header, 0); // and the one before: round to the last
                pages.Add(hub.PageIndex);
                rows = hub.RowCount;
                list.ActiveRowIndex = 0; // a tap on the first row: its screen opens until closed
                activeAfter = ScreenBase.ActiveScreen;
                activeRowAfter = list.ActiveRowIndex;
                Tap(bottom, 3); // the last button
            };

            ScreenBase.ShowModal(hub);

            Assert.Equal(new[] { 1, 7 }, pages);
            Assert.Equal(3, rows); // the read-me, the activation and the receiver information
            Assert.Equal(new[] { typeof(ReadmeDialog) }, this.closed);
            Assert.Same(hub, activeAfter);
            Assert.Equal(-1, activeRowAfter);
            Assert.False(hub.Visible);
            Assert.Null(NavigationForm.Instance);
        }

        [Fact]
        public void AHubStartOnADrawingItCannotReadRepairsItAndOpensWhatIsLeft()
        {
            // A drawing of two points and an alignment whose record was cut short by hand (its
            // last byte taken away, the record's length made to fit).
            string path = Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension);
            DataImporter maker = new DataImporter(this.folder);
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(stream.Open(path, true));
            new EntryEventArgs { Name = "P1", HasPosition = true }.Save(stream);
            PendingAction alignment = new PendingAction(maker, "A1");
            alignment.Write(stream);
            new CircularMotionState(alignment.Id2) { Length = 10 }.Save(stream);
            new EntryEventArgs { Name = "P2", HasPosition = true }.Save(stream);
            stream.Close();
            List<byte> bytes = new List<byte>(File.ReadAllBytes(path));
            int at = 14;
            while (BitConverter.ToInt16(bytes.ToArray(), at) != 400)
            {
                at += 12 + BitConverter.ToInt32(bytes.ToArray(), at + 8);
            }
            int length = BitConverter.ToInt32(bytes.ToArray(), at + 8);
            bytes.RemoveAt(at + 12 + length - 1);
            bytes.RemoveRange(at + 8, 4);
            bytes.InsertRange(at + 8, BitConverter.GetBytes(length - 1));
            File.WriteAllBytes(path, bytes.ToArray());
            Assert.Throws<EndOfStreamException>(() => new DataImporter(this.folder).OpenDrawing(path));

            DataImporter importer = new DataImporter(this.folder);
            NavigationForm hub = new NavigationForm(importer);
            hub.Shown += delegate { hub.Close(); };
            ScreenBase.ShowModal(hub);

            Assert.Equal(new[] { "P2", "P1" }, importer.Project.Entries.Cast<EntryEventArgs>().Select(e => e.Name));
            Assert.Equal(0, importer.Quest.Count);
            Assert.True(new DataImporter(this.folder).OpenDrawing(path));
            Assert.Equal(new[] { path }, Directory.GetFiles(this.folder, "*.lseld"));
        }
    }
}
