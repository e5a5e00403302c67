/*
 * Builds the first tab page of the screen: it creates each control, sizes it in units multiplied
 * by DisplayMetrics.Factor and wires its events to the screen's handlers. Every control is first
 * placed for a portrait layout. When the display is not portrait, the same controls are moved into
 * a landscape arrangement and a footer panel is added. The method reads fields that must already
 * be set, such as presenter, settingsProvider, navigator, labels, seriesSource, currentEntry,
 * showCatalog and isCompact, and it assigns the control fields the rest of the screen works with.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Resco.Controls.CommonControls;
using Resco.Controls.AdvancedList;
using Resco.Controls.ProgressBar;
using App;

namespace App
{
	internal sealed partial class CheckoutScreen : ScreenBase
	{
		
		/// <summary>
		/// Positions chain from earlier controls' Bottom and Right, so the order of creation
		/// matters: moving a step can leave a control placed against an unset or stale edge.
		/// </summary>
		private void BuildLayout()
		{
			// Every absolute position is taken from the tab page's client rectangle, so this must
			// be read before anything is laid out.
			System.Drawing.Rectangle clientArea = firstTabPage.ClientRectangle;
			
			firstTabPage.BackColor = System.Drawing.Color.White;
			headerBar = new LayoutEngine(presenter.Profile, settingsProvider, navigator, 1000);
			headerBar.Location = new System.Drawing.Point(clientArea.Left, clientArea.Top);
			// The header height scales with the factor; at Factor 2 it is 64 pixels, and the
			// controls below start at 64 plus their own scaled offsets.
			headerBar.Size = new System.Drawing.Size(clientArea.Width, 32 * DisplayMetrics.Factor);
			headerBar.RefreshRequested += new System.EventHandler(OnRefreshRequested);
			
			firstTabPage.Controls.Add(headerBar);
			captionLabel = new CaptionLabel(false);
			captionLabel.Text = labels[10];
			curveSeries = new CurveSeries(presenter, captionLabel);
			// The picker, icon and value display share a row 2 units under the header, so they all
			// derive Y from headerBar.Bottom.
			curveSeries.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, headerBar.Bottom + 2 * DisplayMetrics.Factor);
			curveSeries.Size = new System.Drawing.Size(110 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			curveSeries.ValueChanged += new System.EventHandler(OnCurveSeriesValueChanged);
			curveSeries.Source = seriesSource;
			curveSeries.AutoSelect = true;
			iconPicture = new System.Windows.Forms.PictureBox();
			iconPicture.Location = new System.Drawing.Point(122 * DisplayMetrics.Factor, headerBar.Bottom + 2 * DisplayMetrics.Factor);
			iconPicture.Size = new System.Drawing.Size(24 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			iconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			iconPicture.Image = ImageResources4.Icon;
			// The third and fourth constructor arguments are passed as null, and the cast on the
			// first of them selects the constructor overload.
			colorScheme = new ColorScheme(navigator, settingsProvider, (DataImporter)null, null);
			colorScheme.Location = new System.Drawing.Point(clientArea.Width - 92 * DisplayMetrics.Factor, headerBar.Bottom + 2 * DisplayMetrics.Factor);
			colorScheme.Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			colorScheme.Title = NavigationForm.Instance.Context.Profile.Headings.Title;
			colorScheme.Precision = (int)NavigationForm.Instance.Context.Profile.Formats.Precision;
			colorScheme.Value = navigator.CurrentValue;
			// In compact mode the value display is still created and added but stays hidden.
			colorScheme.Visible = !isCompact;
			WizardHost = new ItemListView(presenter.Profile.Headings.Title, presenter.Profile.Translations.ListTitle);
			// The list and the catalog below get identical bounds and opposite Visible values
			// driven by showCatalog, so exactly one of them occupies this slot.
			WizardHost.Location = new System.Drawing.Point(0, headerBar.Bottom + 28 * DisplayMetrics.Factor);
			WizardHost.Size = new System.Drawing.Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
			WizardHost.SelectionChanged += new SelectionChangedHandler(OnListSelectionChanged);
			WizardHost.ValueChanged += new CallbackQueue(OnListValueChanged);
			WizardHost.ItemActivated += new System.EventHandler(OnListItemActivated);
			WizardHost.ListRefreshed += new System.EventHandler(OnListRefreshed);
			WizardHost.ItemAdded += new CallbackQueue(OnListItemAdded);
			WizardHost.ItemRemoved += new CallbackQueue(OnListItemRemoved);
			WizardHost.ItemTapped += new ItemEventHandler(OnListItemTapped);
			WizardHost.Closed += new ClosedHandler(OnListClosed);
			WizardHost.Visible = !showCatalog;
			catalogView = new CatalogSource();
			catalogView.ShowBorder = false;
			catalogView.Location = new System.Drawing.Point(0, headerBar.Bottom + 28 * DisplayMetrics.Factor);
			catalogView.Size = new System.Drawing.Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
			catalogView.Style = presenter.UserSession.PrimaryStyle;
			catalogView.DoubleClick += new System.EventHandler(OnCatalogDoubleClick);
			catalogView.Visible = showCatalog;
			// A zoom level is used only when it lies from 1 to 5 inclusive; anything else, such as
			// 0.5 or 8, falls back to 1.
			if (presenter.UserSession.ZoomLevel >= 1f)
			{
				if (presenter.UserSession.ZoomLevel <= 5f)
				{
					catalogView.Zoom = presenter.UserSession.ZoomLevel;
				}
				else
				{
					catalogView.Zoom = 1f;
				}
			}
			else
			{
				catalogView.Zoom = 1f;
			}
			// None and Auto carry over unchanged, and every other receiver value becomes Manual.
			if (presenter.UserSession.Receiver == ReceiverModel.None)
			{
				catalogView.Receiver = ReceiverModel.None;
			}
			else
			{
				if (presenter.UserSession.Receiver == ReceiverModel.Auto)
				{
					catalogView.Receiver = ReceiverModel.Auto;
				}
				else
				{
					catalogView.Receiver = ReceiverModel.Manual;
				}
			}
			firstButton = new ActionButton();
			// The three buttons sit right of the list with 1-unit gaps. Their widths of 30F-1, 30F
			// and 30F-1 plus the two gaps total 90F, so at Factor 1 the strip runs from 150 to
			// 240.
			firstButton.Location = new System.Drawing.Point(WizardHost.Right, WizardHost.Top);
			firstButton.Size = new System.Drawing.Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
			firstButton.Click += new System.EventHandler(OnFirstButtonClick);
			// Each Update call runs after its button's Click handler is attached, so the button's
			// initial state is set once it is fully wired.
			UpdateFirstButton();
			secondButton = new ActionButton();
			secondButton.Location = new System.Drawing.Point(firstButton.Right + 1, WizardHost.Top);
			secondButton.Size = new System.Drawing.Size(30 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			secondButton.Click += new System.EventHandler(OnSecondButtonClick);
			UpdateSecondButton();
			thirdButton = new ActionButton();
			thirdButton.Location = new System.Drawing.Point(secondButton.Right + 1, WizardHost.Top);
			thirdButton.Size = new System.Drawing.Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
			thirdButton.Click += new System.EventHandler(OnThirdButtonClick);
			UpdateThirdButton();
			// High-resolution displays get the large image set and others the small one; in both
			// cases the bottom button uses the secondary style while the other two use the primary
			// style.
			if (DisplayMetrics.IsHighResolution)
			{
				topToolButton = new ActionButton2(presenter.UserSession.PrimaryStyle, ImageResources4.FirstButtonLarge, ImageResources4.FirstButtonLargePressed, ImageResources4.FirstButtonLargeDisabled);
				middleToolButton = new ActionButton2(presenter.UserSession.PrimaryStyle, ImageResources4.SecondButtonLarge, ImageResources4.SecondButtonLargePressed, ImageResources4.SecondButtonLargeDisabled);
				bottomToolButton = new ActionButton2(presenter.UserSession.SecondaryStyle, ImageResources4.ThirdButtonLarge, ImageResources4.ThirdButtonLargePressed, ImageResources4.ThirdButtonLargeDisabled);
			}
			else
			{
				topToolButton = new ActionButton2(presenter.UserSession.PrimaryStyle, ImageResources4.FirstButtonSmall, ImageResources4.FirstButtonSmallPressed, ImageResources4.FirstButtonSmallDisabled);
				middleToolButton = new ActionButton2(presenter.UserSession.PrimaryStyle, ImageResources4.SecondButtonSmall, ImageResources4.SecondButtonSmallPressed, ImageResources4.SecondButtonSmallDisabled);
				bottomToolButton = new ActionButton2(presenter.UserSession.SecondaryStyle, ImageResources4.ThirdButtonSmall, ImageResources4.ThirdButtonSmallPressed, ImageResources4.ThirdButtonSmallDisabled);
			}
			// Tool buttons stack under the first button and overlap by 1 pixel, both vertically
			// and with the list's right edge, so shared borders draw once.
			topToolButton.Location = new System.Drawing.Point(WizardHost.Right - 1, firstButton.Bottom);
			middleToolButton.Location = new System.Drawing.Point(WizardHost.Right - 1, topToolButton.Bottom - 1);
			bottomToolButton.Location = new System.Drawing.Point(WizardHost.Right - 1, middleToolButton.Bottom - 1);
			cursorOverlay = new Clock(1);
			cursorOverlay.Size = new System.Drawing.Size(50 * DisplayMetrics.Factor, 50 * DisplayMetrics.Factor);
			cursorOverlay.Click += new System.EventHandler(OnClockClick);
			// The clock sits at the lower left of the catalog, 2 units above its bottom edge, so
			// it must be placed after catalogView has its final portrait size.
			cursorOverlay.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, catalogView.Bottom - cursorOverlay.Size.Height - 2 * DisplayMetrics.Factor);
			// The clock is shown only when both the session and the settings allow it.
			cursorOverlay.Visible = presenter.UserSession.ShowClock && settingsProvider.ClockEnabled;
			cursorOverlay.Style = presenter.UserSession.ClockStyle;
			cursorOverlay.Format = presenter.UserSession.ClockFormat;
			progressIndicator = new ProgressIndicator();
			// The progress bar starts hidden at zero, spanning the full width directly under the
			// list.
			progressIndicator.Location = new System.Drawing.Point(0, WizardHost.Bottom);
			progressIndicator.Size = new System.Drawing.Size(clientArea.Width, 15 * DisplayMetrics.Factor);
			progressIndicator.Value = 0;
			progressIndicator.Visible = false;
			firstTabPage.Controls.Add(headerBar);
			// The picker is positioned in every case but is added to the page only when
			// currentEntry is set.
			if (currentEntry != null)
			{
				firstTabPage.Controls.Add(curveSeries);
			}
			
			// The remaining controls are added to the page in this sequence whether the catalog or
			// the list is the visible one.
			firstTabPage.Controls.Add(iconPicture);
			firstTabPage.Controls.Add(colorScheme);
			firstTabPage.Controls.Add(cursorOverlay);
			firstTabPage.Controls.Add(WizardHost);
			firstTabPage.Controls.Add(catalogView);
			firstTabPage.Controls.Add(progressIndicator);
			firstTabPage.Controls.Add(topToolButton);
			firstTabPage.Controls.Add(middleToolButton);
			firstTabPage.Controls.Add(bottomToolButton);
			firstTabPage.Controls.Add(firstButton);
			firstTabPage.Controls.Add(secondButton);
			firstTabPage.Controls.Add(thirdButton);
			// Landscape puts the three buttons and the tool stack in a left column at x=0. The
			// list and catalog fill the middle, and the header becomes a 50-unit-wide column on
			// the right.
			if (!DisplayMetrics.IsPortrait)
			{
				firstButton.Location = new System.Drawing.Point(0, clientArea.Top);
				secondButton.Location = new System.Drawing.Point(firstButton.Right + 1, clientArea.Top);
				thirdButton.Location = new System.Drawing.Point(secondButton.Right + 1, clientArea.Top);
				topToolButton.Location = new System.Drawing.Point(0, firstButton.Bottom);
				middleToolButton.Location = new System.Drawing.Point(0, topToolButton.Bottom - 1);
				bottomToolButton.Location = new System.Drawing.Point(0, middleToolButton.Bottom - 1);
				catalogView.Location = new System.Drawing.Point(bottomToolButton.Right - 1, clientArea.Top);
				// The middle width is the client width minus the tool button width minus the
				// header column plus 2 units of overlap. At Factor 1, a 320-wide area with a
				// 30-wide tool button gives 320-30-50+2 = 242.
				catalogView.Size = new System.Drawing.Size(clientArea.Width - middleToolButton.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, bottomToolButton.Bottom - catalogView.Top);
				headerBar.Location = new System.Drawing.Point(clientArea.Right - 50 * DisplayMetrics.Factor, clientArea.Top);
				headerBar.Size = new System.Drawing.Size(50 * DisplayMetrics.Factor, bottomToolButton.Bottom - headerBar.Top);
				WizardHost.Location = new System.Drawing.Point(topToolButton.Right - 1, clientArea.Top);
				WizardHost.Size = new System.Drawing.Size(clientArea.Width - middleToolButton.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, bottomToolButton.Bottom - WizardHost.Top);
				// The clock is placed again here because the catalog has moved, so its portrait
				// position would no longer match the catalog's bottom edge.
				cursorOverlay.Location = new System.Drawing.Point(middleToolButton.Right + 2 * DisplayMetrics.Factor, catalogView.Bottom - cursorOverlay.Size.Height - 2 * DisplayMetrics.Factor);
				progressIndicator.Size = new System.Drawing.Size(clientArea.Width - 4 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				progressIndicator.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
				// The footer is a white panel 90 units tall under the list, with no gradient, and
				// it holds the picker, icon, value display and progress bar.
				footerPanel = new BrushStyle();
				footerPanel.Location = new System.Drawing.Point(0, WizardHost.Bottom);
				footerPanel.Size = new System.Drawing.Size(clientArea.Width, 90 * DisplayMetrics.Factor);
				footerPanel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
				footerPanel.GradientBackColor = null;
				// From here on, the coordinates are relative to the footer panel, because these
				// controls are moved into it below.
				curveSeries.Location = new System.Drawing.Point(3 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
				curveSeries.Size = new System.Drawing.Size(120 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				iconPicture.Location = new System.Drawing.Point(clientArea.Width - 122 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
				iconPicture.BackColor = System.Drawing.Color.Transparent;
				colorScheme.Location = new System.Drawing.Point(clientArea.Width - 93 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
				colorScheme.Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				// In Windows Forms, adding a control to another Controls collection changes its
				// parent. The controls added to footerPanel therefore leave the tab page and take
				// their footer-relative positions.
				firstTabPage.Controls.Add(footerPanel);
				// As in portrait, the picker joins the footer only when currentEntry is set.
				if (currentEntry != null)
				{
					footerPanel.Controls.Add(curveSeries);
				}
				footerPanel.Controls.Add(iconPicture);
				footerPanel.Controls.Add(colorScheme);
				footerPanel.Controls.Add(progressIndicator);
			}
			// Focus is requested last, after every control has its parent. Control.Focus returns
			// false when the control cannot take focus, for instance when the picker was never
			// added because currentEntry is null.
			bool focused = curveSeries.Focus();
		}
	}
}
