/*
 * Builds this screen's controls: a group panel across the owning tab holding a title and two
 * labeled magnitude editors. Every offset and size is scaled by DisplayMetrics.Factor, and when
 * CanDo3d is false the title is hidden, the rows move up and the panel stretches to the tab's
 * bottom. Both editors take their level, EPSG code and postprocess setting from the navigation
 * form's session, so that session must be set before BuildLayout runs. Each editor's text change
 * or validation calls owner.EnableChecking.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    internal sealed partial class CurvePanel : ScreenBase
    {
        private void BuildLayout()
        {
            // rect first holds the tab's client area, which sets the panel's width, and is then
            // reassigned to the panel's own client area.
            Rectangle rect = ownerTab.ClientRectangle;
            ownerTab.BackColor = ScreenBase.DefaultBackground;

            mainPanel = new GroupPanel();
            // The panel is inset 2 units on the left and, through the width below, 2 on the right.
            // With Factor 2 on a 500-pixel tab it sits at x=4, is 492 wide and 480 tall.
            mainPanel.Location = new Point(2 * DisplayMetrics.Factor, rect.Top + 2 * DisplayMetrics.Factor);
            mainPanel.Size = new Size(rect.Width - 4 * DisplayMetrics.Factor, 240 * DisplayMetrics.Factor);

            // Child positions and widths below are measured against mainPanel's client area,
            // so their right edges follow mainPanel's width.
            rect = mainPanel.ClientRectangle;

            titleLabel = new CaptionLabel(true);
            titleLabel.Location = new Point(6 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            titleLabel.Size = new Size(rect.Width - 12 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            titleLabel.Text = labelTexts[32];

            nameLabel2 = new CaptionLabel(true);
            nameLabel2.Location = new Point(26 * DisplayMetrics.Factor, 30 * DisplayMetrics.Factor);
            nameLabel2.Size = new Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            nameLabel2.Text = labelTexts[33];

            primaryField = new Magnitude((Label)nameLabel2);
            // x = width - 106 units right-aligns the 100-unit editor with a 6-unit margin,
            // matching the title's side margins.
            primaryField.Location = new Point(rect.Width - 106 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            primaryField.Size = new Size(100 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            primaryField.Level = NavigationForm.Instance.Session.UserSettings.Level;
            ((IValueEditor)primaryField).EpsgCode = (int)NavigationForm.Instance.Session.ActiveCoordSys.Epsg;
            ((IValueEditor)primaryField).Value = 1d;
            primaryField.TextChanged += new EventHandler(OnTextChanged);
            primaryField.Validated += new EventHandler(OnFieldValidated2);
            primaryField.Postprocess = NavigationForm.Instance.Session.UserSettings.Postprocess;

            subtitleLabel = new CaptionLabel(true);
            subtitleLabel.Location = new Point(26 * DisplayMetrics.Factor, 64 * DisplayMetrics.Factor);
            subtitleLabel.Size = new Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            subtitleLabel.Text = labelTexts[34];

            endMagnitude = new Magnitude((Label)subtitleLabel);
            endMagnitude.Location = new Point(rect.Width - 106 * DisplayMetrics.Factor, 60 * DisplayMetrics.Factor);
            endMagnitude.Size = new Size(100 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            endMagnitude.Level = NavigationForm.Instance.Session.UserSettings.Level;
            ((IValueEditor)endMagnitude).EpsgCode = (int)NavigationForm.Instance.Session.ActiveCoordSys.Epsg;
            ((IValueEditor)endMagnitude).Value = 0.6666666666666666;
            endMagnitude.TextChanged += new EventHandler(OnTextChanged);
            endMagnitude.Validated += new EventHandler(OnFieldValidated2);
            endMagnitude.Postprocess = NavigationForm.Instance.Session.UserSettings.Postprocess;

            // degrade user interface
            if (!DisplayMetrics.CanDo3d)
            {
                titleLabel.Visible = false;
                // The title is hidden, so rows move up by 20 units. Each label stays 4 units below
                // its editor's top (10 against 6, 44 against 40), as in the full layout (30
                // against 26).
                nameLabel2.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
                primaryField.Top = 6 * DisplayMetrics.Factor;
                subtitleLabel.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
                endMagnitude.Top = 40 * DisplayMetrics.Factor;
                // This replaces the fixed 240-unit height, so the panel fills the tab to 4 units
                // above its bottom.
                mainPanel.Height = ownerTab.ClientRectangle.Height - mainPanel.Top - 4 * DisplayMetrics.Factor;
            }

            // combine controls
            mainPanel.Controls.Add(titleLabel);
            mainPanel.Controls.Add(nameLabel2);
            mainPanel.Controls.Add(primaryField);
            mainPanel.Controls.Add(subtitleLabel);
            mainPanel.Controls.Add(endMagnitude);

            ownerTab.Controls.Add(mainPanel);
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            // Both editing and leaving a field re-enable checking, so the owner sees every change.
            owner.EnableChecking();
        }

        private void OnFieldValidated2(object sender, EventArgs e)
        {
            owner.EnableChecking();
        }
    }
}
