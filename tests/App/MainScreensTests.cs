using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App;
using App.Resources;
using Xunit;

namespace Tests.App
{
    /// <summary>The main map page (MainForm) and the points screen (MainForm2), opened from the
    /// hub over the receiver stand-in set up in the data folder's settings and a drawing with
    /// points, and driven through their own handlers.</summary>
    public class MainScreensTests : IDisposable
    {
        // Where the stand-in's antenna stands; the drawing's projection has its central meridian there.
        private const double Latitude = 47.5, Longitude = 19.0, Height = 120d;
        private const double FalseEasting = 500000d;

        // The hub's pages and labels of the two screens' rows.
        private const int NavigationPage = 2, MainFormRow = 90;

        private readonly string folder = Path.Combine(Path.GetTempPath(), "A16-" + Guid.NewGuid().ToString("N"));
        private readonly Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> keptBox = Logger.Box;
        private readonly List<string> messages = new List<string>();

        public MainScreensTests()
        {
            Directory.CreateDirectory(this.folder);
            Logger.Box = (text, caption, buttons, icon) => { this.messages.Add(text); return buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK; };
            DataImporter importer = new DataImporter(this.folder);
            new ReceiverSetup { Latitude = Latitude, Longitude = Longitude, Height = Height, Spread = 0.01, Interval = 20 }.Save(importer.SettingsFile);
            importer.Chat.IsProjectionSet = true;
            importer.Chat.CentralMeridian = Longitude;
            importer.Chat.FalseEasting = FalseEasting;
            importer.Chat.Save(importer.SettingsFile);
        }

        public void Dispose()
        {
            Logger.Box = this.keptBox;
            Directory.Delete(this.folder, true);
        }

        private string DrawingPath { get { return Path.Combine(this.folder, "Drawing." + DataImporter.MessageText1); } }

        /// <summary>Writes a drawing with the points given (name, east, north).</summary>
        private void WriteDrawing(params object[][] points)
        {
            DataImporter importer = new DataImporter(this.folder);
            Assert.True(importer.OpenDrawing(this.DrawingPath));
            foreach (object[] p in points)
            {
                EntryEventArgs entry = new EntryEventArgs { Name = (string)p[0], HasPosition = true, Filter = FilterKind.Point };
                entry.Position.X = (double)p[1];
                entry.Position.Y = (double)p[2];
                importer.Project.Entries.Add(entry);
            }
            importer.SaveDrawing();
        }

        private DataImporter Reopen()
        {
            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(this.DrawingPath));
            return reopened;
        }

        /// <summary>Opens the hub, opens the row with the label given on the page given and runs
        /// steps on its screen once shown; then closes the hub, which saves the drawing.</summary>
        private void RunRow(int pageIndex, int label, Action<NavigationForm, Form> steps)
        {
            object[] page = (object[])((object[])typeof(NavigationForm).GetField("Jobs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[pageIndex];
            int row = Array.FindIndex(page, job => (int)job.GetType().GetField("Label").GetValue(job) == label);
            DataImporter importer = new DataImporter(this.folder);
            NavigationForm.Configuration = importer;
            NavigationForm hub = new NavigationForm(importer);
            Exception failure = null;
            System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 50 };
            driver.Tick += delegate
            {
                Form screen = ScreenBase.ActiveScreen;
                if (screen != null && screen != hub && screen.Visible)
                {
                    driver.Stop();
                    try
                    {
                        steps(hub, screen);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    if (screen.Visible)
                    {
                        screen.Close();
                    }
                }
            };
            hub.Shown += delegate
            {
                DialogDriver.Call(hub, "ShowPage", pageIndex);
                driver.Start();
                hub.OpenRow(row);
                hub.Close();
            };
            ScreenBase.ShowModal(hub);
            driver.Dispose();
            hub.Receiver.Dispose();
            NavigationForm.Configuration = null;
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
        }

        private static void WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 250 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>Runs steps on the screen shown over the current one while action runs.</summary>
        private static void OnDialog(Action action, Action<Form> steps)
        {
            Form opener = ScreenBase.ActiveScreen;
            System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 50 };
            driver.Tick += delegate
            {
                Form dialog = ScreenBase.ActiveScreen;
                if (dialog != null && dialog != opener && dialog.Visible)
                {
                    driver.Stop();
                    steps(dialog);
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                }
            };
            driver.Start();
            action();
            driver.Dispose();
        }

        // For a look at the screen (not committed).
        private static void Shot(string name)
        {
            if (Environment.GetEnvironmentVariable("A16_SHOT") == null) return;
            for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(20); }
            System.Diagnostics.Process.Start("import", "-window root /tmp/" + name + ".png").WaitForExit();
        }

        private static void Centre(ItemListView view, out double x, out double y)
        {
            BoundingBox visible = view.GetVisibleBounds();
            x = (visible.MinX + visible.MaxX) / 2;
            y = (visible.MinY + visible.MaxY) / 2;
        }

        [Fact]
        public void MainFormCentresTheMapOnTheReceiversPositionAndShowsItsCoordinates()
        {
            this.WriteDrawing(new object[] { "P1", FalseEasting + 30d, 5262000d });
            this.RunRow(NavigationPage, MainFormRow, (hub, screen) =>
            {
                Assert.IsType<MainForm>(screen);
                ItemListView map = DialogDriver.Field<ItemListView>(screen, "itemsView");
                BoundsInfo accuracy;
                bool placed = false;
                Point2D position = default(Point2D);
                WaitUntil(() => hub.PositionSource.TryGetLastPosition(out accuracy, out placed, out position) && placed && DialogDriver.Field<bool>(screen, "isInitialized"));
                double x, y;
                Centre(map, out x, out y);
                Assert.Equal(FalseEasting, x, 0);
                Assert.InRange(y - position.Y, -0.5, 0.5);
                DocumentModel profile = hub.Importer.Items2;
                Assert.Equal(profile.FormatCoordinate(position.X), DialogDriver.Field<Control>(screen, "subtitleLabel").Text);
                Assert.Equal(profile.FormatCoordinate(position.Y), DialogDriver.Field<Control>(screen, "statusLabel").Text);
                Shot("mainform");
            });
        }
    }
}
