/*
 * Builds and lays out the input controls of a configuration screen and exposes two of its length
 * inputs as converted values. BuildLayout creates the controls inside a group panel on a scrolling
 * panel, seeds them from the current project's entries and session settings, and wires their
 * change events to handlers on this class. It reads modeLabel and comboBox, so those must already
 * exist before it runs. UpdateControlVisibility shows or hides control groups according to the
 * combo box's selected index. PathValue and ExtraValue pass the raw editor numbers through the
 * user session's length conversion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    internal sealed partial class ConfigurationPage : ScreenBase
    {
        /// <summary>
        /// Each control's visibility is a pure function of comboBox.SelectedIndex. Index 0 or 1
        /// shows only the start pair. Index 2 shows the range pair plus the shared label, endItem
        /// and optionsBox. Index 3 shows the custom pair plus those same shared controls. Any other
        /// index, such as -1 when nothing is selected, hides every control listed here.
        /// </summary>
        private void UpdateControlVisibility()
        {
            this.customLabel.Visible = (this.comboBox.SelectedIndex == 3);
            this.customBox.Visible = (this.comboBox.SelectedIndex == 3);
            this.startLabel.Visible = (this.comboBox.SelectedIndex == 0 || this.comboBox.SelectedIndex == 1);
            this.startItem.Visible = (this.comboBox.SelectedIndex == 0 || this.comboBox.SelectedIndex == 1);
            this.rangeLabel.Visible = (this.comboBox.SelectedIndex == 2);
            this.rangeBox.Visible = (this.comboBox.SelectedIndex == 2);
            this.label.Visible = (this.comboBox.SelectedIndex == 2 || this.comboBox.SelectedIndex == 3);
            this.endItem.Visible = (this.comboBox.SelectedIndex == 2 || this.comboBox.SelectedIndex == 3);
            this.optionsBox.Visible = (this.comboBox.SelectedIndex == 2 || this.comboBox.SelectedIndex == 3);
        }

        private void BuildLayout()
        {
            // The outer client rectangle sizes the group panel; bounds is then reused for the
            // group panel's own interior.
            Rectangle bounds = this.contentHost.ClientRectangle;
            this.contentHost.BackColor = ScreenBase.DefaultBackground;
            this.scrollPanel = base.CreatePanel(bounds);
            this.contentHost.Controls.Add(this.scrollPanel);
            this.groupPanel = new GroupPanel();
            // Every pixel figure is multiplied by DisplayMetrics.Factor so the layout scales with
            // the display. With a factor of 2 and a host 480 wide, the group panel sits 4 in from
            // the edge and is 472 wide.
            this.groupPanel.Location = new Point(2 * DisplayMetrics.Factor, bounds.Top + 2 * DisplayMetrics.Factor);
            this.groupPanel.Size = new Size(bounds.Width - 4 * DisplayMetrics.Factor, 243 * DisplayMetrics.Factor);
            // Child widths below are measured against the group panel's interior, not the host.
            // This is read only after the group panel's Size has been set.
            bounds = this.groupPanel.ClientRectangle;
            this.titleLabel = new CaptionLabel(true);
            this.titleLabel.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            this.titleLabel.Size = new Size(58 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.titleLabel.Text = this.texts[39];
            this.titleBox = new CurveSeries(this.context, this.titleLabel);
            this.titleBox.Location = new Point(64 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            this.titleBox.Size = new Size(bounds.Width - 70 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // The count check keeps GetItem(1) in range. With one entry or none, the box keeps its
            // default selection.
            if (this.context.Project.Entries.Count > 1)
            {
                this.titleBox.SelectedEntry = (EntryEventArgs)this.context.Project.Entries.GetItem(1);
            }
            // The handler is attached only after SelectedEntry is assigned, so the preset
            // selection is not handled by OnDetailChanged.
            this.titleBox.SelectionChanged += new EventHandler(this.OnDetailChanged);
            this.titleBox.AutoSelect = true;
            this.detailLabel = new CaptionLabel(true);
            this.detailLabel.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            this.detailLabel.Size = new Size(58 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.detailLabel.Text = this.texts[40];
            this.detailBox = new CurveSeries(this.context, this.detailLabel);
            this.detailBox.Location = new Point(64 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            this.detailBox.Size = new Size(bounds.Width - 70 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // Index 3 is used only when at least four entries exist; both curve boxes report to
            // the same OnDetailChanged handler.
            if (this.context.Project.Entries.Count > 3)
            {
                this.detailBox.SelectedEntry = (EntryEventArgs)this.context.Project.Entries.GetItem(3);
            }
            this.detailBox.SelectionChanged += new EventHandler(this.OnDetailChanged);
            this.detailBox.AutoSelect = true;
            this.pathLabel = new CaptionLabel(true);
            // The label is placed at the same coordinates as detailLabel and urlLabel, and pathBox
            // shares urlBox's position.
            this.pathLabel.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            this.pathLabel.Size = new Size(140 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.pathLabel.Text = this.texts[41];
            this.pathBox = new ValueField(this.pathLabel);
            // Value fields are right-aligned: a 90 offset from the interior width leaves a 6-unit
            // margin after the 84-wide box.
            this.pathBox.Location = new Point(bounds.Width - 90 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            this.pathBox.Size = new Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // Unit and decimal count come from the session settings, so the shown value matches
            // the user's configured length format.
            this.pathBox.Unit = NavigationForm.Instance.Project.Session.Settings.LengthUnit;
            ((IValueEditor)this.pathBox).Decimals = (int)NavigationForm.Instance.Project.Session.Precision.LengthDecimals;
            ((IValueEditor)this.pathBox).Minimum = 0.001;
            ((IValueEditor)this.pathBox).AllowEmpty = true;
            ((IValueEditor)this.pathBox).Value = 10.0;
            this.pathBox.Validated += new EventHandler(this.OnModeChanged);
            this.urlLabel = new CaptionLabel(true);
            this.urlLabel.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            this.urlLabel.Size = new Size(140 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.urlLabel.Text = this.texts[42];
            // The angle box takes its unit, origin, direction and precision from the session
            // settings, then starts at 0.0 and reports through Validated.
            this.urlBox = new AngleIndicator(this.urlLabel);
            this.urlBox.Location = new Point(bounds.Width - 90 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            this.urlBox.Size = new Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.urlBox.AngleUnit = NavigationForm.Instance.Project.Session.Settings.AngleUnit;
            this.urlBox.AngleOrigin = NavigationForm.Instance.Project.Session.Settings.AngleOrigin;
            this.urlBox.AngleDirection = NavigationForm.Instance.Project.Session.Settings.AngleDirection;
            this.urlBox.Decimals = (int)NavigationForm.Instance.Project.Session.Precision.AngleDecimals;
            this.urlBox.Value = 0.0;
            this.urlBox.Validated += new EventHandler(this.OnUrlChanged);
            this.toggleLabel = new CaptionLabel(true);
            this.toggleLabel.Location = new Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
            this.toggleLabel.Size = new Size(140 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.toggleLabel.Text = this.texts[43];
            // Despite its name, this is an editable length field paired with toggleLabel. Unlike
            // pathBox it accepts 0.0 as its minimum.
            this.extraLabel = new ValueField(this.toggleLabel);
            this.extraLabel.Location = new Point(bounds.Width - 90 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
            this.extraLabel.Size = new Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.extraLabel.Unit = NavigationForm.Instance.Project.Session.Settings.LengthUnit;
            ((IValueEditor)this.extraLabel).Decimals = (int)NavigationForm.Instance.Project.Session.Precision.LengthDecimals;
            ((IValueEditor)this.extraLabel).Minimum = 0.0;
            ((IValueEditor)this.extraLabel).AllowEmpty = true;
            ((IValueEditor)this.extraLabel).Value = 0.0;
            this.extraLabel.Validated += new EventHandler(this.OnEndItemChanged);
            this.toggleSource = new Axis();
            this.toggleSource.Location = new Point(6 * DisplayMetrics.Factor, 108 * DisplayMetrics.Factor);
            this.toggleSource.Size = new Size(bounds.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.toggleSource.Text = this.texts[44];
            ((ICheckable)this.toggleSource).Checked = true;
            ((ICheckable)this.toggleSource).CheckedChanged += new EventHandler(this.OnToggleChanged);
            // On compact devices, every label takes modeLabel's width and every input takes
            // comboBox's left edge and width, so the rows line up with the mode row. This would
            // throw if modeLabel or comboBox were not yet created.
            if (DisplayMetrics.Mode == DeviceModel.Compact)
            {
                this.titleLabel.Width = this.modeLabel.Width;
                this.titleBox.Left = this.comboBox.Left;
                this.titleBox.Width = this.comboBox.Width;
                this.detailLabel.Width = this.modeLabel.Width;
                this.detailBox.Left = this.comboBox.Left;
                this.detailBox.Width = this.comboBox.Width;
                this.pathLabel.Width = this.modeLabel.Width;
                this.pathBox.Left = this.comboBox.Left;
                this.pathBox.Width = this.comboBox.Width;
                this.urlLabel.Width = this.modeLabel.Width;
                this.urlBox.Left = this.comboBox.Left;
                this.urlBox.Width = this.comboBox.Width;
                this.toggleLabel.Width = this.modeLabel.Width;
                this.extraLabel.Left = this.comboBox.Left;
                this.extraLabel.Width = this.comboBox.Width;
            }
            // All children go into the group panel, which goes into the scroll panel, which is
            // then handed to the base screen through AttachPanel.
            this.groupPanel.Controls.Add(this.titleLabel);
            this.groupPanel.Controls.Add(this.titleBox);
            this.groupPanel.Controls.Add(this.detailLabel);
            this.groupPanel.Controls.Add(this.detailBox);
            this.groupPanel.Controls.Add(this.pathLabel);
            this.groupPanel.Controls.Add(this.pathBox);
            this.groupPanel.Controls.Add(this.urlLabel);
            this.groupPanel.Controls.Add(this.urlBox);
            this.groupPanel.Controls.Add(this.toggleLabel);
            this.groupPanel.Controls.Add(this.extraLabel);
            this.groupPanel.Controls.Add(this.toggleSource);
            this.scrollPanel.Controls.Add(this.groupPanel);
            base.AttachPanel(this.scrollPanel);
        }

        public double PathValue
        {
            get
            {
                // Returns the editor's number passed through AppContext.UserSession.ConvertLength,
                // while the field's displayed unit comes from
                // NavigationForm.Instance.Project.Session.
                return AppContext.UserSession.ConvertLength(((IValueEditor)this.pathBox).Value);
            }
        }

        public double ExtraValue
        {
            get
            {
                // The same conversion is applied to the field created as extraLabel, which
                // Validated also routes to OnEndItemChanged.
                return AppContext.UserSession.ConvertLength(((IValueEditor)this.extraLabel).Value);
            }
        }
    }
}
