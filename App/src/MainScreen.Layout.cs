/*
 * Builds the controls of the first tab and lays them out for the current orientation, scaling
 * every size and offset by DisplayMetrics.Factor. The LayoutEngine strip is created once and kept,
 * while the item list, the bottom panel and the panel's children are created anew on each call. In
 * portrait the strip sits across the top, the list fills the middle and a 62-unit panel holds the
 * save and cancel buttons. In landscape the strip moves to a right-hand column, a Selection column
 * takes the left, the save and cancel buttons are hidden and the panel shrinks to 32 units.
 * SecDisable, ShowGPSPosition and RefreshButtonImage run only after every control has been added.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Alignment = Resco.Controls.OutlookControls.Alignment;

namespace App
{
    public sealed partial class MainScreen : ScreenBase
    {
        void BuildLayout()
        {
            // Every position below is relative to the tab's client area, so the layout follows
            // whatever size firstTab has when this runs.
            Rectangle bounds = firstTab.ClientRectangle;

            firstTab.BackColor = DefaultBackground;

            if (contentView == null)
            {
                // The first call creates the strip and subscribes RefreshRequested. Later calls
                // take the else branch, so the handler is attached once however often the layout
                // is rebuilt.
                contentView = new LayoutEngine(formatter, dataModel, document, 1000);
                contentView.Location = new Point(bounds.Left, bounds.Top);
                // Portrait default is a full-width strip 32 units tall; with Factor 2 that is 64
                // pixels.
                contentView.Size = new Size(bounds.Width, 32 * DisplayMetrics.Factor);
                contentView.RefreshRequested += OnRefreshRequested;
                // Landscape overrides the portrait values with a 50-unit column on the right edge.
                // Its height stops 32 units short of the bottom, leaving room for the shortened
                // panel.
                if (!DisplayMetrics.IsPortrait)
                {
                    contentView.Location = new Point(bounds.Right - 50 * DisplayMetrics.Factor, bounds.Top);
                    contentView.Size = new Size(50 * DisplayMetrics.Factor, bounds.Height - 32 * DisplayMetrics.Factor);
                }
                firstTab.Controls.Add(contentView);
            }
            else
            {
                // On a rebuild the kept strip is only reattached by setting its Parent, which puts
                // it back into firstTab's Controls without creating it again.
                contentView.Parent = firstTab;
            }

            colorPalette = new ItemListView(AppContext.Profile.Headings.Format, AppContext.Profile.Translations.Current);
            colorPalette.Location = new Point(0, bounds.Top + 32 * DisplayMetrics.Factor);
            // The list's height subtracts 94 units, which is the 32-unit top strip plus the
            // 62-unit bottom panel. With Factor 1 and a height of 268, the list spans y 32 to 206
            // and the panel fills 206 to 268.
            colorPalette.Size = new Size(bounds.Width, bounds.Height - (32 * 2 + 30) * DisplayMetrics.Factor);
            colorPalette.AlternateBackground = false;
            colorPalette.RequestControls += colorPalette_RequestControls;
            colorPalette.RequestButtonImages += colorPalette_RequestButtonImages;
            colorPalette.RequestDetails += colorPalette_RequestDetails;
            colorPalette.AfterControlsCreate += colorPalette_AfterControlsCreate;
            colorPalette.ItemDoubleClick += colorPalette_ItemDoubleClick;
            colorPalette.SecondaryDoubleClick += colorPalette_SecondaryDoubleClick;
            colorPalette.ItemChanged += colorPalette_ItemChanged;
            colorPalette.ViewMode = ListViewMode.Details;
            InitializeSimpleMap();
            saveButton = new ActionButton();
            saveButton.BorderColor = Color.FromArgb(127, 127, 127);
            saveButton.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.Normal;
            saveButton.ForeColor = Color.White;
            saveButton.FocusedBorderColor = Color.Transparent;
            saveButton.BackColor = Color.FromArgb(51, 51, 51);
            // Hi-res screens use the full image, set through the VGA property when Leadtools is in
            // use and through ImageDefault otherwise. Other screens use the compact image. The GPS
            // button below follows the same three-way choice.
            if (DisplayMetrics.IsHiRes)
            {
                if (DisplayMetrics.UseLeadtools)
                {
                    saveButton.ImageVgaDefault = NavigationForm.Instance.CenterImage();
                }
                else
                {
                    saveButton.ImageDefault = NavigationForm.Instance.CenterImage();
                }
            }
            else
            {
                saveButton.ImageDefault = NavigationForm.Instance.CenterImageCompact();
            }
            // The y of 32 is inside the panel and places the button below the 32-unit status row
            // that holds the subtitle and GPS button.
            saveButton.Location = new Point(2 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            saveButton.BorderStyle = Resco.Controls.RescoBorderStyle.VistaButton;
            saveButton.BorderCornerSize = 4 * DisplayMetrics.Factor;
            saveButton.PressedBorderColor = Color.FromArgb(51, 51, 51);
            saveButton.PressedBackColor = Color.FromArgb(127, 127, 127);
            // The save and cancel buttons split the width. With Factor 1 and width 240, save spans
            // x 2 to 120 and cancel starts at 122 with width 116, ending at 238.
            saveButton.Size = new Size(bounds.Width / 2 - 2 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
            saveButton.VistaButtonInflate = new Size(-1, -1);
            saveButton.ImageAlignment = Alignment.TopCenter;
            saveButton.TextAlignment = Alignment.MiddleCenter;
            saveButton.Font = DisplayMetrics.ButtonFont;
            saveButton.ImageLocation = new Point(4 * DisplayMetrics.Factor, 0);
            saveButton.Click += saveButton_Click;
            subtitleLabel = new Resco.Controls.CommonControls.TransparentLabel();
            subtitleLabel.Font = DisplayMetrics.SmallFont;
            subtitleLabel.AutoSize = false;
            subtitleLabel.Location = new Point(2 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
            subtitleLabel.Size = new Size(bounds.Width - 66 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor); ;
            subtitleLabel.Text = "";
            backImageButton = new ImageButton();
            backImageButton.BackColor = Color.Transparent;
            backImageButton.BorderColor = Color.Transparent;
            backImageButton.FocusedBorderColor = Color.Transparent;
            backImageButton.PressedBorderColor = Color.Transparent;
            if (DisplayMetrics.IsHiRes)
            {
                if (DisplayMetrics.UseLeadtools)
                {
                    backImageButton.ImageVgaDefault = ImageResources4.GpsRed;
                }
                else
                {
                    backImageButton.ImageDefault = ImageResources4.GpsRed;
                }
            }
            else
            {
                backImageButton.ImageDefault = ImageResources4.GpsRedCompact;
            }
            // The GPS button is anchored 66 units from the right edge and is 64 units wide, which
            // leaves a 2-unit margin on the right.
            backImageButton.Location = new Point(bounds.Width - 66 * DisplayMetrics.Factor, 0);
            backImageButton.Size = new Size(64 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            backImageButton.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NoEvents;
            backImageButton.ImageAlignment = Alignment.MiddleLeft;
            backImageButton.TextAlignment = Alignment.MiddleRight;
            backImageButton.Font = DisplayMetrics.ButtonFont;
            backImageButton.Text = Strings.Get(98955);
            backImageButton.Enabled = false;
            backImageButton.Enabled = true;
            // The progress indicator shares the status row with the subtitle. It starts hidden
            // with Value 0.
            navigator = new ProgressIndicator();
            navigator.Location = new Point(2 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
            navigator.Size = new Size(bounds.Width - 4 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            navigator.Font = DisplayMetrics.SmallFont;
            navigator.ForeColor = Color.White;
            navigator.Value = 0;
            navigator.Visible = false;
            cancelButton = new ActionButton();
            cancelButton.BorderColor = Color.FromArgb(127, 127, 127);
            cancelButton.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.Normal;
            cancelButton.ForeColor = Color.White;
            cancelButton.FocusedBorderColor = Color.Transparent;
            cancelButton.BackColor = Color.FromArgb(51, 51, 51);
            cancelButton.Location = new Point(this.saveButton.Right + 2 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            cancelButton.BorderStyle = Resco.Controls.RescoBorderStyle.VistaButton;
            cancelButton.BorderCornerSize = 4 * DisplayMetrics.Factor;
            cancelButton.PressedBorderColor = Color.FromArgb(51, 51, 51);
            cancelButton.PressedBackColor = Color.FromArgb(127, 127, 127);
            cancelButton.Size = new Size(bounds.Width / 2 - 4 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
            cancelButton.VistaButtonInflate = new Size(-1, -1);
            cancelButton.ImageAlignment = Alignment.MiddleLeft;
            cancelButton.TextAlignment = Alignment.MiddleCenter;
            cancelButton.Font = DisplayMetrics.ButtonFont;
            cancelButton.ImageLocation = new Point(4 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            cancelButton.Tag = null;
            hintLabel = new Resco.Controls.CommonControls.TransparentLabel();
            hintLabel.Font = DisplayMetrics.SmallFont;
            // In portrait the four hint/value controls form a 208-unit block centred on the panel.
            // hintLabel spans W/2-104 to W/2-74 and nameInput runs on to W/2-4. valueLabel spans
            // W/2+4 to W/2+34 and valueInput runs on to W/2+104.
            hintLabel.Location = new Point(bounds.Width / 2 - 104 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
            hintLabel.Size = new Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            hintLabel.Text = labels[113];
            hintLabel.Visible = false;
            nameInput = new ValueField(hintLabel);
            nameInput.Location = new Point(bounds.Width / 2 - 74 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            nameInput.Size = new Size(35 * 2 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // Both value fields take their format and decimal count from the profile, so their
            // display matches the list's heading format.
            nameInput.Format = NavigationForm.Instance.Settings.Profile.Headings.Format;
            nameInput.Decimals = (int)NavigationForm.Instance.Settings.Profile.Precision.Digits;
            nameInput.ReadOnly = true;
            nameInput.Visible = false;
            valueLabel = new Resco.Controls.CommonControls.TransparentLabel();
            valueLabel.Font = DisplayMetrics.SmallFont;
            valueLabel.Location = new Point(bounds.Width / 2 + 4 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
            valueLabel.Size = new Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            valueLabel.Text = labels[114];
            valueLabel.Visible = false;
            valueInput = new ValueField(hintLabel);
            valueInput.Location = new Point(bounds.Width / 2 + (35 - 1) * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            valueInput.Size = new Size(35 * 2 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            valueInput.Format = NavigationForm.Instance.Settings.Profile.Headings.Format;
            valueInput.Decimals = (int)NavigationForm.Instance.Settings.Profile.Precision.Digits;
            valueInput.ReadOnly = true;
            valueInput.Visible = false;
            // The panel is placed at the list's Bottom, so its position follows whatever height
            // the list was given above. With Leadtools it gets a vertical grey gradient; otherwise
            // it gets a flat grey and any gradient is cleared.
            pageItem = new BrushStyle();
            pageItem.Location = new Point(0, colorPalette.Bottom);
            pageItem.Size = new Size(bounds.Width, 62 * DisplayMetrics.Factor);
            if (DisplayMetrics.UseLeadtools)
            {
                pageItem.GradientBackColor = new GradientColor(Color.FromArgb(229, 229, 229), Color.FromArgb(200, 200, 200), FillDirection.Vertical);
            }
            else
            {
                pageItem.BackColor = Color.FromArgb(200, 200, 200);
                pageItem.GradientBackColor = null;
            }
            // The save and cancel buttons are added to the panel only in portrait. In landscape
            // they are still created but never parented, and they are hidden below.
            if (DisplayMetrics.IsPortrait)
            {
                pageItem.Controls.Add(saveButton);
                pageItem.Controls.Add(cancelButton);
            }
            pageItem.Controls.Add(subtitleLabel);
            pageItem.Controls.Add(hintLabel);
            pageItem.Controls.Add(nameInput);
            pageItem.Controls.Add(valueLabel);
            pageItem.Controls.Add(valueInput);
            pageItem.Controls.Add(backImageButton);
            pageItem.Controls.Add(navigator);
            // In landscape the list sits between the two 50-unit side columns, at x 50 with width
            // W-100. The hint controls are chained left to right from x 70: with Factor 1,
            // nameInput spans 100 to 170, valueLabel starts at 174 and valueInput at 204.
            if (!DisplayMetrics.IsPortrait)
            {
                colorPalette.Location = new Point(50 * DisplayMetrics.Factor, bounds.Top);
                colorPalette.Size = new Size(bounds.Width - 100 * DisplayMetrics.Factor, bounds.Height - 32 * DisplayMetrics.Factor);
                subtitleLabel.Location = new Point(2 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
                // In landscape the subtitle widens to reach the GPS button's right edge, less 2
                // units.
                subtitleLabel.Size = new Size(backImageButton.Right - 2 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                subtitleLabel.AutoSize = false;
                hintLabel.Location = new Point(70 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
                nameInput.Location = new Point(hintLabel.Right, 4 * DisplayMetrics.Factor);
                valueLabel.Location = new Point(nameInput.Right + 4 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
                valueInput.Location = new Point(valueLabel.Right, 4 * DisplayMetrics.Factor);
                saveButton.Visible = false;
                cancelButton.Visible = false;
                // The left column replaces the hidden save button, and its ActionClick is routed
                // to the same saveButton_Click handler.
                parentView = new Selection(formatter);
                parentView.Location = new Point(0, bounds.Top);
                parentView.Size = new Size(50 * DisplayMetrics.Factor, bounds.Height - 32 * DisplayMetrics.Factor);
                parentView.ActionClick += saveButton_Click;
                // The panel is resized to 32 units and moved again after the list has been
                // resized, because the list's Bottom changed to H-32 and the panel has to follow
                // it.
                pageItem.Size = new Size(bounds.Width, 32 * DisplayMetrics.Factor);
                pageItem.Location = new Point(0, colorPalette.Bottom);
                firstTab.Controls.Add(parentView);
            }
            firstTab.Controls.Add(colorPalette);
            firstTab.Controls.Add(pageItem);
            // SecDisable receives the button that is actually visible in the current orientation:
            // cancelButton in portrait, or the left column's MainButton in landscape.
            if (DisplayMetrics.IsPortrait)
            {
                AppContext.Security.SecDisable(colorPalette, cancelButton, null, null);
            }
            else
            {
                AppContext.Security.SecDisable(colorPalette, parentView.MainButton, null, null);
            }
            // These calls come last so that they operate on controls that are already created and
            // added to the tab.
            ShowGPSPosition(StatusCode.Initial);

            RefreshButtonImage();
        }
    }
}
