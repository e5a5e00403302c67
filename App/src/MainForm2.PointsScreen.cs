using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Resources;

namespace App
{
    /// <summary>
    /// The points screen's work. The list page shows the drawing's points on the map (the view's
    /// items, in the drawing's order); a tap on one picks it (the project's selection, after the
    /// point picked before, and the session's target), a tap elsewhere is where the next point
    /// goes; the footer's fields are
    /// the layer new points go to and the route, its button stores a point there (or at the
    /// receiver's position) through the store-point dialog. The detail page shows one point at
    /// a time in edit fields (name, code, description, comment, remark, height), paged with the
    /// toolbar; an edit is written back into the point when the page moves, the page changes or
    /// the screen closes, and a point without a name, with another point's name or a height that is no number is
    /// refused.
    /// </summary>
    internal sealed partial class MainForm2
    {
        // The compact toolbar's item widths (layout units).
        private const int CompactFirstWidth = 49;
        private const int CompactSecondWidth = 50;
        private const int CompactThirdWidth = 69;
        private const int CompactFourthWidth = 69;

        // The points' size (layout units) and colour (palette index).
        private const short PointSize = 8;
        private const short PointColor = 4;

        // The detail page's rows (layout units) and the label table's captions and refusals.
        private const int RowHeight = 28;
        private const int FirstCaption = 50;
        private const int EmptyNameText = 88;
        private const int NameInUseText = 89;
        private const int NoNumberText = 90;
        private const int AddText = 42;

        /// <summary>The drawing's points, in its order: the detail pages.</summary>
        private readonly List<EntryEventArgs> points = new List<EntryEventArgs>();

        /// <summary>The points drawn at the map's last paint, in order: the view's items.</summary>
        private readonly List<EntryEventArgs> drawn = new List<EntryEventArgs>();

        /// <summary>The point the detail page shows and the list has picked.</summary>
        private int currentPage;
        private bool paintAttached;

        /// <summary>A detail field typed in: an edit pending (isDirty is the place tapped).</summary>
        private bool isEdited;

        private EntryEventArgs CurrentPoint
        {
            get { return this.currentPage >= 0 && this.currentPage < this.points.Count ? this.points[this.currentPage] : null; }
        }

        // Loading and showing the points

        /// <summary>Reads the drawing's points (those not deleted) into the list.</summary>
        private void LoadItems()
        {
            this.points.Clear();
            foreach (object item in this.appHost.Project.Points)
            {
                EntryEventArgs point = item as EntryEventArgs;
                if (point != null && !point.IsDeleted)
                {
                    this.points.Add(point);
                }
            }
            if (this.currentPage >= this.points.Count)
            {
                this.currentPage = this.points.Count - 1;
            }
            if (this.currentPage < 0 && this.points.Count > 0)
            {
                this.currentPage = 0;
            }
        }

        /// <summary>Starts drawing the points into the map, then fills the pages.</summary>
        private void FillList()
        {
            if (!this.paintAttached)
            {
                this.contentPanel.PaintPoints += new CallbackQueue(this.DrawPoints);
                this.paintAttached = true;
            }
            this.FillList(true);
        }

        /// <summary>Writes an edit pending back (or refuses it), draws the map again (toMap) and
        /// shows the current point in the detail page's fields, with no edit pending.</summary>
        private void FillList(bool toMap)
        {
            this.SaveFields();
            if (toMap && this.contentPanel != null)
            {
                this.contentPanel.Redraw();
            }
            if (this.headerPanel == null)
            {
                return;
            }
            EntryEventArgs point = this.CurrentPoint;
            bool kept = this.showGrid;
            this.showGrid = false;
            this.headerPanel.Text = point == null ? "" : point.Name;
            string[] texts = point == null ? new string[4] : new[] { point.Code, point.Description, point.Comment, point.Remark };
            for (int i = 0; i < this.fieldItems.Length; i++)
            {
                this.fieldItems[i].Text = texts[i] ?? "";
            }
            this.exportOptions.Text = this.HeightText(point);
            this.previousItem.Text = point != null && point.HasPosition
                ? this.localeInfo.FormatCoordinate(point.Position.X) + "  " + this.localeInfo.FormatCoordinate(point.Position.Y) : "";
            this.selectedItem.Text = point == null ? "" : (this.currentPage + 1) + "/" + this.points.Count;
            this.showGrid = kept;
            this.isEdited = false;
        }

        /// <summary>The height field's text for the point: its height as shown, kept unless typed over.</summary>
        private string HeightText(EntryEventArgs point)
        {
            return point != null && point.Position.Z.IsSet ? this.localeInfo.FormatHeight(point.Position.Z.Value, false) : "";
        }

        /// <summary>Draws the drawing's points as they are now (read again: the view's items).</summary>
        private void DrawPoints()
        {
            this.LoadItems();
            this.drawn.Clear();
            short id = 0;
            foreach (EntryEventArgs point in this.points)
            {
                if (point.HasPosition)
                {
                    this.contentPanel.DrawPoint(point.Position.X, point.Position.Y, 0d, point.Name, point.Code, point.Position.Z,
                        PointSize, point == this.CurrentPoint ? (short)0 : PointColor, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref id);
                    this.drawn.Add(point);
                }
            }
        }

        /// <summary>Writes the detail page's edit back into its point (the height where it was
        /// typed over): refused (false) when the name is empty or another point's.</summary>
        private bool SaveFields()
        {
            EntryEventArgs point = this.CurrentPoint;
            if (!this.isEdited || point == null || this.headerPanel == null)
            {
                return true;
            }
            string name = this.headerPanel.Text.Trim();
            EntryEventArgs other;
            if (name.Length == 0)
            {
                Logger.ShowMessage(this.labelTexts[EmptyNameText]);
                this.headerPanel.Focus();
                return false;
            }
            if (this.appHost.Project.TryFindPoint(name, true, true, out other) && other != point)
            {
                Logger.ShowMessage(this.labelTexts[NameInUseText] + DisplayMetrics.ErrorSeparator + name);
                this.headerPanel.Focus();
                return false;
            }
            bool hasHeight = this.exportOptions.Text.Trim().Length > 0, failed = false;
            double height = hasHeight ? DisplayMetrics.ParseDouble(this.exportOptions.Text, out failed) : 0d;
            if (failed)
            {
                Logger.ShowMessage(this.labelTexts[NoNumberText]);
                this.exportOptions.Focus();
                return false;
            }
            point.Name = name;
            point.Code = this.fieldItems[0].Text.Trim();
            point.Description = this.fieldItems[1].Text.Trim();
            point.Comment = this.fieldItems[2].Text.Trim();
            point.Remark = this.fieldItems[3].Text.Trim();
            if (this.exportOptions.Text != this.HeightText(point))
            {
                point.Position.Z = new Measurement(height, hasHeight);
            }
            point.IsModified = true;
            this.appHost.Project.MarkModified();
            this.isEdited = false;
            return true;
        }

        /// <summary>Pages to the next (forward) or previous point, at the ends round to the other
        /// end with wrap; an edit that is refused keeps the page.</summary>
        private void MovePage(bool forward, bool wrap)
        {
            if (this.points.Count == 0 || !this.SaveFields())
            {
                return;
            }
            int page = this.currentPage + (forward ? 1 : -1);
            if (page < 0 || page >= this.points.Count)
            {
                if (!wrap)
                {
                    return;
                }
                page = forward ? 0 : this.points.Count - 1;
            }
            this.currentPage = page;
            EntryEventArgs point = this.CurrentPoint;
            if (this.isCompact2 && point.HasPosition)
            {
                this.contentPanel.MoveMapTo(point.Position.X, point.Position.Y, 0d, true, false);
            }
            this.FillList(true);
            this.UpdateTitle();
        }

        // The layout

        private void CreateEditPanel(Rectangle b)
        {
            this.editPanel = new NavigationState(this.localeInfo, this.appHost.GetTitle(), this.session);
            this.editPanel.Location = new Point(0, b.Top);
            this.editPanel.Size = new Size(b.Width, 39 * DisplayMetrics.Factor);
        }

        /// <summary>The edit panel's look and its arrow, which collapses and expands the footer.</summary>
        private void FillEditPanel()
        {
            this.editPanel.ShowArrow = true;
            this.editPanel.Font = DisplayMetrics.SmallFont;
            this.editPanel.Expanded += delegate { this.ExpandPanel(); };
            this.editPanel.Collapsed += delegate { this.CollapsePanel(); };
        }

        /// <summary>The list page built before: the edit panel back in it, and the map drawn again.</summary>
        private void RefreshLayout()
        {
            this.editPanel.Parent = this.listTab;
            this.UpdateButtons();
            this.FillList(true);
        }

        /// <summary>
        /// Builds the detail page: the drawing's title and the page number, a caption and an edit
        /// field for each of the point's texts (name, code, description, comment, remark), the
        /// height field, the point's coordinates and the help button.
        /// </summary>
        private void BuildDetailLayout()
        {
            Rectangle b = this.detailTab.ClientRectangle;
            int f = DisplayMetrics.Factor;
            // Below the edit panel, which the detail mode moves onto this page.
            int top = b.Top + 41 * f;
            this.detailTab.BackColor = ScreenBase.DefaultBackground;
            this.titleLabel = new Resco.Controls.CommonControls.TransparentLabel();
            this.titleLabel.Font = DisplayMetrics.SmallFont;
            this.titleLabel.Location = new Point(2 * f, top);
            this.titleLabel.Size = new Size(b.Width - 92 * f, 20 * f);
            this.titleLabel.Text = this.appHost.GetTitle();
            this.selectedItem = new CaptionLabel(true);
            this.selectedItem.Location = new Point(b.Width - 88 * f, top);
            this.selectedItem.Size = new Size(56 * f, 20 * f);
            this.helpButton = new ActionButton();
            this.helpButton.Location = new Point(b.Width - 30 * f, top);
            this.helpButton.Size = new Size(28 * f, 20 * f);
            this.helpButton.Click += new EventHandler(this.OnHelpClick);
            this.detailTab.Controls.Add(this.titleLabel);
            this.detailTab.Controls.Add(this.selectedItem);
            this.detailTab.Controls.Add(this.helpButton);
            this.itemList = new CaptionLabel[6];
            for (int i = 0; i < this.itemList.Length; i++)
            {
                this.itemList[i] = new CaptionLabel(true);
                this.itemList[i].Font = DisplayMetrics.SmallFont;
                this.itemList[i].Location = new Point(2 * f, top + (24 + i * RowHeight) * f);
                this.itemList[i].Size = new Size(60 * f, 24 * f);
                this.itemList[i].Text = this.labelTexts[FirstCaption + i];
                this.detailTab.Controls.Add(this.itemList[i]);
            }
            Point box = new Point(64 * f, top + 22 * f);
            Size boxSize = new Size(b.Width - 66 * f, 24 * f);
            this.headerPanel = new InputBox(this.itemList[0]);
            this.headerPanel.Location = box;
            this.headerPanel.Size = boxSize;
            this.headerPanel.Format = this.AppContext.Profile.Formats.Detail;
            this.headerPanel.TextChanged += new EventHandler(this.OnFieldChanged);
            this.headerPanel.GotFocus += new EventHandler(this.OnFieldGotFocus);
            this.detailTab.Controls.Add(this.headerPanel);
            this.fieldItems = new HistoryTextBox[4];
            for (int i = 0; i < this.fieldItems.Length; i++)
            {
                this.fieldItems[i] = new HistoryTextBox(this.appHost, this.itemList[i + 1]);
                this.fieldItems[i].Location = new Point(box.X, box.Y + (i + 1) * RowHeight * f);
                this.fieldItems[i].Size = boxSize;
                this.fieldItems[i].TextChanged += new EventHandler(this.OnFieldChanged);
                this.fieldItems[i].GotFocus += new EventHandler(this.OnFieldGotFocus);
                this.detailTab.Controls.Add(this.fieldItems[i]);
            }
            this.exportOptions = new ColorScheme(null, null, this.session, this.itemList[5]);
            this.exportOptions.AllowEmpty = true;
            this.exportOptions.Decimals = 3;
            this.exportOptions.Location = new Point(box.X, box.Y + 5 * RowHeight * f);
            this.exportOptions.Size = boxSize;
            this.exportOptions.TextChanged += new EventHandler(this.OnFieldChanged);
            this.exportOptions.GotFocus += new EventHandler(this.OnFieldGotFocus);
            this.detailTab.Controls.Add(this.exportOptions);
            this.previousItem = new CaptionLabel(true);
            this.previousItem.Font = DisplayMetrics.SmallFont;
            this.previousItem.Location = new Point(2 * f, box.Y + 6 * RowHeight * f);
            this.previousItem.Size = new Size(b.Width - 4 * f, 24 * f);
            this.detailTab.Controls.Add(this.previousItem);
            // The landscape page is lower than the rows: it scrolls to the height and the coordinates.
            this.detailTab.AutoScroll = true;
            if (this.editPanel == null)
            {
                this.CreateEditPanel(b);
                this.FillEditPanel();
            }
        }

        /// <summary>The pages' colours from the theme.</summary>
        private void ApplyColors()
        {
            this.listTab.BackColor = ScreenBase.DefaultBackground;
            this.detailTab.BackColor = ScreenBase.DefaultBackground;
            this.commandToolbar.Invalidate();
        }

        /// <summary>The add button: usable with the right to write, and its text.</summary>
        private void UpdateButtons()
        {
            bool write = (this.AppContext.UserSession.Rights & Access.Write) == Access.Write;
            if (this.addButton != null)
            {
                this.addButton.Enabled = write;
                this.addButton.Text = this.labelTexts[AddText];
                this.addButton.ImageDefault = ImageResources4.AddMedium;
            }
            if (this.captionProvider != null)
            {
                this.captionProvider.Enabled = write;
            }
        }

        /// <summary>The footer's fields from the next point's template, the controls enabled,
        /// and the refresh running.</summary>
        private void UpdateControls()
        {
            bool kept = this.showGrid;
            this.showGrid = false;
            this.detailPanel.Text = this.emptySelection.LayerCode;
            this.showGrid = kept;
            this.SetControlsEnabled(true);
            this.UpdateButtons();
            this.refreshTimer.Enabled = true;
        }

        /// <summary>The toolbar: back or close, the menu, and paging where there is more than one point.</summary>
        private void UpdateToolbar()
        {
            bool paging = this.points.Count > 1;
            this.exitItem.Enabled = paging;
            this.lastItem.Enabled = paging;
            this.previousItem2.Enabled = this.navigationLevel == 0;
            this.commandToolbar.Invalidate();
        }

        /// <summary>The caption: the drawing's title, and on the detail page the point's name.</summary>
        private void UpdateTitle()
        {
            EntryEventArgs point = this.CurrentPoint;
            base.Caption = this.isCompact2 || point == null ? this.appHost.GetTitle() : this.appHost.GetTitle() + " - " + point.Name;
        }

        private void RefreshCommands()
        {
            this.UpdateToolbar();
            this.UpdateButtons();
            this.UpdateTitle();
        }

        /// <summary>Back to the main level: the page the list or detail mode shows.</summary>
        private void ShowMainLevel()
        {
            this.mainTabs.SelectedIndex = this.isCompact2 ? 0 : 1;
            this.editPanel.ToggleExpand(true);
        }

        /// <summary>The map's default view: the points with a margin of marginX and marginY
        /// metres, or that box round the receiver's position when there are none.</summary>
        private void SetDefaultView(double marginX, double marginY)
        {
            BoundingBox box;
            box.MinX = box.MinY = double.MaxValue;
            box.MaxX = box.MaxY = double.MinValue;
            foreach (EntryEventArgs point in this.points)
            {
                if (point.HasPosition)
                {
                    box.MinX = Math.Min(box.MinX, point.Position.X);
                    box.MinY = Math.Min(box.MinY, point.Position.Y);
                    box.MaxX = Math.Max(box.MaxX, point.Position.X);
                    box.MaxY = Math.Max(box.MaxY, point.Position.Y);
                }
            }
            if (box.MinX > box.MaxX)
            {
                BoundsInfo accuracy;
                bool placed;
                Point2D position;
                NavigationForm.Instance.PositionSource.TryGetLastPosition(out accuracy, out placed, out position);
                box.MinX = box.MaxX = position.X;
                box.MinY = box.MaxY = position.Y;
            }
            this.contentPanel.ZoomTo(box.MinX - marginX, box.MinY - marginY, box.MaxX + marginX, box.MaxY + marginY);
        }

        // The session

        private void OnObservation(double horizontalAngle, double zenithAngle, Measurement slopeDistance)
        {
            this.UpdateReadings();
        }

        private void UpdateReadings()
        {
            this.editPanel.UpdateStatus();
        }

        private void ClearReadings()
        {
            if (this.contentPanel != null)
            {
                this.contentPanel.ClearPosition();
            }
        }

        /// <summary>Shows the map again (redraw: at once) with the caption.</summary>
        private void RefreshView(bool redraw)
        {
            if (this.contentPanel != null)
            {
                if (redraw)
                {
                    this.contentPanel.Redraw();
                }
                else
                {
                    this.contentPanel.Invalidate();
                }
            }
            this.UpdateTitle();
        }

        private void StopUpdates(bool release)
        {
            this.refreshTimer.Enabled = false;
            if (release)
            {
                // Closed and Disposed both come here: the edit is written back or refused once.
                this.SaveFields();
                this.isEdited = false;
            }
        }

        /// <summary>The point the session measures toward: the one picked.</summary>
        private EntryEventArgs GetCurrentTarget()
        {
            return this.appHost.Auth.Target;
        }

        /// <summary>The receiver's position on the map, and the box it and the target span.</summary>
        private bool TryGetPosition(EntryEventArgs target, out Point2D position, out Point2D lowerBound, out Point2D upperBound)
        {
            BoundsInfo accuracy;
            bool placed;
            bool known = NavigationForm.Instance.PositionSource.TryGetLastPosition(out accuracy, out placed, out position) && placed;
            lowerBound = position;
            upperBound = position;
            if (known && target != null)
            {
                lowerBound.X = Math.Min(position.X, target.Position.X);
                lowerBound.Y = Math.Min(position.Y, target.Position.Y);
                upperBound.X = Math.Max(position.X, target.Position.X);
                upperBound.Y = Math.Max(position.Y, target.Position.Y);
            }
            return known;
        }

        /// <summary>The alignment cycled by Enter in read-only mode: the readings shown again.</summary>
        private void ApplyAlignment()
        {
            this.editPanel.UpdateStatus();
        }

        // The map's items

        /// <summary>A point picked (the view's item tapped): it is the project's selection after
        /// the point picked before it (two points: the stake-out's line from the first to the
        /// second), the session's target and the detail page's point; the point picked before
        /// gets its own kind back. The view lets its item go, so that the next tap on it, after
        /// the points have changed, picks again.</summary>
        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            int index = this.contentPanel.SelectedIndex;
            if (index < 0 || index >= this.drawn.Count || !this.SaveFields())
            {
                return;
            }
            EntryEventArgs point = this.drawn[index], previous = null;
            foreach (object item in this.appHost.Project.Selections)
            {
                EntryEventArgs picked = item as EntryEventArgs;
                if (picked != null && picked.Kind == FilterKind.Selected)
                {
                    picked.Kind = picked.OwnKind;
                    previous = picked;
                }
            }
            this.appHost.Project.Selections.Clear();
            if (previous != null && previous != point)
            {
                this.appHost.Project.Selections.Add(previous);
            }
            this.contentPanel.ResetSelection();
            this.currentPage = this.points.IndexOf(point);
            point.OwnKind = point.Kind;
            point.Kind = FilterKind.Selected;
            this.appHost.Project.Selections.Add(point);
            this.appHost.Auth.Target = point;
            this.FillList(true);
        }

        /// <summary>A tap on the map: where the next point goes.</summary>
        private void OnItemChanged(double x, double y)
        {
            Point2D point = default(Point2D);
            point.X = x;
            point.Y = y;
            this.SetPointSource(point);
        }

        // The drawing's points changed: read and drawn again.
        private void OnItemInserted() { this.LoadItems(); this.FillList(true); }
        private void OnItemDeleted() { this.LoadItems(); this.FillList(true); }
        private void OnItemEdited() { this.FillList(true); }
        private void OnItemMoved() { this.FillList(true); }
        private void OnListCleared(object sender, EventArgs e) { this.ClearReadings(); }
        // The map drawn again (after a delete, an exchange): the points read again, and the
        // detail page shows the one in the current place unless an edit is pending.
        private void OnListRefreshed(object sender, EventArgs e) { if (!this.isEdited) { this.LoadItems(); this.FillList(false); } this.UpdateToolbar(); }

        private void OnRowTapped(out int value)
        {
            value = this.currentPage;
        }

        private void OnRowHeld(out int value)
        {
            value = this.currentPage;
        }

        // The footer and the detail page's fields

        /// <summary>A field typed in (not one the screen fills): an edit is pending.</summary>
        private void OnFieldChanged(object sender, EventArgs e)
        {
            if (this.showGrid)
            {
                this.isEdited = true;
            }
        }

        private void OnFieldGotFocus(object sender, EventArgs e)
        {
            this.appHost.Auth.ResetIdleTimer();
        }

        /// <summary>The layer field left: the layer new points go to.</summary>
        private void OnDetailLostFocus(object sender, EventArgs e)
        {
            this.emptySelection.LayerCode = this.detailPanel.Text.Trim();
            NavigationForm.Instance.Settings.LayerCode = this.emptySelection.LayerCode;
        }

        private void OnDetailKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.OnDetailLostFocus(sender, e);
                this.activeField.Focus();
                e.Handled = true;
            }
        }

        /// <summary>The route typed: the one new points go to.</summary>
        private void OnRouteTextChanged(object sender, EventArgs e)
        {
            if (!this.showGrid)
            {
                return;
            }
            this.emptySelection.RouteName = this.activeField.Text.Trim();
            NavigationForm.Current.Settings.RouteName = this.emptySelection.RouteName;
        }

        private void OnActiveFieldLostFocus(object sender, EventArgs e)
        {
            this.OnRouteTextChanged(sender, e);
        }

        /// <summary>Enter in the route field: the drawing's routes to pick from.</summary>
        private void OnActiveFieldKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.ShowPicker();
                e.Handled = true;
            }
        }

        // The route field's databook holds the refresh while it is open.
        private void OnHistoryOpened(object sender, EventArgs e) { this.refreshTimer.Enabled = false; }
        private void OnHistoryClosed(object sender, EventArgs e) { this.refreshTimer.Enabled = true; this.OnRouteTextChanged(sender, e); }

        // The buttons and keys

        /// <summary>Stores a point through the store-point dialog: where the map was tapped last,
        /// else at the receiver's position.</summary>
        private void OnAddClick(object sender, EventArgs e)
        {
            Point2D position = this.emptySelection.PointSource;
            bool hasPosition = this.emptySelection.HasPosition;
            if (!hasPosition)
            {
                BoundsInfo accuracy;
                bool placed;
                hasPosition = NavigationForm.Instance.PositionSource.TryGetLastPosition(out accuracy, out placed, out position) && placed;
            }
            if (this.busySpinner != null)
            {
                this.busySpinner.Dispose();
            }
            this.busySpinner = Snapshot.ForPoint(this.appHost, hasPosition, position);
            if (NavigationForm.ShowModal(this.busySpinner) == DialogResult.OK)
            {
                this.emptySelection.HasPosition = false;
                this.LoadItems();
                this.FillList(true);
                this.UpdateToolbar();
            }
        }

        /// <summary>The action key stores a point as the add button does.</summary>
        private void OnActionClick(object sender, EventArgs e)
        {
            this.OnAddClick(sender, e);
        }

        private void OnPrevClick(object sender, EventArgs e)
        {
            this.MovePage(false, true);
        }

        /// <summary>The session's back button: back to the main level.</summary>
        private void OnBackClick(object sender, EventArgs e)
        {
            this.navigationLevel = 0;
            this.ShowMainLevel();
        }

        private void OnPreviousClick(object sender, EventArgs e)
        {
            this.MovePage(false, false);
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            this.MovePage(true, false);
        }

        // The increase and decrease keys zoom the map in and out by two.
        private void OnIncreaseClick(object sender, EventArgs e) { this.Zoom(0.5); }
        private void OnDecreaseClick(object sender, EventArgs e) { this.Zoom(2.0); }

        private void Zoom(double factor)
        {
            BoundingBox visible = this.contentPanel.GetVisibleBounds();
            double x = (visible.MinX + visible.MaxX) / 2, y = (visible.MinY + visible.MaxY) / 2;
            double dx = (visible.MaxX - visible.MinX) / 2 * factor, dy = (visible.MaxY - visible.MinY) / 2 * factor;
            this.contentPanel.ZoomTo(x - dx, y - dy, x + dx, y + dy);
        }

        /// <summary>The header's extent button: the map opens on this extent next time.</summary>
        private void OnExtentButtonClick(object sender, EventArgs e)
        {
            NavigationForm.Instance.Settings.Extent = this.contentPanel.GetVisibleBounds();
            NavigationForm.Instance.Settings.HasExtent = true;
        }

        /// <summary>Help: the readme.</summary>
        private void OnHelpClick(object sender, EventArgs e)
        {
            using (ReadmeDialog dialog = new ReadmeDialog())
            {
                NavigationForm.ShowModal(dialog);
            }
        }

        /// <summary>The side menu's options: the settings screen's receiver page.</summary>
        private void OnOptionsClick(object sender, EventArgs e)
        {
            this.ShowAccessDialog();
        }

        private void OnModeChanged(ReductionMode mode, bool reduced)
        {
            this.RefreshView(false);
        }
    }
}
