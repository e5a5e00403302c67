/*
 * Builds the two pages of the detail screen: a primary page with three five-character text inputs
 * and two combo boxes of two items each, and a secondary page with two length editors and a rate
 * editor. Each builder takes a create flag. When it is true, the builder lays out its controls in
 * units scaled by DisplayMetrics.Factor and nests them in a GroupPanel inside a container made by
 * the base class, which then registers that container. BuildPrimaryView copies the customer record
 * into its controls on every call, so a call with create true must come before any call with
 * false. BuildSecondaryView loads its values only while creating its controls.
 */
using System.Windows.Forms;
using System.Drawing;

namespace App
{
	internal sealed partial class DetailScreen : ScreenBase
	{
		/// <summary>
		/// With create false this only reloads values into controls stored by an earlier call with
		/// create true; before that call the control fields are unset.
		/// </summary>
		private void BuildPrimaryView(bool create)
		{
			if (create) {
				// bounds first holds the page's client area to size the container. It is then
				// reassigned to the group's client area, so the right-aligned inputs are placed
				// from the group's own width.
				Rectangle bounds = primaryPage.ClientRectangle;
				primaryPage.BackColor = ScreenBase.DefaultBackground;
				primaryContainer = base.CreateContainer(bounds);
				primaryPage.Controls.Add(primaryContainer);
				primaryGroup = new GroupPanel();
				primaryGroup.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				// The group is inset 2 units on each side, so its width is the page width minus 4
				// units. Its 172-unit height holds five rows spaced 34 units apart, starting at 6.
				primaryGroup.Size = new System.Drawing.Size(bounds.Width - 4 * DisplayMetrics.Factor, 172 * DisplayMetrics.Factor);
				bounds = primaryGroup.ClientRectangle;
				firstValueLabel = new CaptionLabel(true);
				firstValueLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
				firstValueLabel.Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				firstValueLabel.Text = labels[49];
				firstValueBox = new InputBox(firstValueLabel);
				// This right-aligns the box with a 6-unit margin: left = group width - (60 + 6)
				// units. For example, with Factor 1 and a 230-wide group, x = 164.
				firstValueBox.Location = new System.Drawing.Point(bounds.Width - 66 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
				firstValueBox.Size = new System.Drawing.Size(60 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				firstValueBox.MaxLength = 5;
				secondValueLabel = new CaptionLabel(true);
				secondValueLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
				secondValueLabel.Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				secondValueLabel.Text = labels[50];
				secondValueBox = new InputBox(secondValueLabel);
				secondValueBox.Location = new System.Drawing.Point(bounds.Width - 66 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
				secondValueBox.Size = new System.Drawing.Size(60 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				secondValueBox.MaxLength = 5;
				thirdValueLabel = new CaptionLabel(true);
				thirdValueLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
				thirdValueLabel.Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				thirdValueLabel.Text = labels[51];
				thirdValueBox = new InputBox(thirdValueLabel);
				thirdValueBox.Location = new System.Drawing.Point(bounds.Width - 66 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
				thirdValueBox.Size = new System.Drawing.Size(60 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				thirdValueBox.MaxLength = 5;
				optionLabel = new CaptionLabel(true);
				optionLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 112 * DisplayMetrics.Factor);
				optionLabel.Size = new System.Drawing.Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				optionLabel.Text = labels[52];
				optionComboBox = new AmountComboBox();
				optionComboBox.Location = new System.Drawing.Point(92 * DisplayMetrics.Factor, 108 * DisplayMetrics.Factor);
				optionComboBox.Size = new System.Drawing.Size(bounds.Width - 98 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				// The order in which items are added fixes their indexes. Index 0 and index 1 are
				// what the OptionEnabled mapping below relies on.
				int firstOption = optionComboBox.Items.Add(labels[53]);
				int secondOption = optionComboBox.Items.Add(labels[54]);
				unitLabel = new CaptionLabel(true);
				unitLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 146 * DisplayMetrics.Factor);
				unitLabel.Size = new System.Drawing.Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				unitLabel.Text = labels[118];
				unitComboBox = new AmountComboBox();
				unitComboBox.Location = new System.Drawing.Point(132 * DisplayMetrics.Factor, 142 * DisplayMetrics.Factor);
				unitComboBox.Size = new System.Drawing.Size(bounds.Width - 138 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				int firstUnit = unitComboBox.Items.Add(labels[119]);
				int secondUnit = unitComboBox.Items.Add(labels[120]);
				// In wide-screen mode the option combo takes the unit combo's left edge and width,
				// so the two line up. In other modes it starts at 92 units and is 6 units wider.
				if (DisplayMetrics.Mode == DeviceModel.WideScreen) {
					optionComboBox.Left = unitComboBox.Left;
					optionComboBox.Width = unitComboBox.Width;
				}
				primaryGroup.Controls.Add(firstValueLabel);
				primaryGroup.Controls.Add(firstValueBox);
				primaryGroup.Controls.Add(secondValueLabel);
				primaryGroup.Controls.Add(secondValueBox);
				primaryGroup.Controls.Add(thirdValueLabel);
				primaryGroup.Controls.Add(thirdValueBox);
				primaryGroup.Controls.Add(optionLabel);
				primaryGroup.Controls.Add(optionComboBox);
				primaryGroup.Controls.Add(unitLabel);
				primaryGroup.Controls.Add(unitComboBox);
				// The group joins the container only after all its children have been added.
				primaryContainer.Controls.Add(primaryGroup);
				// The finished container is handed to the base class once it is fully populated.
				base.RegisterContainer(primaryContainer);
			}
			// This runs on every call, so reopening the view reloads the record's values and
			// replaces any text the user typed.
			firstValueBox.Text = AppState.SessionData.CustomerRecord.FirstValue;
			secondValueBox.Text = AppState.SessionData.CustomerRecord.SecondValue;
			thirdValueBox.Text = AppState.SessionData.CustomerRecord.ThirdValue;
			// true selects index 0, the first item added (labels[53]); false selects index 1.
			if (AppState.SessionData.CustomerRecord.OptionEnabled) {
				optionComboBox.SelectedIndex = 0;
			} else {
				optionComboBox.SelectedIndex = 1;
			}
			// Only PlotUnit.Alternate selects the second unit item. The early return skips the
			// default below, and every other value ends at index 0.
			if (AppState.SessionData.CustomerRecord.PlotUnit == PlotUnit.Alternate) {
				unitComboBox.SelectedIndex = 1;
				return;
			}
			unitComboBox.SelectedIndex = 0;
		}
		/// <summary>
		/// Both controls and values are set only when create is true. A call with false does
		/// nothing, so later changes in AppState are not reflected here.
		/// </summary>
		private void BuildSecondaryView(bool create)
		{
			if (create) {
				Rectangle bounds = secondaryPage.ClientRectangle;
				secondaryPage.BackColor = ScreenBase.DefaultBackground;
				secondaryContainer = base.CreateContainer(bounds);
				secondaryPage.Controls.Add(secondaryContainer);
				secondaryGroup = new GroupPanel();
				secondaryGroup.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				// The 104-unit height holds three rows at offsets 6, 40 and 74, each 24 units
				// tall, so the last row ends at 98 units.
				secondaryGroup.Size = new System.Drawing.Size(bounds.Width - 4 * DisplayMetrics.Factor, 104 * DisplayMetrics.Factor);
				bounds = secondaryGroup.ClientRectangle;
				firstAmountLabel = new CaptionLabel(true);
				// Offsets here are measured from the top of the group's client area, which this
				// method reads through bounds.Top.
				firstAmountLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, bounds.Top + 10 * DisplayMetrics.Factor);
				firstAmountLabel.Size = new System.Drawing.Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				firstAmountLabel.Text = labels[85];
				firstAmountEditor = new LabelledEditor(firstAmountLabel);
				// The editors are 80 units wide with a 6-unit right margin, so left = group width
				// - 86 units.
				firstAmountEditor.Location = new System.Drawing.Point(bounds.Width - 86 * DisplayMetrics.Factor, bounds.Top + 6 * DisplayMetrics.Factor);
				firstAmountEditor.Size = new System.Drawing.Size(80 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				// Both amount editors take the same unit index, cast from the product keys'
				// LengthUnit. They also share the order header's decimal places.
				firstAmountEditor.UnitIndex = (int)AppState.SessionData.ProductKeys.LengthUnit;
				firstAmountEditor.InputMode = EditMode.Length;
				firstAmountEditor.DecimalPlaces = AppState.SessionData.OrderHeader.DecimalPlaces;
				// The value is assigned after the unit, input mode and decimal places have been
				// set on the editor.
				firstAmountEditor.Value = AppState.ExportColumns.FirstAmount;
				secondAmountLabel = new CaptionLabel(true);
				secondAmountLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, bounds.Top + 44 * DisplayMetrics.Factor);
				secondAmountLabel.Size = new System.Drawing.Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				secondAmountLabel.Text = labels[86];
				secondAmountEditor = new LabelledEditor(secondAmountLabel);
				secondAmountEditor.Location = new System.Drawing.Point(bounds.Width - 86 * DisplayMetrics.Factor, bounds.Top + 40 * DisplayMetrics.Factor);
				secondAmountEditor.Size = new System.Drawing.Size(80 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				secondAmountEditor.UnitIndex = (int)AppState.SessionData.ProductKeys.LengthUnit;
				secondAmountEditor.InputMode = EditMode.Length;
				secondAmountEditor.DecimalPlaces = AppState.SessionData.OrderHeader.DecimalPlaces;
				secondAmountEditor.Value = AppState.ExportColumns.SecondAmount;
				rateLabel = new CaptionLabel(true);
				rateLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, bounds.Top + 78 * DisplayMetrics.Factor);
				rateLabel.Size = new System.Drawing.Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				rateLabel.Text = labels[87];
				rateEditor = new ValueField(rateLabel);
				rateEditor.Location = new System.Drawing.Point(bounds.Width - 86 * DisplayMetrics.Factor, bounds.Top + 74 * DisplayMetrics.Factor);
				rateEditor.Size = new System.Drawing.Size(80 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				((IValueEditor)rateEditor).UnitIndex = (int)AppState.SessionData.ProductKeys.RateUnit;
				// The scale comes from the order header's RateScale, and the unit comes from the
				// product keys' RateUnit.
				rateEditor.Scale = AppState.SessionData.OrderHeader.RateScale;
				((IValueEditor)rateEditor).Value = AppState.ExportColumns.Rate;
				secondaryGroup.Controls.Add(firstAmountLabel);
				secondaryGroup.Controls.Add(firstAmountEditor);
				secondaryGroup.Controls.Add(secondAmountLabel);
				secondaryGroup.Controls.Add(secondAmountEditor);
				secondaryGroup.Controls.Add(rateLabel);
				secondaryGroup.Controls.Add(rateEditor);
				secondaryContainer.Controls.Add(secondaryGroup);
				// Registration happens only on the create path, mirroring the primary page.
				base.RegisterContainer(secondaryContainer);
			}
		}
	}
}
