using System;
using System.IO;
using System.Windows.Forms;
using App;
using Resco.Controls.AdvancedList;
using Xunit;

namespace Tests.App
{
    /// <summary>The settings screen's pages, driven through its own handlers: each page's values
    /// go into the context's settings and the settings file on OK.</summary>
    public class DetailScreenTests : FolderTest
    {
        private readonly DataImporter importer;

        public DetailScreenTests()
            : base("A14-")
        {
            this.importer = new DataImporter(this.folder);
        }

        private static T Field<T>(DetailScreen screen, string name) { return DialogDriver.Field<T>(screen, name); }

        /// <summary>The screen as it is opened on page, with that page built.</summary>
        private DetailScreen Open(int page, bool advanced)
        {
            DetailScreen screen = new DetailScreen(this.importer, NavigationForm.Current, page, advanced);
            DialogDriver.Call(screen, "OnScreenLoad");
            return screen;
        }

        [Fact]
        public void LimitsPageAsTheOtherScreensOpenItKeepsTheSwitchAndTheLimits()
        {
            using (DetailScreen screen = this.Open(4, false))
            {
                ConfirmBox allowed = Field<ConfirmBox>(screen, "confirmBox");
                Assert.True(allowed.Checked);
                allowed.Checked = false;
                Assert.False(Field<ValueField>(screen, "firstValueField").Enabled);
                allowed.Checked = true;
                Field<ValueField>(screen, "firstValueField").Text = "2.5";
                Field<ValueField>(screen, "secondValueField").Text = "0,75";
                this.importer.Chat.Flags = Access.Allowed | Access.FullView;
                allowed.Checked = false;

                DialogDriver.Call(screen, "OnOk");

                Assert.Equal(DialogResult.OK, screen.DialogResult);
            }
            ChatHandler kept = new DataImporter(this.folder).Chat;
            Assert.Equal(2.5f, kept.FirstLimit);
            Assert.Equal(0.75f, kept.SecondLimit);
            Assert.Equal(Access.FullView, kept.Flags);
        }

        [Fact]
        public void CountsPageStoresOnlyTheQuantityItsModeShows()
        {
            this.importer.Chat.Count = 4;
            this.importer.Chat.RangeCount = 2;
            using (DetailScreen screen = this.Open(3, false))
            {
                AmountComboBox mode = Field<AmountComboBox>(screen, "modeSelector");
                CountField count = Field<CountField>(screen, "valueEdit");
                CaptionLabel caption = Field<CaptionLabel>(screen, "messageCaption");
                Assert.Equal(4m, count.Value);
                Assert.Equal("[193.71]", caption.Text);

                mode.SelectedIndex = 3;
                Assert.Equal(2m, count.Value);
                Assert.Equal("[193.73]", caption.Text);
                count.Value = 7;
                Field<ValueField>(screen, "rangeValueField").Text = "12.5";

                DialogDriver.Call(screen, "OnOk");
            }
            ChatHandler kept = new DataImporter(this.folder).Chat;
            Assert.Equal(4, kept.Count);
            Assert.Equal(7, kept.RangeCount);
            Assert.Equal(12.5f, kept.RangeAmount);
        }

        [Fact]
        public void CustomerAndExportPagesKeepTheirValuesAndTheAlternateUnit()
        {
            using (DetailScreen screen = this.Open(1, false))
            {
                Field<InputBox>(screen, "firstValueBox").Text = "AB12";
                Field<InputBox>(screen, "thirdValueBox").Text = "Z";
                Field<AmountComboBox>(screen, "optionComboBox").SelectedIndex = 1;
                Field<AmountComboBox>(screen, "unitComboBox").SelectedIndex = 1;
                Field<Resco.Controls.CommonControls.TabControl>(screen, "tabControl").SelectedIndex = 2;
                Field<LabelledEditor>(screen, "firstAmountEditor").Text = "3.25";
                Field<ValueField>(screen, "rateEditor").Text = "1.5";

                DialogDriver.Call(screen, "OnOk");
            }
            DataImporter kept = new DataImporter(this.folder);
            DocumentModel.CustomerValues customer = kept.Items2.CustomerRecord;
            Assert.Equal("AB12", customer.FirstValue);
            Assert.Equal("", customer.SecondValue);
            Assert.Equal("Z", customer.ThirdValue);
            Assert.False(customer.OptionEnabled);
            Assert.Equal(PlotUnit.Alternate, customer.PlotUnit);
            Assert.Equal(3.25, kept.ExportColumns.FirstAmount);
            Assert.Equal(1.5, kept.ExportColumns.Rate);
        }

        [Fact]
        public void DisplayPageKeepsTheChoicesAndTheStoredTextOfTheSecond()
        {
            this.importer.Chat.SecondaryValue = Strings.Get(17951);
            using (DetailScreen screen = this.Open(5, false))
            {
                AmountComboBox second = Field<AmountComboBox>(screen, "secondaryCombo");
                Assert.Equal(3, second.SelectedIndex);
                second.SelectedIndex = 1;
                Field<AmountComboBox>(screen, "primaryCombo").SelectedIndex = 2;
                Field<ConfirmBox>(screen, "detailLabel").Checked = true;
                Field<ConfirmBox>(screen, "captionLabel").Checked = false;

                DialogDriver.Call(screen, "OnOk");
            }
            ChatHandler kept = new DataImporter(this.folder).Chat;
            Assert.Equal(Strings.Get(5437), kept.SecondaryValue);
            Assert.Equal(3, kept.PrimaryChoice);
            Assert.True(kept.ShowDetails);
            Assert.Equal(Access.None, kept.AccessFlags & Access.Write);
        }

        [Fact]
        public void MenuDigitOpensItsEntry()
        {
            NavigationForm hub = new NavigationForm(this.importer);
            try
            {
                DialogDriver.Call(hub, "ShowPage", 3);
                using (DetailScreen screen = this.Open(0, false))
                {
                    AdvancedList menu = Field<AdvancedList>(screen, "rowList");
                    // Without a boot program only the first entry is listed.
                    Assert.Equal(1, menu.DataRows.Count);
                    Assert.Equal("1", menu.DataRows[0].StringData[2]);

                    DialogDriver.Call(screen, "HandleKeyDown", menu, new KeyEventArgs(Keys.D1));

                    Assert.Equal(0, hub.PageIndex);
                    Assert.Equal(-1, menu.ActiveRowIndex);
                }
            }
            finally
            {
                this.Close(hub);
            }
        }

        [Fact]
        public void ReceiverPageOnTheAdvancedTabRaisesFieldsToTheirMinimumAndKeepsItsValues()
        {
            NavigationForm hub = new NavigationForm(this.importer);
            try
            {
                using (DetailScreen screen = this.Open(4, true))
                {
                    ValueField time = Field<ValueField>(screen, "tBTimeWork");
                    time.Text = "";
                    DialogDriver.Call(time, "OnLeave", EventArgs.Empty);
                    Assert.Equal(0.001, time.Value, 9);
                    ValueField height = Field<ValueField>(screen, "tbTBP");
                    height.Text = "0";
                    DialogDriver.Call(height, "OnLeave", EventArgs.Empty);
                    Assert.Equal(1d, height.Value);
                    Field<ValueField>(screen, "tBBUPWROrg").Text = "4.5";
                    Field<AmountComboBox>(screen, "cboxReceiver").SelectedIndex = 1;
                    Field<ConfirmBox>(screen, "cbStatus").Checked = true;

                    DialogDriver.Call(screen, "OnOk");
                }
            }
            finally
            {
                this.Close(hub);
            }
            ExportColumns kept = new DataImporter(this.folder).ExportColumns;
            Assert.Equal(0.001f, kept.Timework);
            Assert.Equal(4.5f, kept.Org);
            Assert.Equal(1f, kept.Height);
            Assert.Equal(ReceiverModel.Manual, kept.DVP);
            Assert.True(kept.Status);
        }

        [Fact]
        public void OkLeavesTheFieldBeingEditedSoItsRuleHolds()
        {
            DetailScreen screen = new DetailScreen(this.importer, null, 3, false);
            screen.Shown += delegate
            {
                Field<AmountComboBox>(screen, "modeSelector").SelectedIndex = 1;
                ValueField amount = Field<ValueField>(screen, "singleValueField");
                amount.Focus();
                amount.Text = "-2";
                KeyPressEventArgs letter = new KeyPressEventArgs('x');
                DialogDriver.Call(amount, "OnKeyPress", letter);
                Assert.True(letter.Handled);
                DialogDriver.Call(screen, "OnKeyDown", new KeyEventArgs(Keys.F2));
            };

            Assert.Equal(DialogResult.OK, ScreenBase.ShowModal(screen));
            Assert.Equal(0f, new DataImporter(this.folder).Chat.FirstAmount);
        }

        private void Close(NavigationForm hub)
        {
            hub.Receiver.Disconnect();
            DialogDriver.Call(hub, "NavigationForm_Closed");
            hub.Dispose();
        }
    }
}
