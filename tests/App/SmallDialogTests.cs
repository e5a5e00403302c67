using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Xunit;
using PageSetupDialog = App.PageSetupDialog;

namespace Tests.App
{
    /// <summary>The small dialogs' jobs, driven through their own handlers.</summary>
    public class SmallDialogTests : FolderTest
    {
        public SmallDialogTests()
            : base("A11-")
        {
        }

        private static MouseEventArgs TapAt(int x, int y) { return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0); }

        /// <summary>Opens every row of the hub's pages 1 to 7 and gives the kinds of screen they showed.</summary>
        private List<Type> OpenHubRows()
        {
            File.WriteAllText(Path.Combine(this.folder, "b.dxf"), "");
            var opened = new List<Type>();
            var keptChoice = Logger.Choice;
            Logger.Choice = (text, caption, answers) => -1;
            var keptBox = Logger.Box;
            Logger.Box = (text, caption, buttons, icon) => DialogResult.OK; // a row that refuses warns
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            NavigationForm.Configuration = hub.Importer; // as the start sets it
            using (var closer = new Timer { Interval = 50 })
            {
                closer.Tick += delegate
                {
                    Form shown = ScreenBase.ActiveScreen;
                    if (shown != null && shown != hub && shown.Visible)
                    {
                        opened.Add(shown.GetType());
                        shown.Close();
                    }
                };
                closer.Start();
                hub.Shown += delegate
                {
                    var tabs = DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(hub, "tabControl");
                    for (int page = 0; page < 7; page++)
                    {
                        tabs.SelectedIndex = page;
                        for (int row = 0; row < hub.RowCount; row++)
                        {
                            hub.OpenRow(row);
                        }
                    }
                    hub.Close();
                };
                ScreenBase.ShowModal(hub);
            }
            hub.CurrentContext.Shutdown(); // the receiver session the height row opened
            Logger.Choice = keptChoice;
            Logger.Box = keptBox;
            NavigationForm.Configuration = null;
            return opened;
        }

        /// <summary>Collects the messages shown, answering Yes.</summary>
        private static List<string> CollectMessages(out Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> kept)
        {
            var messages = new List<string>();
            kept = Logger.Box;
            Logger.Box = (text, caption, buttons, icon) => { messages.Add(text); return DialogResult.Yes; };
            return messages;
        }

        [Fact]
        public void TheHubsRowsOpenTheSmallDialogs()
        {
            // other parts' rows open their own screens beside these
            var small = new[]
            {
                typeof(ChoiceDialog), typeof(MeasureDialog), typeof(PlotDialog), typeof(AmountSplitDialog),
                typeof(SelectionDialog), typeof(ItemSelectionForm), typeof(EntryPickerDialog), typeof(HostDialog), typeof(ListSelectionDialog),
                typeof(SelectionDialog), // the image to place is picked first: with none picked nothing more opens
                typeof(ColorPaletteDialog), typeof(DatumForm), typeof(EntryDialog),
            };
            Assert.Equal(small, OpenHubRows().Where(t => small.Contains(t)));
        }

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
                // The numeric input mode refuses no key: the map's prompts take point names in it.
                box.InputMode = LabelKind.Numeric;
                Assert.True(takes('7') && takes('K'));
                box.InputMode = ViewState.Numeric;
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

        [Fact]
        public void ItemSelectionFormAddsStoredRecordsThroughItsEditorAndPicksOne()
        {
            Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> kept;
            var messages = CollectMessages(out kept);
            try
            {
                var store = new EntryStore(this.folder);
                store.AddCapL(new ExportRecord { Name = "P1", IsValid = true });
                using (var form = new ItemSelectionForm(new DataImporter(this.folder), store))
                {
                    DialogDriver.Call(form, "RightButton_Click"); // edit mode
                    // the editor opens modally: an empty name and a name the store has are refused
                    HubDriver.WhenShown<ItemEditorForm>(editor =>
                    {
                        DialogDriver.Call(editor, "OnOk");
                        DialogDriver.Field<Control>(editor, "nameBox").Text = "P1";
                        DialogDriver.Call(editor, "OnOk");
                        DialogDriver.Field<Control>(editor, "nameBox").Text = " P2 ";
                        DialogDriver.Field<IValueEditor>(editor, "northingField").Value = 100.5;
                        DialogDriver.Field<IValueEditor>(editor, "eastingField").Value = 200.25;
                        DialogDriver.Call(editor, "OnOk");
                    });
                    DialogDriver.Call(form, "RightButton_Click");
                    Assert.Equal(new[] { "[174.5]", "[174.6]" + DisplayMetrics.ErrorSeparator + "P1" }, messages);

                    // back in browse mode a tap on a row picks its record
                    DialogDriver.Call(form, "LeftButton_Click");
                    var list = DialogDriver.Field<DateCellSet>(form, "m_pCapLList");
                    list.ActiveRowIndex = 0;
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Equal("P1", form.SelectedRecord.Name);
                }
                var records = new EntryStore(this.folder).GetCapLList();
                Assert.Equal(2, records.Count);
                var added = (ExportRecord)records[1];
                Assert.Equal("P2", added.Name);
                Assert.Equal(100.5, added.Northing, 6);
                Assert.Equal(200.25, added.Easting, 6);
                Assert.True(added.IsValid);
            }
            finally
            {
                Logger.Box = kept;
            }
        }

        [Fact]
        public void EntryPickerDialogAddsAPatternThroughItsEditorAndPicksOne()
        {
            Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> kept;
            var messages = CollectMessages(out kept);
            try
            {
                var store = new EntryStore(this.folder);
                store.Add("G", new PatternData { Key = "u@b", Text = "[b]", IsActive = true });
                using (var dialog = new EntryPickerDialog(new DataImporter(this.folder), store))
                {
                    DialogDriver.Call(dialog, "HandleLoad");
                    var groups = DialogDriver.Field<Resco.Controls.AdvancedComboBox.AdvancedComboBox>(dialog, "groupComboBox");
                    Assert.Equal(PatternData.DefaultGroup, groups.Text); // offered first though the store has none
                    groups.SelectedIndex = 1;
                    Assert.Equal("G", groups.Text);

                    DialogDriver.Call(dialog, "HandleOkClick"); // edit mode
                    HubDriver.WhenShown<EntryEditDialog>(editor =>
                    {
                        DialogDriver.Call(editor, "OnOk");
                        DialogDriver.Field<Control>(editor, "nameBox").Text = "a";
                        DialogDriver.Field<Control>(editor, "textBox").Text = "[a]";
                        DialogDriver.Call(editor, "OnOk");
                    });
                    DialogDriver.Call(dialog, "HandleOkClick");
                    Assert.Equal(new[] { "[173.5]" }, messages);

                    DialogDriver.Call(dialog, "HandleBackClick"); // select mode: a tap picks
                    DialogDriver.Field<DateCellSet>(dialog, "entryList").ActiveRowIndex = 0;
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal("u@b", dialog.SelectedEntry.Key);
                }
                var entries = new EntryStore(this.folder).GetEntries("G");
                Assert.Equal(2, entries.Count);
                Assert.Equal("a", ((PatternData)entries[0]).Key);
                Assert.Equal("[a]", ((PatternData)entries[0]).Text);
                Assert.True(((PatternData)entries[0]).IsActive);
            }
            finally
            {
                Logger.Box = kept;
            }
        }

        [Fact]
        public void EntryPickerDialogDeletesTheRowPickedOfTwoWithTheSameKey()
        {
            Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> kept;
            CollectMessages(out kept); // the deletion is confirmed
            try
            {
                var store = new EntryStore(this.folder);
                store.Add("G", new PatternData { Key = "k", Text = "[first]", IsActive = true });
                store.Add("G", new PatternData { Key = "k", Text = "[second]", IsActive = true });
                using (var dialog = new EntryPickerDialog(new DataImporter(this.folder), store))
                {
                    DialogDriver.Call(dialog, "HandleLoad");
                    DialogDriver.Field<Resco.Controls.AdvancedComboBox.AdvancedComboBox>(dialog, "groupComboBox").SelectedIndex = 1;
                    DialogDriver.Call(dialog, "HandleOkClick"); // edit mode
                    var rows = DialogDriver.Field<DateCellSet>(dialog, "entryList").DataRows;
                    int second = ((PatternData)rows[0].Tag).Text == "[second]" ? 0 : 1;
                    DialogDriver.Call(dialog, "HandleButtonClick", null, new Resco.Controls.AdvancedList.CellEventArgs(rows[second], null, second, 4));
                }
                Assert.Equal("[first]", ((PatternData)Assert.Single(new EntryStore(this.folder).GetEntries("G"))).Text);
            }
            finally
            {
                Logger.Box = kept;
            }
        }

        [Fact]
        public void EntryEditDialogKeepsTheKeysPrefixAndReadOnlyShowsWithoutOk()
        {
            using (var dialog = new EntryEditDialog(null, null, false))
            {
                dialog.Entry = new PatternData { Key = "u@x@y", Text = "[t]", IsActive = false };
                Assert.Equal("x@y", DialogDriver.Field<Control>(dialog, "nameBox").Text);
                DialogDriver.Field<Control>(dialog, "nameBox").Text = "z";
                PatternData entry = dialog.Entry;
                Assert.Equal("u@z", entry.Key);
                Assert.False(entry.IsActive);
            }
            using (var dialog = new EntryEditDialog(null, null, true))
            {
                Assert.False(dialog.ShowOkButton);
            }
        }

        [Fact]
        public void InputDialogGivesTheLengthTypedWithinItsBound()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            try
            {
                using (var dialog = new InputDialog(12.5))
                {
                    Assert.Equal(12.5, dialog.Value, 6);
                    DialogDriver.Field<IValueEditor>(dialog, "valueField").Value = 4.25;
                    DialogDriver.Call(dialog, "OnOk");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal(4.25, dialog.Value, 6);
                    DialogDriver.Field<IValueEditor>(dialog, "valueField").Value = 0;
                    DialogDriver.Call(dialog, "OnOk");
                    Assert.Equal(0.001, dialog.Value, 6);
                }
            }
            finally
            {
                hub.Dispose();
            }
        }

        [Fact]
        public void ListSelectionDialogStoresTheAmountTypedForTheValuePicked()
        {
            using (var dialog = new ListSelectionDialog("1.5|2|3"))
            {
                var values = DialogDriver.Field<Resco.Controls.AdvancedComboBox.AdvancedComboBox>(dialog, "valuesComboBox");
                var amount = DialogDriver.Field<IValueEditor>(dialog, "amountEditor");
                values.SelectedIndex = 1;
                Assert.Equal(2.0, amount.Value);
                amount.Value = 7.25;
                DialogDriver.Call(dialog, "OnAmountLostFocus");
                // the second value is now the amount, written in the (hidden) number format; the others stay
                string separator = Strings.Get(1473);
                Assert.Equal("1.5" + separator + 7.25.ToString(Strings.Get(19417)) + separator + "3", dialog.Values);
                Assert.Equal(1, values.SelectedIndex);
            }
        }

        [Fact]
        public void MeasureDialogGivesTheHorizontalDistanceOfTheSlopeAndOffset()
        {
            using (var dialog = new MeasureDialog(new DataImporter(this.folder), 10.0))
            {
                Assert.Equal(10.0, dialog.Distance, 3);
                DialogDriver.Field<IValueEditor>(dialog, "slopeField").Value = 2.0;
                DialogDriver.Call(dialog, "OnValueValidated");
                Assert.Equal(Math.Sqrt(4 - 0.0225), dialog.Distance, 3);
                // a slope not longer than the offset gives 0
                DialogDriver.Field<IValueEditor>(dialog, "slopeField").Value = 0.1;
                DialogDriver.Call(dialog, "OnOk");
                Assert.Equal(0.0, dialog.Distance);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void EntryDialogRefusesEmptyFieldsAndGivesTheEntryTyped()
        {
            var messages = new List<string>();
            var kept = Logger.Box;
            try
            {
                Logger.Box = (text, caption, buttons, icon) => { messages.Add(text); return DialogResult.OK; };
                using (var dialog = new EntryDialog(null, 0))
                {
                    // shown, so the parameter rows are visible and their check applies
                    dialog.Shown += delegate
                    {
                        DialogDriver.Call(dialog, "OnOk");
                        DialogDriver.Field<Control>(dialog, "nameBox").Text = " [name] ";
                        DialogDriver.Call(dialog, "OnOk");
                        DialogDriver.Field<Control>(dialog, "sourceBox").Text = "12.5";
                        DialogDriver.Call(dialog, "OnOk");
                        DialogDriver.Field<Control>(dialog, "parameter1Box").Text = "3";
                        DialogDriver.Call(dialog, "OnOk");
                    };
                    Assert.Equal(DialogResult.OK, ScreenBase.ShowModal(dialog));
                    Assert.Equal(new[] { "[42.7]", "[42.8]", "[42.9]" }, messages);
                    PageEntry entry = dialog.GetEntry();
                    Assert.Equal("[name]", entry.Name);
                    Assert.Equal("12.5", entry.Source);
                    Assert.Equal("3", entry.Parameter1);
                    Assert.Equal(EntryKind.Default, entry.Kind);
                }
            }
            finally
            {
                Logger.Box = kept;
            }
        }

        [Fact]
        public void PageSetupDialogPlacesTheImageChosenByItsWorldFileOrAtScale1000()
        {
            string image = Path.Combine(this.folder, "map.png");
            using (var bitmap = new System.Drawing.Bitmap(720, 360))
            {
                bitmap.SetResolution(72, 72);
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            }
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            try
            {
                using (var dialog = new PageSetupDialog(hub.Importer, image))
                {
                    // no world file: scale 1000, one pixel is 25.4 / dpi mm on the map
                    int dpi, width, height;
                    Assert.True(ImagePage.TryReadImageInfo(image, out dpi, out width, out height));
                    Assert.Equal(1000, DialogDriver.Field<IValueEditor>(dialog, "scaleInput").Value);
                    Assert.Equal(25.4 / dpi * 720, DialogDriver.Field<IValueEditor>(dialog, "widthField").Value, 2);
                    Assert.Equal(25.4 / dpi * 360, DialogDriver.Field<IValueEditor>(dialog, "heightField").Value, 2);
                    DialogDriver.Field<IValueEditor>(dialog, "scaleInput").Value = 2000;
                    DialogDriver.Call(dialog, "OnScaleLostFocus");
                    Assert.Equal(2 * 25.4 / dpi * 720, DialogDriver.Field<IValueEditor>(dialog, "widthField").Value, 2);
                }
                // the world file beside it (".png" gives ".pg_ini"): pixel size 0.5, origin 1000 / 2000
                File.WriteAllLines(Path.Combine(this.folder, "map.pg_ini"), new[] { "0.5", "0", "0", "-0.5", "1000", "2000" });
                using (var dialog = new PageSetupDialog(hub.Importer, image))
                {
                    Assert.Equal(360.0, DialogDriver.Field<IValueEditor>(dialog, "widthField").Value, 3);
                    double x, y, scale;
                    DialogDriver.Call(dialog, "OnAccept");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    dialog.GetMargins(out x, out y, out scale);
                    Assert.Equal(1000.0, x, 3);
                    Assert.Equal(2000.0, y, 3);
                    Assert.Equal(0.5, scale, 2);
                }
            }
            finally
            {
                hub.Dispose();
            }
        }

        [Fact]
        public void PlotDialogGivesTheOffsetsSignedByItsTogglesAndDirection()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            try
            {
                NavigationForm.Configuration = hub.Importer;
                using (var dialog = new PlotDialog(true))
                {
                    DialogDriver.Field<IValueEditor>(dialog, "uBox").Value = 5;
                    DialogDriver.Field<IValueEditor>(dialog, "vBox").Value = 2;
                    DialogDriver.Field<IValueEditor>(dialog, "altBox").Value = 1.5;
                    // Reversed, the preview's reference line runs down past the arrow (-2.75) and the
                    // target (-2) to -5, as it runs up to 5 forward.
                    ((ICheckable)DialogDriver.Field<Control>(dialog, "uAxis")).Checked = true;
                    ItemListView preview = DialogDriver.Field<ItemListView>(dialog, "preview");
                    DialogDriver.Call(dialog, "ZoomPreview");
                    int lineX, lineY;
                    preview.ToScreen(0.0, -4.2, 0.0, out lineX, out lineY);
                    using (Bitmap picture = new Bitmap(preview.Width, preview.Height))
                    {
                        using (Graphics graphics = Graphics.FromImage(picture))
                            preview.Render(graphics);
                        Assert.Equal(unchecked((int)ItemListView.Colors[7]), picture.GetPixel(lineX, lineY).ToArgb());
                    }
                    ((ICheckable)DialogDriver.Field<Control>(dialog, "uAxis")).Checked = false;
                    ((ICheckable)DialogDriver.Field<Control>(dialog, "altToggle")).Checked = false;
                    Assert.Equal("[88.7]", DialogDriver.Field<Control>(dialog, "uLabel").Text);
                    DialogDriver.Call(dialog, "OnAction");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    double u, v, alt;
                    dialog.GetValues(out u, out v, out alt);
                    Assert.Equal(5.0, u, 6);   // cleared and reversed
                    Assert.Equal(-2.0, v, 6);  // reversed
                    Assert.Equal(-1.5, alt, 6); // the height follows its toggle alone
                }
            }
            finally
            {
                NavigationForm.Configuration = null;
                hub.Dispose();
            }
        }

        [Fact]
        public void AmountSplitDialogWritesTheTotalAndTypeToTheCurrentElement()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            NavigationForm.Configuration = hub.Importer;
            try
            {
                ConnectionState current = hub.DocumentState;
                DataSource source = hub.PositionSource;
                using (var dialog = new AmountSplitDialog(current, source))
                {
                    dialog.Shown += delegate
                    {
                        // without control points only the first type is offered; the base is the total
                        var combo = DialogDriver.Field<Resco.Controls.AdvancedComboBox.AdvancedComboBox>(dialog, "combobox1");
                        Assert.False(combo.Enabled);
                        Assert.Equal(0, combo.SelectedIndex);
                        DialogDriver.Field<Control>(dialog, "the_textbox_a").Text = "12.5";
                        Assert.Equal(12.5, DialogDriver.Field<IValueEditor>(dialog, "the_textbox_d").Value, 6);
                        DialogDriver.Call(dialog, "Ok_Click");
                    };
                    Assert.Equal(DialogResult.OK, ScreenBase.ShowModal(dialog));
                    Assert.Equal(12.5, dialog.NewLabel, 6);
                }
                Assert.Equal(BindingMode2.GEODETIC, current.Element.Attributes.Descriptor);
                Assert.Equal(12.5, current.Element.Attributes.Code, 6);
                Assert.Equal(12.5, source.CurrentValue, 6);
            }
            finally
            {
                hub.CurrentContext.Shutdown(); // the receiver session the hub opened for the dialog
                NavigationForm.Configuration = null;
                hub.Dispose();
            }
        }

        [Fact]
        public void DatumFormPreviewsThePointsInsideTheAnglesWindow()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            try
            {
                using (var form = new DatumForm())
                {
                    var view = DialogDriver.Field<ItemListView>(form, "picInfo");
                    var drawn = DialogDriver.Field<System.Collections.IList>(view, "temporary");
                    var horizontal = DialogDriver.Field<AngleIndicator>(form, "EditNumberFormat1");
                    // the sample points lie along the Y axis, below the station: looking their way
                    // (level, the vertical's default) all four are in the window
                    double towards = global::App.Geometry.ComputeAngle(0, 1);
                    horizontal.Value = towards;
                    DialogDriver.Call(form, "DrawPict");
                    Assert.Equal(4, drawn.Count);
                    view.Clear();
                    horizontal.Value = towards + Math.PI; // looking back
                    DialogDriver.Call(form, "DrawPict");
                    Assert.Equal(0, drawn.Count);
                    DialogDriver.Field<AngleIndicator>(form, "EditNumberFormat2").Value = Math.PI / 4; // looking up
                    horizontal.Value = towards;
                    DialogDriver.Call(form, "DrawPict");
                    Assert.Equal(0, drawn.Count);
                }
            }
            finally
            {
                hub.Dispose();
            }
        }

        [Fact]
        public void PageSetupDialogFindsTheWorldFileByItsShortenedExtensionAndNeedsAllSixLines()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            try
            {
                using (var dialog = new PageSetupDialog(hub.Importer, ""))
                {
                    Assert.Equal(Path.Combine("d", "m.tf_ini"), DialogDriver.Call(dialog, "GetWorldFilePath", Path.Combine("d", "m.tif")));
                    Assert.Equal(Path.Combine("d", "m.je_ini"), DialogDriver.Call(dialog, "GetWorldFilePath", Path.Combine("d", "m.jpeg")));
                    Assert.Equal(Path.Combine("d", "m.tf_ini"), DialogDriver.Call(dialog, "GetWorldFilePath", Path.Combine("d", "m.tf")));
                    // a short file is no world file, though the values it has are read
                    string world = Path.Combine(this.folder, "short.tf_ini");
                    File.WriteAllLines(world, new[] { "0.25", "", "", "-0.25", "10" });
                    object[] args = { world, 0.0, 0.0, 0.0, 0.0, 0.0, 0.0 };
                    Assert.Equal(false, DialogDriver.Call(dialog, "ReadWorldFile", args));
                    Assert.Equal(10.0, (double)args[1]);
                    Assert.Equal(0.25, (double)args[5]);
                }
            }
            finally
            {
                hub.Dispose();
            }
        }

        [Fact]
        public void EntryDialogsTypeDecidesWhichFieldsShowAndWhichSourceStays()
        {
            using (var dialog = new EntryDialog(new PageEntry { Name = "[n]", Source = "1.5", Kind = EntryKind.Secondary }, 0))
            {
                dialog.Shown += delegate
                {
                    var type = DialogDriver.Field<Resco.Controls.AdvancedComboBox.AdvancedComboBox>(dialog, "typeComboBox");
                    Assert.Equal(1, type.SelectedIndex);
                    Assert.True(DialogDriver.Field<Control>(dialog, "parameter1Box").Visible);
                    type.SelectedIndex = 2; // a source with a '.' does not suit this type: cleared, parameters hidden
                    Assert.Equal("", DialogDriver.Field<Control>(dialog, "sourceBox").Text);
                    Assert.False(DialogDriver.Field<Control>(dialog, "parameter1Box").Visible);
                    DialogDriver.Field<Control>(dialog, "sourceBox").Text = "7";
                    type.SelectedIndex = 0; // and one without a '.' does not suit the first
                    Assert.Equal("", DialogDriver.Field<Control>(dialog, "sourceBox").Text);
                    dialog.Close();
                };
                ScreenBase.ShowModal(dialog);
            }
        }

        [Fact]
        public void ReadmeDialogShowsTheReadmeOfTheLanguageSetOrElseTheDefaultOne()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            string local = NavigationForm.AppPath + Strings.Get(37174) + ResourceStrings.LocalLanguage + Strings.Get(37185);
            string fallback = NavigationForm.AppPath + Strings.Get(37174) + ResourceStrings.DefaultLanguage + Strings.Get(37185);
            try
            {
                File.WriteAllText(local, @"{\rtf1\ansi [local]\par}");
                File.WriteAllText(fallback, @"{\rtf1\ansi [default]\par}");
                foreach (var language in new[] { Tuple.Create(ResourceStrings.LocalLanguage, "[local]"), Tuple.Create(5, "[default]") })
                {
                    hub.Settings.Language = language.Item1;
                    using (var dialog = new ReadmeDialog())
                    {
                        DialogDriver.Call(dialog, "ReadmeDialog_Load");
                        Assert.Equal(language.Item2, DialogDriver.Field<Control>(dialog, "richTextBox").Text.Trim());
                        DialogDriver.Call(dialog, "ActionButton_Click");
                        Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    }
                }
            }
            finally
            {
                File.Delete(local);
                File.Delete(fallback);
                hub.Dispose();
            }
        }

        [Fact]
        public void HostDialogShowsTheDrawingsEntriesAndClosesOnTheOneActivated()
        {
            DataImporter importer = new DataImporter(this.folder);
            EntryEventArgs entry = new EntryEventArgs { Name = "P1", Filter = FilterKind.Point, HasPosition = true };
            entry.Position = new Point2D(100, 200, 0, false);
            importer.Project.Entries.Insert(0, entry);
            NavigationForm hub = new NavigationForm(importer);
            NavigationForm.Configuration = importer;
            try
            {
                using (var dialog = new HostDialog(importer, hub.DocumentState, hub.PositionSource))
                {
                    var view = DialogDriver.Field<ItemListView>(dialog, "itemList");
                    MouseEventArgs doubleTap = null;
                    dialog.Shown += delegate
                    {
                        view.CenterOn(100, 200, 0);
                        using (var bitmap = new System.Drawing.Bitmap(view.Width, view.Height))
                        using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                        {
                            view.Render(graphics); // the entries the dialog drew on load show
                        }
                        int x, y;
                        view.ToScreen(100, 200, 0, out x, out y);
                        DialogDriver.Call(view, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, x + 40, y, 0));
                        Assert.True(dialog.Visible); // beside the entry: nothing is activated
                        doubleTap = new MouseEventArgs(MouseButtons.Left, 2, x, y, 0);
                        DialogDriver.Call(view, "OnMouseDoubleClick", doubleTap);
                        if (dialog.Visible)
                        {
                            dialog.Close(); // not activated: the test fails rather than waits
                        }
                    };
                    Assert.Equal(DialogResult.OK, ScreenBase.ShowModal(dialog));
                    Assert.NotNull(doubleTap);
                }
            }
            finally
            {
                hub.CurrentContext.Shutdown();
                NavigationForm.Configuration = null;
                hub.Dispose();
            }
        }
    }
}
