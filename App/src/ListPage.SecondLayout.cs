/*
 * Builds the controls of the list page's first tab and places them on it. Every size and offset is
 * scaled by DisplayMetrics.Factor. The method first lays everything out for tablets: a top strip,
 * list and view buttons below it, and a row of status captions under the list. When the device is
 * not a tablet, it then moves most of those controls into a side-by-side arrangement. The status
 * captions, preview controls and progress strip go into a separate footer panel. UpdateGeoView
 * runs last, after every control exists and has its final place.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App
{
	internal sealed partial class ListPage : ScreenBase
	{
		/// <summary>
		/// Tablet positions are computed first, and several of them are read back through Bottom
		/// and Right while chaining later controls. The non-tablet block only overwrites locations
		/// and sizes after all controls exist.
		/// </summary>
		private void BuildLayout2()
		{
			Rectangle clientRectangle = this.FirstTab.ClientRectangle;
			this.FirstTab.BackColor = Color.White;
			// The strip is 32 units high. The tablet positions below are offsets from its Bottom,
			// so it must be placed before anything else.
			this.LayoutEngine = new LayoutEngine(this.Host.Profile, this.Controller, this.Configuration, 1000);
			this.LayoutEngine.Location = new Point(clientRectangle.Left, clientRectangle.Top);
			this.LayoutEngine.Size = new Size(clientRectangle.Width, 32 * DisplayMetrics.Factor);
			// Changes in the strip's data raise OnRefreshRequested on this page.
			this.LayoutEngine.DataChanged += this.OnRefreshRequested;
			this.FirstTab.Controls.Add(this.LayoutEngine);
			// This caption is handed to the ExportOptions constructor below rather than positioned
			// here.
			this.ExtentRange = new CaptionLabel(false);
			this.ExtentRange.Text = this.Labels[10];
			this.PreviewImage = new PictureBox();
			// The 24-unit icon sits 4 units below the strip, left of the export options box, which
			// is 2 units below the strip.
			this.PreviewImage.Location = new Point(122 * DisplayMetrics.Factor, this.LayoutEngine.Bottom + 4 * DisplayMetrics.Factor);
			this.PreviewImage.Size = new Size(24 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			this.PreviewImage.SizeMode = PictureBoxSizeMode.StretchImage;
			this.PreviewImage.Image = ImageResources4.LocationIcon;
			this.PreviewHost = new ExportOptions(this.Configuration, this.Controller, null, this.ExtentRange);
			this.PreviewHost.Location = new Point(clientRectangle.Width - 92 * DisplayMetrics.Factor, this.LayoutEngine.Bottom + 2 * DisplayMetrics.Factor);
			this.PreviewHost.Size = new Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			// The box takes its coordinate system and extended format from
			// NavigationForm.Instance's profile, and its value from the page configuration.
			this.PreviewHost.DisplayCoordSysId = NavigationForm.Instance.Context.Profile.Headings.DisplayCoordSysId;
			((AmountInput)this.PreviewHost).ExtendedFormat = (int)NavigationForm.Instance.Context.Profile.StatusDisplay.ExtendedFormat;
			((AmountInput)this.PreviewHost).Value = this.Configuration.DisplayFormat;
			// The detail list and the toggle list are built with the same 150 by 164 bounds. Their
			// visibility depends on ActiveTheme: the detail list is shown for Graph or Secondary,
			// and the toggle list for Geo.
			this.Scroller = new DetailList(this.Host.Profile.Headings.DisplayCoordSysId, this.Host.Profile.Translations.Active);
			this.Scroller.Location = new Point(0, this.LayoutEngine.Bottom + 28 * DisplayMetrics.Factor);
			this.Scroller.Size = new Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
			this.Scroller.SelectionChanged += this.OnScrollerSelectionChanged;
			this.Scroller.ValueChanged += this.OnScrollerValueChanged;
			this.Scroller.SplitMoved += this.OnScrollerSplitMoved;
			this.Scroller.ObjectSelected += this.OnScrollerObjectSelected;
			this.Scroller.PointSelected += this.OnScrollerPointSelected;
			this.Scroller.DataSelected += this.OnScrollerDataSelected;
			this.Scroller.ItemActivated += this.OnScrollerItemActivated;
			this.Scroller.Closed += this.OnScrollerClosed;
			this.Scroller.Visible = this.ActiveTheme == InternalState.Graph || this.ActiveTheme == InternalState.Secondary;
			this.Selector = new ToggleButton();
			// The toggle starts checked only when the page mode is Preview.
			this.Selector.Checked = this.Mode == CorrectionSource.Preview;
			this.Selector.Location = new Point(0, this.LayoutEngine.Bottom + 28 * DisplayMetrics.Factor);
			this.Selector.Size = new Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
			this.Selector.DataSource = this.Host.UserSession.Records;
			this.Selector.DoubleClick += this.OnSelectorDoubleClick;
			this.Selector.Visible = this.ActiveTheme == InternalState.Geo;
			// A session octave outside 1 to 5 falls back to 1. For example, 0 or 7.5 gives 1,
			// while 3 is kept.
			if (this.Host.UserSession.Octave >= 1f && this.Host.UserSession.Octave <= 5f)
			{
				this.Selector.Octave = this.Host.UserSession.Octave;
			}
			else
			{
				this.Selector.Octave = 1d;
			}
			// Only an AutoCalcMode of exactly 0 gives ReceiverModel.None. Any other value,
			// negative ones included, gives Manual.
			if (this.Host.UserSession.AutoCalcMode == 0)
			{
				this.Selector.ReceiverMode = ReceiverModel.None;
			}
			else
			{
				this.Selector.ReceiverMode = ReceiverModel.Manual;
			}
			// High-resolution displays get the large toggle bitmaps. The same choice is made for
			// the action buttons below.
			if (DisplayMetrics.IsHighResolution)
			{
				this.Selector.OnImage = ImageResources4.ToggleOnLarge;
				this.Selector.OffImage = ImageResources4.ToggleOffLarge;
			}
			else
			{
				this.Selector.OnImage = ImageResources4.ToggleOn;
				this.Selector.OffImage = ImageResources4.ToggleOff;
			}
			this.TitleLine = new NavButton();
			this.TitleLine.Location = new Point(this.Scroller.Right, this.Scroller.Top);
			// The three buttons are 30F-1, 30F and 30F-1 wide, with 1-pixel gaps. Together they
			// span exactly 90 times the factor, starting at the right edge of the list.
			this.TitleLine.Size = new Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
			this.TitleLine.Click += this.OnTitleLineClick;
			// Each Create...View call follows the button it belongs to, in the same title,
			// subtitle, footer order.
			this.CreateDataTypeView();
			this.SubtitleLine = new NavButton();
			this.SubtitleLine.Location = new Point(this.TitleLine.Right + 1, this.Scroller.Top);
			this.SubtitleLine.Size = new Size(30 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			this.SubtitleLine.Click += this.OnSubtitleLineClick;
			this.CreatePointTypeView();
			this.FooterLine = new NavButton();
			this.FooterLine.Location = new Point(this.SubtitleLine.Right + 1, this.Scroller.Top);
			this.FooterLine.Size = new Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
			this.FooterLine.Click += this.OnFooterLineClick;
			this.CreateObjectTypeView();
			if (DisplayMetrics.IsHighResolution)
			{
				this.CenterVector = new ActionButton3(this.Host.UserSession.Records, ImageResources4.CenterIconLarge, ImageResources4.CenterIconPressedLarge, ImageResources4.CenterIconDisabledLarge);
				this.ScrollVector = new ActionButton3(this.Host.UserSession.Records, ImageResources4.ScrollIconLarge, ImageResources4.ScrollIconPressedLarge, ImageResources4.ScrollIconDisabledLarge);
			}
			else
			{
				this.CenterVector = new ActionButton3(this.Host.UserSession.Records, ImageResources4.CenterIcon, ImageResources4.CenterIconPressed, ImageResources4.CenterIconDisabled);
				this.ScrollVector = new ActionButton3(this.Host.UserSession.Records, ImageResources4.ScrollIcon, ImageResources4.ScrollIconPressed, ImageResources4.ScrollIconDisabled);
			}
			// Each button starts one pixel above the previous one's bottom, so neighbouring
			// borders overlap. The column starts one pixel inside the list's right edge.
			this.CenterVector.Location = new Point(this.Scroller.Right - 1, this.TitleLine.Bottom);
			this.ScrollVector.Location = new Point(this.Scroller.Right - 1, this.CenterVector.Bottom - 1);
			this.DragVector.Location = new Point(this.Scroller.Right - 1, this.ScrollVector.Bottom - 1);
			this.Clock = new Clock(1);
			this.Clock.Size = new Size(50 * DisplayMetrics.Factor, 50 * DisplayMetrics.Factor);
			this.Clock.Click += this.OnClockClick;
			// The clock sits inside the toggle list's lower-left corner, 2 units in. With factor 1
			// and the strip at top 0, the list bottom is 32+28+164=224, so the clock's top is
			// 224-50-2=172.
			this.Clock.Location = new Point(2 * DisplayMetrics.Factor, this.Selector.Bottom - this.Clock.Size.Height - 2 * DisplayMetrics.Factor);
			// The clock shows only when the session has an image and the controller allows images.
			this.Clock.Visible = this.Host.UserSession.HasImage && this.Controller.ShowImages;
			this.Clock.DataSource = this.Host.UserSession.ThumbnailSource;
			this.Clock.ImagePath = this.Host.UserSession.ImagePath;
			// The progress strip starts hidden at 0, spanning the full width under the list.
			this.TextMetrics = new ProgressStrip();
			this.TextMetrics.Location = new Point(0, this.Scroller.Bottom);
			this.TextMetrics.Size = new Size(clientRectangle.Width, 15 * DisplayMetrics.Factor);
			((Resco.Controls.ProgressBar.ProgressBar)this.TextMetrics).Value = 0;
			this.TextMetrics.Visible = false;
			this.ScrollRange = new CaptionLabel(false);
			this.ScrollRange.Location = new Point(2 * DisplayMetrics.Factor, this.Scroller.Bottom);
			this.ScrollRange.Size = new Size(40 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			this.ScrollRange.Text = this.Labels[29];
			this.ScrollRange.BackColor = Color.Transparent;
			this.ZoomRange = new CaptionLabel(true);
			this.ZoomRange.Location = new Point(42 * DisplayMetrics.Factor, this.Scroller.Bottom);
			this.ZoomRange.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			((Label)this.ZoomRange).TextAlign = ContentAlignment.TopRight;
			this.ZoomRange.BackColor = Color.Transparent;
			this.OffsetRange = new CaptionLabel(false);
			// The second caption pair starts 8 units past the middle. For example, a width of 240
			// at factor 1 puts it at 128.
			this.OffsetRange.Location = new Point(clientRectangle.Width / 2 + 8 * DisplayMetrics.Factor, this.Scroller.Bottom);
			this.OffsetRange.Size = new Size(40 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			this.OffsetRange.Text = this.Labels[30];
			this.OffsetRange.BackColor = Color.Transparent;
			this.AngleRange = new CaptionLabel(true);
			// The right-aligned caption ends 2 units before the right edge: W-72F+70F.
			this.AngleRange.Location = new Point(clientRectangle.Width - 72 * DisplayMetrics.Factor, this.Scroller.Bottom);
			this.AngleRange.Size = new Size(70 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			((Label)this.AngleRange).TextAlign = ContentAlignment.TopRight;
			this.AngleRange.BackColor = Color.Transparent;
			this.FirstTab.Controls.Add(this.LayoutEngine);
			this.FirstTab.Controls.Add(this.PreviewImage);
			this.FirstTab.Controls.Add(this.PreviewHost);
			this.FirstTab.Controls.Add(this.Clock);
			this.FirstTab.Controls.Add(this.Scroller);
			this.FirstTab.Controls.Add(this.Selector);
			this.FirstTab.Controls.Add(this.ScrollRange);
			this.FirstTab.Controls.Add(this.ZoomRange);
			this.FirstTab.Controls.Add(this.OffsetRange);
			this.FirstTab.Controls.Add(this.AngleRange);
			this.FirstTab.Controls.Add(this.TextMetrics);
			this.FirstTab.Controls.Add(this.CenterVector);
			this.FirstTab.Controls.Add(this.ScrollVector);
			this.FirstTab.Controls.Add(this.DragVector);
			this.FirstTab.Controls.Add(this.TitleLine);
			this.FirstTab.Controls.Add(this.SubtitleLine);
			this.FirstTab.Controls.Add(this.FooterLine);
			// Non-tablet layout: the view buttons form a column at the top-left, the list sits to
			// their right, and the strip becomes a 50-unit column at the right edge. The captions
			// move into a 90-unit footer panel under the list.
			if (!DisplayMetrics.IsTablet)
			{
				this.TitleLine.Location = new Point(0, clientRectangle.Top);
				this.SubtitleLine.Location = new Point(this.TitleLine.Right + 1, clientRectangle.Top);
				this.FooterLine.Location = new Point(this.SubtitleLine.Right + 1, clientRectangle.Top);
				this.CenterVector.Location = new Point(0, this.TitleLine.Bottom);
				this.ScrollVector.Location = new Point(0, this.CenterVector.Bottom - 1);
				this.DragVector.Location = new Point(0, this.ScrollVector.Bottom - 1);
				// The list starts under the view buttons, which would hide its first row.
				this.Selector.Location = new Point(this.DragVector.Right - 1, this.TitleLine.Bottom);
				// The width is the client width minus the button column and the 50-unit strip,
				// plus 2 units to cover the overlapping borders. The height ends level with the
				// bottom of the button column.
				this.Selector.Size = new Size(clientRectangle.Width - this.ScrollVector.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, this.DragVector.Bottom - this.Selector.Top);
				this.LayoutEngine.Location = new Point(clientRectangle.Right - 50 * DisplayMetrics.Factor, clientRectangle.Top);
				// The strip runs from the client top down to the bottom of the button column,
				// matching the lists.
				this.LayoutEngine.Size = new Size(50 * DisplayMetrics.Factor, this.DragVector.Bottom - this.LayoutEngine.Top);
				// Selector and Scroller share the slot (the list from under the view buttons). Only
				// one of them is visible, depending on ActiveTheme.
				this.Scroller.Location = new Point(this.CenterVector.Right - 1, clientRectangle.Top);
				// The width matches the toggle list. The height is measured from this list's own
				// top, which is the client top, so it is taller than the toggle list by the title
				// row.
				this.Scroller.Size = new Size(clientRectangle.Width - this.ScrollVector.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, this.DragVector.Bottom - this.Scroller.Top);
				// The clock is recomputed against the moved toggle list, 2 units right of the
				// button column.
				this.Clock.Location = new Point(this.ScrollVector.Right + 2 * DisplayMetrics.Factor, this.Selector.Bottom - this.Clock.Size.Height - 2 * DisplayMetrics.Factor);
				// In the footer panel the progress strip sits at its top, inset 2 units on each
				// side, hence the width of W-4F.
				this.TextMetrics.Size = new Size(clientRectangle.Width - 4 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				this.TextMetrics.Location = new Point(2 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
				this.ViewMetrics = new FooterPanel();
				this.ViewMetrics.Location = new Point(0, this.Scroller.Bottom);
				this.ViewMetrics.Size = new Size(clientRectangle.Width, 90 * DisplayMetrics.Factor);
				this.ViewMetrics.BackColor = Color.FromArgb(255, 255, 255);
				((Resco.Controls.CommonControls.TouchPanel)this.ViewMetrics).GradientBackColor = null;
				// In the footer, the 24-unit icon ends at W-98F, leaving 5 units before the export
				// box at W-93F.
				this.PreviewImage.Location = new Point(clientRectangle.Width - 122 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
				this.PreviewImage.BackColor = Color.Transparent;
				this.PreviewHost.Location = new Point(clientRectangle.Width - 93 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
				// The captions form two rows. The first row sits at y=F; the second starts at the
				// first label's bottom, which is F+14F=15F.
				this.ScrollRange.Location = new Point(2 * DisplayMetrics.Factor, DisplayMetrics.Factor);
				this.ScrollRange.Size = new Size(24 * DisplayMetrics.Factor, 14 * DisplayMetrics.Factor);
				this.ZoomRange.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				this.ZoomRange.Location = new Point(this.ScrollRange.Right + 2 * DisplayMetrics.Factor, DisplayMetrics.Factor);
				this.OffsetRange.Size = new Size(24 * DisplayMetrics.Factor, 14 * DisplayMetrics.Factor);
				this.OffsetRange.Location = new Point(2 * DisplayMetrics.Factor, this.ScrollRange.Bottom);
				this.AngleRange.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				this.AngleRange.Location = new Point(this.OffsetRange.Right + 2 * DisplayMetrics.Factor, this.ScrollRange.Bottom);
				((Resco.Controls.CommonControls.TouchPanel)this.ViewMetrics).Controls.Add(this.ScrollRange);
				((Resco.Controls.CommonControls.TouchPanel)this.ViewMetrics).Controls.Add(this.ZoomRange);
				((Resco.Controls.CommonControls.TouchPanel)this.ViewMetrics).Controls.Add(this.OffsetRange);
				((Resco.Controls.CommonControls.TouchPanel)this.ViewMetrics).Controls.Add(this.AngleRange);
				((Resco.Controls.CommonControls.TouchPanel)this.ViewMetrics).Controls.Add(this.PreviewImage);
				((Resco.Controls.CommonControls.TouchPanel)this.ViewMetrics).Controls.Add(this.PreviewHost);
				((Resco.Controls.CommonControls.TouchPanel)this.ViewMetrics).Controls.Add(this.TextMetrics);
				this.FirstTab.Controls.Add(this.ViewMetrics);
			}
			// In Candle or Area mode the drag button is disabled and told to exclude the current
			// phase, and OnDragVectorClick is attached to its Click.
			if (this.Mode == CorrectionSource.Candle || this.Mode == CorrectionSource.Area)
			{
				this.DragVector.Enabled = false;
				this.DragVector.Exclude(this.CurrentPhase);
				this.DragVector.Click += this.OnDragVectorClick;
			}
			// The geo view is refreshed only after every control has been created and placed.
			this.UpdateGeoView();
		}
	}
}
