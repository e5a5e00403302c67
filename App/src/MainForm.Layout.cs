/*
 * Builds the controls of the map page and places them for the current orientation and display
 * scale. Which set of controls appears depends on whether pageLoader or messageBus is set. Each
 * becomes a LayoutEngine or NavigationState header, a caption and value editor, a list, a label
 * grid and tool buttons, all laid out in units multiplied by DisplayMetrics.Factor. In landscape
 * the headers become side columns, the list sits between them and the tool buttons move into a
 * side menu built here. Controls are only added to mapPage or the side menu at the end, once every
 * position is final.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Alignment = Resco.Controls.CommonControls.Alignment;

namespace App
{
	public sealed partial class MainForm : ScreenBase
	{
		/// <summary>
		/// Leaves the result in fields and in mapPage.Controls. Every size and offset is in units
		/// scaled by DisplayMetrics.Factor. With Factor 2, for example, the 32-unit header below
		/// becomes 64 pixels.
		/// </summary>
		private void BuildLayout()
		{
			Rectangle work = mapPage.ClientRectangle;

			mapPage.BackColor = ScreenBase.DefaultBackground;
			dataSource = null;
			searchProvider = null;
			// Height of the header strip in portrait. Everything below it is offset by this value,
			// so it stays 0 when neither pageLoader nor messageBus is set and no header is built.
			int iLeft = 0;

			if (pageLoader != null)
			{
				iLeft = 32 * DisplayMetrics.Factor;

				dataSource = new LayoutEngine(userProfile, pageLoader, locationService, 1000);
				dataSource.Location = new Point(work.Left, work.Top);
				dataSource.Size = new Size(work.Width, iLeft);
				dataSource.RefreshRequested += new EventHandler(OnRefreshRequested);

				// In landscape the header becomes a 50-unit column on the right edge, stopping 34
				// units above the bottom of the page.
				if (!DisplayMetrics.IsPortrait)
				{
					dataSource.Location = new Point(work.Right - 50 * DisplayMetrics.Factor, work.Top);
					dataSource.Size = new Size(50 * DisplayMetrics.Factor, work.Height - 34 * DisplayMetrics.Factor);
				}

				mapPage.Controls.Add(dataSource);
			}
			else if (messageBus != null)
			{
				iLeft = 39 * DisplayMetrics.Factor;

				searchProvider = new NavigationState(AppContext.Profile, messageBus.Project.Job.Title, messageBus);
				searchProvider.Location = new Point(work.Left, work.Top);
				searchProvider.Size = new Size(work.Width, iLeft);
				searchProvider.PreviousClicked += new EventHandler(OnNavigationPrevious);
				searchProvider.HomeClicked += new EventHandler(OnNavigationHome);
				searchProvider.Logo = AppContext.Customer.Logo;
				searchProvider.CustomerName = AppContext.Customer.Name;
				searchProvider.ShowHomeButton = true;
				searchProvider.ModeChanged += new ModeChangedHandler(OnNavigationModeChanged);

				// ScaleValue is copied from currentScale only for completed or archived jobs.
				// Other states keep the control's own value.
				if (messageBus.Project.Job.State == JobState.Completed || messageBus.Project.Job.State == JobState.Archived)
				{
					searchProvider.ScaleValue = currentScale;
				}

				if (!DisplayMetrics.IsPortrait)
				{
					searchProvider.Location = new Point(work.Right - 50 * DisplayMetrics.Factor, work.Top);
					searchProvider.Size = new Size(50 * DisplayMetrics.Factor, work.Height - 34 * DisplayMetrics.Factor);
				}

				mapPage.Controls.Add(searchProvider);
			}

			// The caption's text is chosen with messageBus checked first, while the header above
			// is chosen with pageLoader first. If both are set, the header follows pageLoader and
			// the caption, headerPanel and editor size follow messageBus.
			gridView = new CaptionLabel(true);
			gridView.Size = new Size(40 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			gridView.Location = new Point(work.Width - 144 * DisplayMetrics.Factor, iLeft + 8 * DisplayMetrics.Factor);
			if (messageBus != null)
			{
				gridView.Text = itemLabels[4];
			}
			else if (pageLoader != null)
			{
				gridView.Text = itemLabels[5];
			}

			// headerPanel is created only with messageBus. It is a 30-unit square at the right
			// edge of the page, just below the header strip.
			if (messageBus != null)
			{
				headerPanel = new ActionButton();
				headerPanel.ButtonStyle = ImageButton.ButtonType.Normal;
				headerPanel.BorderStyle = RescoBorderStyle.Rounded;
				headerPanel.BorderCornerSize = 4 * DisplayMetrics.Factor;
				headerPanel.BackColor = Color.FromArgb(51, 51, 51);
				headerPanel.BorderColor = Color.DarkGray;
				headerPanel.FocusedBorderColor = Color.Transparent;
				headerPanel.PressedBorderColor = Color.FromArgb(51, 51, 51);
				headerPanel.ForeColor = Color.White;
				headerPanel.PressedBackColor = Color.FromArgb(127, 127, 127);
				headerPanel.PressedForeColor = Color.White;
				headerPanel.Size = new Size(30 * DisplayMetrics.Factor, 30 * DisplayMetrics.Factor);
				headerPanel.Location = new Point(work.Width - 32 * DisplayMetrics.Factor, iLeft + DisplayMetrics.Factor);
				headerPanel.Click += new EventHandler(OnHeaderClick);
			}

			// The editor is given the caption control along with both loaders. Its heading style
			// and decimal places come from the profile, and the precision is cast to int.
			bindingSource = new ColorScheme(locationService, pageLoader, messageBus, gridView);
			bindingSource.HeadingStyle = NavigationForm.Instance.Context.Profile.Headings.Style;
			((IValueEditor)bindingSource).Decimals = (int)NavigationForm.Instance.Context.Profile.Units.Precision;
			// The editor sits to the left of headerPanel when messageBus is set (70 units wide).
			// With only pageLoader it is 90 units wide, 4 units from the right edge.
			if (messageBus != null)
			{
				bindingSource.Size = new Size(70 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				bindingSource.Location = new Point(work.Width - 104 * DisplayMetrics.Factor, iLeft + 4 * DisplayMetrics.Factor);
				SymbolFormatter.Apply(messageBus.Project.Job.State, messageBus.Project.Site.Kind, headerPanel, null, null, null);
			}
			else if (pageLoader != null)
			{
				bindingSource.Size = new Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				bindingSource.Location = new Point(work.Width - 94 * DisplayMetrics.Factor, iLeft + 4 * DisplayMetrics.Factor);
			}

			// Runs after the header, caption, headerPanel and editor are built but before
			// itemsView exists. In landscape it runs again once a side menu has been created.
			RefreshLayout();

			itemsView = new ItemListView(AppContext.Profile.Headings.Style, AppContext.Profile.Translations.Current);
			// The list starts 32 units below the header, leaving that gap for the tool buttons,
			// and ends 60 units above the page bottom. Example with Factor 1, a 240x320 page at
			// top 0 and messageBus set: iLeft is 39, so the list runs from 71 to 260.
			itemsView.Location = new Point(0, work.Top + iLeft + 32 * DisplayMetrics.Factor);
			itemsView.Size = new Size(work.Width, work.Height - 92 * DisplayMetrics.Factor - iLeft);
			itemsView.SelectionChanged += new SelectionChangedHandler(OnItemSelectionChanged);
			itemsView.ItemChecked += new CallbackQueue(OnItemChecked);
			itemsView.ScrolledToEnd += new EventHandler(OnItemsScrolledToEnd);
			itemsView.Refreshed += new EventHandler(OnItemsRefreshed);
			itemsView.ItemPressed += new IndexProvider(OnItemPressed);
			itemsView.ItemReleased += new IndexProvider(OnItemReleased);
			itemsView.ItemAdded += new CallbackQueue(OnItemAdded);
			itemsView.ItemRemoved += new CallbackQueue(OnItemRemoved);
			itemsView.ItemEdited += new CallbackQueue(OnItemEdited);
			itemsView.ItemOpened += new ItemEventHandler(OnItemOpened);
			itemsView.ListClosed += new ClosedHandler(OnItemsClosed);
			// pageLoader takes precedence here, so with both set the list is compact.
			if (pageLoader != null)
			{
				itemsView.Mode = ListViewMode.Compact;
			}
			else if (messageBus != null)
			{
				itemsView.Mode = ListViewMode.Grouped;
			}

			// Only with pageLoader: a 50-unit clock in the list's lower right corner, 2 units in
			// from its edges. It is visible only when the session enables the clock and pageLoader
			// is timed, and it resumes from the session's start time and elapsed value.
			if (pageLoader != null)
			{
				settingsStore = new Clock(1);
				settingsStore.Size = new Size(50 * DisplayMetrics.Factor, 50 * DisplayMetrics.Factor);
				settingsStore.Click += new EventHandler(OnClockClick);
				settingsStore.Location = new Point(itemsView.Right - settingsStore.Size.Width - 2 * DisplayMetrics.Factor, itemsView.Bottom - settingsStore.Size.Height - 2 * DisplayMetrics.Factor);
				settingsStore.Visible = AppContext.UserSession.ClockEnabled && pageLoader.IsTimed;
				settingsStore.StartTime = AppContext.UserSession.StartTime;
				settingsStore.Elapsed = AppContext.UserSession.Elapsed;
			}

			// Below the list come three 16-unit rows at 4, 22 and 40 units under its bottom. Each
			// row holds a caption at x 2 and a right-aligned value at x 48, and the right column
			// holds centered values 102 units from the right edge.
			titleLabel = new TransparentLabel();
			titleLabel.Font = DisplayMetrics.SmallFont;
			titleLabel.Location = new Point(2 * DisplayMetrics.Factor, itemsView.Bottom + 4 * DisplayMetrics.Factor);
			titleLabel.Size = new Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			titleLabel.Text = itemLabels[6];

			subtitleLabel = new TransparentLabel();
			subtitleLabel.AutoSize = false;
			subtitleLabel.Font = DisplayMetrics.VerySmallFont;
			subtitleLabel.Location = new Point(48 * DisplayMetrics.Factor, itemsView.Bottom + 4 * DisplayMetrics.Factor);
			subtitleLabel.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			subtitleLabel.Text = Strings.GetString(11922);
			subtitleLabel.TextAlignment = Alignment.MiddleRight;

			countLabel = new TransparentLabel();
			countLabel.Font = DisplayMetrics.SmallFont;
			countLabel.Location = new Point(2 * DisplayMetrics.Factor, itemsView.Bottom + 22 * DisplayMetrics.Factor);
			countLabel.Size = new Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			countLabel.Text = itemLabels[7];

			statusLabel = new TransparentLabel();
			statusLabel.AutoSize = false;
			statusLabel.Font = DisplayMetrics.VerySmallFont;
			statusLabel.Location = new Point(48 * DisplayMetrics.Factor, itemsView.Bottom + 22 * DisplayMetrics.Factor);
			statusLabel.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			statusLabel.Text = Strings.GetString(11922);
			statusLabel.TextAlignment = Alignment.MiddleRight;

			// actionPanel and authorLabel share the third row's caption slot and both show
			// itemLabels[8]. authorLabel starts hidden, so the button is what shows there in
			// portrait.
			actionPanel = new ActionButton();
			actionPanel.Location = new Point(0, itemsView.Bottom + 40 * DisplayMetrics.Factor);
			actionPanel.Size = new Size(46 * DisplayMetrics.Factor, 20 * DisplayMetrics.Factor);
			actionPanel.Click += new EventHandler(OnActionClick);
			actionPanel.Text = itemLabels[8];
			actionPanel.Font = DisplayMetrics.VerySmallFont;
			actionPanel.ForeColor = Color.White;
			actionPanel.PressedForeColor = Color.White;

			authorLabel = new TransparentLabel();
			authorLabel.Font = DisplayMetrics.SmallFont;
			authorLabel.Location = new Point(2 * DisplayMetrics.Factor, itemsView.Bottom + 40 * DisplayMetrics.Factor);
			authorLabel.Size = new Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			authorLabel.Text = itemLabels[8];
			authorLabel.Visible = false;

			sizeLabel = new TransparentLabel();
			sizeLabel.AutoSize = false;
			sizeLabel.Font = DisplayMetrics.VerySmallFont;
			sizeLabel.Location = new Point(48 * DisplayMetrics.Factor, itemsView.Bottom + 40 * DisplayMetrics.Factor);
			sizeLabel.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			sizeLabel.Text = Strings.GetString(11922);
			sizeLabel.TextAlignment = Alignment.MiddleRight;

			footerLabel = new TransparentLabel();
			footerLabel.AutoSize = false;
			footerLabel.Font = DisplayMetrics.VerySmallFont;
			footerLabel.Location = new Point(work.Width - 102 * DisplayMetrics.Factor, itemsView.Bottom + 4 * DisplayMetrics.Factor);
			footerLabel.Size = new Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			footerLabel.Text = Strings.GetString(11922);
			footerLabel.TextAlignment = Alignment.MiddleCenter;

			hintLabel = new TransparentLabel();
			hintLabel.AutoSize = false;
			hintLabel.Font = DisplayMetrics.VerySmallFont;
			hintLabel.Location = new Point(work.Width - 102 * DisplayMetrics.Factor, itemsView.Bottom + 22 * DisplayMetrics.Factor);
			hintLabel.Size = new Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			hintLabel.Text = Strings.GetString(11922);
			hintLabel.TextAlignment = Alignment.MiddleCenter;

			dateLabel = new TransparentLabel();
			dateLabel.AutoSize = false;
			dateLabel.Font = DisplayMetrics.VerySmallFont;
			dateLabel.Location = new Point(work.Width - 102 * DisplayMetrics.Factor, itemsView.Bottom + 40 * DisplayMetrics.Factor);
			dateLabel.Size = new Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			dateLabel.Text = Strings.GetString(11922);
			dateLabel.TextAlignment = Alignment.MiddleCenter;

			// Three 30x32 tool buttons side by side at x 0, 30 and 60. They fill the 32-unit gap
			// between the header and the list, and all share OnToolButtonClick.
			checkPanel = new ActionButton();
			checkPanel.Location = new Point(0, iLeft);
			checkPanel.Size = new Size(30 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
			checkPanel.Click += new EventHandler(OnToolButtonClick);

			filterPanel = new ActionButton();
			filterPanel.Location = new Point(30 * DisplayMetrics.Factor, iLeft);
			filterPanel.Size = new Size(30 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
			filterPanel.Click += new EventHandler(OnToolButtonClick);

			sortPanel = new ActionButton();
			sortPanel.Location = new Point(60 * DisplayMetrics.Factor, iLeft);
			sortPanel.Size = new Size(30 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
			sortPanel.Click += new EventHandler(OnToolButtonClick);

			// VGA images are used only on high-color displays with UseLeadtools. Other high-color
			// displays use the normal images, and low-color displays use the mono icons.
			if (DisplayMetrics.HighColor)
			{
				if (DisplayMetrics.UseLeadtools)
				{
					checkPanel.ImageVgaDefault = ImageResources2.CheckIcon;
					filterPanel.ImageVgaDefault = ImageResources2.FilterIcon;
					sortPanel.ImageVgaDefault = ImageResources2.SortIcon;
				}
				else
				{
					checkPanel.ImageDefault = ImageResources2.CheckIcon;
					filterPanel.ImageDefault = ImageResources2.FilterIcon;
					sortPanel.ImageDefault = ImageResources2.SortIcon;
				}
			}
			else
			{
				checkPanel.ImageDefault = ImageResources2.CheckIconMono;
				filterPanel.ImageDefault = ImageResources2.FilterIconMono;
				sortPanel.ImageDefault = ImageResources2.SortIconMono;
			}

			SetupTimers();

			// A 4-unit progress bar along the page bottom with a range of 0 to 10. It starts
			// hidden at 0.
			syncManager = new ProgressIndicator();
			syncManager.Location = new Point(0, work.Bottom - 4 * DisplayMetrics.Factor);
			syncManager.Size = new Size(work.Width, 4 * DisplayMetrics.Factor);
			syncManager.Value = 0;
			syncManager.Maximum = 10;
			syncManager.Visible = false;

			// Set to the side menu's height and width once one is built. If neither loader is set
			// they stay 0 and apCommandPanel stays null.
			int iTopPan = 0;
			int iWidthPan = 0;
			BrushStyle apCommandPanel = null;
			// Landscape layout. The caption and editor are hidden but still added to the page
			// below, and the list is squeezed between a 50-unit side menu on the left and the
			// 50-unit header column on the right.
			if (!DisplayMetrics.IsPortrait)
			{
				iTopPan = 0;
				iWidthPan = 0;

				gridView.Visible = false;
				bindingSource.Visible = false;

				footerPanel = new ActionButton();
				footerPanel.Click += new EventHandler(OnMenuToggle);

				// The list fills the page height minus 34 units. The clock's position has to be
				// computed again because it was derived from the list's portrait bounds.
				if (pageLoader != null)
				{
					itemsView.Location = new Point(50 * DisplayMetrics.Factor, work.Top);
					itemsView.Size = new Size(work.Width - 100 * DisplayMetrics.Factor, work.Height - 34 * DisplayMetrics.Factor);
					settingsStore.Location = new Point(itemsView.Right - settingsStore.Size.Width - 2 * DisplayMetrics.Factor, itemsView.Bottom - settingsStore.Size.Height - 2 * DisplayMetrics.Factor);

					displayMode = new Selection(userProfile);
					displayMode.Location = new Point(0, work.Top);
					displayMode.Size = new Size(50 * DisplayMetrics.Factor, work.Height - 34 * DisplayMetrics.Factor);
					displayMode.MenuClicked += new EventHandler(OnMenuToggle);
					displayMode.BackClicked += null;
					displayMode.HeaderPanel.Visible = false;

					RefreshLayout();
					mapPage.Controls.Add(displayMode);

					iTopPan = displayMode.Height;
					iWidthPan = displayMode.Width;
					apCommandPanel = displayMode;
				}
				else if (messageBus != null)
				{
					// Here the list is shifted 16 units down to leave room for fontSet. That
					// 16-unit strip spans the same width as the list at the top of the page.
					itemsView.Location = new Point(50 * DisplayMetrics.Factor, work.Top + 16 * DisplayMetrics.Factor);
					itemsView.Size = new Size(work.Width - 100 * DisplayMetrics.Factor, work.Height - 50 * DisplayMetrics.Factor);

					colorScheme = new SideMenu(userProfile, messageBus);
					colorScheme.Location = new Point(0, work.Top);
					colorScheme.Size = new Size(50 * DisplayMetrics.Factor, work.Height - 34 * DisplayMetrics.Factor);
					colorScheme.HomeClicked += new EventHandler(OnSideMenuHome);
					colorScheme.SettingsClicked += new EventHandler(OnSideMenuSettings);
					colorScheme.ModeChanged += new ModeChangedHandler(OnSideMenuModeChanged);
					colorScheme.BackClicked += null;
					colorScheme.HeaderPanel.Visible = false;

					RefreshLayout();

					fontSet = new CanvasRenderer(userProfile, messageBus, false);
					fontSet.Size = new Size(work.Width - 100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
					fontSet.Location = new Point(50 * DisplayMetrics.Factor, work.Top);

					mapPage.Controls.Add(colorScheme);
					mapPage.Controls.Add(fontSet);

					iTopPan = colorScheme.Height;
					iWidthPan = colorScheme.Width;
					apCommandPanel = colorScheme;
				}

				// Fixed widths are needed for the chained positions below. With AutoSize on, a
				// label's width could change with its text and shift the labels placed after it.
				titleLabel.AutoSize = false;
				subtitleLabel.AutoSize = false;
				countLabel.AutoSize = false;
				statusLabel.AutoSize = false;
				authorLabel.AutoSize = false;
				sizeLabel.AutoSize = false;
				footerLabel.AutoSize = false;
				hintLabel.AutoSize = false;
				dateLabel.AutoSize = false;

				// Widths of the first and of the second and third label columns in unscaled units.
				// They grow to 130 and 125 on a large tablet.
				int iMenuHeight = 120;
				int iMenuWidth = 90;

				if (DisplayMetrics.Mode == DeviceModel.LargeTablet)
				{
					iMenuHeight = 130;
					iMenuWidth = 125;
				}

				// The labels form three column pairs in two rows under the list. Example with
				// Factor 1: title at 2 with width 20, subtitle 22 to 122, count at 130, status 150
				// to 220, author at 228, and size 250 to 318, with footer, hint and date in the
				// second row.
				titleLabel.Left = 2 * DisplayMetrics.Factor;
				titleLabel.Top = itemsView.Bottom + DisplayMetrics.Factor;
				titleLabel.Width = 20 * DisplayMetrics.Factor;
				titleLabel.Text = itemLabels[28];

				subtitleLabel.Left = titleLabel.Right;
				subtitleLabel.Top = titleLabel.Top;
				subtitleLabel.Width = iMenuHeight * DisplayMetrics.Factor - titleLabel.Width;

				footerLabel.Left = titleLabel.Left;
				footerLabel.Top = titleLabel.Bottom;
				footerLabel.Width = iMenuHeight * DisplayMetrics.Factor;

				countLabel.Left = subtitleLabel.Right + 8 * DisplayMetrics.Factor;
				countLabel.Top = titleLabel.Top;
				countLabel.Width = titleLabel.Width;
				countLabel.Text = itemLabels[29];

				statusLabel.Left = countLabel.Right;
				statusLabel.Top = countLabel.Top;
				statusLabel.Width = iMenuWidth * DisplayMetrics.Factor - countLabel.Width;

				hintLabel.Left = countLabel.Left;
				hintLabel.Top = countLabel.Bottom;
				hintLabel.Width = iMenuWidth * DisplayMetrics.Factor;

				authorLabel.Left = statusLabel.Right + 8 * DisplayMetrics.Factor;
				authorLabel.Top = titleLabel.Top;
				authorLabel.Width = titleLabel.Width + 2 * DisplayMetrics.Factor;
				authorLabel.Text = itemLabels[30];

				sizeLabel.Left = authorLabel.Right;
				sizeLabel.Top = authorLabel.Top;
				sizeLabel.Width = iMenuWidth * DisplayMetrics.Factor - authorLabel.Width;

				// The button starts where authorLabel does, 8 units past statusLabel, and
				// stretches to the page's right edge. It also takes the larger font and
				// itemLabels[30].
				actionPanel.Left = statusLabel.Right + 8 * DisplayMetrics.Factor;
				actionPanel.Width = work.Width - actionPanel.Left;
				actionPanel.Top = itemsView.Bottom;
				actionPanel.Height = 18 * DisplayMetrics.Factor;
				actionPanel.Font = DisplayMetrics.LargeFont;
				actionPanel.Text = itemLabels[30];

				dateLabel.Left = authorLabel.Left;
				dateLabel.Top = authorLabel.Bottom;
				dateLabel.Width = iMenuWidth * DisplayMetrics.Factor;

				// Coordinates here are relative to the side menu. checkPanel spans the full menu
				// width at 28 units high, and filterPanel and sortPanel split the width below it.
				// Because 56 equals 28 plus 28, the second row ends exactly at the menu's bottom.
				// With an odd width such as 51, both halves are 25 wide and sortPanel starts at
				// 26.
				checkPanel.Left = 0;
				checkPanel.Top = iTopPan - 56 * DisplayMetrics.Factor;
				checkPanel.Width = iWidthPan;
				checkPanel.Height = checkPanel.Height - 4 * DisplayMetrics.Factor;
				filterPanel.Left = checkPanel.Left;
				filterPanel.Top = checkPanel.Bottom;
				filterPanel.Width = checkPanel.Width / 2;
				filterPanel.Height = checkPanel.Height;
				sortPanel.Left = checkPanel.Right - filterPanel.Width;
				sortPanel.Top = filterPanel.Top;
				sortPanel.Width = filterPanel.Width;
				sortPanel.Height = checkPanel.Height;

				// In landscape the tool buttons are placed inside the side menu. apCommandPanel is
				// null if neither loader exists, in which case no side menu receives them.
				if (apCommandPanel != null)
				{
					apCommandPanel.Controls.Add(checkPanel);
					apCommandPanel.Controls.Add(filterPanel);
					apCommandPanel.Controls.Add(sortPanel);
				}

				// In landscape the progress bar is 16 units tall and sits at footerLabel's row
				// rather than at the page bottom.
				syncManager.Height = 16 * DisplayMetrics.Factor;
				syncManager.Top = footerLabel.Top;
			}

			// Controls added earlier are higher in the Windows Forms z-order. That puts the
			// caption, editor, headerPanel and clock in front of the list, and actionPanel in
			// front of authorLabel.
			mapPage.Controls.Add(bindingSource);
			mapPage.Controls.Add(gridView);

			if (headerPanel != null)
			{
				mapPage.Controls.Add(headerPanel);
			}
			if (settingsStore != null)
			{
				mapPage.Controls.Add(settingsStore);
			}
			mapPage.Controls.Add(itemsView);
			mapPage.Controls.Add(actionPanel);
			mapPage.Controls.Add(titleLabel);
			mapPage.Controls.Add(subtitleLabel);
			mapPage.Controls.Add(countLabel);
			mapPage.Controls.Add(statusLabel);
			mapPage.Controls.Add(authorLabel);
			mapPage.Controls.Add(sizeLabel);
			mapPage.Controls.Add(footerLabel);
			mapPage.Controls.Add(hintLabel);
			mapPage.Controls.Add(dateLabel);

			// Only in portrait are the tool buttons added to the page itself. In landscape they
			// were already placed in the side menu.
			if (DisplayMetrics.IsPortrait)
			{
				mapPage.Controls.Add(checkPanel);
				mapPage.Controls.Add(filterPanel);
				mapPage.Controls.Add(sortPanel);
			}

			// Added last, so it lies behind every other control on the page wherever they overlap.
			mapPage.Controls.Add(syncManager);
		}
	}
}
