/*
 * Builds the page-editing tab inside contentTab: a navigator strip, the page list with its event
 * handlers, a clock overlay in the list's lower-right corner, and a bottom panel holding two
 * captioned text boxes, navigation buttons and a hidden progress indicator. Every size and
 * position is a base unit times DisplayMetrics.Factor and is derived from the tab's client
 * rectangle. The portrait geometry is laid out first, and when DisplayMetrics.IsPortrait is false
 * a second pass moves and resizes the same controls and adds a side column. Read-only mode is
 * applied only after every control exists.
 */
namespace App {
    internal sealed partial class PageEditorForm : ScreenBase {
        /// <summary>
        /// The navigator and exporter are created on the first call and only reparented on later
        /// calls, so their handlers are attached once. The page list, labels, text boxes, buttons,
        /// progress indicator and panel are new instances on every call. The method reads
        /// colorScheme, session, preferences, resourceNames and presenter, so those must be set
        /// before it runs.
        /// </summary>
        private void BuildPageLayout( ) {
                // The rectangle is captured once and every later position is computed from it, so
                // resizing contentTab after this call does not move anything placed here.
                System.Drawing.Rectangle b = this.contentTab.ClientRectangle;
                this.contentTab.BackColor = ScreenBase.DefaultBackground;
                // On later calls the else branch only reattaches the existing navigator, which
                // avoids adding a second RefreshRequested subscription.
                if (this.navigator == null) {
                        this.navigator = new LayoutEngine(this.colorScheme, this.session, this.preferences, 1000);
                        this.navigator.Location = new System.Drawing.Point(b.Left, b.Top);
                        // Portrait gives a full-width strip 32 units tall across the top.
                        // Landscape overrides this with a 50-unit column at the right edge whose
                        // height stops 32 units short of the bottom, leaving room for the one-row
                        // panel.
                        this.navigator.Size = new System.Drawing.Size(b.Width, 32 * DisplayMetrics.Factor);
                        this.navigator.RefreshRequested += new System.EventHandler(this.OnRefreshRequested);
                        if (DisplayMetrics.IsPortrait == false) {
                                this.navigator.Location = new System.Drawing.Point(b.Right - 50 * DisplayMetrics.Factor, b.Top);
                                this.navigator.Size = new System.Drawing.Size(50 * DisplayMetrics.Factor, b.Height - 32 * DisplayMetrics.Factor);
                        }
                        this.contentTab.Controls.Add(this.navigator);
                } else {
                        this.navigator.Parent = this.contentTab;
                }
                // In portrait the list starts below the 32-unit strip and is b.Height minus 122
                // units tall, which is 32 for the strip plus 90 for the bottom panel. For example,
                // with Factor 1, a top of 0 and a height of 268, the list runs from 32 to 178 and
                // the panel from 178 to 268.
                this.pageList = new ItemListView(AppContext.Profile.Headings.PageList, AppContext.Profile.Translations.PageList);
                this.pageList.Location = new System.Drawing.Point(0, b.Top + 32 * DisplayMetrics.Factor);
                this.pageList.Size = new System.Drawing.Size(b.Width, b.Height - 122 * DisplayMetrics.Factor);
                this.pageList.ShowCheckBoxes = false;
                this.pageList.SelectionChanged += new SelectionChangedHandler(this.OnPageSelectionChanged);
                this.pageList.ItemAdded += new CallbackQueue(this.OnPageAdded);
                this.pageList.ItemRemoved += new CallbackQueue(this.OnPageRemoved);
                this.pageList.ItemMoved += new CallbackQueue(this.OnPageMoved);
                this.pageList.EditRequested += new System.EventHandler(this.OnEditRequested);
                this.pageList.DeleteRequested += new System.EventHandler(this.OnDeleteRequested);
                this.pageList.IndexChanging += new IndexProvider(this.OnIndexChanging);
                this.pageList.IndexChanged += new IndexProvider(this.OnIndexChanged);
                this.pageList.ItemChanged += new ItemChangedHandler(this.OnItemChanged);
                this.pageList.ItemClicked += new ItemEventHandler(this.OnItemClicked);
                this.pageList.ListClosed += new ClosedHandler(this.OnListClosed);

                // This runs while the list still has its portrait bounds and before the bottom
                // panel or any landscape geometry exists.
                UpdateListLayout();

                // The exporter follows the same create-once, reparent-later pattern as the
                // navigator.
                if (this.exporter == null) {
                        this.exporter = new Clock(1);
                        this.exporter.Size = new System.Drawing.Size(50 * DisplayMetrics.Factor, 50 * DisplayMetrics.Factor);
                        this.exporter.Click += new System.EventHandler(this.OnClockClick);
                        this.contentTab.Controls.Add(this.exporter);
                } else {
                        this.exporter.Parent = this.contentTab;
                }
                // The clock sits 2 units in from the list's right and bottom edges. With Factor 1,
                // a list right edge of 240 and a bottom of 178, it lands at (188, 126). The
                // landscape branch repeats this because it moves the list.
                this.exporter.Location = new System.Drawing.Point(this.pageList.Right - this.exporter.Size.Width - 2 * DisplayMetrics.Factor, this.pageList.Bottom - this.exporter.Size.Height - 2 * DisplayMetrics.Factor);
                // The clock is shown only when both the user setting and the session flag are
                // true.
                this.exporter.Visible = (AppContext.UserSession.ShowClock && this.session.ClockEnabled);
                this.exporter.TimeZone = AppContext.UserSession.TimeZone;
                this.exporter.UtcOffset = AppContext.UserSession.UtcOffset;


                // Each caption label is 46 units wide at x 2, and its input starts at x 48, so the
                // label ends where the input begins. The label is passed into the input's
                // constructor rather than positioned against it.
                this.statusLabel = new Resco.Controls.CommonControls.TransparentLabel();
                this.statusLabel.Font = DisplayMetrics.LabelFont;
                this.statusLabel.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
                this.statusLabel.Size = new System.Drawing.Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                // Portrait captions come from resourceNames entries 16 and 17. The landscape
                // branch replaces both with Strings.Get values and narrows the labels.
                this.statusLabel.Text = this.resourceNames[16];
                this.headerStyle = new InputBox(this.statusLabel);
                this.headerStyle.Size = new System.Drawing.Size(134 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                this.headerStyle.Location = new System.Drawing.Point(48 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
                this.headerStyle.State = ViewState.Active;
                this.headerStyle.LostFocus += new System.EventHandler(this.OnHeaderLostFocus);
                this.headerStyle.LabelKind = LabelKind.Inline;
                this.headerStyle.Border = BorderKind.Single;
                this.headerStyle.Format = AppContext.Profile.Formats.PageHeader;
                this.headerStyle.GotFocus += new System.EventHandler(this.OnEditorGotFocus);
                this.headerStyle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnHeaderKeyDown);

                // The second caption-and-input row sits 28 units below the first (label y 36,
                // input y 32), mirroring the first row's 4-unit offset between input and label.
                this.footerLabel = new Resco.Controls.CommonControls.TransparentLabel();
                this.footerLabel.Font = DisplayMetrics.LabelFont;
                this.footerLabel.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
                this.footerLabel.Size = new System.Drawing.Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                this.footerLabel.Text = this.resourceNames[17];
                // Unlike the first input, this box also receives the presenter and raises commit
                // and history events, which are wired below.
                this.currentPage = new HistoryTextBox(this.presenter, this.footerLabel);
                this.currentPage.Location = new System.Drawing.Point(48 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
                this.currentPage.Size = new System.Drawing.Size(134 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                this.currentPage.State = ViewState.Active;
                this.currentPage.LostFocus += new System.EventHandler(this.OnPageLostFocus);
                this.currentPage.GotFocus += new System.EventHandler(this.OnEditorGotFocus);
                this.currentPage.TextCommitted += new System.EventHandler(this.OnPageTextCommitted);
                this.currentPage.HistoryOpened += new System.EventHandler(this.OnPageHistoryOpened);
                this.currentPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPageKeyDown);


                // The button is 52 units square at x = b.Width − 54, leaving a 2-unit right
                // margin. It spans from y 4 to 56, covering the height of both text rows. The
                // inputs end at x 182 units, so on narrow tabs the two can overlap.
                this.firstButton = new ActionButton();
                this.firstButton.BorderColor = System.Drawing.Color.FromArgb(127, 127, 127);
                this.firstButton.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NoBorder;
                this.firstButton.ForeColor = System.Drawing.Color.White;
                this.firstButton.FocusedBorderColor = System.Drawing.Color.Transparent;
                this.firstButton.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
                // High resolution uses the large icon, placed in the VGA image slot when
                // UseLeadtools is set and otherwise in the default slot. Low resolution uses the
                // small icon in the default slot.
                if (DisplayMetrics.IsHighResolution) {
                        if (DisplayMetrics.UseLeadtools) {
                                this.firstButton.ImageVgaDefault = NavigationForm.Icons.FirstPageLarge();
                        } else {
                                this.firstButton.ImageDefault = NavigationForm.Icons.FirstPageLarge();
                        }
                } else {
                        this.firstButton.ImageDefault = NavigationForm.Icons.FirstPage();
                }
                this.firstButton.Location = new System.Drawing.Point(b.Width - 54 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
                this.firstButton.BorderStyle = Resco.Controls.RescoBorderStyle.Rounded;
                this.firstButton.PressedBorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
                this.firstButton.PressedBackColor = System.Drawing.Color.FromArgb(127, 127, 127);
                this.firstButton.Size = new System.Drawing.Size(52 * DisplayMetrics.Factor, 52 * DisplayMetrics.Factor);
                this.firstButton.VistaButtonInflate = new System.Drawing.Size(-1, -1);
                this.firstButton.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopCenter;
                this.firstButton.TextAlignment = Resco.Controls.OutlookControls.Alignment.BottomCenter;
                this.firstButton.Font = DisplayMetrics.ButtonFont;
                this.firstButton.ImageLocation = new System.Drawing.Point(10 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
                this.firstButton.Click += new System.EventHandler(this.OnFirstButtonClick);
                // The indicator starts hidden with value 0. It covers the second row at full width
                // minus 2 units on each side, so when shown it lies over the footer label, the
                // current-page box and the lower part of the first button.
                this.pageCounter = new ProgressIndicator();
                this.pageCounter.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
                this.pageCounter.Size = new System.Drawing.Size(b.Width - 4 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                this.pageCounter.Font = DisplayMetrics.LabelFont;
                this.pageCounter.ForeColor = System.Drawing.Color.White;
                this.pageCounter.Value = 0;
                this.pageCounter.Visible = false;

                // The previous and next buttons form a third row at y 60. Next occupies x 2–30,
                // and previous runs from x 36 to b.Width − 2 (36 + b.Width − 38). The row ends at
                // y 88, inside the 90-unit panel.
                this.previousButton = new ActionButton();
                this.previousButton.BorderColor = System.Drawing.Color.FromArgb(127, 127, 127);
                this.previousButton.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NoBorder;
                this.previousButton.ForeColor = System.Drawing.Color.White;
                this.previousButton.FocusedBorderColor = System.Drawing.Color.Transparent;
                this.previousButton.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
                this.previousButton.Location = new System.Drawing.Point(36 * DisplayMetrics.Factor, 60 * DisplayMetrics.Factor);
                this.previousButton.BorderStyle = Resco.Controls.RescoBorderStyle.Gradient;
                this.previousButton.BorderCornerSize = 4 * DisplayMetrics.Factor;
                this.previousButton.PressedBorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
                this.previousButton.PressedBackColor = System.Drawing.Color.FromArgb(127, 127, 127);
                this.previousButton.Size = new System.Drawing.Size(b.Width - 38 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                this.previousButton.VistaButtonInflate = new System.Drawing.Size(-1, -1);
                this.previousButton.ImageAlignment = Resco.Controls.OutlookControls.Alignment.MiddleLeft;
                this.previousButton.TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
                this.previousButton.Font = DisplayMetrics.ButtonFont;
                this.previousButton.ImageLocation = new System.Drawing.Point(4 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
                this.previousButton.Click += new System.EventHandler(this.OnPreviousButtonClick);
                this.previousButton.Tag = null;

                this.nextButton = new ActionButton();
                this.nextButton.BorderColor = System.Drawing.Color.FromArgb(127, 127, 127);
                this.nextButton.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NoBorder;
                this.nextButton.ForeColor = System.Drawing.Color.White;
                this.nextButton.FocusedBorderColor = System.Drawing.Color.Transparent;
                this.nextButton.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
                this.nextButton.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 60 * DisplayMetrics.Factor);
                this.nextButton.BorderStyle = Resco.Controls.RescoBorderStyle.Gradient;
                this.nextButton.BorderCornerSize = 4 * DisplayMetrics.Factor;
                this.nextButton.PressedBorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
                this.nextButton.PressedBackColor = System.Drawing.Color.FromArgb(127, 127, 127);
                this.nextButton.Size = new System.Drawing.Size(28 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                this.nextButton.VistaButtonInflate = new System.Drawing.Size(-1, -1);
                this.nextButton.ImageAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
                // Both image slots are filled here, so the correct image is available at either
                // resolution without the branching used for the first button.
                this.nextButton.ImageVgaDefault = ImageResources4.NextLarge;
                this.nextButton.ImageDefault = ImageResources4.Next;
                this.nextButton.Click += new System.EventHandler(this.OnNextButtonClick);

                // This control serves as the bottom panel container. It is placed at the list's
                // bottom edge and is 90 units tall, which matches the 122-unit subtraction in the
                // list height.
                this.saveButton = new BrushStyle();
                this.saveButton.Location = new System.Drawing.Point(0, this.pageList.Bottom);
                this.saveButton.Size = new System.Drawing.Size(b.Width, 90 * DisplayMetrics.Factor);
                // A vertical gradient is used only with UseLeadtools. Otherwise the panel gets a
                // flat colour and any gradient is cleared.
                if (DisplayMetrics.UseLeadtools) {
                        this.saveButton.GradientBackColor = new Resco.Controls.CommonControls.GradientColor(System.Drawing.Color.FromArgb(229, 229, 229), System.Drawing.Color.FromArgb(200, 200, 200), Resco.Controls.CommonControls.FillDirection.Vertical);
                } else {
                        this.saveButton.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
                        this.saveButton.GradientBackColor = null;
                }
                // All eight child controls are added to the panel, so their coordinates above are
                // relative to the panel, not to contentTab.
                this.saveButton.Controls.Add(this.statusLabel);
                this.saveButton.Controls.Add(this.headerStyle);
                this.saveButton.Controls.Add(this.footerLabel);
                this.saveButton.Controls.Add(this.currentPage);
                this.saveButton.Controls.Add(this.firstButton);
                this.saveButton.Controls.Add(this.pageCounter);
                this.saveButton.Controls.Add(this.previousButton);
                this.saveButton.Controls.Add(this.nextButton);

                // In landscape the list sits between two 50-unit columns, pageCollection on the
                // left and the navigator on the right, and leaves 32 units for the panel. With
                // Factor 1 and a 320×240 tab, the list spans x 50–270 and is 208 tall, and the
                // panel sits at y 208.
                if (DisplayMetrics.IsPortrait == false) {
                        this.pageList.Location = new System.Drawing.Point(50 * DisplayMetrics.Factor, b.Top);
                        this.pageList.Size = new System.Drawing.Size(b.Width - 100 * DisplayMetrics.Factor, b.Height - 32 * DisplayMetrics.Factor);
                        // The clock position is recomputed because the list has just moved.
                        this.exporter.Location = new System.Drawing.Point(this.pageList.Right - this.exporter.Size.Width - 2 * DisplayMetrics.Factor, this.pageList.Bottom - this.exporter.Size.Height - 2 * DisplayMetrics.Factor);
                        // Everything is packed into one row. Label widths are 30, the header box
                        // runs from x 32 to 139, the footer label sits at 141 on the status
                        // label's row, and the page box starts 30 units later at 171, ending at
                        // 318 units.
                        this.statusLabel.Size = new System.Drawing.Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                        this.statusLabel.Text = Strings.Get(43403);
                        this.headerStyle.Location = new System.Drawing.Point(32 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
                        this.headerStyle.Size = new System.Drawing.Size(107 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                        this.footerLabel.Location = new System.Drawing.Point(this.headerStyle.Right + 2 * DisplayMetrics.Factor, this.statusLabel.Location.Y);
                        this.footerLabel.Size = new System.Drawing.Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                        this.footerLabel.Text = Strings.Get(43410);
                        this.currentPage.Size = new System.Drawing.Size(147 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                        this.currentPage.Location = new System.Drawing.Point(this.footerLabel.Location.X + 30 * DisplayMetrics.Factor, this.headerStyle.Location.Y);
                        // The indicator starts at the footer label's left edge on the same row as
                        // the page box and extends to 2 units from the panel's right edge, so when
                        // shown it covers the footer pair.
                        this.pageCounter.Location = new System.Drawing.Point(this.footerLabel.Left, this.currentPage.Top);
                        this.pageCounter.Size = new System.Drawing.Size(b.Width - this.pageCounter.Left - 2 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                        // The three panel buttons are hidden. The side column's FirstRequested and
                        // PreviousRequested events are wired to the same handlers as the first and
                        // previous buttons.
                        this.firstButton.Visible = false;
                        this.nextButton.Visible = false;
                        this.previousButton.Visible = false;

                        // The side column is a new instance on each landscape call, occupying the
                        // left 50 units at the same height as the list.
                        this.pageCollection = new Selection(this.colorScheme);
                        this.pageCollection.Location = new System.Drawing.Point(0, b.Top);
                        this.pageCollection.Size = new System.Drawing.Size(50 * DisplayMetrics.Factor, b.Height - 32 * DisplayMetrics.Factor);
                        this.pageCollection.FirstRequested += new System.EventHandler(this.OnFirstButtonClick);
                        this.pageCollection.PreviousRequested += new System.EventHandler(this.OnPreviousButtonClick);

                        // This runs after the list and the panel's children have their landscape
                        // bounds, but before the panel is shrunk and before the side column is
                        // added to the tab.
                        this.UpdateLandscapeLayout();

                        // The panel is shrunk to 32 units, matching the one-row layout, and moved
                        // to the new bottom of the list.
                        this.saveButton.Size = new System.Drawing.Size(b.Width, 32 * DisplayMetrics.Factor);
                        this.saveButton.Location = new System.Drawing.Point(0, this.pageList.Bottom);
                        this.contentTab.Controls.Add(this.pageCollection);
                }
                // The list and panel are added last in both orientations. In landscape the side
                // column is added just before them.
                this.contentTab.Controls.Add(this.pageList);
                this.contentTab.Controls.Add(this.saveButton);
                // Every bit of Access.Edit must be present in the user's rights, otherwise
                // SetReadOnly runs. It comes last so that all the controls it may affect already
                // exist.
                if ((AppContext.UserSession.AccessRights & Access.Edit) != Access.Edit) SetReadOnly();
        }
      }
}
