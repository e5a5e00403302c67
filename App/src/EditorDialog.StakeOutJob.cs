using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The GNSS stake-out screen's first page and its job: the receiver's status strip over the
    /// indicator or the map of the target, the station, offset and height difference of the
    /// receiver's position (its fix as the drawing's projection places it), and the switches of
    /// the station's start, the height's and the view. Measure (the right soft key) takes the
    /// latest fix and shows its details on the second page; there Store keeps it as a point of
    /// the drawing (Snapshot). The hub opens the screen on the target picked on the map.
    /// </summary>
    internal sealed partial class EditorDialog
    {
        private void BuildLayout3()
        {
            int f = DisplayMetrics.Factor;
            Rectangle r = this.detailsTab.ClientRectangle;
            this.detailsTab.BackColor = Color.White;

            this.itemPresenter = new LayoutEngine(this.appContext.Profile, this.connectionState, this.controller, this.refreshTimer.Interval);
            this.itemPresenter.Location = new Point(r.Left, r.Top);
            this.itemPresenter.Size = new Size(r.Width, 39 * f);
            this.itemPresenter.RefreshRequested += new EventHandler(this.RefreshSession);

            // The row under the strip: the sync indicator, the logo and the zoom field with its caption.
            this.preview = new Clock(1);
            this.preview.Location = new Point(2 * f, this.itemPresenter.Bottom + 4 * f);
            this.preview.Size = new Size(60 * f, 24 * f);
            this.preview.TimeZone = this.appContext.UserSession.TimeZone;
            this.preview.Click += new EventHandler(this.OnSyncRequested);
            this.imageSource = new CaptionLabel(false);
            this.imageSource.Text = this.labels[40];
            this.imageSource.Location = new Point(66 * f, this.itemPresenter.Bottom + 8 * f);
            this.imageSource.Size = new Size(54 * f, 16 * f);
            this.thumbnail = new PictureBox();
            this.thumbnail.Location = new Point(r.Width - 120 * f, this.itemPresenter.Bottom + 4 * f);
            this.thumbnail.Size = new Size(24 * f, 24 * f);
            this.thumbnail.SizeMode = PictureBoxSizeMode.StretchImage;
            this.thumbnail.Image = ImageResources4.Logo;
            this.zoomControl = new ColorScheme(this.controller, this.connectionState, this.appContext, this.imageSource);
            this.zoomControl.Location = new Point(r.Width - 94 * f, this.itemPresenter.Bottom + 4 * f);
            this.zoomControl.Size = new Size(90 * f, 24 * f);
            this.zoomControl.Leave += new EventHandler(this.OnZoomChanged);

            // The map and the indicator share the place left of the buttons; the view shows one.
            int top = this.itemPresenter.Bottom + 32 * f;
            Rectangle view = new Rectangle(0, top, r.Width - 90 * f, r.Bottom - top - 6 * f);
            this.detailPanel = new ItemListView(this.appContext.Profile.Headings.Current, this.appContext.Profile.Translations.Active);
            this.detailPanel.Bounds = view;
            this.detailPanel.PaintLines += new CallbackQueue(this.DrawSelection);
            this.detailPanel.IndexRequested += new IndexProvider(this.ReadCurrentIndex);
            this.detailPanel.LengthRequested += new IndexProvider(this.ReadItemCount);
            this.detailPanel.Visible = false;
            this.footerPanel = new CatalogSource();
            this.footerPanel.Bounds = view;
            this.footerPanel.Visible = false;
            this.footerPanel.DoubleClick += new EventHandler(this.OnRefreshClicked);

            // The switches over the values: the station's start, the height, the view.
            this.nameEdit = this.AddSwitch(view.Right, top, 30 * f - 1, new EventHandler(this.OnToggleStateChanged));
            this.codeEdit = this.AddSwitch(this.nameEdit.Right + 1, top, 30 * f, new EventHandler(this.OnSortStateChanged));
            this.noteEdit = this.AddSwitch(this.codeEdit.Right + 1, top, 30 * f - 1, new EventHandler(this.OnRefreshClicked));
            int height = (view.Bottom - this.nameEdit.Bottom) / 3 + 1;
            this.captionState = this.AddValue(view.Right - 1, this.nameEdit.Bottom, height);
            this.priceInput = this.AddValue(view.Right - 1, this.captionState.Bottom - 1, height);
            this.discountInput = this.AddValue(view.Right - 1, this.priceInput.Bottom - 1, height);

            this.validationRule = new ProgressIndicator();
            this.validationRule.Location = new Point(0, view.Bottom);
            this.validationRule.Size = new Size(r.Width, 6 * f);
            this.validationRule.Visible = false;

            this.detailsTab.Controls.Add(this.itemPresenter);
            this.detailsTab.Controls.Add(this.preview);
            this.detailsTab.Controls.Add(this.imageSource);
            this.detailsTab.Controls.Add(this.thumbnail);
            this.detailsTab.Controls.Add(this.zoomControl);
            this.detailsTab.Controls.Add(this.detailPanel);
            this.detailsTab.Controls.Add(this.footerPanel);
            this.detailsTab.Controls.Add(this.validationRule);
            this.detailsTab.Controls.Add(this.nameEdit);
            this.detailsTab.Controls.Add(this.codeEdit);
            this.detailsTab.Controls.Add(this.noteEdit);
            this.detailsTab.Controls.Add(this.captionState);
            this.detailsTab.Controls.Add(this.priceInput);
            this.detailsTab.Controls.Add(this.discountInput);

            this.UpdateNavigationButton();
            this.UpdateSortButtonImage();
            this.OnViewModeChanged(null, null);
            this.UpdateSyncIndicatorVisibility();
            this.ApplyEnabledState(true);
        }

        private ActionButton AddSwitch(int left, int top, int width, EventHandler click)
        {
            ActionButton button = new ActionButton();
            button.Location = new Point(left, top);
            button.Size = new Size(width, 24 * DisplayMetrics.Factor);
            button.Click += click;
            return button;
        }

        private ActionButton2 AddValue(int left, int top, int height)
        {
            ActionButton2 button = new ActionButton2(0d, ThemeColors.SmallEmpty, ThemeColors.SmallEmpty, ThemeColors.SmallEmpty);
            button.Location = new Point(left, top);
            button.Size = new Size(90 * DisplayMetrics.Factor + 1, height);
            return button;
        }

        /// <summary>The zoom typed in is the position source's, and the map's width in metres.</summary>
        private void OnZoomChanged(object sender, EventArgs e)
        {
            double zoom = ((IValueEditor)this.zoomControl).Value;
            if (zoom > 0d)
            {
                this.controller.Zoom = zoom;
                double x, y, z;
                this.detailPanel.ToPictCoord(this.detailPanel.Width / 2, this.detailPanel.Height / 2, out x, out y, out z);
                this.detailPanel.ZoomTo(x - zoom / 2d, y - zoom / 2d, x + zoom / 2d, y + zoom / 2d);
            }
        }

        /// <summary>Each epoch: the status strip shows its solution.</summary>
        private void OnEpochReceived(short epoch)
        {
            this.itemPresenter.UpdateStatus();
        }

        /// <summary>The receiver gained or lost its solution: the values are shown again at once.</summary>
        private void OnActionRequested()
        {
            this.RefreshView(null, null);
        }

        /// <summary>Measure: the latest fix is taken and its details shown on the second page;
        /// refused without a fix.</summary>
        private void ExecuteDetailsAction()
        {
            if (!this.controller.TryGetBounds(out this.queryArgs))
            {
                Logger.ShowWarning(this.labels[19]);
                return;
            }
            this.mainTabs.SelectedIndex = 1;
        }

        /// <summary>Store: the point measured is kept in the drawing under the name typed in the
        /// store-point dialog; the first page shows again. Refused while the page holds no point.</summary>
        private void ExecuteDetailPageAction()
        {
            if (!this.IsDataReady)
            {
                Logger.ShowWarning(this.labels[19]);
                return;
            }
            if (this.commandHandler != null)
            {
                this.commandHandler.Dispose();
            }
            this.commandHandler = Snapshot.ForPoint(this.appContext, true, this.dragStart);
            if (NavigationForm.ShowModal(this.commandHandler) == DialogResult.OK)
            {
                this.mainTabs.SelectedIndex = 0;
            }
        }

        private void Configure(StakeOutTarget target)
        {
            if (target.Mode == RenderMode.Normal)
            {
                this.Configure(RenderMode.Normal, target.Selection);
            }
            else if (target.Mode == RenderMode.Outline)
            {
                this.Configure(RenderMode.Outline, target.Start, target.End);
            }
            else
            {
                this.Configure(RenderMode.Filled, target.Start, target.End, target.Center, target.Radius, target.StartAngle, target.EndAngle, target.Clockwise);
            }
        }

        /// <summary>The hub's GNSS stake-out job: the screen on the target picked on the map;
        /// refused, with no screen, when nothing that can be staked out to is picked.</summary>
        internal static EditorDialog StakeOutJob(NavigationForm hub)
        {
            StakeOutTarget target = StakeOutTarget.FromSelection(hub.Importer);
            if (target == null)
            {
                Logger.ShowWarning(ResourceStrings.GetLabels(58)[73]);
                return null;
            }
            EditorDialog screen = new EditorDialog(hub.Importer, hub.DocumentState, hub.PositionSource, false);
            screen.Configure(target);
            return screen;
        }
    }
}
