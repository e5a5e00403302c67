/*
 * Builds the first tab page of ChartPanel and lays out its controls. It first places everything
 * for portrait: a navigation list at the top, a numeric editor with an icon, an item list view and
 * a catalog control sharing one area, a row of three buttons, a column of image buttons, a
 * progress strip and four caption labels. All of these are added to the tab page, using sizes
 * scaled by DisplayMetrics.Factor. In landscape the same controls are then moved, a CanvasRenderer
 * and a footer panel are created, and several controls are re-parented into the footer. The method
 * reads context, fixSource, labels, state, mode, dragStart, animator and an existing elapsedTime,
 * so those must be set first, and it ends with RefreshControls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
  internal sealed partial class ChartPanel : ScreenBase
  {
    private void CreateControls()
    {
      // b is the tab page's client rectangle as it stands when this runs; every portrait and
      // landscape position below is derived from its origin, width or right edge.
      Rectangle b = ((Control) this.firstTabPage).ClientRectangle;
      ((Control) this.firstTabPage).BackColor = System.Drawing.Color.White;
      // The navigation list is sized first because its Bottom is the vertical reference for nearly
      // every portrait control below. Its height is 39 scaled units, so with Factor 2 it is 78
      // pixels tall and the icon row starts 8 pixels under it.
      this.dataSource = new NavigationState(context.Profile, fixSource.Configuration.NavigationSettings.ListStyle, fixSource);
      ((Control) this.dataSource).Location = new System.Drawing.Point(b.Left, b.Top);
      ((Control) this.dataSource).Size = new System.Drawing.Size(b.Width, 39 * DisplayMetrics.Factor);
      // Selection, expand, collapse and mode events of the list are routed to ChartPanel handlers.
      // Row height and indent come from the customer settings rather than the profile.
      this.dataSource.SelectionChanged += new EventHandler(this.DataSourceSelectionChanged);
      this.dataSource.Expanded += new EventHandler(this.DataSourceExpanded);
      this.dataSource.ItemHeight = context.Customer.ItemHeight;
      this.dataSource.Indent = context.Customer.IndentSize;
      this.dataSource.Collapsed += new EventHandler(this.DataSourceCollapsed);
      this.dataSource.ShowHeader = true;
      this.dataSource.ModeChanged += new ModeChangedHandler(this.DataSourceModeChanged);
      // This label is not placed in portrait; it is handed to the ColorScheme constructor below
      // and only gets a location in the landscape branch.
      this.scaleFactor = new CaptionLabel(false);
      ((Control) this.scaleFactor).Text = labels[40];
      // The icon is a 24-unit square at a fixed x of 122 units, 4 units below the list.
      // StretchImage scales StatusIcon to that square whatever its own size.
      this.logoPictureBox = new PictureBox();
      ((Control) this.logoPictureBox).Location = new System.Drawing.Point(122 * DisplayMetrics.Factor, ((Control) this.dataSource).Bottom + 4 * DisplayMetrics.Factor);
      ((Control) this.logoPictureBox).Size = new System.Drawing.Size(24 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
      this.logoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
      this.logoPictureBox.Image = ImageResources4.StatusIcon;
      // The editor is built with null data source and connection state and right-aligned: x is 94
      // units from the right and width is 90, leaving a 4-unit margin. With b.Width 480 and Factor
      // 2 it spans x 292 to 472.
      this.colorScheme = new ColorScheme((DataSource) null, (ConnectionState) null, fixSource, this.scaleFactor);
      ((Control) this.colorScheme).Location = new System.Drawing.Point(b.Width - 94 * DisplayMetrics.Factor, ((Control) this.dataSource).Bottom + 4 * DisplayMetrics.Factor);
      ((Control) this.colorScheme).Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
      // Title font and decimal places are read through NavigationForm.Current rather than the
      // local context, and the casts reach members declared on IValueEditor and TouchTextBox.
      this.colorScheme.TitleFont = NavigationForm.Current.Context.Profile.Headings.Font;
      ((IValueEditor) this.colorScheme).DecimalPlaces = (int) NavigationForm.Current.Context.Profile.Formats.DecimalPlaces;
      this.colorScheme.ShowButton = true;
      ((TouchTextBox) this.colorScheme).ButtonClick += new TouchTextBoxButtonEventHandler(this.ColorSchemeButtonClick);
      this.colorScheme.TextColor = System.Drawing.Color.FromArgb(49, 48, 49);
      this.colorScheme.Bordered = false;
      // The editor accepts digits only, and its side button raises ColorSchemeButtonClick.
      this.colorScheme.NumericOnly = true;
      // Navigator.Configure receives the coordinate format and units with the editor as its last
      // argument. ApplyColorScheme runs only after that call, so it works on the configured
      // editor.
      Navigator.Configure(fixSource.Configuration.NavigationSettings.CoordinateFormat, fixSource.Configuration.ViewSettings.Units, null, null, null, this.colorScheme);
      this.ApplyColorScheme();
      // The canvas and the catalog control below get the identical rectangle, 32 units under the
      // list and 150 by 164 units. Their Visible flags pick one of them by state: the canvas for
      // Graph or Secondary, the catalog for Primary, and neither for any other state.
      this.canvas = new ItemListView(context.Profile.Headings.Font, context.Profile.Translations.ListCaptions);
      ((Control) this.canvas).Location = new System.Drawing.Point(0, ((Control) this.dataSource).Bottom + 32 * DisplayMetrics.Factor);
      ((Control) this.canvas).Size = new System.Drawing.Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
      // Besides notification events, the canvas pulls data through two IndexProvider callbacks,
      // FetchLength and FetchIndex, so it depends on the panel to answer those queries.
      this.canvas.ItemAdded += new CallbackQueue(this.CanvasItemAdded);
      this.canvas.ValueChanged += new CallbackQueue(this.CanvasValueChanged);
      this.canvas.Scrolled += new EventHandler(this.CanvasScrolled);
      this.canvas.Refreshed += new EventHandler(this.CanvasRefreshed);
      this.canvas.LengthRequested += new IndexProvider(this.FetchLength);
      this.canvas.IndexRequested += new IndexProvider(this.FetchIndex);
      this.canvas.RefreshCancelled += new CallbackQueue(this.ClearPendingRefresh);
      this.canvas.SeriesChanged += new CallbackQueue(this.UpdateSeriesLayout);
      this.canvas.LayoutInvalidated += new CallbackQueue(this.RedrawLayout);
      ((Control) this.canvas).Visible = this.state == InternalState.Graph || this.state == InternalState.Secondary;
      this.canvas.ViewMode = ListViewMode.Details;
      // Preview mode is passed on as IsPreview.
      this.formatter = new CatalogSource();
      this.formatter.IsPreview = this.mode == CorrectionSource.Preview;
      ((Control) this.formatter).Location = new System.Drawing.Point(0, ((Control) this.dataSource).Bottom + 32 * DisplayMetrics.Factor);
      ((Control) this.formatter).Size = new System.Drawing.Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
      this.formatter.Style = context.UserSession.ButtonStyle;
      ((Control) this.formatter).DoubleClick += new EventHandler(this.FormatterDoubleClick);
      ((Control) this.formatter).Visible = this.state == InternalState.Primary;
      // Distance is computed once here from the customer's chosen latitude and longitude to
      // dragStart. It is not recomputed by anything in this method when either point changes.
      this.formatter.Distance = Geometry.CenterDistance(context.Customer.Choices.Latitude, context.Customer.Choices.Longitude, dragStart.Latitude, dragStart.Longitude);
      this.formatter.Receiver = ReceiverModel.Default;
      // High-resolution displays get the large variants of the gallery images. Normal and pressed
      // use the same image in both branches, so a press shows no image change.
      if (DisplayMetrics.IsHighResolution)
      {
        this.formatter.NormalImage = IconGalleryForm.Instance.GetLargeImage(49);
        this.formatter.PressedImage = IconGalleryForm.Instance.GetLargeImage(49);
        this.formatter.SmallImage = IconGalleryForm.Instance.GetLargeImage(32);
      }
      else
      {
        this.formatter.NormalImage = IconGalleryForm.Instance.GetDefaultImage(42);
        this.formatter.PressedImage = IconGalleryForm.Instance.GetDefaultImage(42);
        this.formatter.SmallImage = IconGalleryForm.Instance.GetDefaultImage(24);
      }
      // The view update runs only after images, style, distance and receiver are all assigned.
      this.UpdateFormatterView();
      // Three buttons sit in a row starting at the canvas's right edge, each 30 units wide. The
      // outer two lose one pixel and each gap is one pixel, so the row spans exactly 90 units.
      // With Factor 1 and the canvas ending at 150, the buttons span 150–179, 180–210 and 211–240.
      this.headerFont = new ActionButton();
      ((Control) this.headerFont).Location = new System.Drawing.Point(((Control) this.canvas).Right, ((Control) this.canvas).Top);
      ((Control) this.headerFont).Size = new System.Drawing.Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
      ((Control) this.headerFont).Click += new EventHandler(this.HeaderButtonClick);
      // Each button's update call follows its creation immediately, before the next button is
      // positioned from its Right.
      this.UpdateHeaderButton();
      this.bodyFont = new ActionButton();
      ((Control) this.bodyFont).Location = new System.Drawing.Point(((Control) this.headerFont).Right + 1, ((Control) this.canvas).Top);
      ((Control) this.bodyFont).Size = new System.Drawing.Size(30 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
      ((Control) this.bodyFont).Click += new EventHandler(this.BodyButtonClick);
      // The middle button is positioned from the first button's Right, so the first must be placed
      // before this line.
      this.UpdateBodyButton();
      this.footerFont = new ActionButton();
      ((Control) this.footerFont).Location = new System.Drawing.Point(((Control) this.bodyFont).Right + 1, ((Control) this.canvas).Top);
      ((Control) this.footerFont).Size = new System.Drawing.Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
      ((Control) this.footerFont).Click += new EventHandler(this.FooterButtonClick);
      // The last button follows the middle one in the same way.
      this.UpdateFooterButton();
      // The top and middle image buttons choose large or normal image sets by resolution. All
      // three buttons of the column are then stacked under the first row at canvas.Right - 1, each
      // overlapping the one above by one pixel so adjacent borders share a line.
      if (DisplayMetrics.IsHighResolution)
      {
        this.priceSeries = new ActionButton2(context.UserSession.ButtonStyle, ImageResources4.TopButtonLarge, ImageResources4.TopButtonLargePressed, ImageResources4.TopButtonLargeDisabled);
        this.endTime = new ActionButton2(context.UserSession.ButtonStyle, ImageResources4.MiddleButtonLarge, ImageResources4.MiddleButtonLargePressed, ImageResources4.MiddleButtonLargeDisabled);
      }
      else
      {
        this.priceSeries = new ActionButton2(context.UserSession.ButtonStyle, ImageResources4.TopButton, ImageResources4.TopButtonPressed, ImageResources4.TopButtonDisabled);
        this.endTime = new ActionButton2(context.UserSession.ButtonStyle, ImageResources4.MiddleButton, ImageResources4.MiddleButtonPressed, ImageResources4.MiddleButtonDisabled);
      }
      ((Control) this.priceSeries).Location = new System.Drawing.Point(((Control) this.canvas).Right - 1, ((Control) this.headerFont).Bottom);
      ((Control) this.endTime).Location = new System.Drawing.Point(((Control) this.canvas).Right - 1, ((Control) this.priceSeries).Bottom - 1);
      ((Control) this.elapsedTime).Location = new System.Drawing.Point(((Control) this.canvas).Right - 1, ((Control) this.endTime).Bottom - 1);
      // The progress strip spans the full width, 6 units tall, directly under the canvas, and
      // starts hidden at 0.
      this.layout = new ProgressIndicator();
      ((Control) this.layout).Location = new System.Drawing.Point(0, ((Control) this.canvas).Bottom);
      ((Control) this.layout).Size = new System.Drawing.Size(b.Width, 6 * DisplayMetrics.Factor);
      ((Resco.Controls.ProgressBar.ProgressBar) this.layout).Value = 0;
      ((Control) this.layout).Visible = false;
      // The four labels form a 2×2 grid just under the list: a 20-unit caption with fixed text on
      // the left and a 90-unit right-aligned value label beside it. The second row sits 16 units
      // lower. The caption labels start hidden; the value labels stay visible.
      this.minimumValue = new CaptionLabel(false);
      ((Control) this.minimumValue).Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, ((Control) this.dataSource).Bottom);
      ((Control) this.minimumValue).Size = new System.Drawing.Size(20 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
      ((Control) this.minimumValue).Text = labels[29];
      ((Control) this.minimumValue).BackColor = System.Drawing.Color.Transparent;
      ((Control) this.minimumValue).Visible = false;
      this.maximumValue = new CaptionLabel(true);
      ((Control) this.maximumValue).Location = new System.Drawing.Point(22 * DisplayMetrics.Factor, ((Control) this.dataSource).Bottom);
      ((Control) this.maximumValue).Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
      ((Label) this.maximumValue).TextAlign = ContentAlignment.TopRight;
      ((Control) this.maximumValue).BackColor = System.Drawing.Color.Transparent;
      // The second caption mirrors the first, one row down.
      this.captionLabel = new CaptionLabel(false);
      ((Control) this.captionLabel).Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, ((Control) this.dataSource).Bottom + 16 * DisplayMetrics.Factor);
      ((Control) this.captionLabel).Size = new System.Drawing.Size(20 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
      ((Control) this.captionLabel).Text = labels[30];
      ((Control) this.captionLabel).BackColor = System.Drawing.Color.Transparent;
      ((Control) this.captionLabel).Visible = false;
      // The second value label mirrors the first, one row down, and is the last control created
      // before everything is added to the tab page.
      this.detailLabel = new CaptionLabel(true);
      ((Control) this.detailLabel).Location = new System.Drawing.Point(22 * DisplayMetrics.Factor, ((Control) this.dataSource).Bottom + 16 * DisplayMetrics.Factor);
      ((Control) this.detailLabel).Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
      ((Label) this.detailLabel).TextAlign = ContentAlignment.TopRight;
      ((Control) this.detailLabel).BackColor = System.Drawing.Color.Transparent;
      ((Control) this.firstTabPage).Controls.Add((Control) this.dataSource);
      ((Control) this.firstTabPage).Controls.Add((Control) this.logoPictureBox);
      ((Control) this.firstTabPage).Controls.Add((Control) this.colorScheme);
      ((Control) this.firstTabPage).Controls.Add((Control) this.canvas);
      ((Control) this.firstTabPage).Controls.Add((Control) this.formatter);
      ((Control) this.firstTabPage).Controls.Add((Control) this.minimumValue);
      ((Control) this.firstTabPage).Controls.Add((Control) this.maximumValue);
      ((Control) this.firstTabPage).Controls.Add((Control) this.captionLabel);
      ((Control) this.firstTabPage).Controls.Add((Control) this.detailLabel);
      ((Control) this.firstTabPage).Controls.Add((Control) this.layout);
      ((Control) this.firstTabPage).Controls.Add((Control) this.priceSeries);
      ((Control) this.firstTabPage).Controls.Add((Control) this.endTime);
      ((Control) this.firstTabPage).Controls.Add((Control) this.elapsedTime);
      ((Control) this.firstTabPage).Controls.Add((Control) this.headerFont);
      ((Control) this.firstTabPage).Controls.Add((Control) this.bodyFont);
      ((Control) this.firstTabPage).Controls.Add((Control) this.footerFont);
      // In landscape the button row moves to the top-left and the column stacks beneath it from x
      // 0. The list becomes a 50-unit column at the right edge. Canvas, catalog and the new
      // renderer strip fill the width between, which is b.Width minus the column width minus 48
      // units; with b.Width 640, Factor 1 and a 40-wide column that gives 552. Heights run to
      // elapsedTime.Bottom, so elapsedTime must be moved before those sizes are computed.
      if (!DisplayMetrics.IsPortrait)
      {
        ((Control) this.headerFont).Location = new System.Drawing.Point(0, b.Top);
        ((Control) this.bodyFont).Location = new System.Drawing.Point(((Control) this.headerFont).Right + 1, b.Top);
        ((Control) this.footerFont).Location = new System.Drawing.Point(((Control) this.bodyFont).Right + 1, b.Top);
        ((Control) this.priceSeries).Location = new System.Drawing.Point(0, ((Control) this.headerFont).Bottom);
        ((Control) this.endTime).Location = new System.Drawing.Point(0, ((Control) this.priceSeries).Bottom - 1);
        ((Control) this.elapsedTime).Location = new System.Drawing.Point(0, ((Control) this.endTime).Bottom - 1);
        // The renderer exists only in landscape. It is the 16-unit strip above the canvas, made
        // one pixel taller after sizing, and is added to the tab page at the end of this branch.
        this.renderer = new CanvasRenderer(context.Profile, fixSource, true);
        ((Control) this.renderer).Size = new System.Drawing.Size(b.Width - ((Control) this.endTime).Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        ((Control) this.renderer).Height = ((Control) this.renderer).Height + 1;
        ((Control) this.renderer).Location = new System.Drawing.Point(((Control) this.priceSeries).Right - 1, b.Top);
        ((Control) this.formatter).Location = new System.Drawing.Point(((Control) this.elapsedTime).Right - 1, b.Top + 16 * DisplayMetrics.Factor);
        ((Control) this.formatter).Size = new System.Drawing.Size(b.Width - ((Control) this.endTime).Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, ((Control) this.elapsedTime).Bottom - ((Control) this.formatter).Top);
        ((Control) this.dataSource).Location = new System.Drawing.Point(b.Right - 50 * DisplayMetrics.Factor, b.Top);
        ((Control) this.dataSource).Size = new System.Drawing.Size(50 * DisplayMetrics.Factor, ((Control) this.elapsedTime).Bottom - ((Control) this.dataSource).Top);
        ((Control) this.canvas).Location = new System.Drawing.Point(((Control) this.priceSeries).Right - 1, b.Top + 16 * DisplayMetrics.Factor);
        ((Control) this.canvas).Size = new System.Drawing.Size(b.Width - ((Control) this.endTime).Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, ((Control) this.elapsedTime).Bottom - ((Control) this.canvas).Top);
        // The footer spans the full width under the canvas, 90 units tall, white, with its
        // gradient cleared. Labels, icon, editor and progress strip are later added to it, which
        // moves them out of the tab page so their coordinates become relative to the footer. The
        // progress strip is also resized to cover from the icon's left to 4 units before the right
        // edge, 16 units tall.
        this.footerPanel = new BrushStyle();
        ((Control) this.footerPanel).Location = new System.Drawing.Point(0, ((Control) this.canvas).Bottom);
        ((Control) this.footerPanel).Size = new System.Drawing.Size(b.Width, 90 * DisplayMetrics.Factor);
        ((Control) this.footerPanel).BackColor = System.Drawing.Color.FromArgb((int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue);
        ((TouchPanel) this.footerPanel).GradientBackColor = (GradientColor) null;
        // A 1-unit-high light gray line, 50 units wide, is drawn at the top of the footer at the
        // same x as the list column above.
        Panel panel = new Panel();
        ((Control) panel).Location = new System.Drawing.Point(b.Width - 50 * DisplayMetrics.Factor, 0);
        ((Control) panel).Size = new System.Drawing.Size(50 * DisplayMetrics.Factor, DisplayMetrics.Factor);
        ((Control) panel).BackColor = System.Drawing.Color.LightGray;
        ((TouchPanel) this.footerPanel).Controls.Add((Control) panel);
        // Widescreen widens the editor to 110 units; otherwise it keeps 90 by 24. Either way it is
        // right-aligned with a 2-unit margin, the icon sits 2 units to its left, and both are 3
        // units from the footer top.
        if (DisplayMetrics.Mode == DeviceModel.WideScreen)
          ((Control) this.colorScheme).Width = 110 * DisplayMetrics.Factor;
        else
          ((Control) this.colorScheme).Size = new System.Drawing.Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
        ((Control) this.colorScheme).Location = new System.Drawing.Point(b.Width - ((Control) this.colorScheme).Width - 2 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
        ((Control) this.logoPictureBox).Location = new System.Drawing.Point(((Control) this.colorScheme).Left - ((Control) this.logoPictureBox).Width - 2 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
        ((Control) this.logoPictureBox).BackColor = System.Drawing.Color.Transparent;
        ((Control) this.scaleFactor).Location = new System.Drawing.Point(b.Width - 154 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
        ((Control) this.scaleFactor).BackColor = System.Drawing.Color.Transparent;
        // Widescreen puts all four labels on one row at y 8 units, with both value labels
        // left-aligned. Other screens keep two rows at y 0 and 16 units, with 2-unit gaps after
        // the captions.
        if (DisplayMetrics.Mode == DeviceModel.WideScreen)
        {
          ((Control) this.minimumValue).Size = new System.Drawing.Size(24 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
          ((Control) this.captionLabel).Size = new System.Drawing.Size(24 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
          // num2 splits the space left of the icon between the two value labels, after removing 8
          // units of margins and the two 24-unit captions. With Factor 1 and the icon at x 400 it
          // is (400 − 8 − 48) / 2 = 172, and the row ends at 396.
          int num2 = (((Control) this.logoPictureBox).Left - 8 * DisplayMetrics.Factor - 48 * DisplayMetrics.Factor) / 2;
          ((Control) this.minimumValue).Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
          ((Control) this.maximumValue).Location = new System.Drawing.Point(((Control) this.minimumValue).Right, 8 * DisplayMetrics.Factor);
          ((Control) this.maximumValue).Width = num2;
          ((Label) this.maximumValue).TextAlign = ContentAlignment.TopLeft;
          ((Control) this.captionLabel).Location = new System.Drawing.Point(((Control) this.maximumValue).Right + 2 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
          ((Control) this.detailLabel).Location = new System.Drawing.Point(((Control) this.captionLabel).Right, 8 * DisplayMetrics.Factor);
          ((Control) this.detailLabel).Width = num2;
          ((Label) this.detailLabel).TextAlign = ContentAlignment.TopLeft;
        }
        else
        {
          ((Control) this.minimumValue).Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 0);
          ((Control) this.minimumValue).Size = new System.Drawing.Size(24 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
          ((Control) this.maximumValue).Location = new System.Drawing.Point(((Control) this.minimumValue).Right + 2 * DisplayMetrics.Factor, 0);
          ((Control) this.captionLabel).Size = new System.Drawing.Size(24 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
          ((Control) this.captionLabel).Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, ((Control) this.minimumValue).Bottom);
          ((Control) this.detailLabel).Location = new System.Drawing.Point(((Control) this.captionLabel).Right + 2 * DisplayMetrics.Factor, ((Control) this.minimumValue).Bottom);
        }
        ((Control) this.layout).Location = new System.Drawing.Point(((Control) this.logoPictureBox).Left, ((Control) this.scaleFactor).Top);
        ((Control) this.layout).Size = new System.Drawing.Size(b.Width - 4 * DisplayMetrics.Factor - ((Control) this.layout).Left, 16 * DisplayMetrics.Factor);
        ((TouchPanel) this.footerPanel).Controls.Add((Control) this.minimumValue);
        ((TouchPanel) this.footerPanel).Controls.Add((Control) this.maximumValue);
        ((TouchPanel) this.footerPanel).Controls.Add((Control) this.captionLabel);
        ((TouchPanel) this.footerPanel).Controls.Add((Control) this.detailLabel);
        ((TouchPanel) this.footerPanel).Controls.Add((Control) this.logoPictureBox);
        ((TouchPanel) this.footerPanel).Controls.Add((Control) this.colorScheme);
        ((TouchPanel) this.footerPanel).Controls.Add((Control) this.layout);
        ((Control) this.firstTabPage).Controls.Add((Control) this.renderer);
        ((Control) this.firstTabPage).Controls.Add((Control) this.footerPanel);
      }
      // Only Candle and Area modes wire the click handler and animator for elapsedTime, and the
      // control starts disabled. In other modes it gets no click handler here.
      if (this.mode == CorrectionSource.Candle || this.mode == CorrectionSource.Area)
      {
        ((Control) this.elapsedTime).Click += new EventHandler(this.ElapsedTimeClick);
        this.elapsedTime.SetAnimator(this.animator);
        ((Control) this.elapsedTime).Enabled = false;
      }
      // RefreshControls runs last, after every control exists and has its final parent and
      // position.
      this.RefreshControls();
    }
  }
}
