/*
 * Builds the data-source settings area of the item edit screen: one GroupPanel of labels, value
 * editors and value fields, which is added to ClientPanel. What it holds depends on two inputs,
 * currentMode and whether the display is a smartphone. currentMode adds a project-sharing row or a
 * pull-all button above the common rows. A smartphone display also adds a second block of three
 * label/field pairs. Every position and size is a base unit multiplied by DisplayMetrics.Factor.
 * When DisplayMetrics.IsMultilineCaptions is false, a second pass rearranges the stacked layout
 * into columns and sets the panel height again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.OutlookControls;

namespace App
{
    internal sealed partial class ItemEditPanel : ScreenBase
    {
        /// <summary>
        /// Reads NavigationForm.Instance.Importer again on each access, so every use below sees the
        /// importer current at that moment; the smartphone test, for example, is evaluated several
        /// separate times.
        /// </summary>
        private DataImporter AppContext { get { return NavigationForm.Instance.Importer; } }
        /// <summary>
        /// Creates the controls, gives them their final layout, and only then adds them to the
        /// group panel and the panel to ClientPanel. The fields it assigns are shared with the rest
        /// of this partial class, including the Validated and Click handlers wired here.
        /// </summary>
        private void CreateControl()
        {
            // r starts as the client panel's area, so the group panel's width is that area minus a
            // 2-unit margin on each side.
            Rectangle r = ClientPanel.ClientRectangle;
            ClientPanel.BackColor = ScreenBase.DefaultBackground;

            // The panel is placed at (2, 2) units. Its first height (240 or 104 units) is only
            // provisional: it is replaced once the mode offset is known.
            dataSourcesGroupBox = new GroupPanel();
            dataSourcesGroupBox.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            if (AppContext.Display.IsSmartPhone())
            {
                dataSourcesGroupBox.Size = new Size(r.Width - 4 * DisplayMetrics.Factor, 240 * DisplayMetrics.Factor);
            }
            else
            {
                dataSourcesGroupBox.Size = new Size(r.Width - 4 * DisplayMetrics.Factor, 104 * DisplayMetrics.Factor);
            }
            // Set as a raw value, not scaled by the factor like the other numbers here.
            dataSourcesGroupBox.AdditionalBordersMode = 2;
            // From here on r is the group panel's own client area, so the right-aligned controls
            // below are measured from the panel's right edge rather than the screen's. Height
            // changes made later do not affect the widths taken from r.
            r = dataSourcesGroupBox.ClientRectangle;
            // top is the vertical offset in base units where the common rows begin. It is 56 in
            // WholeProject mode, 28 in FromServer mode and 0 otherwise, and it is added to every
            // later row position.
            int top = 0;
            if (currentMode == SharingMode.WholeProject)
            {
                shareProjectFilesLabel = new CaptionLabel(true);
                shareProjectFilesLabel.Location = new Point(6 * DisplayMetrics.Factor, 7 * DisplayMetrics.Factor);
                shareProjectFilesLabel.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                shareProjectFilesLabel.Text = LabelTexts[12];

                // The CurveSeries control gets the label as a constructor argument and sits to the
                // right of it, filling the width up to a 6-unit right margin (86 + width + 6 =
                // panel width).
                directoryAndPrefixControl = new CurveSeries(AppContext, shareProjectFilesLabel);
                directoryAndPrefixControl.Location = new Point(86 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
                directoryAndPrefixControl.Size = new System.Drawing.Size(r.Width - 92 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                directoryAndPrefixControl.TextValidated += new EventHandler(directoryAndPrefixControl_TextBox_Validated);

                shareProjectFilesButton = new ImageButton();
                shareProjectFilesButton.Size = new Size(120 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                // Centered horizontally, on the second line of the sharing section at 31 units.
                shareProjectFilesButton.Location = new Point((r.Width - shareProjectFilesButton.Width) / 2, 31 * DisplayMetrics.Factor);
                shareProjectFilesButton.BorderColor = Color.Transparent;
                shareProjectFilesButton.FocusedBorderColor = Color.Transparent;
                shareProjectFilesButton.ButtonStyle = ImageButton.ButtonType.CheckBox;
                shareProjectFilesButton.ImageDefault = ImageResources4.CheckBoxUnchecked;
                shareProjectFilesButton.ImagePressed = ImageResources4.CheckBoxChecked;
                shareProjectFilesButton.StretchImage = true;
                shareProjectFilesButton.VistaButtonInflate = new Size(0, 0);
                // Starts checked, which shows the CheckBoxChecked image. Its state changes reach
                // shareProjectFilesButton_CheckStateChanged.
                shareProjectFilesButton.Checked = true;
                shareProjectFilesButton.CheckStateChanged += new EventHandler(shareProjectFilesButton_CheckStateChanged);
                // The button is created and added in WholeProject mode on every display but shown
                // only on a smartphone.
                shareProjectFilesButton.Visible = AppContext.Display.IsSmartPhone();
                top = 56;
            }
            else if (currentMode == SharingMode.FromServer)
            {
                pullAllButton = new ImageButton();
                // The centering on the next line reads Width as it stands after this call, so the
                // two lines must stay in this order.
                DisplayMetrics.ApplyPortableSymbols(pullAllButton);
                pullAllButton.Location = new Point((r.Width - pullAllButton.Width) / 2, 3 * DisplayMetrics.Factor);
                pullAllButton.Click += new EventHandler(pullAllButton_Click);
                pullAllButton.Text = LabelTexts[17];
                // One 28-unit row is reserved for the button, against 56 units for the two sharing
                // lines.
                top = 28;
            }

            // The rows that follow are 28 units apart, starting at offsets 3, 31, 59, 87, 115 and
            // 143, with 24-unit controls. The last smartphone row ends at 143 + 24 = 167, and the
            // height adds 4 more to give 171. The last common row ends at 59 + 24 = 83, giving 87.
            // With top = 28 and Factor 1, a non-smartphone panel is 115 high.
            if (AppContext.Display.IsSmartPhone())
            {
                dataSourcesGroupBox.Height = (171 + top) * DisplayMetrics.Factor;
            }
            else
            {
                dataSourcesGroupBox.Height = (87 + top) * DisplayMetrics.Factor;
            }          

            // Labels sit 2 units lower than the field in the same row (top + 5 against top + 3),
            // which lines their text up with the field.
            transferDataLabel = new CaptionLabel(true);
            transferDataLabel.Location = new Point(6 * DisplayMetrics.Factor, (top + 5) * DisplayMetrics.Factor);
            transferDataLabel.Size = new Size(84 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            transferDataLabel.Text = LabelTexts[18];

            // Both value editors are 140 units wide and right-aligned with a 6-unit margin. They
            // use the same MaterialDataSource table and MaterialFieldID, and the same Validated
            // handler.
            transferDataMaterialDataSourceControl = new ValueEditor();
            transferDataMaterialDataSourceControl.Location = new Point(r.Width - 146 * DisplayMetrics.Factor, (top + 3) * DisplayMetrics.Factor);
            transferDataMaterialDataSourceControl.Size = new System.Drawing.Size(140 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            transferDataMaterialDataSourceControl.Validated += new EventHandler(AdditionalProjectOptionsControl_Validated);
            transferDataMaterialDataSourceControl.TableInfo = AppContext.Profile.Headings.MaterialDataSource;
            transferDataMaterialDataSourceControl.MaterialFieldID = (int)AppContext.Profile.Metrics.MaterialFieldID;

            sharingAppearanceLabel = new CaptionLabel(true);
            sharingAppearanceLabel.Location = new Point(6 * DisplayMetrics.Factor, (top + 35) * DisplayMetrics.Factor);
            sharingAppearanceLabel.Size = new Size(84 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            sharingAppearanceLabel.Text = LabelTexts[19];

            sharingAppearanceMaterialDataSourceControl = new ValueEditor();
            sharingAppearanceMaterialDataSourceControl.Location = new Point(r.Width - 146 * DisplayMetrics.Factor, (top + 31) * DisplayMetrics.Factor);
            sharingAppearanceMaterialDataSourceControl.Size = new System.Drawing.Size(140 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            sharingAppearanceMaterialDataSourceControl.Validated += new EventHandler(AdditionalProjectOptionsControl_Validated);
            sharingAppearanceMaterialDataSourceControl.TableInfo = AppContext.Profile.Headings.MaterialDataSource;
            sharingAppearanceMaterialDataSourceControl.MaterialFieldID = (int)AppContext.Profile.Metrics.MaterialFieldID;

            globalDataGPSCoordinatesLabel = new CaptionLabel(true);
            globalDataGPSCoordinatesLabel.Location = new Point(6 * DisplayMetrics.Factor, (top + 63) * DisplayMetrics.Factor);
            globalDataGPSCoordinatesLabel.Size = new Size(84 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            globalDataGPSCoordinatesLabel.Text = LabelTexts[20];

            // The GPS value field is narrower (90 units) but keeps the same 6-unit right margin.
            // It shares AdditionalProjectOptionsControl_Validated with the two editors above it.
            globalDataGPSCoordinatesComboBox = new ValueField();
            globalDataGPSCoordinatesComboBox.Location = new Point(r.Width - 96 * DisplayMetrics.Factor, (top + 59) * DisplayMetrics.Factor);
            globalDataGPSCoordinatesComboBox.Size = new Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            globalDataGPSCoordinatesComboBox.GPSCoordinatesMaterialDataSourceTableInfo = AppContext.Profile.Headings.GPSCoordinatesDataSource;
            ((IValueEditor)globalDataGPSCoordinatesComboBox).MaterialFieldID = (int)AppContext.Profile.Metrics.GPSCoordinatesFieldID;
            globalDataGPSCoordinatesComboBox.Validated += new EventHandler(AdditionalProjectOptionsControl_Validated);

            // Smartphone only: three more label/field pairs in rows top + 87, top + 115 and top +
            // 143. All three fields use the GPS coordinates table and report to
            // DerivedControl_Validated rather than the common handler.
            if (AppContext.Display.IsSmartPhone())
            {
                derivArchiveLabel = new CaptionLabel(true);
                derivArchiveLabel.Location = new Point(6 * DisplayMetrics.Factor, (top + 91) * DisplayMetrics.Factor);
                derivArchiveLabel.Size = new Size(84 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                // Picks CompressedFileFormat when UseCompression is set and ZippedFileFormat
                // otherwise. The label two rows below uses the opposite choice, so the two labels
                // always show the two different format texts.
                if (AppContext.Profile.Translations.UseCompression)
                {
                    derivArchiveLabel.Text = AppContext.Profile.Translations.CompressedFileFormat;
                }
                else
                {
                    derivArchiveLabel.Text = AppContext.Profile.Translations.ZippedFileFormat;
                }

                // Takes its left edge and size from the transfer-data editor as it is at this
                // point. The column layout below sets them again.
                transferDataDerivArchiveMaterialDataSourceControl = new ValueField();
                transferDataDerivArchiveMaterialDataSourceControl.Location = new Point(transferDataMaterialDataSourceControl.Left, (top + 87) * DisplayMetrics.Factor);
                transferDataDerivArchiveMaterialDataSourceControl.Size = new Size(transferDataMaterialDataSourceControl.Width, transferDataMaterialDataSourceControl.Height);
                transferDataDerivArchiveMaterialDataSourceControl.GPSCoordinatesMaterialDataSourceTableInfo = AppContext.Profile.Headings.GPSCoordinatesDataSource;
                ((IValueEditor)transferDataDerivArchiveMaterialDataSourceControl).MaterialFieldID = (int)AppContext.Profile.Metrics.DerivArchiveFieldID;
                transferDataDerivArchiveMaterialDataSourceControl.Validated += new EventHandler(DerivedControl_Validated);

                derivGlobalGPSCoordinatesLabel = new CaptionLabel(true);
                derivGlobalGPSCoordinatesLabel.Location = new Point(6 * DisplayMetrics.Factor, (top + 119) * DisplayMetrics.Factor);
                derivGlobalGPSCoordinatesLabel.Size = new Size(84 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                if (AppContext.Profile.Translations.UseCompression)
                {
                    derivGlobalGPSCoordinatesLabel.Text = AppContext.Profile.Translations.ZippedFileFormat;
                }
                else
                {
                    derivGlobalGPSCoordinatesLabel.Text = AppContext.Profile.Translations.CompressedFileFormat;
                }

                derivGlobalDataGPSCoordinatesComboBox = new ValueField();
                derivGlobalDataGPSCoordinatesComboBox.Location = new Point(transferDataMaterialDataSourceControl.Left, (top + 115) * DisplayMetrics.Factor);
                derivGlobalDataGPSCoordinatesComboBox.Size = new Size(transferDataMaterialDataSourceControl.Width, transferDataMaterialDataSourceControl.Height);
                derivGlobalDataGPSCoordinatesComboBox.GPSCoordinatesMaterialDataSourceTableInfo = AppContext.Profile.Headings.GPSCoordinatesDataSource;
                ((IValueEditor)derivGlobalDataGPSCoordinatesComboBox).MaterialFieldID = (int)AppContext.Profile.Metrics.DerivArchiveFieldID;
                derivGlobalDataGPSCoordinatesComboBox.Validated += new EventHandler(DerivedControl_Validated);

                deGzDfLabel = new CaptionLabel(true);
                deGzDfLabel.Location = new Point(6 * DisplayMetrics.Factor, (top + 147) * DisplayMetrics.Factor);
                deGzDfLabel.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                deGzDfLabel.Text = AppContext.Profile.Translations.ArchiveCaption;

                // Copies its position and size from the GPS value field, so it is 90 units wide
                // and right-aligned like that field.
                deriveArchiveMaterialDataSourceControl = new ValueField();
                deriveArchiveMaterialDataSourceControl.Location = new Point(globalDataGPSCoordinatesComboBox.Left, (top + 143) * DisplayMetrics.Factor);
                deriveArchiveMaterialDataSourceControl.Size = new Size(globalDataGPSCoordinatesComboBox.Width, globalDataGPSCoordinatesComboBox.Height);
                deriveArchiveMaterialDataSourceControl.GPSCoordinatesMaterialDataSourceTableInfo = AppContext.Profile.Headings.GPSCoordinatesDataSource;
                ((IValueEditor)deriveArchiveMaterialDataSourceControl).MaterialFieldID = (int)AppContext.Profile.Metrics.GPSCoordinatesFieldID;
                deriveArchiveMaterialDataSourceControl.Validated += new EventHandler(DerivedControl_Validated);
            }

            // When multiline captions are on, the stacked layout above is final. Otherwise the
            // three labels become one header row with three columns, at left 4, 120 and 236 units,
            // widths 114, 114 and 76, and right-aligned text. Each field goes under its label with
            // the label's left edge and width.
            bool overlappingStatus = DisplayMetrics.IsMultilineCaptions;
            if (!overlappingStatus)
            {
                // All header labels use the transfer-data editor's current top, (top + 3) units,
                // so this must run before that editor is moved down on the lines below.
                transferDataLabel.Top = transferDataMaterialDataSourceControl.Top;
                transferDataLabel.Width = 114 * DisplayMetrics.Factor;
                transferDataLabel.Left = 4 * DisplayMetrics.Factor;
                transferDataLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

                sharingAppearanceLabel.Top = transferDataMaterialDataSourceControl.Top;
                sharingAppearanceLabel.Width = 114 * DisplayMetrics.Factor;
                sharingAppearanceLabel.Left = 120 * DisplayMetrics.Factor;
                sharingAppearanceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

                globalDataGPSCoordinatesLabel.Top = transferDataMaterialDataSourceControl.Top;
                globalDataGPSCoordinatesLabel.Width = 76 * DisplayMetrics.Factor;
                globalDataGPSCoordinatesLabel.Left = 236 * DisplayMetrics.Factor;
                globalDataGPSCoordinatesLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

                transferDataMaterialDataSourceControl.Width = transferDataLabel.Width;
                transferDataMaterialDataSourceControl.Left = transferDataLabel.Left;
                // Drops the field row 18 units below the header row. With top = 56 and Factor 2,
                // the labels sit at 118 and the fields at 154.
                transferDataMaterialDataSourceControl.Top = transferDataMaterialDataSourceControl.Top + 18 * DisplayMetrics.Factor;

                sharingAppearanceMaterialDataSourceControl.Width = sharingAppearanceLabel.Width;
                sharingAppearanceMaterialDataSourceControl.Left = sharingAppearanceLabel.Left;
                // The other two fields copy this new top, so it must already have been moved.
                sharingAppearanceMaterialDataSourceControl.Top = transferDataMaterialDataSourceControl.Top;

                globalDataGPSCoordinatesComboBox.Width = globalDataGPSCoordinatesLabel.Width;
                globalDataGPSCoordinatesComboBox.Left = globalDataGPSCoordinatesLabel.Left;
                globalDataGPSCoordinatesComboBox.Top = transferDataMaterialDataSourceControl.Top;

                // The second block repeats the pattern: its labels sit 30 units below the first
                // field row and its fields 48 units below it. Each pair takes the column of the
                // matching pair above it.
                if (AppContext.Display.IsSmartPhone())
                {
                    derivArchiveLabel.Top = transferDataMaterialDataSourceControl.Top + 30 * DisplayMetrics.Factor;
                    derivArchiveLabel.Width = transferDataLabel.Width;
                    derivArchiveLabel.Left = transferDataLabel.Left;
                    derivArchiveLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

                    derivGlobalGPSCoordinatesLabel.Top = derivArchiveLabel.Top;
                    derivGlobalGPSCoordinatesLabel.Width = sharingAppearanceLabel.Width;
                    derivGlobalGPSCoordinatesLabel.Left = sharingAppearanceLabel.Left;
                    derivGlobalGPSCoordinatesLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

                    deGzDfLabel.Top = derivArchiveLabel.Top;
                    deGzDfLabel.Width = globalDataGPSCoordinatesLabel.Width;
                    deGzDfLabel.Left = globalDataGPSCoordinatesLabel.Left;
                    deGzDfLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

                    transferDataDerivArchiveMaterialDataSourceControl.Top = transferDataMaterialDataSourceControl.Top + 48 * DisplayMetrics.Factor;
                    transferDataDerivArchiveMaterialDataSourceControl.Width = transferDataMaterialDataSourceControl.Width;
                    transferDataDerivArchiveMaterialDataSourceControl.Left = transferDataMaterialDataSourceControl.Left;

                    derivGlobalDataGPSCoordinatesComboBox.Top = transferDataDerivArchiveMaterialDataSourceControl.Top;
                    derivGlobalDataGPSCoordinatesComboBox.Width = sharingAppearanceMaterialDataSourceControl.Width;
                    derivGlobalDataGPSCoordinatesComboBox.Left = sharingAppearanceMaterialDataSourceControl.Left;

                    deriveArchiveMaterialDataSourceControl.Top = transferDataDerivArchiveMaterialDataSourceControl.Top;
                    deriveArchiveMaterialDataSourceControl.Width = globalDataGPSCoordinatesComboBox.Width;
                    deriveArchiveMaterialDataSourceControl.Left = globalDataGPSCoordinatesComboBox.Left;

                    // The panel ends 30 units below the top of the lowest field row. Continuing
                    // the example with Factor 2: 154 + 96 = 250 for the fields, and 250 + 60 = 310
                    // for the height.
                    dataSourcesGroupBox.Height = transferDataDerivArchiveMaterialDataSourceControl.Top + 30 * DisplayMetrics.Factor;
                }
                else
                {
                    // Without the smartphone block, the height is the first field row plus 30
                    // units: 154 + 60 = 214 in the same example.
                    dataSourcesGroupBox.Height = globalDataGPSCoordinatesComboBox.Top + 30 * DisplayMetrics.Factor;
                }
            }

            // These four controls exist only in one mode, so each is added only if the field is
            // not null. This relies on the fields still being null when their mode did not create
            // them.
            if (shareProjectFilesLabel != null)
            {
                dataSourcesGroupBox.Controls.Add(shareProjectFilesLabel);
            }
            if (directoryAndPrefixControl != null)
            {
                dataSourcesGroupBox.Controls.Add(directoryAndPrefixControl);
            }
            if (shareProjectFilesButton != null)
            {
                dataSourcesGroupBox.Controls.Add(shareProjectFilesButton);
            }
            if (pullAllButton != null)
            {
                dataSourcesGroupBox.Controls.Add(pullAllButton);
            }
            // The common labels and fields are added in every mode.
            dataSourcesGroupBox.Controls.Add(transferDataLabel);
            dataSourcesGroupBox.Controls.Add(sharingAppearanceLabel);
            dataSourcesGroupBox.Controls.Add(globalDataGPSCoordinatesLabel);
            dataSourcesGroupBox.Controls.Add(transferDataMaterialDataSourceControl);
            dataSourcesGroupBox.Controls.Add(sharingAppearanceMaterialDataSourceControl);
            dataSourcesGroupBox.Controls.Add(globalDataGPSCoordinatesComboBox);
            // The smartphone block is added under the same display test that created it. Both
            // tests call IsSmartPhone again rather than reusing one result.
            if (AppContext.Display.IsSmartPhone())
            {
                dataSourcesGroupBox.Controls.Add(derivArchiveLabel);
                dataSourcesGroupBox.Controls.Add(transferDataDerivArchiveMaterialDataSourceControl);
                dataSourcesGroupBox.Controls.Add(derivGlobalGPSCoordinatesLabel);
                dataSourcesGroupBox.Controls.Add(derivGlobalDataGPSCoordinatesComboBox);
                dataSourcesGroupBox.Controls.Add(deGzDfLabel);
                dataSourcesGroupBox.Controls.Add(deriveArchiveMaterialDataSourceControl);
            }

            // The group panel is attached to ClientPanel last, after all its child controls are in
            // place.
            ClientPanel.Controls.Add(dataSourcesGroupBox);
        }
    }
}
