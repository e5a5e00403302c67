using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The list page's tabs and what they show. The map (Scroller) shows the drawing's points
    /// (Graph) or its alignments, each by its course and start (Secondary); the objects view (Geo)
    /// lists the alignments instead (Selector), a double tap opening one's elements. A point or
    /// alignment picked on the map is the page's item: its rows fill the second tab and, while
    /// the position source has a place on the map, the readings show its distance and direction
    /// and the value buttons its offsets north, east and up.
    /// </summary>
    internal sealed partial class ListPage
    {
        private const short PointColor = 4;
        private const short ItemColor = 0;

        // What the map drew at its last paint, in the order it numbers its items.
        private readonly ArrayList drawnItems = new ArrayList();
        private object selectedItem;
        private Rectangle firstStripBounds;
        private Rectangle clockBounds;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Caption = this.Labels[0];
            Rectangle bounds = this.ContentBounds;
            this.MainToolbar = new ToolbarControl();
            this.MainToolbar.Location = new Point(0, bounds.Bottom - 26 * DisplayMetrics.Factor);
            this.MainToolbar.Size = new Size(bounds.Width, 26 * DisplayMetrics.Factor);
            this.ZoomInItem = new ToolbarItem();
            this.ZoomInItem.Text = this.Labels[3];
            this.ZoomOutItem = new ToolbarItem();
            this.ZoomOutItem.Text = this.Labels[4];
            this.MainToolbar.Items.Add(this.ZoomInItem);
            this.MainToolbar.Items.Add(this.ZoomOutItem);
            this.MainToolbar.ItemEntered += new EventHandler(this.OnToolbarItemEntered);
            this.PageTabs = new TabControl();
            this.FirstTab = new TabPage();
            this.SecondTab = new TabPage();
            ((ISupportInitialize)this.PageTabs).BeginInit();
            this.PageTabs.Location = new Point(0, bounds.Top);
            this.PageTabs.Size = new Size(bounds.Width, bounds.Height - this.MainToolbar.Height);
            this.PageTabs.ToolbarSize = new Size(bounds.Width, 24 * DisplayMetrics.Factor);
            this.FirstTab.TabItem.Text = this.Labels[1];
            this.SecondTab.TabItem.Text = this.Labels[2];
            this.PageTabs.TabPages.Add(this.FirstTab);
            this.PageTabs.TabPages.Add(this.SecondTab);
            this.PageTabs.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
            ((ISupportInitialize)this.PageTabs).EndInit();
            this.Controls.Add(this.PageTabs);
            this.Controls.Add(this.MainToolbar);
            // The third value button, beside the two the first tab's layout makes: the offset up.
            if (DisplayMetrics.IsHighResolution)
            {
                this.DragVector = new ActionButton3(this.Host.UserSession.Records, ImageResources4.ScrollIconLarge, ImageResources4.ScrollIconPressedLarge, ImageResources4.ScrollIconDisabledLarge);
            }
            else
            {
                this.DragVector = new ActionButton3(this.Host.UserSession.Records, ImageResources4.ScrollIcon, ImageResources4.ScrollIconPressed, ImageResources4.ScrollIconDisabled);
            }
            this.RefreshTimer = new Timer();
            this.RefreshTimer.Interval = this.Controller.Settings.PreferenceValues.RefreshInterval;
            this.RefreshTimer.Tick += delegate { this.UpdateReadings(); };
            this.Load += new EventHandler(this.OnScreenLoad);
            this.Closed += new EventHandler(this.OnScreenClosed);
            this.ResumeLayout();
        }

        private void OnScreenLoad(object sender, EventArgs e)
        {
            // DefaultTabIndex counts the tabs from one.
            this.PageTabs.SelectedIndex = DefaultTabIndex - 1;
            this.OnTabChanged(null, null);
            this.RefreshTimer.Start();
        }

        private void OnScreenClosed(object sender, EventArgs e)
        {
            this.RefreshTimer.Stop();
            if (this.Scroller != null)
            {
                this.Scroller.Cleanup();
            }
            if (this.IsLocked)
            {
                this.Host.Chat.Start();
            }
        }

        /// <summary>Builds a tab the first time it shows; the status strip goes to the tab shown.</summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            if (this.PageTabs.SelectedIndex == 0)
            {
                if (this.FirstTab.Controls.Count == 0)
                {
                    this.BuildLayout2();
                    this.FinishLayout();
                    this.firstStripBounds = this.LayoutEngine.Bounds;
                    this.clockBounds = this.Clock.Bounds;
                }
                else
                {
                    this.LayoutEngine.Parent = this.FirstTab;
                    this.LayoutEngine.Bounds = this.firstStripBounds;
                }
                return;
            }
            if (this.SecondTab.Controls.Count == 0)
            {
                this.BuildLayout();
            }
            else
            {
                this.PrepareTabPage(this.SecondTab.ClientRectangle, this.SecondTab);
            }
            this.FillDetails();
        }

        /// <summary>
        /// The buttons that choose the view stand over the map's corner. On a narrow screen the
        /// map, the list of objects and the status strip take the height down to the readings panel,
        /// which keeps its 90 units at the bottom of the tab.
        /// </summary>
        private void FinishLayout()
        {
            this.TitleLine.BringToFront();
            this.SubtitleLine.BringToFront();
            this.FooterLine.BringToFront();
            if (this.ViewMetrics == null)
            {
                return;
            }
            int spare = this.FirstTab.ClientRectangle.Bottom - 90 * DisplayMetrics.Factor - this.ViewMetrics.Top;
            if (spare <= 0)
            {
                return;
            }
            foreach (Control control in new Control[] { this.Scroller, this.Selector, this.LayoutEngine })
            {
                control.Height += spare;
            }
            this.ViewMetrics.Top += spare;
            this.Clock.Top += spare;
        }

        /// <summary>Puts the status strip across the top of page.</summary>
        private void PrepareTabPage(Rectangle bounds, TabPage page)
        {
            this.LayoutEngine.Parent = page;
            this.LayoutEngine.Location = new Point(bounds.Left, bounds.Top);
            this.LayoutEngine.Size = new Size(bounds.Width, 32 * DisplayMetrics.Factor);
        }

        private void OnToolbarItemEntered(object sender, EventArgs e)
        {
            ToolbarItem item = this.MainToolbar.SelectedIndex >= 0 ? this.MainToolbar.Items[this.MainToolbar.SelectedIndex] : null;
            if (item == this.ZoomInItem)
            {
                this.Zoom(0.5);
            }
            else if (item == this.ZoomOutItem)
            {
                this.Zoom(2.0);
            }
        }

        /// <summary>Shows factor times the map's width and height round its middle.</summary>
        private void Zoom(double factor)
        {
            if (this.Scroller == null)
            {
                return;
            }
            App.Resources.BoundingBox shown = this.Scroller.GetVisibleBounds();
            double x = (shown.MinX + shown.MaxX) / 2.0, y = (shown.MinY + shown.MaxY) / 2.0;
            double halfWidth = (shown.MaxX - shown.MinX) * factor / 2.0, halfHeight = (shown.MaxY - shown.MinY) * factor / 2.0;
            this.Scroller.ZoomTo(x - halfWidth, y - halfHeight, x + halfWidth, y + halfHeight);
        }

        // The views

        private void CreateDataTypeView()
        {
            this.TitleLine.Text = this.Labels[5];
            this.TitleLine.Font = DisplayMetrics.ButtonFont;
        }

        private void CreatePointTypeView()
        {
            this.SubtitleLine.Text = this.Labels[6];
            this.SubtitleLine.Font = DisplayMetrics.ButtonFont;
        }

        private void CreateObjectTypeView()
        {
            this.FooterLine.Text = this.Labels[7];
            this.FooterLine.Font = DisplayMetrics.ButtonFont;
        }

        private void OnTitleLineClick(object sender, EventArgs e)
        {
            this.ShowView(InternalState.Secondary);
        }

        private void OnSubtitleLineClick(object sender, EventArgs e)
        {
            this.ShowView(InternalState.Graph);
        }

        private void OnFooterLineClick(object sender, EventArgs e)
        {
            this.ShowView(InternalState.Geo);
        }

        private void ShowView(InternalState theme)
        {
            if (theme != this.ActiveTheme)
            {
                this.ActiveTheme = theme;
                this.selectedItem = null;
            }
            this.UpdateGeoView();
        }

        /// <summary>
        /// Shows the view of ActiveTheme (the points at first): the map, drawn on its items' extent, or the list
        /// of alignments; then the item's readings.
        /// </summary>
        private void UpdateGeoView()
        {
            if (this.ActiveTheme == InternalState.Normal)
            {
                this.ActiveTheme = InternalState.Graph;
            }
            this.Scroller.Visible = this.ActiveTheme == InternalState.Graph || this.ActiveTheme == InternalState.Secondary;
            this.Selector.Visible = this.ActiveTheme == InternalState.Geo;
            this.SubtitleLine.Enabled = this.ActiveTheme != InternalState.Graph;
            this.TitleLine.Enabled = this.ActiveTheme != InternalState.Secondary;
            this.FooterLine.Enabled = this.ActiveTheme != InternalState.Geo;
            if (this.Selector.Visible)
            {
                List<string> names = new List<string>();
                for (int i = 0; i < this.Host.Quest.Count; i++)
                {
                    names.Add(((PendingAction)this.Host.Quest.GetItem(i)).Key);
                }
                this.Selector.SetItems(names);
            }
            else
            {
                this.Scroller.PaintPoints -= new CallbackQueue(this.OnPaintItems);
                this.Scroller.PaintPoints += new CallbackQueue(this.OnPaintItems);
                this.Scroller.ZoomToExtent();
            }
            this.UpdateReadings();
        }

        /// <summary>The map's paint: the points, or the alignments' courses and starts, each
        /// point numbered as the map counts its items.</summary>
        private void OnPaintItems()
        {
            this.drawnItems.Clear();
            short id = 0;
            if (this.ActiveTheme == InternalState.Secondary)
            {
                for (int i = 0; i < this.Host.Quest.Count; i++)
                {
                    PendingAction alignment = (PendingAction)this.Host.Quest.GetItem(i);
                    alignment.UpdateMotionStates(this.Scroller, new ArrayList());
                    short color = alignment == this.selectedItem ? ItemColor : PointColor;
                    this.Scroller.DrawPoint(alignment.StartPoint.X, alignment.StartPoint.Y, 0d, alignment.Key, "", default(Measurement), 3, color, color, 1, UpdateMode.Normal, DrawMode.Station, false, ref id);
                    this.drawnItems.Add(alignment);
                }
                return;
            }
            foreach (object item in this.Host.Project.Entries)
            {
                EntryEventArgs entry = item as EntryEventArgs;
                if (entry == null || entry.IsDeleted || !entry.HasPosition)
                {
                    continue;
                }
                short color = entry == this.selectedItem ? ItemColor : PointColor;
                this.Scroller.DrawPoint(entry.Position.X, entry.Position.Y, entry.Position.Z.Value, entry.Name, entry.Code, entry.Position.Z, 3, color, color, 1, UpdateMode.Normal, DrawMode.Normal, false, ref id);
                this.drawnItems.Add(entry);
            }
        }

        /// <summary>The map point of the item: an entry's position, an alignment's start.</summary>
        private static Point2D PlaceOf(object item)
        {
            EntryEventArgs entry = item as EntryEventArgs;
            if (entry != null)
            {
                return entry.Position;
            }
            PendingAction alignment = (PendingAction)item;
            return new Point2D(alignment.StartPoint.X, alignment.StartPoint.Y, 0d, false);
        }

        /// <summary>
        /// The item's distance and direction (a bearing from north) from the position source's
        /// place on the map and its offsets north, east and up; cleared while there is no item
        /// or the position has no place on the map.
        /// </summary>
        private void UpdateReadings()
        {
            if (this.ZoomRange == null)
            {
                return;
            }
            BoundsInfo accuracy;
            bool placed;
            Point2D position;
            if (this.selectedItem == null || !this.Configuration.TryGetLastPosition(out accuracy, out placed, out position) || !placed)
            {
                this.ZoomRange.Text = "";
                this.AngleRange.Text = "";
                this.CenterVector.ClearValue();
                this.ScrollVector.ClearValue();
                this.DragVector.ClearValue();
                return;
            }
            DocumentModel profile = this.Host.Items2;
            Point2D target = PlaceOf(this.selectedItem);
            double north = target.Y - position.Y, east = target.X - position.X;
            double bearing = Math.Atan2(east, north);
            if (bearing < 0.0)
            {
                bearing += 2.0 * Math.PI;
            }
            this.ZoomRange.Text = profile.FormatDistance(Math.Sqrt(north * north + east * east));
            this.AngleRange.Text = profile.FormatAngle(Geometry.HeadingToAngle(bearing));
            this.CenterVector.SetValue(north, profile.FormatDistance(north));
            this.ScrollVector.SetValue(east, profile.FormatDistance(east));
            if (target.Z.IsSet && position.Z.IsSet)
            {
                double up = target.Z.Value - position.Z.Value;
                this.DragVector.SetValue(up, profile.FormatHeight(up));
            }
            else
            {
                this.DragVector.ClearValue();
            }
        }

        /// <summary>The second tab's rows: the item's names and place, or an alignment's length,
        /// start and elements.</summary>
        private void FillDetails()
        {
            if (this.Renderer == null)
            {
                return;
            }
            DocumentModel profile = this.Host.Items2;
            this.Renderer.BeginUpdate();
            this.Renderer.DataRows.Clear();
            EntryEventArgs entry = this.selectedItem as EntryEventArgs;
            PendingAction alignment = this.selectedItem as PendingAction;
            if (entry != null)
            {
                this.AddDetail(this.Labels[11], entry.Name);
                this.AddDetail(this.Labels[12], entry.Code);
                this.AddDetail(this.Labels[13], entry.Description);
                this.AddDivider();
                this.AddDetail(profile.Translations.EastingLabel, profile.FormatCoordinate(entry.Position.X));
                this.AddDetail(profile.Translations.NorthingLabel, profile.FormatCoordinate(entry.Position.Y));
                if (entry.Position.Z.IsSet)
                {
                    this.AddDetail(profile.Translations.HeightLabel, profile.FormatHeight(entry.Position.Z.Value));
                }
            }
            else if (alignment != null)
            {
                this.AddDetail(this.Labels[11], alignment.Key);
                this.AddDetail(this.Labels[14], profile.FormatDistance(alignment.Length));
                this.AddDetail(this.Labels[15], profile.FormatStation(alignment.StartStation, true));
                this.AddDivider();
                this.AddDetail(this.Labels[16], alignment.Horizontal.Count.ToString());
                this.AddDetail(this.Labels[17], alignment.Vertical.Count.ToString());
            }
            this.Renderer.EndUpdate();
        }

        private void AddDetail(string caption, string value)
        {
            Resco.Controls.AdvancedList.Row row = new Resco.Controls.AdvancedList.Row();
            // Normal and alternate rows take turns; the value stands in the text column.
            row.TemplateIndex = this.Renderer.DataRows.Count % 2;
            row.StringData = new string[] { caption, "", value, "" };
            this.Renderer.DataRows.Add(row);
        }

        private void AddDivider()
        {
            Resco.Controls.AdvancedList.Row row = new Resco.Controls.AdvancedList.Row();
            row.TemplateIndex = 3;
            row.StringData = new string[] { "", "", "", "" };
            this.Renderer.DataRows.Add(row);
        }

        // The map's and the list's events

        /// <summary>A point picked on the map is the page's item.</summary>
        private void OnScrollerPointSelected(object sender, int index)
        {
            if (index < 0 || index >= this.drawnItems.Count)
            {
                return;
            }
            this.selectedItem = this.drawnItems[index];
            this.Scroller.Redraw();
            this.UpdateReadings();
            this.FillDetails();
        }

        private void OnScrollerObjectSelected(object sender, int index)
        {
            this.OnScrollerPointSelected(sender, index);
        }

        private void OnScrollerDataSelected(object sender, int index)
        {
            this.OnScrollerPointSelected(sender, index);
        }

        private void OnScrollerSelectionChanged(object sender, EventArgs e)
        {
            this.UpdateReadings();
        }

        private void OnScrollerValueChanged()
        {
            this.UpdateReadings();
        }

        private void OnScrollerSplitMoved(object sender, EventArgs e)
        {
            this.UpdateReadings();
        }

        /// <summary>A double tap on a point shows its rows.</summary>
        private void OnScrollerItemActivated(object sender, EventArgs e)
        {
            this.PageTabs.SelectedIndex = 1;
        }

        private void OnScrollerClosed(object sender, EventArgs e)
        {
            this.RefreshTimer.Stop();
        }

        private void OnRefreshRequested(object sender, EventArgs e)
        {
            this.UpdateReadings();
        }

        /// <summary>A double tap on an alignment of the list opens its elements beside its plan.</summary>
        private void OnSelectorDoubleClick(object sender, EventArgs e)
        {
            if (this.Selector.SelectedIndex < 0)
            {
                return;
            }
            this.selectedItem = this.Host.Quest.GetItem(this.Selector.SelectedIndex);
            using (PagedListView elements = new PagedListView(true, this.Host, (PendingAction)this.selectedItem))
            {
                NavigationForm.ShowModal(elements);
            }
        }

        /// <summary>The image in the corner grows to the map's size, or back.</summary>
        private void OnClockClick(object sender, EventArgs e)
        {
            this.IsFullscreen = !this.IsFullscreen;
            this.Clock.Bounds = this.IsFullscreen ? this.Scroller.Bounds : this.clockBounds;
            this.Clock.BringToFront();
        }

        /// <summary>The offset button shows the next of the axis kinds.</summary>
        private void OnDragVectorClick(object sender, EventArgs e)
        {
            this.CurrentPhase = this.CurrentPhase == AxisKind.Percent ? AxisKind.Initial : this.CurrentPhase + 1;
            this.DragVector.SetAnimator(this.CurrentPhase);
        }
    }
}
