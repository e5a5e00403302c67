using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Resco.Controls.CommonControls;
using Xunit;

namespace Tests.App
{
    /// <summary>The store-point, new-item and exchange dialogs: their jobs run from the hub's
    /// rows or as the screens open them, driven through their own handlers.</summary>
    public class StoreAndExchangeTests : HubTest
    {
        private DialogResult answer = DialogResult.OK;

        public StoreAndExchangeTests()
            : base("A12-")
        {
        }

        protected override DialogResult Answer(MessageBoxButtons buttons)
        {
            return this.answer;
        }

        private string DrawingPath { get { return Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension); } }

        private static string Text(Form dialog, string box)
        {
            return DialogDriver.Field<TouchTextBox>(dialog, box).Text;
        }

        private DataImporter Reopen()
        {
            DataImporter context = new DataImporter(this.folder);
            Assert.True(context.OpenDrawing(this.DrawingPath));
            return context;
        }

        [Fact]
        public void HubStorePointRowRefusesAnEmptyNameStoresThePointInTheDrawingAndAfterARestartOffersTheNextName()
        {
            bool stayedOpen = false;
            HubDriver.RunRow(this.folder, 0, 25, dialog =>
            {
                Assert.IsType<Snapshot>(dialog);
                DialogDriver.Type(dialog, "nameBox", "  ");
                DialogDriver.Call(dialog, "OnOk");
                stayedOpen = dialog.Visible;
                DialogDriver.Type(dialog, "nameBox", " P7 ");
                DialogDriver.Type(dialog, "firstBox", "TREE");
                DialogDriver.Type(dialog, "secondBox", "oak");
                DialogDriver.Call(dialog, "OnOk");
            });

            Assert.True(stayedOpen);
            Assert.Equal(new[] { "[180.5]" }, this.messages);
            DataImporter reopened = this.Reopen();
            EntryEventArgs entry = reopened.Project.Entries.Cast<EntryEventArgs>().Single();
            Assert.Equal(new[] { "P7", "TREE", "oak" }, new[] { entry.Name, entry.Code, entry.Description });
            Assert.Equal(FilterKind.Point, entry.Filter);
            Assert.False(entry.HasPosition); // the receiver gave no position the drawing could place
            reopened.SaveDrawing();
            // started again (the hub closed), the name offered moves on from the point stored
            HubDriver.RunRow(this.folder, 0, 25, dialog => Assert.Equal("P8", Text(dialog, "nameBox")));
        }

        [Fact]
        public void StoredPointTakesThePointAndTheNextPointIsOfferedItsCode()
        {
            DataImporter context = new DataImporter(this.folder);
            context.OpenDrawing(this.DrawingPath);
            context.Items2.LastPoint.PointName = "P9";
            Point2D point = new Point2D(1000.25, 2000.5, 312.125, true);
            Snapshot dialog = Snapshot.ForPoint(context, true, point);
            Assert.Equal("P10", Text(dialog, "nameBox"));
            Assert.Equal(2, dialog.LastRow); // easting, northing, height
            dialog.Shown += delegate
            {
                DialogDriver.Type(dialog, "firstBox", "FENCE");
                DialogDriver.Call(dialog, "OnOk");
            };
            DisplayMetrics.DefaultStyle = 39; // the drawing colour picked on page 7
            try
            {
                Assert.Equal(DialogResult.OK, ScreenBase.ShowModal(dialog));
            }
            finally
            {
                DisplayMetrics.DefaultStyle = 0;
            }

            EntryEventArgs entry = (EntryEventArgs)context.Project.Entries[0];
            Assert.Equal(39, entry.Style);
            Assert.True(entry.HasPosition);
            Assert.Equal(point.Easting, entry.Position.Easting);
            Assert.Equal(312.125, entry.Position.Elevation.Value);
            Assert.NotEqual(0L, entry.Timestamp); // written to the drawing at once

            // set up again for the next point: its code is offered, a point with no height has two rows
            dialog.Prepare("P11", "", new Point2D(1, 2, 0, false));
            Assert.Equal("FENCE", Text(dialog, "firstBox"));
            Assert.Equal(1, dialog.LastRow);
            dialog.Dispose();
            context.SaveDrawing();
        }

        [Fact]
        public void MeasuringScreenSetupReadsNameCommentAndRemarkAndKeepsItsRows()
        {
            using (Snapshot dialog = new Snapshot(new DataImporter(this.folder), null, null))
            {
                dialog.Initialize("G1", "kerb", "rtk fixed", "[24]");
                dialog.ClearRows();
                dialog.AddRow("[32]", "", "G1", "");
                dialog.AddSeparator();
                dialog.AddRow("", "H", "", "312.125");
                dialog.MarkHeight(312.125, dialog.LastRow);
                dialog.Complete();
                Assert.Equal(2, dialog.LastRow);
                Assert.Equal("[24]", dialog.Caption);

                DialogDriver.Type(dialog, "secondBox", "float");
                EntryEventArgs point = new EntryEventArgs { Code = "C" };
                dialog.ReadResult(ref point);
                Assert.Equal(new[] { "G1", "kerb", "float", "C" }, new[] { point.Name, point.Comment, point.Remark, point.Code });
            }
        }

        [Fact]
        public void HubNewItemRowRefusesAnEmptyNameAndMakesATraverseTheDrawingKeeps()
        {
            bool stayedOpen = false;
            HubDriver.RunRow(this.folder, 0, 26, dialog =>
            {
                Assert.IsType<ItemModel>(dialog);
                DialogDriver.Call(dialog, "OnOk");
                stayedOpen = dialog.Visible;
                DialogDriver.Type(dialog, "nameBox", "T1 ");
                DialogDriver.Call(dialog, "OnOk");
            });

            Assert.True(stayedOpen);
            Assert.Equal(new[] { "[181.3]" }, this.messages);
            DataImporter reopened = this.Reopen();
            Assert.Equal("T1", ((PassRecord)reopened.Project.Items.Cast<object>().Single()).Name);
            reopened.SaveDrawing();
        }

        [Fact]
        public void ExchangeExportsTheDrawingAndImportsAFileIntoIt()
        {
            DataImporter context = new DataImporter(this.folder);
            context.OpenDrawing(this.DrawingPath);
            context.Project.Items.Insert(0, new PassRecord { Name = "T1" });
            foreach (string[] p in new[] { new[] { "A", "0", "0" }, new[] { "B", "10", "10" }, new[] { "C", "20", "0" } })
            {
                EntryEventArgs entry = new EntryEventArgs { Name = p[0], Position = new Point2D(double.Parse(p[1]), double.Parse(p[2]), 0, false) };
                entry.Store(context.Storage);
                context.Project.Entries.Insert(0, entry);
            }
            string file = Path.Combine(this.folder, "Drawing.txt");

            // export: an empty name is refused; the name offered writes the file
            DialogResult first = this.RunExchange(context, dialog =>
            {
                DialogDriver.Type(dialog, "fileBox", "");
                DialogDriver.Call(dialog, "OnOk");
                Assert.True(dialog.Visible);
                DialogDriver.Type(dialog, "fileBox", "Drawing.txt");
                DialogDriver.Call(dialog, "OnOk");
            });
            Assert.Equal(DialogResult.OK, first);
            Assert.Contains("T1", File.ReadAllText(file));

            // a file there already is written over only when the user agrees
            this.answer = DialogResult.No;
            File.WriteAllText(file, "kept");
            Assert.Equal(DialogResult.Cancel, this.RunExchange(context, dialog => DialogDriver.Call(dialog, "OnOk")));
            Assert.Equal("kept", File.ReadAllText(file));

            // import: a missing file is refused; the file's arc through A, B and C joins the drawing and the file goes
            File.WriteAllText(file, "RT7,VU,U1A,U2B,U3C\r\n");
            DialogResult imported = this.RunExchange(context, dialog =>
            {
                DialogDriver.Field<ComboBox>(dialog, "directionBox").SelectedIndex = 1;
                DialogDriver.Type(dialog, "fileBox", "missing.txt");
                DialogDriver.Call(dialog, "OnOk");
                Assert.True(dialog.Visible);
                DialogDriver.Type(dialog, "fileBox", file);
                DialogDriver.Call(dialog, "OnOk");
            });
            Assert.Equal(DialogResult.OK, imported);
            Assert.False(File.Exists(file));
            PointEntry arc = (PointEntry)context.Project.Entries.Cast<object>().Single(e => e is PointEntry);
            Assert.Equal(10.0, arc.Radius, 6);
            Assert.Equal(new[] { "[182.6]", "[182.8]", "[182.7]" }, this.messages);
            context.SaveDrawing();
        }

        [Fact]
        public void AnImportedArcIsDrawnAndExportedBeforeAndAfterTheDrawingIsSaved()
        {
            DataImporter context = this.Reopen();
            foreach (string[] p in new[] { new[] { "A", "0", "0" }, new[] { "B", "10", "10" }, new[] { "C", "20", "0" } })
            {
                EntryEventArgs entry = new EntryEventArgs { Name = p[0], Position = new Point2D(double.Parse(p[1]), double.Parse(p[2]), 0, false) };
                entry.Store(context.Storage);
                context.Project.Entries.Insert(0, entry);
            }
            context.Project.Records.Insert(0, new ListRecord { Name = "R1", Completed = true }); // a line record of the map
            File.WriteAllText(Path.Combine(this.folder, "arc.txt"), "RT7,VU,U1A,U2B,U3C\r\n");
            Assert.Equal(DialogResult.OK, this.RunExchange(context, dialog =>
            {
                DialogDriver.Field<ComboBox>(dialog, "directionBox").SelectedIndex = 1;
                DialogDriver.Type(dialog, "fileBox", "arc.txt");
                DialogDriver.Call(dialog, "OnOk");
            }));
            Assert.Single(context.GetDrawnObjects().OfType<PointEntry>()); // on the map
            // The points (the layers, newest first), the arc and the end.
            string[] layersArcAndEnd = new[] { "RT6,LN=C,LV=1", "RT6,LN=B,LV=1", "RT6,LN=A,LV=1", "RT7,VU,U1A,U2B,U3C", "RT8" };
            Assert.Equal(layersArcAndEnd, this.ExportedLines(context).Skip(5));
            context.SaveDrawing();
            DataImporter reopened = this.Reopen();
            Assert.Equal(layersArcAndEnd, this.ExportedLines(reopened).Skip(5));
            reopened.SaveDrawing();
        }

        /// <summary>The lines of the drawing exported as the exchange does.</summary>
        private string[] ExportedLines(DataImporter context)
        {
            string file = Path.Combine(this.folder, "export.txt");
            context.RemoveFile(file);
            return File.ReadAllLines(file);
        }

        private DialogResult RunExchange(DataImporter context, Action<ExchangeForm> steps)
        {
            using (ExchangeForm dialog = new ExchangeForm(context, false, ExchangeMode.Default))
            {
                dialog.Shown += delegate
                {
                    steps(dialog);
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                };
                return ScreenBase.ShowModal(dialog);
            }
        }
    }
}
