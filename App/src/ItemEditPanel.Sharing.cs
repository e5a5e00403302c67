using System;
using System.Windows.Forms;
using Resco.Controls.OutlookControls;

namespace App
{
    /// <summary>What the data transfer and sharing panel shows above the data sources: nothing,
    /// the whole project's share folder and switch, or the server's pull-all button.</summary>
    internal enum SharingMode
    {
        DataSources,
        WholeProject,
        FromServer
    }

    /// <summary>
    /// The project's data transfer and sharing options (ItemEditPanel): the values of the
    /// transfer data, the sharing appearance and the GPS coordinates, the derived archive values
    /// phones show, the folder and prefix the project's files are shared under, and whether they
    /// are. Kept in the settings file as one chapter.
    /// </summary>
    public sealed class SharingOptions : SettingsChapter
    {
        public SharingOptions()
        {
            this.SharePrefix = "";
            this.ShareProjectFiles = true;
        }

        public double TransferData { get; set; }
        public double SharingAppearance { get; set; }
        public double GpsCoordinates { get; set; }
        public double DerivedArchive { get; set; }
        public double DerivedGpsCoordinates { get; set; }
        public double Archive { get; set; }
        public string SharePrefix { get; set; }
        public bool ShareProjectFiles { get; set; }
    }

    /// <summary>
    /// The data transfer and sharing panel: its fields show the options kept in the settings
    /// file; a field left puts its value into them, pull-all takes the kept ones back, and OK
    /// writes them into the file and closes the panel.
    /// </summary>
    internal sealed partial class ItemEditPanel
    {
        // The panel's label table.
        private const int LabelTable = 34;

        private readonly SharingMode currentMode;
        private readonly string[] LabelTexts;
        private readonly SharingOptions options = new SharingOptions();

        private GroupPanel dataSourcesGroupBox;
        private CaptionLabel shareProjectFilesLabel;
        private CurveSeries directoryAndPrefixControl;
        private ImageButton shareProjectFilesButton;
        private ImageButton pullAllButton;
        private CaptionLabel transferDataLabel;
        private ValueEditor transferDataMaterialDataSourceControl;
        private CaptionLabel sharingAppearanceLabel;
        private ValueEditor sharingAppearanceMaterialDataSourceControl;
        private CaptionLabel globalDataGPSCoordinatesLabel;
        private ValueField globalDataGPSCoordinatesComboBox;
        private CaptionLabel derivArchiveLabel;
        private ValueField transferDataDerivArchiveMaterialDataSourceControl;
        private CaptionLabel derivGlobalGPSCoordinatesLabel;
        private ValueField derivGlobalDataGPSCoordinatesComboBox;
        private CaptionLabel deGzDfLabel;
        private ValueField deriveArchiveMaterialDataSourceControl;

        public ItemEditPanel(SharingMode mode)
        {
            this.currentMode = mode;
            this.LabelTexts = ResourceStrings.GetStrings(LabelTable);
            this.options.Load(this.AppContext.SettingsFile);
            this.InitializeComponent();
        }

        /// <summary>The options the panel edits.</summary>
        public SharingOptions Options { get { return this.options; } }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.Caption = this.LabelTexts[(int)this.currentMode];
            this.ShowBackButton = true;
            this.ShowRightButton = true;
            this.RightButtonClick += new EventHandler(this.OnOk);
            this.CreateControl();
            this.ShowOptions();
            base.ResumeLayout();
        }

        /// <summary>Puts the options into the fields.</summary>
        private void ShowOptions()
        {
            ((IValueEditor)this.transferDataMaterialDataSourceControl).Value = this.options.TransferData;
            ((IValueEditor)this.sharingAppearanceMaterialDataSourceControl).Value = this.options.SharingAppearance;
            this.globalDataGPSCoordinatesComboBox.Value = this.options.GpsCoordinates;
            if (this.transferDataDerivArchiveMaterialDataSourceControl != null)
            {
                this.transferDataDerivArchiveMaterialDataSourceControl.Value = this.options.DerivedArchive;
                this.derivGlobalDataGPSCoordinatesComboBox.Value = this.options.DerivedGpsCoordinates;
                this.deriveArchiveMaterialDataSourceControl.Value = this.options.Archive;
            }
            if (this.directoryAndPrefixControl != null)
            {
                this.directoryAndPrefixControl.Text = this.options.SharePrefix;
                this.shareProjectFilesButton.Checked = this.options.ShareProjectFiles;
            }
        }

        private void AdditionalProjectOptionsControl_Validated(object sender, EventArgs e)
        {
            this.options.TransferData = ((IValueEditor)this.transferDataMaterialDataSourceControl).Value;
            this.options.SharingAppearance = ((IValueEditor)this.sharingAppearanceMaterialDataSourceControl).Value;
            this.options.GpsCoordinates = this.globalDataGPSCoordinatesComboBox.Value;
        }

        private void DerivedControl_Validated(object sender, EventArgs e)
        {
            this.options.DerivedArchive = this.transferDataDerivArchiveMaterialDataSourceControl.Value;
            this.options.DerivedGpsCoordinates = this.derivGlobalDataGPSCoordinatesComboBox.Value;
            this.options.Archive = this.deriveArchiveMaterialDataSourceControl.Value;
        }

        private void directoryAndPrefixControl_TextBox_Validated(object sender, EventArgs e)
        {
            this.options.SharePrefix = this.directoryAndPrefixControl.Text.Trim();
        }

        /// <summary>The share folder can be edited only while the project's files are shared.</summary>
        private void shareProjectFilesButton_CheckStateChanged(object sender, EventArgs e)
        {
            this.options.ShareProjectFiles = this.shareProjectFilesButton.Checked;
            this.directoryAndPrefixControl.Enabled = this.shareProjectFilesButton.Checked;
        }

        /// <summary>Takes every option back as the settings file keeps it, dropping the edits.</summary>
        private void pullAllButton_Click(object sender, EventArgs e)
        {
            this.options.Load(this.AppContext.SettingsFile);
            this.ShowOptions();
        }

        /// <summary>Puts every field into the options, writes them into the settings file and
        /// closes the panel with OK.</summary>
        private void OnOk(object sender, EventArgs e)
        {
            // Leaving the field being edited keeps its value within its bounds first.
            this.SelectNextControl(this.ActiveControl, true, true, true, true);
            this.AdditionalProjectOptionsControl_Validated(null, null);
            if (this.transferDataDerivArchiveMaterialDataSourceControl != null)
            {
                this.DerivedControl_Validated(null, null);
            }
            if (this.directoryAndPrefixControl != null)
            {
                this.directoryAndPrefixControl_TextBox_Validated(null, null);
            }
            this.options.Save(this.AppContext.SettingsFile);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
