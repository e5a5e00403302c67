using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using App;
using Xunit;

namespace Tests.App
{
    /// <summary>The small dialogs' jobs, driven through their own handlers.</summary>
    public class SmallDialogTests
    {
        private static MouseEventArgs TapAt(int x, int y) { return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0); }

        [Fact]
        public void SelectionDialogGivesTheTickedItemsInSortedOrder()
        {
            var kept = Logger.Choice;
            try
            {
                Logger.Choice = (text, caption, answers) => 0; // tick every row when shown
                using (var dialog = new SelectionDialog(new List<string> { "b.dxf", "a.dxf", "c.dxf" }, SelectionDialog.PickMode.Multi))
                {
                    DialogDriver.Call(dialog, "OnListViewEditFormShown");
                    Assert.True(dialog.EnableLeftTool);
                    Assert.Equal(new[] { "a.dxf", "b.dxf", "c.dxf" }, dialog.SelectedItems);

                    // a tap on the second row's tick box clears it
                    int f = DisplayMetrics.Factor;
                    DialogDriver.Call(dialog, "OnListPages_MouseDown", null, TapAt(10 * f, 28 * f + 10 * f));
                    Assert.Equal(new[] { "a.dxf", "c.dxf" }, dialog.SelectedItems);

                    DialogDriver.Call(dialog, "OnToolConfirmChanges");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
            }
            finally
            {
                Logger.Choice = kept;
            }
        }

        [Fact]
        public void EntryStoreKeepsItsListsSortedAndWritesThemToTheDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "a11-store-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var store = new EntryStore(folder);
                store.AddCapL(new ExportRecord { Name = "P2", Northing = 2.5, Easting = 1.25, IsValid = true });
                store.AddCapL(new ExportRecord { Name = "P1" });
                store.Add("G", new PatternData { Key = "b", Text = "x\ny", IsActive = true });
                store.Add("G", new PatternData { Key = "a" });

                // the lists handed out are copies: a dialog's own Add does not reach the store
                store.GetCapLList().Add(new ExportRecord { Name = "P0" });

                var reloaded = new EntryStore(folder);
                var records = reloaded.GetCapLList();
                Assert.Equal(new[] { "P1", "P2" }, new[] { ((ExportRecord)records[0]).Name, ((ExportRecord)records[1]).Name });
                Assert.Equal(2.5, ((ExportRecord)records[1]).Northing);
                Assert.True(((ExportRecord)records[1]).IsValid);
                Assert.Equal(new object[] { "G" }, reloaded.GetGroups().ToArray());
                var entries = reloaded.GetEntries("G");
                Assert.Equal("a", ((PatternData)entries[0]).Key);
                Assert.Equal("x", ((PatternData)entries[1]).GetSummary(false));
                Assert.Equal("x\ny", ((PatternData)entries[1]).GetSummary(true));

                Assert.True(reloaded.RemoveCapL("P1"));
                Assert.False(reloaded.RemoveCapL("P1"));
                Assert.True(reloaded.Remove("G", "b"));
                Assert.Single(new EntryStore(folder).GetCapLList());
                Assert.Single(new EntryStore(folder).GetEntries("G"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ConfirmDialogShowsTheLinesAndConfirmsOnlyWhenSetUpWithAnOkText()
        {
            using (var dialog = new ConfirmDialog(true))
            {
                dialog.Setup("[t]", new System.Collections.ArrayList { "[a] 1.000", "", "[b]" }, "[ok]");
                Assert.Equal("[t]", dialog.Caption);
                Assert.True(dialog.ShowRightButton);
                Assert.Equal("[a] 1.000\n\n[b]\n", DialogDriver.Field<Control>(dialog, "textBox").Text.Replace("\r", ""));
                DialogDriver.Call(dialog, "OkButton_Click");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);

                // set up again, without an OK text: it only informs
                dialog.SetContent("[u]", new System.Collections.ArrayList { "[c]" });
                Assert.False(dialog.ShowRightButton);
                Assert.Equal("[c]\n", DialogDriver.Field<Control>(dialog, "textBox").Text.Replace("\r", ""));
            }
        }

        [Fact]
        public void TextBoxesTakeOnlyWhatTheirInputModeAllows()
        {
            using (var box = new InputBox())
            {
                Func<char, bool> takes = key =>
                {
                    var e = new KeyPressEventArgs(key);
                    DialogDriver.Call(box, "OnKeyPress", e);
                    return !e.Handled;
                };
                Assert.True(takes('a'));
                box.InputMode = LabelKind.Numeric;
                Assert.True(takes('7') && takes(',') && takes('-'));
                Assert.False(takes('a'));
                box.InputMode = ViewState.Digits;
                Assert.True(takes('7') && takes('\b'));
                Assert.False(takes('.'));
            }
        }

        [Fact]
        public void AngleIndicatorKeepsRadiansAndShowsThemInItsUnit()
        {
            var kept = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                using (var angle = new AngleIndicator { Decimals = 1 })
                {
                    angle.Value = Math.PI / 2;
                    Assert.Equal("90.0", angle.Text);
                    angle.AngleUnit = 1;
                    Assert.Equal("100.0", angle.Text);
                    angle.Value = -Math.PI / 2; // a horizontal angle is wrapped into one turn
                    Assert.Equal("300.0", angle.Text);
                    angle.Mode = EditMode.Vertical;
                    angle.Value = -Math.PI / 2;
                    Assert.Equal("-100.0", angle.Text);
                    angle.Text = "50";
                    Assert.Equal(Math.PI / 4, angle.Value, 9);
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = kept;
            }
        }
    }
}
