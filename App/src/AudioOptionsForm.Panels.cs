/*
 * Builds the controls for two option pages of the form and keeps their enabled state in step with
 * a checkbox on each page. The connection page gets a checkbox and four rows, each a caption
 * beside an angle indicator, inside a group on a page panel. The confirm page gets a checkbox and
 * two rows, each a caption beside a value field. LoadSettingValues copies the stored alert
 * settings into the connection-page controls, so it must run after BuildPrimaryPanel has created
 * them. The two toggle handlers enable or disable each row from its checkbox.
 */
using System;
using System.Drawing;

namespace App
{
	 
	
	internal sealed partial class AudioOptionsForm : ScreenBase
	{
	
		 
		
		/// <summary>
		/// Lays out the connection page. All coordinates and sizes are in base units multiplied by
		/// DisplayMetrics.Factor, so the layout scales with the display.
		/// </summary>
		private void BuildPrimaryPanel()
		{
			// The first controls are placed against the page's own client area.
			Rectangle b = this.connectionPage.ClientRectangle;
			
			this.connectionPage.BackColor = 
ScreenBase.DefaultBackground;
			
			// The page panel is sized from the page bounds and holds the group. It is added to the
			// page and later registered.
			this.
				connectionPanel =
					this.CreatePagePanel(b);
			
			this.connectionPage.Controls.Add(
				this.connectionPanel);
			
			this.primaryGroup = 
new App.GroupPanel();
			
			this.primaryGroup.Location = new Point(
2 * 
DisplayMetrics.
Factor, b.Top + 2 * 
DisplayMetrics.
Factor);
			
			// Height 172 fits the last row: it starts at 142 and is 24 high, which reaches 166,
			// and a 6-unit bottom margin gives 172.
			this.primaryGroup.Size = new Size(
b.Width - 4 * 
DisplayMetrics.
Factor, 172 * 
DisplayMetrics.
Factor);
			
			// From here on, widths are measured inside the group rather than the page. The group
			// has already been sized, so its client area matches that size.
			b = this.primaryGroup.ClientRectangle;
			
			this.options = 
new App.ConfirmBox();
			
			this.options.Location = new Point(
6 * 
DisplayMetrics.
Factor, 6 * 
DisplayMetrics.
Factor);
			
			this.options.Size = new Size(
b.Width - 12 * 
DisplayMetrics.
Factor, 24 * 
DisplayMetrics.
Factor);
			
			this.options.Text = 
captions[34];
			
			// Every row is enabled or disabled from this checkbox.
			this.options.
CheckedChanged += 
this.OnPrimaryToggled;
			
			this.firstCaption = 
new App.CaptionLabel(true);
			
			// Captions sit 4 units below their indicator, which centres a 16-high label on a
			// 24-high row. The rows are 34 units apart: 40, 74, 108 and 142.
			this.firstCaption.Location = new Point(
6 * 
DisplayMetrics.
Factor, 44 * 
DisplayMetrics.
Factor);
			
			this.firstCaption.Size = new Size(
114 * 
DisplayMetrics.
Factor, 16 * 
DisplayMetrics.
Factor);
			
			this.firstCaption.Text = 
captions[35];
			
			this.firstIndicator = 
new App.AngleIndicator();
			
			this.firstIndicator.Location = new Point(
120 * 
DisplayMetrics.
Factor, 40 * 
DisplayMetrics.
Factor);
			
			// The indicator starts at x = 120 and keeps a 6-unit right margin. For example, with
			// Factor 1 and a group width of 300, it is 300 - 126 = 174 wide and ends at 294.
			this.firstIndicator.Size = new Size(
b.Width - 126 * 
DisplayMetrics.
Factor, 24 * 
DisplayMetrics.
Factor);
			
			this.firstIndicator.
Mode = 
App.EditMode.
Standard;
			
			// Without a parent host, the indicator falls back to no exponent instead of the host's
			// setting.
			if (parentHost != null)
			{
				
this.firstIndicator.Exponent = 
parentHost.
	Settings.Exponent;
			}
			else
			{
				
this.firstIndicator.Exponent = 
App.ExponentKind.
	None;
			}
			
			this.firstIndicator.
Decimals = 
0;
			
			this.secondCaption = 
new App.CaptionLabel(true);
			
			this.secondCaption.Location = new Point(
6 * 
DisplayMetrics.
Factor, 78 * 
DisplayMetrics.
Factor);
			
			this.secondCaption.Size = new Size(
114 * 
DisplayMetrics.
Factor, 16 * 
DisplayMetrics.
Factor);
			
			this.secondCaption.Text = 
captions[36];
			
			this.secondIndicator = 
new App.AngleIndicator();
			
			this.secondIndicator.Location = new Point(
120 * 
DisplayMetrics.
Factor, 74 * 
DisplayMetrics.
Factor);
			
			this.secondIndicator.Size = new Size(
b.Width - 126 * 
DisplayMetrics.
Factor, 24 * 
DisplayMetrics.
Factor);
			
			this.secondIndicator.
Mode = 
App.EditMode.
Standard;
			
			if (parentHost != null)
			{
				
this.secondIndicator.Exponent = 
parentHost.
	Settings.Exponent;
			}
			else
			{
				
this.secondIndicator.Exponent = 
App.ExponentKind.
	None;
			}
			
			this.secondIndicator.
Decimals = 
0;
			
			this.thirdCaption = 
new App.CaptionLabel(true);
			
			this.thirdCaption.Location = new Point(
6 * 
DisplayMetrics.
Factor, 112 * 
DisplayMetrics.
Factor);
			
			this.thirdCaption.Size = new Size(
114 * 
DisplayMetrics.
Factor, 16 * 
DisplayMetrics.
Factor);
			
			this.thirdCaption.Text = 
captions[37];
			
			this.thirdIndicator = 
new App.AngleIndicator();
			
			this.thirdIndicator.Location = new Point(
120 * 
DisplayMetrics.
Factor, 108 * 
DisplayMetrics.
Factor);
			
			this.thirdIndicator.Size = new Size(
b.Width - 126 * 
DisplayMetrics.
Factor, 24 * 
DisplayMetrics.
Factor);
			
			// The third and fourth indicators use Extended mode, while the first two use Standard.
			this.thirdIndicator.
Mode = 
App.EditMode.
Extended;
			
			if (parentHost != null)
			{
				
this.thirdIndicator.Exponent = 
parentHost.
	Settings.Exponent;
			}
			else
			{
				
this.thirdIndicator.Exponent = 
App.ExponentKind.
	None;
			}
			
			this.thirdIndicator.
Decimals = 
0;
			
			this.fourthCaption = 
new App.CaptionLabel(true);
			
			this.fourthCaption.Location = new Point(
6 * 
DisplayMetrics.
Factor, 146 * 
DisplayMetrics.
Factor);
			
			this.fourthCaption.Size = new Size(
114 * 
DisplayMetrics.
Factor, 16 * 
DisplayMetrics.
Factor);
			
			this.fourthCaption.Text = 
captions[38];
			
			this.fourthIndicator = 
new App.AngleIndicator();
			
			this.fourthIndicator.Location = new Point(
120 * 
DisplayMetrics.
Factor, 142 * 
DisplayMetrics.
Factor);
			
			this.fourthIndicator.Size = new Size(
b.Width - 126 * 
DisplayMetrics.
Factor, 24 * 
DisplayMetrics.
Factor);
			
			this.fourthIndicator.
Mode = 
App.EditMode.
Extended;
			
			if (parentHost != null)
			{
				
this.fourthIndicator.Exponent = 
parentHost.
	Settings.Exponent;
			}
			else
			{
				
this.fourthIndicator.Exponent = 
App.ExponentKind.
	None;
			}
			
			this.fourthIndicator.
Decimals = 
0;
			
			this.primaryGroup.Controls.Add(
				this.options);
			
			this.primaryGroup.Controls.Add(
				this.firstCaption);
			
			this.primaryGroup.Controls.Add(
				this.firstIndicator);
			
			this.primaryGroup.Controls.Add(
				this.secondCaption);
			
			this.primaryGroup.Controls.Add(
				this.secondIndicator);
			
			this.primaryGroup.Controls.Add(
				this.thirdCaption);
			
			this.primaryGroup.Controls.Add(
				this.thirdIndicator);
			
			this.primaryGroup.Controls.Add(
				this.fourthCaption);
			
			this.primaryGroup.Controls.Add(
				this.fourthIndicator);
			
			this.connectionPanel.Controls.Add(
				this.primaryGroup);
			
			// Only the connection panel is passed to RegisterPanel. The confirm page's group is
			// added to that page directly.
			this.RegisterPanel(
				this.connectionPanel);
		}
		
		 
		
		/// <summary>
		/// Gives the caption and indicator of all four rows the same enabled state as the checkbox,
		/// sets the hint text and marks the form as modified. The sender and event arguments are
		/// not read, so LoadSettingValues can call it with nulls.
		/// </summary>
		private void OnPrimaryToggled(object b, EventArgs c)
		{
			this.modified = true;
			
			// A hint is shown only while the option is on; otherwise it is cleared to an empty
			// string.
			if (this.options.Checked)
			{
				this.hintText = 
captions[29];
			}
			else
			{
				this.hintText = "";
			}
			
			this.firstCaption.Enabled = this.options.Checked;
			
			this.firstIndicator.Enabled = this.options.Checked;
			
			this.secondCaption.Enabled = this.options.Checked;
			
			this.secondIndicator.Enabled = this.options.Checked;
			
			this.thirdCaption.Enabled = this.options.Checked;
			
			this.thirdIndicator.Enabled = this.options.Checked;
			
			this.fourthCaption.Enabled = this.options.Checked;
			
			this.fourthIndicator.Enabled = this.options.Checked;
		}
		
		 
		
		/// <summary>
		/// Shows the stored alert settings in the connection-page controls. BuildPrimaryPanel must
		/// already have run, because every field used here is created there.
		/// </summary>
		private void LoadSettingValues()
		{
			this.options.
				Checked = 
					this.pageData.
					Alerts.Enabled;
			
			// Called directly so the rows' enabled state and the hint match the loaded checkbox
			// state, in case setting Checked raised no change event because the value was
			// unchanged.
			this.OnPrimaryToggled(null, null);
			
			// Each stored value is shown as the number it is (the indicator's Value is an angle in
			// radians), as SaveSettings reads it back.
			this.firstIndicator.
				Text = 
					this.pageData.
					Alerts.
					FirstValue.ToString();
			
			this.secondIndicator.
				Text = 
					this.pageData.
					Alerts.
					SecondValue.ToString();
			
			this.thirdIndicator.
				Text = 
					this.pageData.
					Alerts.
					ThirdValue.ToString();
			
			this.fourthIndicator.
				Text = 
					this.pageData.
					Alerts.
					FourthValue.ToString();
		}
		
		 
		
		/// <summary>
		/// Lays out the confirm page with the same scaled grid as the primary panel. It has two
		/// rows, at 40 and 74, under the checkbox.
		/// </summary>
		private void BuildSecondaryPanel()
		{
			Rectangle b = this.confirmPage.ClientRectangle;
			
			this.confirmPage.BackColor = 
ScreenBase.DefaultBackground;
			
			this.secondaryGroup = 
new App.GroupPanel();
			
			this.secondaryGroup.Location = new Point(
2 * 
DisplayMetrics.
Factor, b.Top + 2 * 
DisplayMetrics.
Factor);
			
			// Height 104 is the second row's bottom (74 + 24 = 98) plus a 6-unit margin.
			this.secondaryGroup.Size = new Size(
b.Width - 4 * 
DisplayMetrics.
Factor, 104 * 
DisplayMetrics.
Factor);
			
			b = this.secondaryGroup.ClientRectangle;
			
			this.secondaryOption = 
new App.ConfirmBox();
			
			this.secondaryOption.Location = new Point(
6 * 
DisplayMetrics.
Factor, 6 * 
DisplayMetrics.
Factor);
			
			this.secondaryOption.Size = new Size(
b.Width - 12 * 
DisplayMetrics.
Factor, 24 * 
DisplayMetrics.
Factor);
			
			this.secondaryOption.Text = 
captions[39];
			
			this.secondaryOption.
CheckedChanged += 
this.OnSecondaryToggled;
			
			this.lowerCaption = 
new App.CaptionLabel(true);
			
			this.lowerCaption.Location = new Point(
6 * 
DisplayMetrics.
Factor, 44 * 
DisplayMetrics.
Factor);
			
			this.lowerCaption.Size = new Size(
114 * 
DisplayMetrics.
Factor, 16 * 
DisplayMetrics.
Factor);
			
			this.lowerCaption.Text = 
captions[40];
			
			// Each value field is built with its caption label, which links the two controls.
			this.lowerField = 
new App.ValueField(
this.lowerCaption);
			
			this.lowerField.Location = new Point(
120 * 
DisplayMetrics.
Factor, 40 * 
DisplayMetrics.
Factor);
			
			this.lowerField.Size = new Size(
b.Width - 126 * 
DisplayMetrics.
Factor, 24 * 
DisplayMetrics.
Factor);
			
			((IValueEditor) 
this.lowerField).
Value = 0;
			
			// The limit comes from the parent host's settings when there is a host, and is None
			// otherwise. Value and Decimals are set through the IValueEditor interface.
			if (parentHost != null)
			{
				
this.lowerField.
Limit = 
parentHost.
Settings.
	Limit;
			}
			else
			{
				
this.lowerField.
	Limit = 
App.OptionLimit.
	None;
			}
			
			((IValueEditor) 
this.lowerField).
Decimals = 
0;
			
			this.upperCaption = 
new App.CaptionLabel(true);
			
			this.upperCaption.Location = new Point(
6 * 
DisplayMetrics.
Factor, 78 * 
DisplayMetrics.
Factor);
			
			this.upperCaption.Size = new Size(
114 * 
DisplayMetrics.
Factor, 16 * 
DisplayMetrics.
Factor);
			
			this.upperCaption.Text = 
captions[41];
			
			this.upperField = 
new App.ValueField(
this.upperCaption);
			
			this.upperField.Location = new Point(
120 * 
DisplayMetrics.
Factor, 74 * 
DisplayMetrics.
Factor);
			
			this.upperField.Size = new Size(
b.Width - 126 * 
DisplayMetrics.
Factor, 24 * 
DisplayMetrics.
Factor);
			
			((IValueEditor) 
this.upperField).
Value = 0;
			
			if (parentHost != null)
			{
				
this.upperField.
Limit = 
parentHost.
Settings.
	Limit;
			}
			else
			{
				
this.upperField.
	Limit = 
App.OptionLimit.
	None;
			}
			
			((IValueEditor) 
this.upperField).
Decimals = 
0;
			
			this.secondaryGroup.Controls.Add(
				this.secondaryOption);
			
			this.secondaryGroup.Controls.Add(
				this.lowerCaption);
			
			this.secondaryGroup.Controls.Add(
				this.lowerField);
			
			this.secondaryGroup.Controls.Add(
				this.upperCaption);
			
			this.secondaryGroup.Controls.Add(
				this.upperField);
			
			// The group goes straight onto the page, with no page panel and no RegisterPanel call.
			this.confirmPage.Controls.Add(
				this.secondaryGroup);
		}
		
		 
		
		/// <summary>
		/// Enables or disables only the two caption and field pairs. Unlike the primary handler, it
		/// does not set the modified flag or the hint text.
		/// </summary>
		private void OnSecondaryToggled(object b, EventArgs c)
		{
			this.lowerCaption.Enabled = this.secondaryOption.Checked;
			
			this.lowerField.Enabled = this.secondaryOption.Checked;
			
			this.upperCaption.Enabled = this.secondaryOption.Checked;
			
			this.upperField.Enabled = this.secondaryOption.Checked;
		}
	}
}
