using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Resco.Controls.AdvancedList;
using Xunit;

namespace Tests.App
{
    /// <summary>The line style picker and the stationing dialog with its picker, as the hub's
    /// rows and their openers open them, driven through their own handlers.</summary>
    public class StationingDialogTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "A11b-" + Guid.NewGuid().ToString("N"));

        public StationingDialogTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        private string DrawingPath { get { return Path.Combine(this.folder, "Drawing." + DataImporter.MessageText1); } }

        /// <summary>Opens the hub on the data folder, opens the page's row with the label given
        /// and, once its screen shows, runs steps on it; then closes the hub.</summary>
        private void RunHubRow(int page, int label, Action<Form> steps)
        {
            DataImporter context = new DataImporter(this.folder);
            NavigationForm.Configuration = context;
            NavigationForm hub = new NavigationForm(context);
            Timer driver = new Timer { Interval = 50 };
            Exception failure = null;
            driver.Tick += delegate
            {
                Form screen = ScreenBase.ActiveScreen;
                if (screen != null && screen != hub && screen.Visible)
                {
                    driver.Stop();
                    try
                    {
                        steps(screen);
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
                DialogDriver.Call(hub, "ShowPage", page);
                driver.Start();
                hub.OpenRow(ListScreensTests.RowOf(hub, label));
                hub.Close();
            };
            ScreenBase.ShowModal(hub);
            driver.Dispose();
            NavigationForm.Configuration = null;
            if (failure != null)
            {
                throw failure;
            }
        }

        [Fact]
        public void ListPickerListsTheDrawingsLineStylesAndGivesTheOneTapped()
        {
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(stream.Open(this.DrawingPath, true));
            new RowItem { Name = "Solid", Description = "full line" }.Save(stream);
            new RowItem { Name = "Dashed", Description = "5 on, 2 off", Values = new float[] { 5f, 2f } }.Save(stream);
            stream.Close();

            int picked = -2;
            DialogResult result = DialogResult.None;
            RunHubRow(4, 97, screen =>
            {
                ListPickerDialog dialog = (ListPickerDialog)screen;
                AdvancedList list = DialogDriver.Field<AdvancedList>(dialog, "list");
                Assert.Equal(new[] { "Solid|full line", "Dashed|5 on, 2 off" }, list.DataRows.Cast<Row>().Select(r => string.Join("|", r.StringData)));
                Assert.Equal(-1, dialog.SelectedIndex); // nothing tapped yet
                dialog.FormClosed += delegate { picked = dialog.SelectedIndex; result = dialog.DialogResult; };
                int f = DisplayMetrics.Factor;
                DialogDriver.Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20 * f, 36 * f + 10 * f, 0));
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(1, picked);
        }

        /// <summary>A line of the drawing named name through the vertices given (east, north,
        /// radius of the arc to the next).</summary>
        private static ListRecord Branch(string name, params double[] vertices)
        {
            ListRecord line = new ListRecord { Name = name };
            for (int i = 0; i < vertices.Length; i += 3)
            {
                line.Add(new PathSegment { Center = new Point2D(vertices[i], vertices[i + 1], 0, false), Radius = vertices[i + 2] });
            }
            return line;
        }

        private static void TapRow(ScreenBase dialog, int row, int rowHeight)
        {
            AdvancedList list = DialogDriver.Field<AdvancedList>(dialog, "list");
            DialogDriver.Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, (row - list.TopRowIndex) * rowHeight * DisplayMetrics.Factor + 10, 0));
        }

        [Fact]
        public void DomainPickerGivesTheTappedPointsNumberAndItsStationAlongTheBranch()
        {
            // 50 m straight, a half circle of radius 10 (31.4 m), 60 m straight
            ListRecord line = Branch("B1", 0, 0, 0, 30, 40, 10, 50, 40, 0, 50, 100, 0);
            using (DomainPickerDialog picker = new DomainPickerDialog(line, "B1", "3"))
            {
                AdvancedList list = DialogDriver.Field<AdvancedList>(picker, "list");
                Assert.Equal(new[] { "1|0", "2|50", "3|81", "4|141" }, list.DataRows.Cast<Row>().Select(r => string.Join("|", r.StringData)));
                Assert.Equal(DialogResult.None, picker.DialogResult);
                TapRow(picker, 2, 24);
                Assert.Equal(DialogResult.OK, picker.DialogResult);
                Assert.Equal("3", picker.PNum);
                Assert.Equal("81", picker.MNum);
            }
            using (DomainPickerDialog picker = new DomainPickerDialog(null, "", ""))
            {
                Assert.Empty(DialogDriver.Field<AdvancedList>(picker, "list").DataRows.Cast<Row>()); // no branch: nothing to pick
            }
        }
    }
}
