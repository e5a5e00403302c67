/*
 * Lays out the scrollable options group on the finish page and then, on every call, loads the
 * saved settings and refreshes the form's state. When b is true, it creates a content panel and a
 * group holding five caption and drop-down rows, a sixth caption and drop-down row, a confirm box
 * and a read-only angle row. It places them for portrait first and moves them into side-by-side
 * rows when the display is not portrait. All positions are design units multiplied by
 * DisplayMetrics.Factor, so the layout scales with the display.
 */
using System.Drawing;
using System.Windows.Forms;
namespace App {
    internal sealed partial class AudioOptionsForm : ScreenBase {
      /// <summary>
      /// When b is false nothing is created or placed, and only the settings load and state refresh
      /// at the end run.
      /// </summary>
      private void BuildLayout(bool b)  {
        if (b) {
          Rectangle c = finishPage.ClientRectangle;
          finishPage.BackColor = ScreenBase.DefaultBackground;
          finishPanel = this.CreateContentPanel(c);
          finishPage.Controls.Add(finishPanel);
          // Extra vertical offset in design units for the rows below the fifth one; it is 30 in
          // portrait and is changed to 34 in the landscape block.
          int d = 30;
          optionsPanel = new GroupPanel();
          // The group is inset 2 units from the page edges, which is why its width is the page
          // width less 4 units.
          optionsPanel.Location = new Point(2*DisplayMetrics.Factor, c.Top + 2*DisplayMetrics.Factor);
          optionsPanel.Size = new Size(c.Width - 4*DisplayMetrics.Factor, 272*DisplayMetrics.Factor);
          // c is taken again after the group is sized, so every later width comes from the group's
          // client area and not from the page.
          c = optionsPanel.ClientRectangle;
          firstLabel = new CaptionLabel(true);
          firstLabel.Location = new Point(6*DisplayMetrics.Factor, 6*DisplayMetrics.Factor);
          firstLabel.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 16*DisplayMetrics.Factor);
          firstLabel.Text = captions[17];
          firstBox = new AmountComboBox();
          // In portrait each box sits 18 units below its 16-unit caption, and rows repeat every 50
          // units (6, 56, 106, 156).
          firstBox.Location = new Point(6*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          firstBox.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          secondLabel = new CaptionLabel(true);
          secondLabel.Location = new Point(6*DisplayMetrics.Factor, 56*DisplayMetrics.Factor);
          secondLabel.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 16*DisplayMetrics.Factor);
          secondLabel.Text = captions[50];
          secondBox = new AmountComboBox();
          secondBox.Location = new Point(6*DisplayMetrics.Factor, 74*DisplayMetrics.Factor);
          secondBox.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          thirdLabel = new CaptionLabel(true);
          thirdLabel.Location = new Point(6*DisplayMetrics.Factor, 106*DisplayMetrics.Factor);
          thirdLabel.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 16*DisplayMetrics.Factor);
          thirdLabel.Text = captions[31];
          thirdBox = new AmountComboBox();
          thirdBox.Location = new Point(6*DisplayMetrics.Factor, 124*DisplayMetrics.Factor);
          thirdBox.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          fourthLabel = new CaptionLabel(true);
          fourthLabel.Location = new Point(6*DisplayMetrics.Factor, 156*DisplayMetrics.Factor);
          fourthLabel.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 16*DisplayMetrics.Factor);
          fourthLabel.Text = captions[32];
          fourthBox = new AmountComboBox();
          fourthBox.Location = new Point(6*DisplayMetrics.Factor, 174*DisplayMetrics.Factor);
          fourthBox.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          // Only the fourth and fifth boxes get selection handlers here.
          fourthBox.SelectedIndexChanged += this.OnFourthBoxChanged;
          fifthLabel = new CaptionLabel(true);
          fifthLabel.Location = new Point(6*DisplayMetrics.Factor, 212*DisplayMetrics.Factor);
          // The fifth row puts its caption and box side by side: a 106-unit caption, then a box
          // from 112 whose width c.Width - 118 leaves a 6-unit right margin.
          fifthLabel.Size = new Size(106*DisplayMetrics.Factor, 16*DisplayMetrics.Factor);
          fifthLabel.Text = captions[13];
          fifthBox = new AmountComboBox();
          fifthBox.Location = new Point(112*DisplayMetrics.Factor, 208*DisplayMetrics.Factor);
          fifthBox.Size = new Size(c.Width - 118*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          fifthBox.SelectedIndexChanged += this.OnFifthBoxChanged;
          // Caps the open list at four 24-unit rows, for example 192 pixels when Factor is 2.
          fifthBox.MaxListHeight = 24*DisplayMetrics.Factor*4;
          this.FillFifthBox();
          sixthLabel = new CaptionLabel(true);
          // With d = 30 the sixth caption is at 242 units and its box at 238, so the box top sits
          // 4 units above the caption.
          sixthLabel.Location = new Point(6*DisplayMetrics.Factor, (212 + d)*DisplayMetrics.Factor);
          sixthLabel.Size = new Size(112*DisplayMetrics.Factor, 16*DisplayMetrics.Factor);
          sixthLabel.Text = captions[69];
          sixthBox = new AmountComboBox();
          sixthBox.Location = new Point(120*DisplayMetrics.Factor, (208 + d)*DisplayMetrics.Factor);
          sixthBox.Size = new Size(c.Width - 126*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          confirmBox = new ConfirmBox();
          confirmBox.Location = new Point(6*DisplayMetrics.Factor, (242 + d)*DisplayMetrics.Factor);
          confirmBox.Size = new Size(c.Width - 12*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          confirmBox.Text = captions[33];
          angleLabel = new CaptionLabel(true);
          angleLabel.Location = new Point(6*DisplayMetrics.Factor, (280 + d)*DisplayMetrics.Factor);
          angleLabel.Size = new Size(112*DisplayMetrics.Factor, 16*DisplayMetrics.Factor);
          angleLabel.Text = captions[72];
          angleIndicator = new AngleIndicator();
          angleIndicator.Location = new Point(120*DisplayMetrics.Factor, (276 + d)*DisplayMetrics.Factor);
          angleIndicator.Size = new Size(c.Width - 126*DisplayMetrics.Factor, 24*DisplayMetrics.Factor);
          // The angle row only displays a value, using the angle unit and number of decimals from
          // the current session's settings.
          angleIndicator.Mode = EditMode.ReadOnly;
          angleIndicator.AngleUnit = NavigationForm.Instance.Workspace.Session.AngleSettings.AngleUnit;
          angleIndicator.Decimals = (int) NavigationForm.Instance.Workspace.Session.DisplaySettings.AngleDecimals;
          // Outside portrait every caption is 120 units wide with its box starting at 126, and
          // rows repeat every 34 units. Each box top is 4 units above its caption, for example
          // caption 10 and box 6.
          if (!DisplayMetrics.IsPortrait) {
            firstLabel.Top = 10*DisplayMetrics.Factor; firstLabel.Width = 120*DisplayMetrics.Factor; firstBox.Top = 6*DisplayMetrics.Factor; firstBox.Left = 126*DisplayMetrics.Factor; firstBox.Width = c.Width - firstBox.Left - 6*DisplayMetrics.Factor;
            secondLabel.Top = 44*DisplayMetrics.Factor; secondLabel.Width = 120*DisplayMetrics.Factor; secondBox.Top = 40*DisplayMetrics.Factor; secondBox.Left = 126*DisplayMetrics.Factor; secondBox.Width = c.Width - secondBox.Left - 6*DisplayMetrics.Factor; thirdLabel.Top = 78*DisplayMetrics.Factor; thirdLabel.Width = 120*DisplayMetrics.Factor;
            thirdBox.Top = 74*DisplayMetrics.Factor; thirdBox.Left = 126*DisplayMetrics.Factor; thirdBox.Width = c.Width - thirdBox.Left - 6*DisplayMetrics.Factor; fourthLabel.Top = 112*DisplayMetrics.Factor; fourthLabel.Width = 120*DisplayMetrics.Factor;
            fourthBox.Top = 108*DisplayMetrics.Factor; fourthBox.Left = 126*DisplayMetrics.Factor; fourthBox.Width = c.Width - fourthBox.Left - 6*DisplayMetrics.Factor;
            // The landscape rows below the fifth sit 34 units lower, for example the sixth caption
            // at 146 + 34 = 180.
            d = 34;
            fifthLabel.Top = 146*DisplayMetrics.Factor; fifthBox.Width = 120*DisplayMetrics.Factor; fifthBox.Top = 142*DisplayMetrics.Factor; fifthBox.Left = 126*DisplayMetrics.Factor; fifthBox.Width = c.Width - fifthBox.Left - 6*DisplayMetrics.Factor;
            sixthLabel.Top = (146 + d)*DisplayMetrics.Factor; sixthLabel.Width = 120*DisplayMetrics.Factor; sixthBox.Top = (142 + d)*DisplayMetrics.Factor; sixthBox.Left = 126*DisplayMetrics.Factor; sixthBox.Width = c.Width - sixthBox.Left - 6*DisplayMetrics.Factor;
            confirmBox.Top = (176 + d)*DisplayMetrics.Factor; angleLabel.Top = (214 + d)*DisplayMetrics.Factor; angleLabel.Width = 120*DisplayMetrics.Factor;
            angleIndicator.Top = (210 + d)*DisplayMetrics.Factor; angleIndicator.Left = 126*DisplayMetrics.Factor; angleIndicator.Width = c.Width - sixthBox.Left - 6*DisplayMetrics.Factor;
            // The group becomes 236 units high, while the angle row starts at 244, so the
            // scrolling set below is still needed.
            optionsPanel.Height = (202 + d)*DisplayMetrics.Factor;
          }
          optionsPanel.Controls.Add(firstLabel);
          optionsPanel.Controls.Add(firstBox);
          optionsPanel.Controls.Add(secondLabel);
          optionsPanel.Controls.Add(secondBox);
          optionsPanel.Controls.Add(thirdLabel);
          optionsPanel.Controls.Add(thirdBox);
          optionsPanel.Controls.Add(fourthLabel);
          optionsPanel.Controls.Add(fourthBox);
          optionsPanel.Controls.Add(fifthLabel);
          optionsPanel.Controls.Add(fifthBox);
          optionsPanel.Controls.Add(sixthLabel);
          optionsPanel.Controls.Add(sixthBox);
          optionsPanel.Controls.Add(confirmBox);
          optionsPanel.Controls.Add(angleLabel);
          optionsPanel.Controls.Add(angleIndicator);
          finishPanel.Controls.Add(optionsPanel);
          // The check box and the angle row lie below the group's bottom: its content scrolls, as
          // the profile wizard's pages do (set once the group is placed, so its scroll bar shows).
          optionsPanel.AutoScroll = true;
          // The page is added only after the group and all its controls are in place.
          this.AddPage(finishPanel);
        }
        // These run whether or not the layout was just built, so settings are read back and state
        // refreshed on every call.
        this.LoadSettings();
        this.UpdateState();
      }
    }
}
