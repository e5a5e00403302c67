/*
 * Builds the controls of one tab page: a touch panel holding a group panel with four captioned
 * numeric fields and two flat toggles, all placed in units scaled by DisplayMetrics.Factor.
 * Display units and decimal places come from the navigation form's importer settings. Edits,
 * validations and toggles on these controls report to the owner through owner.NotifyChanged. The
 * interval field sets the lead field's step size, either when it loses focus or after its input
 * dialog returns OK. LeadValue and SizeValue read the current field values through
 * scaler.Chat.ToInternal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App {
internal sealed partial class CurvePanel : ScreenBase {
private void BuildLayout2() {
	// r starts as the tab page's client area and is reassigned to the content panel's client area,
	// so later widths are measured inside the group panel.
	Rectangle r=tabPage.ClientRectangle;
	tabPage.BackColor=ScreenBase.DefaultBackground;
	touchPanel=CreateTouchPanel(r);
	tabPage.Controls.Add(touchPanel);

	contentPanel=new GroupPanel();
	contentPanel.Location=new Point(2*DisplayMetrics.Factor,r.Top+2*DisplayMetrics.Factor);
	// The panel is inset 2 scaled units on each side, so it is 4 units narrower than the page;
	// with Factor 2 and a width of 480 it is 472 wide.
	contentPanel.Size=new Size(r.Width-4*DisplayMetrics.Factor,240*DisplayMetrics.Factor);
	r=contentPanel.ClientRectangle;

	nameLabel=new CaptionLabel(true);
	nameLabel.Location=new Point(6*DisplayMetrics.Factor,10*DisplayMetrics.Factor);
	nameLabel.Size=new Size(80*DisplayMetrics.Factor,16*DisplayMetrics.Factor);
	nameLabel.Text=labelTexts[27];

	leadMarker=new ExtraMarker(nameLabel);
	leadMarker.Location=new Point(86*DisplayMetrics.Factor,6*DisplayMetrics.Factor);
	// The field runs from x = 86 units to 6 units short of the right edge, hence the width r.Width
	// minus 92 units.
	leadMarker.Size=new Size(r.Width-92*DisplayMetrics.Factor,24*DisplayMetrics.Factor);
	leadMarker.Primary=NavigationForm.Instance.Importer.Items2.Units.Primary;
	leadMarker.AltUnit=NavigationForm.Instance.Importer.Items2.Units.Secondary;
	((IValueEditor)leadMarker).Decimals=(int)NavigationForm.Instance.Importer.Items2.Precision.Angle;
	((IValueEditor)leadMarker).InputMode=NumericMode.Integer;
	((IValueEditor)leadMarker).Step=10;
	((IValueEditor)leadMarker).Value=0;
	leadMarker.Validated+=OnNameValidated;
	leadMarker.TextChanged+=OnNameTextChanged;

	intervalLabel=new CaptionLabel(true);
	intervalLabel.Location=new Point(6*DisplayMetrics.Factor,44*DisplayMetrics.Factor);
	intervalLabel.Size=new Size(80*DisplayMetrics.Factor,16*DisplayMetrics.Factor);
	intervalLabel.Text=labelTexts[28];

	// The 0.001 minimum keeps the interval above zero, which matters because this value becomes
	// the lead field's step.
	intervalBox=new ValueField(intervalLabel);
	intervalBox.Location=new Point(86*DisplayMetrics.Factor,40*DisplayMetrics.Factor);
	intervalBox.Size=new Size(r.Width-92*DisplayMetrics.Factor,24*DisplayMetrics.Factor);
	intervalBox.Unit=NavigationForm.Instance.Importer.Items2.Units.Secondary;
	((IValueEditor)intervalBox).Decimals=(int)NavigationForm.Instance.Importer.Items2.Precision.Length;
	((IValueEditor)intervalBox).Minimum=0.001;
	((IValueEditor)intervalBox).UseMinimum=true;
	((IValueEditor)intervalBox).Value=10;
	((IValueEditor)intervalBox).InputMode=NumericMode.Decimal;
	((IValueEditor)intervalBox).EditRequested+=OnValueEditRequested;
	// Copying the step on focus loss keeps the lead field's step in line with values typed
	// directly into the interval field.
	intervalBox.LostFocus+=OnIntervalLostFocus;

	sizeLabel=new CaptionLabel(true);
	sizeLabel.Location=new Point(6*DisplayMetrics.Factor,78*DisplayMetrics.Factor);
	sizeLabel.Size=new Size(80*DisplayMetrics.Factor,16*DisplayMetrics.Factor);
	sizeLabel.Text=labelTexts[29];

	sizeBox=new ValueField(sizeLabel);
	sizeBox.Location=new Point(86*DisplayMetrics.Factor,74*DisplayMetrics.Factor);
	sizeBox.Size=new Size(78*DisplayMetrics.Factor,24*DisplayMetrics.Factor);
	sizeBox.Unit=NavigationForm.Instance.Importer.Items2.Units.Secondary;
	((IValueEditor)sizeBox).Decimals=(int)NavigationForm.Instance.Importer.Items2.Precision.Length;
	((IValueEditor)sizeBox).Minimum=0;
	((IValueEditor)sizeBox).UseMinimum=true;
	((IValueEditor)sizeBox).Value=1;
	sizeBox.Validated+=OnFieldValidated;
	sizeBox.TextChanged+=OnValueChanged;

	autoCheck=new Axis();
	autoCheck.Flat=true;
	// The toggle starts 69 units from the right edge and is 65 wide, which leaves a 4-unit margin.
	autoCheck.Location=new Point(r.Width-69*DisplayMetrics.Factor,74*DisplayMetrics.Factor);
	autoCheck.Size=new Size(65*DisplayMetrics.Factor,24*DisplayMetrics.Factor);
	autoCheck.Text="";
	((ICheckable)autoCheck).Checked=true;
	((ICheckable)autoCheck).CheckedChanged+=OnAutoCheckChanged;

	thresholdLabel=new CaptionLabel(true);
	thresholdLabel.Location=new Point(6*DisplayMetrics.Factor,112*DisplayMetrics.Factor);
	thresholdLabel.Size=new Size(80*DisplayMetrics.Factor,16*DisplayMetrics.Factor);
	thresholdLabel.Text=labelTexts[30];

	peerMarker=new ValueField(thresholdLabel);
	peerMarker.Location=new Point(86*DisplayMetrics.Factor,108*DisplayMetrics.Factor);
	peerMarker.Size=new Size(78*DisplayMetrics.Factor,24*DisplayMetrics.Factor);
	peerMarker.Unit=NavigationForm.Instance.Importer.Items2.Units.Secondary;
	((IValueEditor)peerMarker).Decimals=(int)NavigationForm.Instance.Importer.Items2.Precision.Length;
	((IValueEditor)peerMarker).Value=0;
	((IValueEditor)peerMarker).Minimum=0;
	((IValueEditor)peerMarker).UseMinimum=true;
	peerMarker.Validated+=OnFieldValidated;
	peerMarker.TextChanged+=OnValueChanged;

	peerAxis=new PeerHandle();
	peerAxis.Flat=true;
	peerAxis.Location=new Point(r.Width-69*DisplayMetrics.Factor,108*DisplayMetrics.Factor);
	peerAxis.Size=new Size(65*DisplayMetrics.Factor,24*DisplayMetrics.Factor);
	peerAxis.Text="";
	((ICheckable)peerAxis).Checked=true;
	((ICheckable)peerAxis).CheckedChanged+=OnAutoCheckChanged;

	// On wide screens the captions take a third of the width after a 12-unit margin; with a width
	// of 600 and Factor 2 that is (600-24)/3 = 192. The lead and interval fields then fill the
	// space from the caption to 6 units before the edge, and the two short fields move to sit 4
	// units left of their toggles.
	if(DisplayMetrics.Mode==DeviceModel.WideScreen) {
		int u2=(r.Width-12*DisplayMetrics.Factor)/3;
		nameLabel.Width=u2;
		leadMarker.Left=nameLabel.Right;
		leadMarker.Width=r.Width-6*DisplayMetrics.Factor-leadMarker.Left;

		intervalLabel.Width=nameLabel.Width;
		intervalBox.Left=leadMarker.Left;
		intervalBox.Width=leadMarker.Width;

		sizeBox.Left=autoCheck.Left-4*DisplayMetrics.Factor-sizeBox.Width;

		peerMarker.Left=autoCheck.Left-4*DisplayMetrics.Factor-peerMarker.Width;
	}

	// Children go into the content panel before it joins the touch panel, and AttachPanel comes
	// last, once the tree is complete.
	contentPanel.Controls.Add(nameLabel);
	contentPanel.Controls.Add(leadMarker);
	contentPanel.Controls.Add(intervalLabel);
	contentPanel.Controls.Add(intervalBox);
	contentPanel.Controls.Add(sizeLabel);
	contentPanel.Controls.Add(sizeBox);
	contentPanel.Controls.Add(autoCheck);
	contentPanel.Controls.Add(thresholdLabel);
	contentPanel.Controls.Add(peerMarker);
	contentPanel.Controls.Add(peerAxis);

	touchPanel.Controls.Add(contentPanel);

	AttachPanel(touchPanel);
}

public double LeadValue {
	get {
		// This reads the field at call time and converts it with scaler.Chat.ToInternal.
		return scaler.Chat.ToInternal(((IValueEditor)leadMarker).Value);
	}
}

public double SizeValue {
	get {
		return scaler.Chat.ToInternal(((IValueEditor)sizeBox).Value);
	}
}

/// <summary>
/// Both toggles share this handler.
/// </summary>
private void OnAutoCheckChanged(object b,EventArgs c) {
	owner.NotifyChanged();
}

private void OnValueChanged(object b,EventArgs c) {
	owner.NotifyChanged();
}

private void OnFieldValidated(object b,EventArgs c) {
	owner.NotifyChanged();
}

private void OnValueEditRequested(object b,EventArgs c) {
	// The dialog starts from ComputeValue(). On OK the interval takes the entered value, the lead
	// resets to 0 and its step becomes the new interval. On any other result the fields stay
	// unchanged.
	InputDialog d=new InputDialog(ComputeValue());
	if(NavigationForm.ShowModal(d)==DialogResult.OK) {
		((IValueEditor)intervalBox).Value=d.Value;
		((IValueEditor)leadMarker).Value=0;
		((IValueEditor)leadMarker).Step=((IValueEditor)intervalBox).Value;
	}
	// The dialog is disposed whatever result it returned.
	d.Dispose();
}

private void OnIntervalLostFocus(object b,EventArgs c) {
	((IValueEditor)leadMarker).Step=((IValueEditor)intervalBox).Value;
}

/// <summary>
/// Validation and text changes on the lead field also notify the owner.
/// </summary>
private void OnNameValidated(object b,EventArgs c) {
	owner.NotifyChanged();
}

private void OnNameTextChanged(object b,EventArgs c) {
	owner.NotifyChanged();
}

}
}
