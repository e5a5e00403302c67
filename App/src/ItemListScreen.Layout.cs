/*
 * Builds the first tab page of the item list screen. It creates a navigation bar, a logo and
 * value-editor row, an item list and a graph view sharing one rectangle, three row buttons, three
 * action buttons and a hidden progress bar, wires their events to handlers of the screen, and adds
 * them to the page. Every size is a count of units multiplied by DisplayMetrics.Factor, so the
 * layout scales with the display. Controls are first placed for portrait, each position derived
 * from controls made before it. When the display is not portrait, most are moved: the buttons go
 * to a left column, pageLoader becomes a narrow right strip, and a new bottom panel takes the
 * logo, editor and progress bar.
 */
namespace App
{
    using System;
    using Resco.Controls.CommonControls;
    using System.Drawing;
    using System.Windows.Forms;

    #region Application code
    internal sealed partial class ItemListScreen : ScreenBase
    {
        #region private/protected instance methods
        /// <summary>
        /// Creates and arranges the controls of the first tab page.
        /// </summary>
        private void BuildLayout2()
        {
            // The client rectangle is read once, and all page-level coordinates are taken from it.
            // Later size changes of the page do not move anything placed here.
            Rectangle rcWorkingArea = this.firstTabPage.ClientRectangle;


            // Set Color
            this.firstTabPage.BackColor = Color.White;


            // Add navigation control
            this.pageLoader = new NavigationState(AppContext.Profile, this.Context.Project.Database.Name, this.Context);
            this.pageLoader.Location = new Point(rcWorkingArea.Left, rcWorkingArea.Top);
            // The bar spans the full width and is 39 units tall. With Factor 2 it is 78 pixels
            // high, and the rows below are placed from its Bottom.
            this.pageLoader.Size = new Size(rcWorkingArea.Width, 39 * DisplayMetrics.Factor);
            this.pageLoader.OnButtonClick += new EventHandler(this.pageLoader_ButtonClick);
            this.pageLoader.OnSave += new EventHandler(this.pageLoader_OnSave);
            this.pageLoader.TitleCaption = AppContext.Customer.Title;
            this.pageLoader.Back = AppContext.Customer.HeaderImage;
            this.pageLoader.NoSave = true;
            this.pageLoader.ModeChanged += new ModeChangedHandler(this.pageLoader_ModeChanged);


            // Caption label
            this.statusPanel = new CaptionLabel(false);
            this.statusPanel.Text = this.labels[40];
            this.logoBox = new PictureBox();
            // This portrait position puts the 24-unit logo 4 units below the bar. In landscape it
            // is moved into the detail panel.
            this.logoBox.Location = new Point(122 * DisplayMetrics.Factor, this.pageLoader.Bottom + 4 * DisplayMetrics.Factor);
            this.logoBox.Size = new Size(24 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.logoBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.logoBox.Image = ImageResources4.Logo;
            // statusPanel is handed to the editor here rather than being added to the page.
            this.theme = new ColorScheme(null, null, this.Context, this.statusPanel);
            // The editor is right-aligned: x is the width minus 94 units and its width is 90,
            // leaving a 4-unit margin. With Factor 1 and width 240, it spans from 146 to 236.
            this.theme.Location = new Point(rcWorkingArea.Width - 94 * DisplayMetrics.Factor, this.pageLoader.Bottom + 4 * DisplayMetrics.Factor);
            this.theme.Size = new Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // The initial profile and value come from the session of NavigationForm.Instance. The
            // distance unit enum is passed as its int value.
            this.theme.CurrentProfile = NavigationForm.Instance.Session.Profile.Headings.Current;
            ((IValueEditor)this.theme).Value = (int)NavigationForm.Instance.Session.Profile.Units.Distance;
            this.theme.ShowButton = true;
            ((TouchTextBox)this.theme).ButtonClick += new TouchTextBoxButtonEventHandler(this.theme_ButtonClick);
            this.theme.BorderColor = Color.FromArgb(49, 48, 49);
            this.theme.Flat = false;
            this.theme.PictureFile = true;


            // Activate symbol provider
            SymbolFormatter.Provide(this.Context.Project.Database.WorkingFile, this.Context.Project.Settings.Manager, null, null, null, this.theme);


            // Activate Button notifier
            this.ButtonNotifier();


            // Add item list
            this.itemFormatter = new ItemListView(AppContext.Profile.Headings.Current, AppContext.Profile.Translations.Active);
            // The list starts 32 units below the bar: a 4-unit gap, the 24-unit editor row and
            // another 4-unit gap.
            this.itemFormatter.Location = new Point(0, this.pageLoader.Bottom + 32 * DisplayMetrics.Factor);
            this.itemFormatter.Size = new Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
            this.itemFormatter.OnSelectionChanged += new SelectionChangedHandler(this.itemFormatter_SelectionChanged);
            this.itemFormatter.OnValueChanged += new CallbackQueue(this.itemFormatter_ValueChanged);
            this.itemFormatter.OnCreating += new EventHandler(this.itemFormatter_OnCreating);
            this.itemFormatter.OnDestroying += new EventHandler(this.itemFormatter_OnDestroying);
            // The two IndexProvider callbacks let the list ask the screen for sizes. The
            // CallbackQueue callbacks below route reset, send and refresh requests to the screen.
            this.itemFormatter.OnScreenSize += new IndexProvider(this.GetScreenSize);
            this.itemFormatter.OnControlSize += new IndexProvider(this.GetControlSize);
            this.itemFormatter.OnReset += new CallbackQueue(this.ClearReadyFlag);
            this.itemFormatter.OnSend += new CallbackQueue(this.SendPlotPoints);
            this.itemFormatter.OnRefresh += new CallbackQueue(this.RefreshPoints);
            // The list and the graph view share a rectangle. Each is shown for a different
            // viewMode value, so at most one of them is visible.
            this.itemFormatter.Visible = this.viewMode == InternalState.Graph;
            this.itemFormatter.CurrentMode = ListViewMode.SelectNone;


            // Add graph view
            this.layout = new CatalogSource();
            this.layout.ShowPictures = true;
            this.layout.Location = new Point(0, this.pageLoader.Bottom + 32 * DisplayMetrics.Factor);
            this.layout.Size = new Size(150 * DisplayMetrics.Factor, 164 * DisplayMetrics.Factor);
            this.layout.HideLastValueFlag = -1000;
            this.layout.DoubleClick += new EventHandler(this.layout_DoubleClick);
            this.layout.Visible = this.viewMode == InternalState.List;
            // The view's distance is computed from the customer's chosen X/Y and the X/Y of
            // backupPath.
            this.layout.Distance = Geometry.CenterDistance(AppContext.Customer.Choices.X, AppContext.Customer.Choices.Y, this.backupPath.X, this.backupPath.Y);
            this.layout.Scale = 0.3;
            this.layout.Receiver = ReceiverModel.Default;
            // The icon set follows the display size, and the item and selected icons use the same
            // gallery index in both cases.
            if (DisplayMetrics.IsLarge)
            {
                this.layout.ItemIcon = IconGalleryForm.Instance.GetLargeImage(49);
                this.layout.SelectedIcon = IconGalleryForm.Instance.GetLargeImage(49);
                this.layout.FooterIcon = IconGalleryForm.Instance.GetLargeImage(32);
            }
            else
            {
                this.layout.ItemIcon = IconGalleryForm.Instance.GetDefaultImage(42);
                this.layout.SelectedIcon = IconGalleryForm.Instance.GetDefaultImage(42);
                this.layout.FooterIcon = IconGalleryForm.Instance.GetDefaultImage(24);
            }


            // Add row buttons
            this.headerRow = new ActionButton();
            // The three row buttons sit right of the list at its top, with 1-pixel gaps. The first
            // and third are 1 pixel narrower, so the row spans (30F-1)+1+30F+1+(30F-1) = 90F
            // pixels.
            this.headerRow.Location = new Point(this.itemFormatter.Right, this.itemFormatter.Top);
            this.headerRow.Size = new Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
            this.headerRow.Click += new EventHandler(this.headerRow_Click);
            this.footerRow = new ActionButton();
            this.footerRow.Location = new Point(this.headerRow.Right + 1, this.itemFormatter.Top);
            this.footerRow.Size = new Size(30 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.footerRow.Click += new EventHandler(this.footerRow_Click);
            this.selectedRow = new ActionButton();
            this.selectedRow.Location = new Point(this.footerRow.Right + 1, this.itemFormatter.Top);
            this.selectedRow.Size = new Size(30 * DisplayMetrics.Factor - 1, 24 * DisplayMetrics.Factor);
            this.selectedRow.Click += new EventHandler(this.selectedRow_Click);
            // This runs only after all three row buttons exist.
            this.UpdateRowButtons();


            // Add action buttons
            if (DisplayMetrics.IsLarge)
            {
                // The ok button gets the same Empty colour in all three colour slots, while cancel
                // and help get separate normal, pressed and disabled colours.
                this.okButton = new ActionButton2(0d, ThemeColors.LargeEmpty, ThemeColors.LargeEmpty, ThemeColors.LargeEmpty);
                this.cancelButton = new ActionButton2(AppContext.UserSession.CancelCode, ThemeColors.LargeCancel, ThemeColors.LargeCancelPressed, ThemeColors.LargeCancelDisabled);
                this.helpButton = new ActionButton2(AppContext.UserSession.HelpCode, ThemeColors.LargeHelp, ThemeColors.LargeHelpPressed, ThemeColors.LargeHelpDisabled);
            }
            else
            {
                this.okButton = new ActionButton2(0d, ThemeColors.SmallEmpty, ThemeColors.SmallEmpty, ThemeColors.SmallEmpty);
                this.cancelButton = new ActionButton2(AppContext.UserSession.CancelCode, ThemeColors.SmallCancel, ThemeColors.SmallCancelPressed, ThemeColors.SmallCancelDisabled);
                this.helpButton = new ActionButton2(AppContext.UserSession.HelpCode, ThemeColors.SmallHelp, ThemeColors.SmallHelpPressed, ThemeColors.SmallHelpDisabled);
            }
            // Styling and handler wiring need all three buttons constructed, so they follow both
            // branches.
            this.ApplyButtonStyles();
            this.AttachButtonHandlers();
            // The action buttons stack below the row buttons. Each starts 1 pixel above the
            // previous Bottom, and at x = list Right - 1, so their borders overlap.
            this.okButton.Location = new Point(this.itemFormatter.Right - 1, this.headerRow.Bottom);
            this.cancelButton.Location = new Point(this.itemFormatter.Right - 1, this.okButton.Bottom - 1);
            this.helpButton.Location = new Point(this.itemFormatter.Right - 1, this.cancelButton.Bottom - 1);


            // Add Progress Bar
            this.scrollState = new ProgressIndicator();
            // The 6-unit bar sits under the list and stays hidden with value 0 until other screen
            // code shows it.
            this.scrollState.Location = new Point(0, this.itemFormatter.Bottom);
            this.scrollState.Size = new Size(rcWorkingArea.Width, 6 * DisplayMetrics.Factor);
            this.scrollState.Value = 0;
            this.scrollState.Visible = false;

            // Controls are added with their portrait positions. The landscape branch below
            // repositions them after they are added.
            this.firstTabPage.Controls.Add(this.pageLoader);
            this.firstTabPage.Controls.Add(this.logoBox);
            this.firstTabPage.Controls.Add(this.theme);
            this.firstTabPage.Controls.Add(this.itemFormatter);
            this.firstTabPage.Controls.Add(this.layout);
            this.firstTabPage.Controls.Add(this.scrollState);
            this.firstTabPage.Controls.Add(this.okButton);
            this.firstTabPage.Controls.Add(this.cancelButton);
            this.firstTabPage.Controls.Add(this.helpButton);
            this.firstTabPage.Controls.Add(this.headerRow);
            this.firstTabPage.Controls.Add(this.footerRow);
            this.firstTabPage.Controls.Add(this.selectedRow);

            if (!DisplayMetrics.IsPortrait)
            {
                // In landscape the row buttons move to the top-left corner, and the action buttons
                // stack under them at x 0.
                this.headerRow.Location = new Point(0, rcWorkingArea.Top);
                this.footerRow.Location = new Point(this.headerRow.Right + 1, rcWorkingArea.Top);
                this.selectedRow.Location = new Point(this.footerRow.Right + 1, rcWorkingArea.Top);
                this.okButton.Location = new Point(0, this.headerRow.Bottom);
                this.cancelButton.Location = new Point(0, this.okButton.Bottom - 1);
                this.helpButton.Location = new Point(0, this.cancelButton.Bottom - 1);

                // pageState is created and added only in this branch.
                this.pageState = new CanvasRenderer(AppContext.Profile, this.Context, true);
                // The centre column is the width minus the button column and the 50-unit
                // pageLoader strip, plus 2 units for border overlaps. With Factor 1, width 320 and
                // a 60-pixel button, it is 212 pixels wide.
                this.pageState.Size = new Size(rcWorkingArea.Width - this.cancelButton.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                // This adds 1 pixel to the 16-unit height.
                this.pageState.Height = this.pageState.Height + 1;
                this.pageState.Location = new Point(this.okButton.Right - 1, rcWorkingArea.Top);
                // The graph view and the list both sit under the 16-unit pageState strip and
                // extend down to the help button's Bottom.
                this.layout.Location = new Point(this.helpButton.Right - 1, rcWorkingArea.Top + 16 * DisplayMetrics.Factor);
                this.layout.Size = new Size(rcWorkingArea.Width - this.cancelButton.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, this.helpButton.Bottom - this.layout.Top);
                // pageLoader becomes a 50-unit strip on the right edge, as tall as the button
                // column.
                this.pageLoader.Location = new Point(rcWorkingArea.Right - 50 * DisplayMetrics.Factor, rcWorkingArea.Top);
                this.pageLoader.Size = new Size(50 * DisplayMetrics.Factor, this.helpButton.Bottom - this.pageLoader.Top);
                this.itemFormatter.Location = new Point(this.okButton.Right - 1, rcWorkingArea.Top + 16 * DisplayMetrics.Factor);
                this.itemFormatter.Size = new Size(rcWorkingArea.Width - this.cancelButton.Width - 50 * DisplayMetrics.Factor + 2 * DisplayMetrics.Factor, this.helpButton.Bottom - this.itemFormatter.Top);

                // Add detail panel
                this.detailLabel = new BrushStyle();
                // The detail panel fills the full width below the list and is 90 units tall.
                this.detailLabel.Location = new Point(0, this.itemFormatter.Bottom);
                this.detailLabel.Size = new Size(rcWorkingArea.Width, 90 * DisplayMetrics.Factor);
                this.detailLabel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                this.detailLabel.GradientBackColor = null;
                // A 1-unit light gray line at the top right of the panel runs across the 50-unit
                // width of the pageLoader column.
                System.Windows.Forms.Panel filling = new System.Windows.Forms.Panel();
                filling.Location = new System.Drawing.Point(rcWorkingArea.Width - 50 * DisplayMetrics.Factor, 0);
                filling.Size = new System.Drawing.Size(50 * DisplayMetrics.Factor, DisplayMetrics.Factor);
                filling.BackColor = System.Drawing.Color.LightGray;
                this.detailLabel.Controls.Add(filling);

                // On this device mode the editor is widened before positioning, because its x is
                // computed from its width.
                if (DisplayMetrics.Mode == DeviceModel.PocketPC2003)
                {
                    this.theme.Width = 110 * DisplayMetrics.Factor;
                }
                // The coordinates are now relative to detailLabel. The editor is right-aligned
                // with a 2-unit margin, and the logo sits 2 units to its left.
                this.theme.Location = new Point(rcWorkingArea.Width - this.theme.Width - 2 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
                this.logoBox.Location = new Point(this.theme.Left - this.logoBox.Width - 2 * DisplayMetrics.Factor, 3 * DisplayMetrics.Factor);
                this.logoBox.BackColor = System.Drawing.Color.Transparent;
                // The bar starts 2 units in and ends 4 units before the panel's right edge. With
                // Factor 1 and width 320, it runs from 2 to 316, a width of 314.
                this.scrollState.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
                this.scrollState.Size = new System.Drawing.Size(rcWorkingArea.Width - 4 * DisplayMetrics.Factor - this.scrollState.Left, 16 * DisplayMetrics.Factor);

                // Adding these three to detailLabel re-parents them, moving them off the tab page
                // where they were added earlier.
                this.detailLabel.Controls.Add(this.logoBox);
                this.detailLabel.Controls.Add(this.theme);
                this.detailLabel.Controls.Add(this.scrollState);
                this.firstTabPage.Controls.Add(this.pageState);
                this.firstTabPage.Controls.Add(this.detailLabel);
            }
        }
        #endregion
    }
    #endregion
}
