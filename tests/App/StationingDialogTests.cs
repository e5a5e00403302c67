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
    public class StationingDialogTests : HubTest
    {
        public StationingDialogTests()
            : base("A11b-")
        {
        }

        private string DrawingPath { get { return Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension); } }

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
            HubDriver.RunRow(this.folder, 4, 97, screen =>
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

        /// <summary>A line record of the drawing named name through the vertices given (east,
        /// north, radius of the arc to the next).</summary>
        private static ListRecord Branch(string name, params double[] vertices)
        {
            ListRecord line = new ListRecord { Name = name, Completed = true };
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

        /// <summary>A drawing in a transverse Mercator projection (central meridian 15 degrees,
        /// false easting 500 km) with the lines B1 (points 1 to 4 at stations 0, 50, 81, 141) and
        /// B2 and an unnamed one.</summary>
        private void SaveBranches()
        {
            DataImporter importer = new DataImporter(this.folder);
            importer.Chat.IsProjectionSet = true;
            importer.Chat.CentralMeridian = 15;
            importer.Chat.FalseEasting = 500000;
            importer.Chat.Save(importer.SettingsFile);
            Assert.True(importer.OpenDrawing(this.DrawingPath));
            importer.Project.Records.Insert(0, Branch("B1", 500000, 5500000, 0, 500030, 5500040, 10, 500050, 5500040, 0, 500050, 5500100, 0));
            importer.Project.Records.Insert(0, Branch("B2", 500000, 5500000, 0, 500100, 5500000, 0));
            importer.Project.Records.Insert(0, Branch("", 500000, 5500000, 0, 500000, 5500100, 0));
            importer.SaveDrawing();
        }

        [Fact]
        public void StationingDialogSelectsThePickedPointAndTheNextOneOnTheBranch()
        {
            SaveBranches();
            DataImporter context = null;
            HubDriver.RunRow(this.folder, 3, 98, screen =>
            {
                EmailEntryDialog dialog = (EmailEntryDialog)screen;
                context = NavigationForm.Configuration;
                ComboBox branches = DialogDriver.Field<ComboBox>(dialog, "cboBranch");
                Assert.Equal(new[] { "B1", "B2" }, branches.Items.Cast<object>().Select(item => item.ToString())); // the named lines
                Assert.Equal(-1, branches.SelectedIndex); // nothing selected yet

                DialogDriver.Call(dialog, "Form_MenuClicked");
                Assert.Equal(new[] { Strings.Get(14590) }, this.messages); // no branch: refused
                Assert.True(dialog.Visible);

                // choosing a branch opens its points; the second one is tapped
                HubDriver.WhenShown<DomainPickerDialog>(picker => TapRow(picker, 1, 24));
                branches.SelectedIndex = 0;
                Assert.Equal("2", DialogDriver.Field<TextBox>(dialog, "txtStationing").Text);
                Assert.Equal("50", DialogDriver.Field<TextBox>(dialog, "txtDistance").Text);

                DialogDriver.Call(dialog, "Form_MenuClicked");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            });
            PointSelection selection = context.Clock.Channel;
            Assert.True(selection.bSelAngleDistance);
            Assert.Equal(2, selection.lstSelectedInfos.Count);
            Observation point = selection.lstSelectedInfos[0], next = selection.lstSelectedInfos[1];
            Assert.Equal("B1", point.selected_type);
            Assert.Equal("2" + Strings.Get(1470) + "50", point.msur_num);
            Assert.Equal(new[] { 500030d, 5500040d }, new[] { point.position_mm.E, point.position_mm.N });
            Assert.Equal(new[] { 500050d, 5500040d }, new[] { next.position_mm.E, next.position_mm.N });
            Assert.Equal(15.0004, point.angles.Dl, 4); // 30 m east of the central meridian at 49.6 degrees
            Assert.Equal(49.6, point.angles.Dg, 1);
            Assert.Equal(1.0, selection.SelDia, 3);
            Assert.True(point.user_preferences && next.keep_user_preferences);
        }

        [Fact]
        public void StationingDialogRefusesAnEmptyDistanceAndAPointTheBranchLacks()
        {
            SaveBranches();
            HubDriver.RunRow(this.folder, 3, 98, screen =>
            {
                EmailEntryDialog dialog = (EmailEntryDialog)screen;
                DataImporter context = NavigationForm.Configuration;
                ComboBox branches = DialogDriver.Field<ComboBox>(dialog, "cboBranch");
                TextBox stationing = DialogDriver.Field<TextBox>(dialog, "txtStationing");
                TextBox distance = DialogDriver.Field<TextBox>(dialog, "txtDistance");
                HubDriver.WhenShown<DomainPickerDialog>(picker => picker.Close()); // the picker cancelled
                branches.SelectedIndex = 0;
                Assert.Equal("", distance.Text);
                DialogDriver.Call(dialog, "Form_MenuClicked");
                Assert.Equal(new[] { Strings.Get(14637) }, this.messages);

                stationing.Text = "5"; // B1 has four points
                distance.Text = "200";
                DialogDriver.Call(dialog, "Form_MenuClicked");
                Assert.Equal(Strings.Get(14678), this.messages.Last());
                Assert.Equal("", context.Clock.Channel.lstSelectedInfos[0].selected_type); // left as it was
                Assert.True(dialog.Visible);

                stationing.Text = "4"; // the last point: no next one, the point alone
                distance.Text = "141";
                DialogDriver.Call(dialog, "Form_MenuClicked");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                PointSelection selection = context.Clock.Channel;
                Assert.False(selection.bSelAngleDistance);
                Observation last = selection.lstSelectedInfos.Single();
                Assert.Equal(new[] { 500050d, 5500100d }, new[] { last.position_mm.E, last.position_mm.N });

                // opened again, the dialog shows the branch selected
                using (EmailEntryDialog again = new EmailEntryDialog(context))
                {
                    Assert.Equal("B1", DialogDriver.Field<ComboBox>(again, "cboBranch").Text);
                }
            });
            Assert.Equal(2, this.messages.Count); // nothing else was shown
        }

        [Fact]
        public void SelectionScaleComparesTheGridDistanceWithTheProjectedGeographicOne()
        {
            DataImporter importer = new DataImporter(this.folder);
            PointSelection selection = importer.Clock.Channel;
            selection.InitSelections();
            Observation first = selection.AddSelectInfo(), second = selection.AddSelectInfo();
            first.angles.Dg = second.angles.Dg = 50;
            first.angles.Dl = 15;
            second.angles.Dl = 15.001; // about 71.7 m east
            second.position_mm.E = 35.85;
            selection.bSelAngleDistance = true;
            Assert.False(selection.UpdateSelected(selection.lstSelectedInfos, null)); // no projection: no scale
            Assert.Equal(0d, selection.SelDia);

            importer.Chat.IsProjectionSet = true;
            importer.Chat.CentralMeridian = 15;
            Assert.True(selection.UpdateSelected(selection.lstSelectedInfos, null));
            Assert.Equal(2.0, selection.SelDia, 2); // the grid holds the pair at half their distance
        }
    }
}
