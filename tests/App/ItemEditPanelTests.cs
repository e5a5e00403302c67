using System;
using System.IO;
using System.Windows.Forms;
using App;
using Resco.Controls.OutlookControls;
using Xunit;

namespace Tests.App
{
    /// <summary>The data transfer and sharing panel, driven through its own handlers: its options
    /// go into the settings file on OK.</summary>
    public class ItemEditPanelTests : FolderTest
    {
        private readonly NavigationForm hub;

        public ItemEditPanelTests()
            : base("A14-")
        {
            this.hub = new NavigationForm(new DataImporter(this.folder));
        }

        public override void Dispose()
        {
            DialogDriver.Call(this.hub, "NavigationForm_Closed");
            this.hub.Dispose();
            base.Dispose();
        }

        private SharingOptions Kept()
        {
            SharingOptions options = new SharingOptions();
            options.Load(this.hub.Importer.SettingsFile);
            return options;
        }

        private static T Field<T>(ItemEditPanel panel, string name) { return DialogDriver.Field<T>(panel, name); }

        [Fact]
        public void WholeProjectPanelKeepsItsValuesAndTheShareFolder()
        {
            ItemEditPanel panel = new ItemEditPanel(SharingMode.WholeProject);
            panel.Shown += delegate
            {
                Field<ValueEditor>(panel, "transferDataMaterialDataSourceControl").Text = "90";
                Field<ValueEditor>(panel, "sharingAppearanceMaterialDataSourceControl").Text = "45";
                ValueField length = Field<ValueField>(panel, "globalDataGPSCoordinatesComboBox");
                length.Text = "12.5";
                CurveSeries prefix = Field<CurveSeries>(panel, "directoryAndPrefixControl");
                prefix.Focus();
                prefix.Text = " site7 ";
                DialogDriver.Call(panel, "OnKeyDown", new KeyEventArgs(Keys.F2));
            };

            Assert.Equal(DialogResult.OK, ScreenBase.ShowModal(panel));
            SharingOptions kept = this.Kept();
            Assert.Equal(Math.PI / 2, kept.TransferData, 9);
            Assert.Equal(Math.PI / 4, kept.SharingAppearance, 9);
            Assert.Equal(12.5, kept.GpsCoordinates);
            Assert.Equal("site7", kept.SharePrefix);
            Assert.True(kept.ShareProjectFiles);
        }

        [Fact]
        public void ShareSwitchOffLocksTheFolderAndIsKept()
        {
            using (ItemEditPanel panel = new ItemEditPanel(SharingMode.WholeProject))
            {
                ImageButton share = Field<ImageButton>(panel, "shareProjectFilesButton");
                share.Checked = false;
                Assert.False(Field<CurveSeries>(panel, "directoryAndPrefixControl").Enabled);

                DialogDriver.Call(panel, "OnOk");
            }
            Assert.False(this.Kept().ShareProjectFiles);
        }

        [Fact]
        public void PullAllTakesBackTheKeptValues()
        {
            SharingOptions stored = new SharingOptions();
            stored.GpsCoordinates = 3.5;
            stored.Save(this.hub.Importer.SettingsFile);
            using (ItemEditPanel panel = new ItemEditPanel(SharingMode.FromServer))
            {
                ValueField length = Field<ValueField>(panel, "globalDataGPSCoordinatesComboBox");
                Assert.Equal(3.5, length.Value);
                length.Text = "8";
                DialogDriver.Call(panel, "AdditionalProjectOptionsControl_Validated");
                Assert.Equal(8d, panel.Options.GpsCoordinates);

                DialogDriver.Call(panel, "pullAllButton_Click");

                Assert.Equal(3.5, length.Value);
                Assert.Equal(3.5, panel.Options.GpsCoordinates);
            }
        }
    }
}
