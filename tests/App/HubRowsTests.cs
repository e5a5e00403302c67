using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using App;
using Xunit;

namespace Tests.App
{
    /// <summary>The hub's rows of the settings screen's pages, the data transfer panel and the
    /// receiver's information screen open them.</summary>
    public class HubRowsTests : FolderTest
    {
        public HubRowsTests()
            : base("A14-")
        {
        }

        [Fact]
        public void EachRowOpensItsScreen()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            List<string> opened = new List<string>();
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += delegate
            {
                Form screen = ScreenBase.ActiveScreen;
                if (screen != null && screen != hub && screen.Visible)
                {
                    DetailScreen settings = screen as DetailScreen;
                    opened.Add(settings == null ? screen.GetType().Name
                        : "DetailScreen" + DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(settings, "tabControl").SelectedIndex);
                    screen.Close();
                }
            };
            hub.Shown += delegate
            {
                closer.Start();
                // The rows of these screens are the job table's labels 40 to 49.
                Array pages = (Array)typeof(NavigationForm).GetField("Jobs", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                for (int page = 0; page < pages.Length; page++)
                {
                    Array jobs = (Array)pages.GetValue(page);
                    DialogDriver.Call(hub, "ShowPage", page);
                    for (int row = 0; row < jobs.Length; row++)
                    {
                        object job = jobs.GetValue(row);
                        int label = (int)job.GetType().GetField("Label").GetValue(job);
                        if (label >= 40 && label <= 49)
                        {
                            hub.OpenRow(row);
                        }
                    }
                }
                closer.Stop();
                hub.Receiver.Disconnect();
                hub.Close();
            };

            ScreenBase.ShowModal(hub);
            closer.Dispose();

            Assert.Equal(new[]
            {
                "ItemEditPanel", "ItemEditPanel", "ItemEditPanel",
                "DetailScreen1", "DetailScreen2", "DetailScreen3", "DetailScreen4", "DetailScreen5", "DetailScreen6",
                "AdvancedListScreen",
            }, opened);
        }
    }
}
