/*
 * Builds every control on the first tab of the screen, wires its event handlers and places it on
 * the grid. DisplayMetrics.Factor scales each size. A portrait layout is built first: a header
 * state bar, a row holding the playback control, cover picture and track field, then a list view
 * and a catalog sharing one rectangle, with transport and navigation buttons beside them. Each
 * later position is derived from the bounds of controls placed earlier, so the order of the
 * assignments matters. When the display is not portrait, the same controls are moved into a
 * three-column landscape layout. A bottom panel then takes over the playback row.
 */
using System;
using Resco.Controls.CommonControls;
using System.Windows.Forms;
using System.Drawing;
using Resco.Controls.OutlookControls;

namespace App
{
    internal sealed partial class MainScreen2 : ScreenBase
    {
        /// <summary>
        /// Run once to create the tab's controls. Everything it creates is stored in fields that
        /// the Update* helpers and the event handlers use later.
        /// </summary>
        private void BuildLayout()
        {
            // The client rectangle is read once. Every position on the tab is measured from it,
            // including the landscape rework.
            Rectangle bounds = firstTab.ClientRectangle;
            ((Control)firstTab).BackColor = Color.White;
            // The state bar sits at the top of the tab in portrait. Its Bottom is the anchor for
            // the playback row and for the list below it.
            detailsState = new NavigationState(host.Profile, context.Project.Options.NavigationMode, context);
            detailsState.Location = new Point(bounds.Left, bounds.Top);
            // The height scales with the display factor, so a factor of 2 gives a bar 74 pixels
            // tall.
            detailsState.Size = new Size(bounds.Width, 37 * DisplayMetrics.Factor);
            detailsState.Expanded += OnDetailsStateExpanded;
            detailsState.Collapsed += OnDetailsStateCollapsed;
            detailsState.TitleColor = host.Customer.TitleColor;
            detailsState.TitleFont = host.Customer.HeaderFont;
            detailsState.Refreshed += OnDetailsStateRefreshed;
            detailsState.ShowArrow = true;
            detailsState.ModeChanged += OnDetailsStateModeChanged;
            // The label is created first and handed to the CurveSeries constructor. Its text comes
            // from entry 10 of historyItems.
            statusIndicator = new CaptionLabel(false);
            statusIndicator.Text = historyItems[10];
            playbackController = new CurveSeries(host, statusIndicator);
            // The playback row starts 4 units below the state bar. With a factor of 1 and the
            // bar's top at bounds.Top, y is bounds.Top + 41.
            playbackController.Location = new Point(2 * DisplayMetrics.Factor, detailsState.Bottom + 4 * DisplayMetrics.Factor);
            playbackController.Size = new Size(110 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            playbackController.ValueChanged += OnPlaybackControllerChanged;
            // The action handler is attached only for the Wvga, Vga and Fwvga device modes. On any
            // other mode, ActionRequested has no subscriber from this method.
            if (DisplayMetrics.Mode == DeviceModel.Wvga || DisplayMetrics.Mode == DeviceModel.Vga || DisplayMetrics.Mode == DeviceModel.Fwvga)
            {
                playbackController.ActionRequested += OnPlaybackControllerAction;
            }
            playbackController.State = initialMediaState;
            playbackController.ShowLabel = true;
            coverPicture = new PictureBox();
            // An x of 122 units leaves a 10-unit gap after the playback control, which spans 2 to
            // 112 units.
            coverPicture.Location = new Point(122 * DisplayMetrics.Factor, detailsState.Bottom + 4 * DisplayMetrics.Factor);
            coverPicture.Size = new Size(24 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            coverPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            coverPicture.Image = (Image)ImageResources4.Cover;
            secondaryIndicator = new CaptionLabel(false);
            secondaryIndicator.Text = historyItems[39];
            // The field is built with a null data source and a null connection state. It takes its
            // own caption label, created just above.
            trackList = new ColorScheme((DataSource)null, (ConnectionState)null, context, secondaryIndicator);
            // The field is right-aligned with a 2-unit margin. With a width of 240 and a factor of
            // 1, it spans x 148 to 238.
            trackList.Location = new Point(bounds.Width - 92 * DisplayMetrics.Factor, detailsState.Bottom + 4 * DisplayMetrics.Factor);
            trackList.Size = new Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            trackList.CaptionFont = NavigationForm.Current.Host.Profile.Headings.Font;
            ((IValueEditor)trackList).MaxLength = (int)NavigationForm.Current.Host.Profile.Inputs.MaxLength;
            trackList.ShowButton = true;
            ((TouchTextBox)trackList).ButtonClick += OnTrackListButtonClick;
            trackList.ButtonColor = Color.FromArgb(49, 48, 49);
            trackList.ShowBorder = false;
            trackList.CenterText = true;
            // The unit and precision formatting is applied before UpdateTrackList fills the field.
            SymbolFormatter.Apply(context.Project.Options.Units, context.Project.Format.Precision, null, null, null, trackList);
            UpdateTrackList();
            itemsView = new ItemListView(host.Profile.Headings.Font, host.Profile.Translations.Current);
            // The list starts 32 units below the state bar, which clears the 4-unit gap and the
            // 24-unit playback row.
            itemsView.Location = new Point(0, detailsState.Bottom + 32 * DisplayMetrics.Factor);
            itemsView.Size = new Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
            itemsView.SelectionChanged += OnItemsViewSelectionChanged;
            itemsView.ValueChanged += OnItemsViewValueChanged;
            itemsView.ItemClick += OnItemsViewItemClick;
            itemsView.ItemActivated += new EventHandler(OnItemsViewItemActivated);
            itemsView.IndexChanging += OnItemsViewIndexChanging;
            itemsView.IndexChanged += OnItemsViewIndexChanged;
            itemsView.ItemAdded += OnItemsViewItemAdded;
            itemsView.ItemRemoved += OnItemsViewItemRemoved;
            itemsView.ItemUpdated += OnItemsViewItemUpdated;
            // The list and the catalog occupy the same rectangle, and isVisible picks one of them.
            // When it is true the catalog shows and the list is hidden, and the reverse when it is
            // false.
            itemsView.Visible = !isVisible;
            itemsView.ViewMode = ListViewMode.Details;
            sourceCatalog = new CatalogSource();
            sourceCatalog.ShowTitle = false;
            sourceCatalog.Location = new Point(0, detailsState.Bottom + 32 * DisplayMetrics.Factor);
            sourceCatalog.Size = new Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
            sourceCatalog.LabelFont = host.UserSession.PrimaryFont;
            sourceCatalog.DoubleClick += OnSourceCatalogDoubleClick;
            sourceCatalog.Visible = isVisible;
            // The catalog distance is computed between the customer's chosen latitude and
            // longitude and the current location.
            sourceCatalog.Distance = Geometry.CenterDistance(host.Customer.Choices.Latitude, host.Customer.Choices.Longitude, location.Latitude, location.Longitude);
            if (context.Project.Options.UseExternalReceiver)
            {
                sourceCatalog.Receiver = ReceiverModel.External;
            }
            else
            {
                sourceCatalog.Receiver = ReceiverModel.Internal;
            }
            // High-resolution displays use large gallery images and others use default images. The
            // normal and pressed states share one image.
            if (DisplayMetrics.IsHighResolution)
            {
                sourceCatalog.NormalImage = IconGalleryForm.Instance.GetLargeImage(49);
                sourceCatalog.PressedImage = IconGalleryForm.Instance.GetLargeImage(49);
                sourceCatalog.SmallImage = IconGalleryForm.Instance.GetLargeImage(32);
            }
            else
            {
                sourceCatalog.NormalImage = IconGalleryForm.Instance.GetDefaultImage(42);
                sourceCatalog.PressedImage = IconGalleryForm.Instance.GetDefaultImage(42);
                sourceCatalog.SmallImage = IconGalleryForm.Instance.GetDefaultImage(24);
            }
            UpdateSourceCatalog();
            playButton = new ActionButton();
            // The three transport buttons form a row starting at the list's top-right corner.
            playButton.Location = new Point(itemsView.Right, itemsView.Top);
            // The widths are 30F-1, 30F and 30F-1, with 1-pixel gaps between them, so the row
            // totals exactly 90 units. With a factor of 1 and a list ending at 150, stop ends at
            // 240.
            playButton.Size = new Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
            playButton.Click += new EventHandler(OnPlayButtonClick);
            ((ImageButton)playButton).Enabled = false;
            UpdatePlayButton();
            pauseButton = new ActionButton();
            ((ImageButton)pauseButton).BorderColor = Color.FromArgb(192, 192, 192);
            ((ImageButton)pauseButton).FocusedBorderColor = Color.FromArgb(192, 192, 192);
            ((ImageButton)pauseButton).PressedBorderColor = Color.FromArgb(192, 192, 192);
            pauseButton.Location = new Point(playButton.Right + 1, itemsView.Top);
            pauseButton.Size = new Size(30 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            pauseButton.Click += new EventHandler(OnPauseButtonClick);
            UpdatePauseButton();
            stopButton = new ActionButton();
            stopButton.Location = new Point(pauseButton.Right + 1, itemsView.Top);
            stopButton.Size = new Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
            stopButton.Click += new EventHandler(OnStopButtonClick);
            UpdateStopButton();
            if (DisplayMetrics.IsHighResolution)
            {
                upButton = new ActionButton2(host.UserSession.PrimaryFont, ImageResources4.UpLarge, ImageResources4.UpLargePressed, ImageResources4.UpLargeDisabled);
                downButton = new ActionButton2(host.UserSession.PrimaryFont, ImageResources4.DownLarge, ImageResources4.DownLargePressed, ImageResources4.DownLargeDisabled);
                cancelButton = new ActionButton2(host.UserSession.SecondaryFont, ImageResources4.CancelLarge, ImageResources4.CancelLargePressed, ImageResources4.CancelLargeDisabled);
            }
            else
            {
                upButton = new ActionButton2(host.UserSession.PrimaryFont, ImageResources4.Up, ImageResources4.UpPressed, ImageResources4.UpDisabled);
                downButton = new ActionButton2(host.UserSession.PrimaryFont, ImageResources4.Down, ImageResources4.DownPressed, ImageResources4.DownDisabled);
                cancelButton = new ActionButton2(host.UserSession.SecondaryFont, ImageResources4.Cancel, ImageResources4.CancelPressed, ImageResources4.CancelDisabled);
            }
            // Up, down and cancel are stacked under the transport row. Each one starts 1 pixel
            // above the previous button's bottom and 1 pixel left of the list's edge, so adjacent
            // borders overlap instead of doubling.
            upButton.Location = new Point(itemsView.Right - 1, playButton.Bottom);
            downButton.Location = new Point(itemsView.Right - 1, upButton.Bottom - 1);
            cancelButton.Location = new Point(itemsView.Right - 1, downButton.Bottom - 1);
            // The progress bar runs 0 to 10 under the list, across the full width. It starts
            // hidden at zero.
            volumeSlider = new ProgressIndicator();
            volumeSlider.Location = new Point(0, itemsView.Bottom);
            volumeSlider.Size = new Size(bounds.Width, 6 * DisplayMetrics.Factor);
            ((Resco.Controls.ProgressBar.ProgressBar)volumeSlider).Value = 0;
            ((Resco.Controls.ProgressBar.ProgressBar)volumeSlider).Maximum = 10;
            volumeSlider.Visible = false;
            // The controls are added in portrait order. The playback control is attached only when
            // layoutMode is set, yet the landscape branch still positions it.
            firstTab.Controls.Add(detailsState);
            if (layoutMode != null)
            {
                firstTab.Controls.Add(playbackController);
            }
            firstTab.Controls.Add(coverPicture);
            firstTab.Controls.Add(trackList);
            firstTab.Controls.Add(itemsView);
            firstTab.Controls.Add(sourceCatalog);
            firstTab.Controls.Add(volumeSlider);
            firstTab.Controls.Add(upButton);
            firstTab.Controls.Add(downButton);
            firstTab.Controls.Add(cancelButton);
            firstTab.Controls.Add(playButton);
            firstTab.Controls.Add(pauseButton);
            firstTab.Controls.Add(stopButton);
            // In landscape, the buttons move to a left column at the top. A loader and the list or
            // catalog fill a middle column, the state bar becomes a 50-unit right column, and a
            // panel below holds the playback row.
            if (!DisplayMetrics.IsPortrait)
            {
                playButton.Location = new Point(0, bounds.Top);
                pauseButton.Location = new Point(playButton.Right + 1, bounds.Top);
                stopButton.Location = new Point(pauseButton.Right + 1, bounds.Top);
                upButton.Location = new Point(0, playButton.Bottom);
                downButton.Location = new Point(0, upButton.Bottom - 1);
                cancelButton.Location = new Point(0, downButton.Bottom - 1);
                loader = new CanvasRenderer(host.Profile, context, true);
                // The middle column's width is whatever remains after the left button column and
                // the 50-unit right column, widened by 2 units so it overlaps both borders. Its
                // height is 16 units plus 1 pixel.
                loader.Size = new Size(bounds.Width - downButton.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                loader.Height += 1;
                loader.Location = new Point(upButton.Right - 1, bounds.Top);
                // The catalog and list again share one rectangle. It sits 16 units down, under the
                // loader, and stretches to the bottom of the cancel button so all three columns
                // end level.
                sourceCatalog.Location = new Point(cancelButton.Right - 1, bounds.Top + 16 * DisplayMetrics.Factor);
                sourceCatalog.Size = new Size(bounds.Width - downButton.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, cancelButton.Bottom - sourceCatalog.Top);
                detailsState.Location = new Point(bounds.Right - 50 * DisplayMetrics.Factor, bounds.Top);
                detailsState.Size = new Size(50 * DisplayMetrics.Factor, cancelButton.Bottom - detailsState.Top);
                itemsView.Location = new Point(upButton.Right - 1, bounds.Top + 16 * DisplayMetrics.Factor);
                itemsView.Size = new Size(bounds.Width - downButton.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, cancelButton.Bottom - itemsView.Top);
                // A white panel, 90 units tall and full width, sits under the columns. Its
                // gradient is cleared so the plain back color shows.
                progressSlider = new BrushStyle();
                progressSlider.Location = new Point(0, itemsView.Bottom);
                progressSlider.Size = new Size(bounds.Width, 90 * DisplayMetrics.Factor);
                progressSlider.BackColor = Color.FromArgb(255, 255, 255);
                ((TouchPanel)progressSlider).GradientBackColor = (GradientColor)null;
                // Fwvga widens the track field to 110 units. This must happen before the next
                // line, which derives the field's left edge from its width.
                if (DisplayMetrics.Mode == DeviceModel.Fwvga)
                {
                    trackList.Width = 110 * DisplayMetrics.Factor;
                }
                // Inside the panel, the track field is right-aligned with a 2-unit margin 3 units
                // from the top. The picture sits 2 units to its left.
                trackList.Location = new Point(bounds.Width - trackList.Width - 2 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
                coverPicture.Location = new Point(trackList.Left - coverPicture.Width - 2 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
                coverPicture.BackColor = Color.Transparent;
                playbackController.Location = new Point(3 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
                // The playback control runs from 3 units to 8 units short of the picture, because
                // its width is the picture's left minus 11 units.
                playbackController.Size = new Size(coverPicture.Left - 11 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                playbackController.BackColor = Color.Transparent;
                // A 1-unit light gray line across the panel's right 50 units lines up under the
                // state bar column.
                Panel separator = new Panel();
                separator.Location = new Point(bounds.Width - 50 * DisplayMetrics.Factor, 0);
                separator.Size = new Size(50 * DisplayMetrics.Factor, DisplayMetrics.Factor);
                separator.BackColor = Color.LightGray;
                ((TouchPanel)progressSlider).Controls.Add(separator);
                // The progress bar follows the playback control with a raw 10-pixel gap that does
                // not scale. It is aligned with the picture's top and reaches to 4 units from the
                // right edge.
                volumeSlider.Location = new Point(playbackController.Right + 10, coverPicture.Top);
                volumeSlider.Size = new Size(bounds.Width - 4 * DisplayMetrics.Factor - volumeSlider.Left, 16 * DisplayMetrics.Factor);
                // Adding a control to the panel's collection removes it from firstTab. From then
                // on, its coordinates are relative to the panel, which is why the landscape y
                // values are small.
                firstTab.Controls.Add(loader);
                firstTab.Controls.Add(progressSlider);
                if (layoutMode != null)
                {
                    ((TouchPanel)progressSlider).Controls.Add(playbackController);
                }
                ((TouchPanel)progressSlider).Controls.Add(coverPicture);
                ((TouchPanel)progressSlider).Controls.Add(trackList);
                ((TouchPanel)progressSlider).Controls.Add(volumeSlider);
            }
            // Focus is always moved to the playback control as the final step, in both
            // orientations.
            playbackController.Focus();
        }
    }
}
