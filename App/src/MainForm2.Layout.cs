/*
 * Builds the list tab's screen from the tab's client rectangle. It reuses or creates the edit
 * panel, then creates an item list view and wires its events. It fills a footer with two labelled
 * input fields, an add button, a hidden progress indicator, and back and close buttons. In
 * landscape it moves the list between a side menu and a right margin, shrinks the footer to one
 * row, hides the footer buttons, and adds the side menu and a strip above the list. Finally it
 * adds the list and footer to the tab and collapses the panel if the user lacks edit rights.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    internal sealed partial class MainForm2 : ScreenBase
    {
        /// <summary>
        /// Every size and offset below is a design-unit number multiplied by DisplayMetrics.Factor.
        /// The method reads labelTexts[40] and labelTexts[41], so labelTexts needs at least 42
        /// entries or an index exception is thrown.
        /// </summary>
        private void BuildLayout()
        {
            // The rectangle is read once, so later changes to the tab's size are not reflected in
            // this layout.
            Rectangle b = this.listTab.ClientRectangle;
            this.listTab.BackColor = ScreenBase.DefaultBackground;

            // The edit panel is built and filled only when the field is null. On later calls the
            // existing instance is only re-parented to listTab, not rebuilt or resized.
            if (this.editPanel == null)
            {
                CreateEditPanel(b);
                FillEditPanel();

                this.listTab.Controls.Add(this.editPanel);
            }
            else
            {
                this.editPanel.Parent = this.listTab;
            }

            // An empty customer unit makes the list view use the default PlotUnit value instead of
            // the profile's default unit.
            if (AppContext.Customer.Unit == RangeUnit.Empty)
            {
                this.contentPanel = new ItemListView(AppContext.Profile.Headings.Default, default(PlotUnit));
            }
            else
            {
                this.contentPanel = new ItemListView(AppContext.Profile.Headings.Default, AppContext.Profile.Translations.DefaultUnit);
            }

            // In portrait the list runs from 39 units below the top to 90 units above the bottom,
            // leaving exactly the 90-unit footer height. With Factor 1, b.Top 0 and height 300,
            // the list spans 39 to 210 and the footer spans 210 to 300.
            this.contentPanel.Location = new Point(0, b.Top + 39 * DisplayMetrics.Factor);
            this.contentPanel.Size = new Size(b.Width, b.Height - 129 * DisplayMetrics.Factor);
            this.contentPanel.MultiSelect = false;
            // All list handlers are attached before FillList runs, so any of these events raised
            // while filling reach this form.
            this.contentPanel.SelectionChanged += new SelectionChangedHandler(this.OnListSelectionChanged);
            this.contentPanel.ItemInserted += new CallbackQueue(this.OnItemInserted);
            this.contentPanel.ItemDeleted += new CallbackQueue(this.OnItemDeleted);
            this.contentPanel.ItemEdited += new CallbackQueue(this.OnItemEdited);
            this.contentPanel.ItemMoved += new CallbackQueue(this.OnItemMoved);
            this.contentPanel.ListRefreshed += new EventHandler(this.OnListRefreshed);
            this.contentPanel.ListCleared += new EventHandler(this.OnListCleared);
            this.contentPanel.RowTapped += new IndexProvider(this.OnRowTapped);
            this.contentPanel.RowHeld += new IndexProvider(this.OnRowHeld);
            this.contentPanel.ItemChanged += new ItemChangedHandler(this.OnItemChanged);
            this.contentPanel.ViewMode = ListViewMode.Compact;
            FillList();
            // Footer row one has the label at x 2–48 and the input box from x 48, 134 wide (ending
            // at 182). The label object is passed into the InputBox constructor, which ties the
            // two together.
            this.statusLabel = new Resco.Controls.CommonControls.TransparentLabel();
            this.statusLabel.Font = DisplayMetrics.SmallFont;
            this.statusLabel.Location = new Point(2 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
            this.statusLabel.Size = new Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.statusLabel.Text = this.labelTexts[40];
            this.detailPanel = new InputBox(this.statusLabel);
            this.detailPanel.Size = new Size(134 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.detailPanel.Location = new Point(48 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
            this.detailPanel.State = ViewState.Normal;
            this.detailPanel.LostFocus += new EventHandler(this.OnDetailLostFocus);
            this.detailPanel.LabelMode = LabelKind.Inline;
            this.detailPanel.Format = AppContext.Profile.Formats.Detail;
            this.detailPanel.Border = BorderKind.Single;
            this.detailPanel.GotFocus += new EventHandler(this.OnFieldGotFocus);
            this.detailPanel.KeyDown += new KeyEventHandler(this.OnDetailKeyDown);
            // Footer row two repeats row one's geometry 28 units lower: label at y 36, field at y
            // 32.
            this.footerLabel = new Resco.Controls.CommonControls.TransparentLabel();
            this.footerLabel.Font = DisplayMetrics.SmallFont;
            this.footerLabel.Location = new Point(2 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
            this.footerLabel.Size = new Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.footerLabel.Text = this.labelTexts[41];
            // The history text box receives the host and its own label. Its history open and close
            // events go to separate handlers, alongside the shared got-focus handler.
            this.activeField = new HistoryTextBox(this.appHost, this.footerLabel);
            this.activeField.Location = new Point(48 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            this.activeField.Size = new Size(134 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.activeField.State = ViewState.Normal;
            this.activeField.LostFocus += new EventHandler(this.OnActiveFieldLostFocus);
            this.activeField.GotFocus += new EventHandler(this.OnFieldGotFocus);
            this.activeField.HistoryOpened += new EventHandler(this.OnHistoryOpened);
            this.activeField.HistoryClosed += new EventHandler(this.OnHistoryClosed);
            this.activeField.KeyDown += new KeyEventHandler(this.OnActiveFieldKeyDown);
            this.addButton = new ActionButton();
            this.addButton.BorderColor = Color.FromArgb(127, 127, 127);
            this.addButton.ButtonStyle = default(Resco.Controls.OutlookControls.ImageButton.ButtonType);
            this.addButton.ForeColor = Color.White;
            this.addButton.FocusedBorderColor = Color.Transparent;
            this.addButton.BackColor = Color.FromArgb(51, 51, 51);
            // The add button is right-aligned: x = width − 54 and width 52 leave a 2-unit right
            // margin. Its 52-unit height spans both input rows (y 4 to 56).
            this.addButton.Location = new Point(b.Width - 54 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
            this.addButton.BorderStyle = Resco.Controls.RescoBorderStyle.Rounded;
            this.addButton.PressedBorderColor = Color.FromArgb(51, 51, 51);
            this.addButton.PressedBackColor = Color.FromArgb(127, 127, 127);
            this.addButton.Size = new Size(52 * DisplayMetrics.Factor, 52 * DisplayMetrics.Factor);
            this.addButton.VistaButtonInflate = new Size(-1, -1);
            this.addButton.ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopCenter;
            this.addButton.TextAlignment = Resco.Controls.OutlookControls.Alignment.BottomCenter;
            this.addButton.Font = DisplayMetrics.ButtonFont;
            this.addButton.ImageLocation = new Point(10 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
            this.addButton.Click += new EventHandler(this.OnAddClick);
            // Applies the session's symbol set and icon size to helpButton and addButton. This
            // runs after the add button's appearance is set, and UpdateButtons follows it.
            SymbolFormatter.Apply(this.session.Settings.Display.SymbolSet, this.session.Settings.Theme.IconSize, this.helpButton, this.addButton, null, null);
            UpdateButtons();
            // The progress indicator occupies row two's position across nearly the full width (2
            // to width − 2). It starts hidden, with range 0–10 and value 0.
            this.pageCursor = new ProgressIndicator();
            this.pageCursor.Location = new Point(2 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            this.pageCursor.Size = new Size(b.Width - 4 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.pageCursor.Font = DisplayMetrics.SmallFont;
            this.pageCursor.Value = 0;
            this.pageCursor.Visible = false;
            this.pageCursor.Maximum = 10;
            // The back button sits on a third row at y 60. It starts at x 36 and is width − 38
            // wide, so it ends 2 units from the right edge.
            this.prevButton = new ActionButton();
            this.prevButton.BorderColor = Color.FromArgb(127, 127, 127);
            this.prevButton.ButtonStyle = default(Resco.Controls.OutlookControls.ImageButton.ButtonType);
            this.prevButton.ForeColor = Color.White;
            this.prevButton.FocusedBorderColor = Color.Transparent;
            this.prevButton.BackColor = Color.FromArgb(51, 51, 51);
            this.prevButton.Location = new Point(36 * DisplayMetrics.Factor, 60 * DisplayMetrics.Factor);
            this.prevButton.BorderStyle = Resco.Controls.RescoBorderStyle.Rounded;
            this.prevButton.BorderCornerSize = 4 * DisplayMetrics.Factor;
            this.prevButton.PressedBorderColor = Color.FromArgb(51, 51, 51);
            this.prevButton.PressedBackColor = Color.FromArgb(127, 127, 127);
            this.prevButton.Size = new Size(b.Width - 38 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
            this.prevButton.VistaButtonInflate = new Size(-1, -1);
            this.prevButton.ImageAlignment = Resco.Controls.OutlookControls.Alignment.MiddleLeft;
            this.prevButton.TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
            this.prevButton.Font = DisplayMetrics.ButtonFont;
            this.prevButton.ImageLocation = new Point(4 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            this.prevButton.ImageVgaDefault = (Image)ImageResources4.ArrowLeft;
            this.prevButton.ImageDefault = (Image)ImageResources4.ArrowLeft;
            this.prevButton.Click += new EventHandler(this.OnPrevClick);
            this.prevButton.Tag = null;
            // The close button is a 28-unit square at x 2, just left of the back button, with a
            // 6-unit gap before x 36. Its click is handled by OnLoadCompleted.
            this.closeButton = new ActionButton();
            this.closeButton.BorderColor = Color.FromArgb(127, 127, 127);
            this.closeButton.ButtonStyle = default(Resco.Controls.OutlookControls.ImageButton.ButtonType);
            this.closeButton.ForeColor = Color.White;
            this.closeButton.FocusedBorderColor = Color.Transparent;
            this.closeButton.BackColor = Color.FromArgb(51, 51, 51);
            this.closeButton.Location = new Point(2 * DisplayMetrics.Factor, 60 * DisplayMetrics.Factor);
            this.closeButton.BorderStyle = Resco.Controls.RescoBorderStyle.Rounded;
            this.closeButton.BorderCornerSize = 4 * DisplayMetrics.Factor;
            this.closeButton.PressedBorderColor = Color.FromArgb(51, 51, 51);
            this.closeButton.PressedBackColor = Color.FromArgb(127, 127, 127);
            this.closeButton.Size = new Size(28 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
            this.closeButton.VistaButtonInflate = new Size(-1, -1);
            this.closeButton.ImageAlignment = Resco.Controls.OutlookControls.Alignment.MiddleCenter;
            this.closeButton.ImageVgaDefault = (Image)ImageResources4.CloseVga;
            this.closeButton.ImageDefault = (Image)ImageResources4.Close;
            // The close button's click is wired to the load-completed handler, not to a separate
            // close handler.
            this.closeButton.Click += new EventHandler(this.OnLoadCompleted);
            // The footer is placed directly under the list using contentPanel.Bottom, so the
            // list's bounds must be set first. Its 90-unit height holds rows at y 4–28, 32–56 and
            // 60–88.
            this.footerPanel = new BrushStyle();
            this.footerPanel.Location = new Point(0, this.contentPanel.Bottom);
            this.footerPanel.Size = new Size(b.Width, 90 * DisplayMetrics.Factor);
            // Either a vertical gradient is used, or a flat grey with the gradient explicitly
            // cleared to null.
            if (DisplayMetrics.UseLeadtools)
            {
                this.footerPanel.GradientBackColor = new Resco.Controls.CommonControls.GradientColor(Color.FromArgb(229, 229, 229), Color.FromArgb(200, 200, 200), Resco.Controls.CommonControls.FillDirection.Vertical);
            }
            else
            {
                this.footerPanel.BackColor = Color.FromArgb(200, 200, 200);
                this.footerPanel.GradientBackColor = null;
            }

            this.footerPanel.Controls.Add(this.statusLabel);
            this.footerPanel.Controls.Add(this.detailPanel);
            this.footerPanel.Controls.Add(this.footerLabel);
            this.footerPanel.Controls.Add(this.activeField);
            this.footerPanel.Controls.Add(this.addButton);
            this.footerPanel.Controls.Add(this.pageCursor);
            this.footerPanel.Controls.Add(this.prevButton);
            this.footerPanel.Controls.Add(this.closeButton);
            // Landscape overrides much of the portrait geometry set above. The list is inset 50
            // units on each side and starts 16 units down, below the 16-unit strip. Its height is
            // height − 48, so it ends 32 units above the bottom. With Factor 1 and height 240, the
            // list spans 16 to 208 and the 32-unit footer spans 208 to 240.
            if (!DisplayMetrics.IsPortrait)
            {
                this.contentPanel.Location = new Point(50 * DisplayMetrics.Factor, b.Top + 16 * DisplayMetrics.Factor);
                this.contentPanel.Size = new Size(b.Width - 100 * DisplayMetrics.Factor, b.Height - 48 * DisplayMetrics.Factor);
                // The status label narrows from 46 to 30 units and takes a text from Strings in
                // place of labelTexts[40].
                this.statusLabel.Size = new Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                this.statusLabel.Text = Strings.Get(43403);
                this.detailPanel.Location = new Point(32 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
                // Both fields share row one in landscape, placed side by side. On Wvga the first
                // field spans 32–179, the second label sits at 181 and the second field spans
                // 211–398. Otherwise these are 32–139, 141 and 171–318.
                if (DisplayMetrics.Mode == DeviceModel.Wvga)
                {
                    this.detailPanel.Size = new Size(147 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                    // The second label takes the status label's y (8), so both labels line up on
                    // the single row.
                    this.footerLabel.Location = new Point(this.detailPanel.Right + 2 * DisplayMetrics.Factor, this.statusLabel.Location.Y);
                    this.footerLabel.Size = new Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                    this.footerLabel.Text = Strings.Get(43410);
                    this.activeField.Size = new Size(187 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                    this.activeField.Location = new Point(this.footerLabel.Location.X + 30 * DisplayMetrics.Factor, this.detailPanel.Location.Y);
                }
                else
                {
                    this.detailPanel.Size = new Size(107 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                    this.footerLabel.Location = new Point(this.detailPanel.Right + 2 * DisplayMetrics.Factor, this.statusLabel.Location.Y);
                    this.footerLabel.Size = new Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                    this.footerLabel.Text = Strings.Get(43410);
                    this.activeField.Size = new Size(147 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                    this.activeField.Location = new Point(this.footerLabel.Location.X + 30 * DisplayMetrics.Factor, this.detailPanel.Location.Y);
                }

                // The progress indicator now starts at the second label and stretches to 2 units
                // from the right edge. Its top matches the second field's top.
                this.pageCursor.Location = new Point(this.footerLabel.Left, this.activeField.Top);
                this.pageCursor.Size = new Size(b.Width - this.pageCursor.Left - 2 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                // These three buttons are hidden because the side menu raises AddClicked and
                // BackClicked, which go to the same handlers as the add and back buttons.
                this.addButton.Visible = false;
                this.closeButton.Visible = false;
                this.prevButton.Visible = false;
                // The side menu fills the left 50-unit strip from the top down to 32 units above
                // the bottom, where the footer begins.
                this.captionProvider = new SideMenu(this.localeInfo, this.session);
                this.captionProvider.Location = new Point(0, b.Top);
                this.captionProvider.Size = new Size(50 * DisplayMetrics.Factor, b.Height - 32 * DisplayMetrics.Factor);
                this.captionProvider.Compact = true;
                this.captionProvider.AddClicked += new EventHandler(this.OnAddClick);
                this.captionProvider.BackClicked += new EventHandler(this.OnPrevClick);
                this.captionProvider.OptionsClicked += new EventHandler(this.OnOptionsClick);
                this.captionProvider.ModeChanged += new ModeChangedHandler(this.OnModeChanged);
                // UpdateButtons runs a second time, now with captionProvider assigned.
                UpdateButtons();
                // The strip above the list matches the list's horizontal span (x 50, width − 100)
                // and is 16 units tall, filling the gap left by the list's 16-unit top offset.
                this.filterMode = new CanvasRenderer(this.localeInfo, this.session, false);
                this.filterMode.Size = new Size(b.Width - 100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                this.filterMode.Location = new Point(50 * DisplayMetrics.Factor, b.Top);
                // The footer is resized to a single 32-unit row and re-anchored, because the
                // list's bottom moved.
                this.footerPanel.Size = new Size(b.Width, 32 * DisplayMetrics.Factor);
                this.footerPanel.Location = new Point(0, this.contentPanel.Bottom);
                this.listTab.Controls.Add(this.captionProvider);
                this.listTab.Controls.Add(this.filterMode);
            }

            this.listTab.Controls.Add(this.contentPanel);
            this.listTab.Controls.Add(this.footerPanel);
            // Rights is a bit mask. The panel stays expanded only when every bit of Access.Edit is
            // set, and any other combination calls CollapsePanel after all controls are in place.
            if ((AppContext.UserSession.Rights & Access.Edit) != Access.Edit)
            {
                CollapsePanel();
            }
        }
    }
}
