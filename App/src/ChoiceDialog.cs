/////////////////////////////////////////////////////////////
//
// implementation of class ChoiceDialog
// Usage: Dialog for selecting one of three tracking methods.
//
/////////////////////////////////////////////////////////////

using Resco.Controls.AdvancedList;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    internal sealed partial class ChoiceDialog : ScreenBase
    {
        private GroupPanel groupPanel;
        private OptionButton stepsButton;
        private CaptionLabel stepsLabel;
        private OptionButton gpsButton;
        private CaptionLabel gpsLabel;
        private CaptionLabel trackNameLabel;
        private OptionButton pedestrianButton;
        private CaptionLabel pedestrianLabel;
        private string[] labelTexts;

        public ChoiceDialog(string trackName)
        {
            // Indices 0 to 7 of this text set are used below, so it must hold at least eight
            // entries.
            labelTexts = ResourceStrings.GetTexts(115);
            InitializeComponent(trackName);
        }

        private void InitializeComponent(string trackName)
        {
            base.SuspendLayout();
            // 
            // ChoiceDialog
            // 
            base.Caption = labelTexts[0];
            base.ShowCloseButton = false;
            Rectangle bounds = base.ContentBounds;
            this.BackColor = ScreenBase.DefaultBackground;
            // 
            // groupPanel
            // 
            groupPanel = new GroupPanel();
            groupPanel.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, bounds.Top + 2 * DisplayMetrics.Factor);
            groupPanel.Size = new System.Drawing.Size(bounds.Width - 4 * DisplayMetrics.Factor, 214 * DisplayMetrics.Factor);
            bounds = groupPanel.ClientRectangle;
            // 
            // gpsButton
            // 
            gpsButton = new OptionButton();
            gpsButton.Location = new Point(6 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            gpsButton.Size = new Size(bounds.Width - 12 * DisplayMetrics.Factor, 30 * DisplayMetrics.Factor);
            gpsButton.Clicked +=
                new EventHandler(OptionButton_Clicked);
            gpsButton.Text = labelTexts[3];
            gpsButton.ImageIndex = -1;
            gpsButton.drawingMode = DisplayMetrics.ButtonDrawingMode;
            gpsButton.Tag = GroupPanel.OptionTag;
            // 
            // gpsLabel
            // 
            gpsLabel = new CaptionLabel(false);
            gpsLabel.Location = new Point(34 * DisplayMetrics.Factor, 34 * DisplayMetrics.Factor);
            gpsLabel.Size = new Size(bounds.Width - 44 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            gpsLabel.Text = labelTexts[4];

            trackNameLabel = new CaptionLabel(true);
            trackNameLabel.Location = new Point(34 * DisplayMetrics.Factor, 50 * DisplayMetrics.Factor);
            trackNameLabel.Size = new Size(bounds.Width - 44 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            trackNameLabel.Text = Strings.Get(23720) + trackName + Strings.Get(2115);
            // 
            // stepsButton
            // 
            stepsButton = new OptionButton();
            stepsButton.Location = new Point(6 * DisplayMetrics.Factor, 76 * DisplayMetrics.Factor);
            stepsButton.Size = new Size(bounds.Width - 12 * DisplayMetrics.Factor, 30 * DisplayMetrics.Factor);
            stepsButton.Text = labelTexts[1];
            stepsButton.Clicked +=
                new EventHandler(OptionButton_Clicked);
            stepsButton.ImageIndex = -1;
            stepsButton.drawingMode = DisplayMetrics.ButtonDrawingMode;
            stepsButton.Tag = GroupPanel.OptionTag;
            // 
            // stepsLabel
            // 
            stepsLabel = new CaptionLabel(false);
            stepsLabel.Location = new Point(34 * DisplayMetrics.Factor, 104 * DisplayMetrics.Factor);
            stepsLabel.Size = new Size(bounds.Width - 44 * DisplayMetrics.Factor, 34 * DisplayMetrics.Factor);
            stepsLabel.Text = labelTexts[2];
            // 
            // pedestrianButton
            // 
            pedestrianButton = new OptionButton();
            pedestrianButton.Location = new Point(6 * DisplayMetrics.Factor, 146 * DisplayMetrics.Factor);
            pedestrianButton.Size = new Size(bounds.Width - 12 * DisplayMetrics.Factor, 30 * DisplayMetrics.Factor);
            pedestrianButton.Text = labelTexts[5];
            pedestrianButton.Clicked +=
                new EventHandler(OptionButton_Clicked);
            pedestrianButton.ImageIndex = -1;
            pedestrianButton.drawingMode = DisplayMetrics.ButtonDrawingMode;
            pedestrianButton.Tag = GroupPanel.OptionTag;

            // 
            // pedestrianLabel
            // 
            pedestrianLabel = new CaptionLabel(false);
            pedestrianLabel.Location = new Point(34 * DisplayMetrics.Factor, 174 * DisplayMetrics.Factor);
            pedestrianLabel.Size = new Size(bounds.Width - 44 * DisplayMetrics.Factor, 34 * DisplayMetrics.Factor);
            pedestrianLabel.Text = labelTexts[6];
            //
            // AddControls
            //
            if (!DisplayMetrics.IsPortrait)
            {
                gpsLabel.Top -= DisplayMetrics.Factor;
                trackNameLabel.Top = gpsLabel.Top;
                gpsLabel.Height = 16 * DisplayMetrics.Factor;
                gpsLabel.Width = 100 * DisplayMetrics.Factor;
                gpsLabel.Text = labelTexts[7];
                trackNameLabel.Left = gpsLabel.Right + 2 * DisplayMetrics.Factor;
                trackNameLabel.Left = (int)(CreateGraphics().MeasureString(gpsLabel.Text, gpsLabel.Font).Width + gpsLabel.Left + 4 * DisplayMetrics.Factor);
                trackNameLabel.Height = 16 * DisplayMetrics.Factor;
                trackNameLabel.Width = bounds.Width - 2 * DisplayMetrics.Factor - trackNameLabel.Left;

                stepsButton.Top = gpsLabel.Top + 25 * DisplayMetrics.Factor;
                stepsLabel.Top = stepsButton.Top + 27 * DisplayMetrics.Factor;
                stepsLabel.Height = 16 * DisplayMetrics.Factor;

                pedestrianButton.Top = stepsLabel.Top + 25 * DisplayMetrics.Factor;
                pedestrianLabel.Top = pedestrianButton.Top + 27 * DisplayMetrics.Factor;
                pedestrianLabel.Height = 16 * DisplayMetrics.Factor;

                groupPanel.Height = bounds.Height - groupPanel.Top - 4 * DisplayMetrics.Factor;
                groupPanel.AddSeparator(gpsLabel.Top + 20 * DisplayMetrics.Factor);
                groupPanel.AddSeparator(stepsLabel.Top + 20 * DisplayMetrics.Factor);
            }
            else
            {
                groupPanel.AddSeparator(72 * DisplayMetrics.Factor);
                groupPanel.AddSeparator(142 * DisplayMetrics.Factor);
            }
            groupPanel.Controls.Add(gpsButton);
            groupPanel.Controls.Add(trackNameLabel);
            groupPanel.Controls.Add(gpsLabel);
            groupPanel.Controls.Add(stepsButton);
            groupPanel.Controls.Add(stepsLabel);
            groupPanel.Controls.Add(pedestrianButton);
            groupPanel.Controls.Add(pedestrianLabel);
            Controls.Add(groupPanel);

            base.ResumeLayout();
            Load +=
                new EventHandler(ChoiceDialog_Load);
        }

        /// <summary>
        /// Resets the cursor to the default, in case a wait cursor is still showing when the dialog
        /// appears.
        /// </summary>
        private void ChoiceDialog_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void OptionButton_Clicked(object sender, EventArgs e)
        {
            // Each option maps to its own DialogResult: GPS is OK, steps is Cancel, pedestrian is
            // Retry. Callers read these values, so changing the mapping changes the chosen
            // tracking method.
            if (stepsButton.IsSelected)
            {
                base.DialogResult = DialogResult.Cancel;
            }
            else if (gpsButton.IsSelected)
            {
                base.DialogResult = DialogResult.OK;
            }
            else if (pedestrianButton.IsSelected)
            {
                base.DialogResult = DialogResult.Retry;
            }

            // Any click closes the dialog at once, so a selection takes effect without a confirm
            // step.
            Close();
        }

    }
}
