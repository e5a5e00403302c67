using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App;
using Xunit;
using PageSetupDialog = App.PageSetupDialog;

namespace Tests.App
{
    /// <summary>The hub's rows of the settings screen's pages, the data transfer panel and the
    /// receiver's information screen open them; the rows of the small dialogs keep or use their
    /// answer.</summary>
    public class HubRowsTests : HubTest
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

        /// <summary>The free station stops the session's epochs as it closes; the hub's session,
        /// whose position store point and the measuring rows read, takes them again.</summary>
        [Fact]
        public void TheHubsSessionTakesEpochsAgainAfterTheFreeStationCloses()
        {
            new ReceiverSetup { Latitude = 47.5, Longitude = 19.0, Height = 120, Spread = 0, Interval = 20 }.Save(Path.Combine(this.folder, DataImporter.SettingsFileName));
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            int before = 0, after = 0;
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += delegate
            {
                Form screen = ScreenBase.ActiveScreen;
                if (screen != null && screen != hub && screen.Visible)
                {
                    screen.Close();
                }
            };
            hub.Shown += delegate
            {
                closer.Start();
                DialogDriver.Call(hub, "ShowPage", 3);
                hub.OpenRow(HubDriver.RowOf(hub, 94));
                closer.Stop();
                before = hub.CurrentContext.EpochCount;
                for (int i = 0; i < 50; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                after = hub.CurrentContext.EpochCount;
                hub.Receiver.Disconnect();
                hub.Close();
            };

            ScreenBase.ShowModal(hub);
            closer.Dispose();

            Assert.True(after > before, before + " epochs, then " + after);
        }

        [Fact]
        public void TheTrackRecordingChoiceIsTheSessionsRecordingModeAndTheRowOpensOnIt()
        {
            // page 1, label 60: pedestrian is Retry
            HubDriver.RunRow(this.folder, 0, 60, screen => DialogDriver.Call(DialogDriver.Field<Control>(screen, "pedestrianButton"), "OnClick", EventArgs.Empty));
            HubDriver.RunRow(this.folder, 0, 60, (hub, screen) =>
            {
                Assert.True(DialogDriver.Field<OptionButton>(screen, "pedestrianButton").IsSelected);
                Assert.False(DialogDriver.Field<OptionButton>(screen, "gpsButton").IsSelected);
                hub.CurrentContext.SetAutoRecord(true);
                Assert.Equal(RecordMode.Pedestrian, hub.CurrentContext.GetRecordMode());
                hub.CurrentContext.StopRecording();
            });
        }

        [Fact]
        public void TheOffsetPointIsStoredAtTheReceiversPositionMovedByTheOffsets()
        {
            DataImporter importer = new DataImporter(this.folder);
            new ReceiverSetup { Latitude = 47.5, Longitude = 19.0, Height = 120, Spread = 0, Interval = 20 }.Save(importer.SettingsFile);
            importer.Chat.IsProjectionSet = true;
            importer.Chat.CentralMeridian = 19.0;
            importer.Chat.Save(importer.SettingsFile);
            Point2D receiver = default(Point2D);
            // page 2, label 62: 5 along (north), 2 across to the left, 1.5 up
            HubDriver.RunRow(this.folder, 1, 62, (hub, screen) =>
            {
                BoundsInfo accuracy;
                bool placed = false;
                HubDriver.WaitUntil(() => hub.PositionSource.TryGetLastPosition(out accuracy, out placed, out receiver) && placed);
                DialogDriver.Field<IValueEditor>(screen, "uBox").Value = 5;
                DialogDriver.Field<IValueEditor>(screen, "vBox").Value = 2;
                DialogDriver.Field<IValueEditor>(screen, "altBox").Value = 1.5;
                ((ICheckable)DialogDriver.Field<Control>(screen, "vAxis")).Checked = false;
                HubDriver.WhenShown<Snapshot>(store => { DialogDriver.Type(store, "nameBox", "OFF1"); DialogDriver.Call(store, "OnOk"); });
                DialogDriver.Call(screen, "OnAction");
            });

            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
            EntryEventArgs stored = (EntryEventArgs)reopened.Project.Entries[0];
            Assert.Equal("OFF1", stored.Name);
            Assert.Equal(receiver.X - 2, stored.Position.X, 6);
            Assert.Equal(receiver.Y + 5, stored.Position.Y, 6);
            Assert.Equal(receiver.Z.Value + 1.5, stored.Position.Z.Value, 6);
        }

        [Fact]
        public void TheDrawingColourIsTheStyleNewEntriesTakeAndTheRowOpensOnItAfterARestart()
        {
            try
            {
                // page 7, label 66: a tap on the third swatch of the top row
                HubDriver.RunRow(this.folder, 6, 66, screen =>
                {
                    int f = DisplayMetrics.Factor;
                    int x = DialogDriver.Field<int>(screen, "iTopA") + 2 * (DialogDriver.Field<int>(screen, "iSqWidth") + 3) * f + f;
                    int y = DialogDriver.Field<int>(screen, "iTop") + 9 * f;
                    DialogDriver.Call(screen, "OnMouseDown", screen, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                });
                // started again: the colour comes from the settings file
                DisplayMetrics.DefaultStyle = 0;
                HubDriver.RunRow(this.folder, 6, 66, screen => Assert.Equal(2, ((ColorPaletteDialog)screen).ksnSelectedColor));
                EntryEventArgs entry = new EntryEventArgs();
                entry.AttachSession(null);
                Assert.Equal(2, entry.Style);
            }
            finally
            {
                DisplayMetrics.DefaultStyle = 0;
            }
        }

        [Fact]
        public void TheTypedItemIsWrittenWhereItemStorageReadsItAndTheRowOpensOnIt()
        {
            // page 7, label 68
            HubDriver.RunRow(this.folder, 6, 68, screen =>
            {
                DialogDriver.Field<Control>(screen, "nameBox").Text = "Caster";
                DialogDriver.Field<Control>(screen, "sourceBox").Text = "12.5";
                DialogDriver.Field<Control>(screen, "parameter1Box").Text = "3";
                DialogDriver.Call(screen, "OnOk");
            });
            ArrayList items = new ArrayList();
            ItemStorage.LoadTypedItems(this.folder + Path.DirectorySeparatorChar, items);
            Assert.Single(items);
            Assert.Equal("12.5", ((PageEntry)items[0]).Source);
            HubDriver.RunRow(this.folder, 6, 68, screen => Assert.Equal("Caster", DialogDriver.Field<Control>(screen, "nameBox").Text));
        }

        [Fact]
        public void TheDrawingsTickedAreReadAsDxfAndTheStopAtGeometrysHiddenNamesIsShown()
        {
            File.WriteAllText(Path.Combine(this.folder, "site.dxf"), "0\nSECTION\n2\nENTITIES\n0\nENDSEC\n0\nEOF\n");
            var kept = Logger.Choice;
            try
            {
                Logger.Choice = (text, caption, answers) => 0; // every row ticked
                // page 5, label 69
                HubDriver.RunRow(this.folder, 4, 69, screen =>
                {
                    DialogDriver.Call(screen, "OnListViewEditFormShown");
                    DialogDriver.Call(screen, "OnToolConfirmChanges");
                });
            }
            finally
            {
                Logger.Choice = kept;
            }
            Assert.Single(this.messages);
            Assert.StartsWith("[57531]: ", this.messages[0]);
            Assert.Contains("Geometry.TextResources", this.messages[0]);
        }

        [Fact]
        public void TheRasterImageIsPlacedInTheDrawingAndThereWhenItIsOpenedAgain()
        {
            string image = Path.Combine(this.folder, "map.png");
            using (var bitmap = new System.Drawing.Bitmap(72, 36))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.Clear(System.Drawing.Color.Lime);
                }
                bitmap.SetResolution(72, 72);
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            }
            // the world file: pixel size 0.5, corner 1000 / 2000
            File.WriteAllLines(Path.Combine(this.folder, "map.pg_ini"), new[] { "0.5", "0", "0", "-0.5", "1000", "2000" });
            var kept = Logger.Choice;
            try
            {
                Logger.Choice = (text, caption, answers) => 0; // the image is ticked
                // page 6, label 65: the image is picked, then placed
                HubDriver.RunRow(this.folder, 5, 65, pick =>
                {
                    HubDriver.WhenShown<PageSetupDialog>(setup => DialogDriver.Call(setup, "OnAccept"));
                    DialogDriver.Call(pick, "OnListViewEditFormShown");
                    DialogDriver.Call(pick, "OnToolConfirmChanges");
                });
            }
            finally
            {
                Logger.Choice = kept;
            }

            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
            ImagePage placed = Assert.IsAssignableFrom<ImagePage>(Assert.Single(Enumerable.Range(0, reopened.Items.Count).Select(reopened.Items.GetItem)));
            Assert.Equal(image, placed.Key);
            Assert.Equal(1000.0, placed.origin.X, 6);
            Assert.Equal(2000.0, placed.origin.Y, 6);
            Assert.Equal(0.5, placed.scale, 2);

            // the drawing's entries (page 5) paint it on each paint: its middle has the image's colour
            HubDriver.RunRow(this.folder, 4, 76, screen =>
            {
                ItemListView view = DialogDriver.Field<ItemListView>(screen, "itemList");
                int x, y;
                view.ToScreen(1018.0, 1991.0, 0.0, out x, out y);
                using (var picture = new System.Drawing.Bitmap(view.Width, view.Height))
                {
                    using (var graphics = System.Drawing.Graphics.FromImage(picture))
                    {
                        view.Render(graphics);
                    }
                    Assert.Equal(System.Drawing.Color.Lime.ToArgb(), picture.GetPixel(x, y).ToArgb());
                }
            });
        }
    }
}
