using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;
using Timer = System.Windows.Forms.Timer;

namespace App
{
    /// <summary>
    /// The point editor over the map: the drawing's points (entries) are drawn on the map, where
    /// a tap picks one or marks a place. The first button adds a point through the store-point
    /// dialog, at the position source's place on the map or else the place tapped; the wide
    /// button moves the point picked there; the small one picks the next point; the menu key
    /// deletes the point picked. The footer's fields rename the point picked and change its
    /// description (the next point's, with none picked). The range/angle instrument named in the
    /// settings file (ConnectionSettings) is connected while the screen is open, and its last
    /// reading is offered as the next point's description.
    /// </summary>
    internal sealed partial class PageEditorForm
    {
        private const short PointColor = 4;
        private const short PickedColor = 0;
        // Seconds a reading stays shown over the description field.
        private const int ReadingSeconds = 3;

        // The entries the map drew at its last paint, in the order it numbers its items.
        private readonly ArrayList drawnEntries = new ArrayList();
        private string readingText = "";

        private void InitializeControls()
        {
            this.SuspendLayout();
            this.Caption = this.resourceNames[0];
            Rectangle bounds = this.ContentBounds;
            this.mainTabs = new TabControl();
            this.contentTab = new TabPage();
            ((ISupportInitialize)this.mainTabs).BeginInit();
            this.mainTabs.Location = new Point(0, bounds.Top);
            this.mainTabs.Size = bounds.Size;
            this.mainTabs.TabPages.Add(this.contentTab);
            ((ISupportInitialize)this.mainTabs).EndInit();
            this.Controls.Add(this.mainTabs);
            this.MenuButtonText = this.resourceNames[1];
            this.MenuButtonClick += new EventHandler(this.OnDeleteRequested);
            this.refreshTimer = new Timer();
            this.refreshTimer.Interval = this.session.Settings.PreferenceValues.RefreshInterval;
            this.refreshTimer.Tick += delegate { this.RefreshContent(false); };
            this.blinkTimer = new Timer();
            this.blinkTimer.Interval = ReadingSeconds * 1000;
            this.blinkTimer.Tick += delegate
            {
                this.blinkTimer.Stop();
                this.pageCounter.Visible = false;
            };
            this.Load += new EventHandler(this.OnScreenLoad);
            this.Closed += new EventHandler(this.OnScreenClosed);
            this.ResumeLayout();
        }

        /// <summary>The instrument link, where the settings file names the instrument's port.</summary>
        private void InitializeData()
        {
            ConnectionSettings line = new ConnectionSettings();
            if (line.Load(this.presenter.SettingsFile) && line.Port.PortName.Length > 0)
            {
                this.formContext = line.Binary ? (ConnectionBase)new BinaryProtocolConnection(line) : new TextProtocolConnection(line);
                this.formContext.ValuesReceived += new ValuesReceivedHandler(this.OnValuesReceived);
            }
            this.isInitialized = true;
        }

        private void OnScreenLoad(object sender, EventArgs e)
        {
            this.BuildPageLayout();
            this.UpdateStatusText(true);
            this.RefreshContent(true);
            if (this.formContext != null)
            {
                this.formContext.Connect(true);
            }
            this.refreshTimer.Start();
        }

        private void OnScreenClosed(object sender, EventArgs e)
        {
            this.isClosing = true;
            this.refreshTimer.Stop();
            this.blinkTimer.Stop();
            if (this.formContext != null)
            {
                this.formContext.Shutdown();
                this.formContext.ReleaseResources(true);
                this.formContext = null;
            }
            this.pageList.Cleanup();
        }

        /// <summary>The map pans, shows the points' names and draws the points in its paint.</summary>
        private void UpdateListLayout()
        {
            this.pageList.AllowPan = true;
            this.pageList.ViewMode = this.showPreview ? ListViewMode.Details : ListViewMode.Compact;
            this.pageList.PaintPoints += new CallbackQueue(this.OnPaintEntries);
        }

        /// <summary>The landscape column is enabled as the footer's buttons are.</summary>
        private void UpdateLandscapeLayout()
        {
            if (this.pageCollection != null)
            {
                this.pageCollection.Enabled = !this.isLocked;
            }
        }

        /// <summary>A user who may not edit sees the points but cannot add, move, rename or delete.</summary>
        private void SetReadOnly()
        {
            this.isLocked = true;
            this.headerStyle.ReadOnly = true;
            this.currentPage.ReadOnly = true;
            this.firstButton.Enabled = false;
            this.previousButton.Enabled = false;
            this.MenuEnabled = false;
            this.UpdateLandscapeLayout();
        }

        /// <summary>Takes the position source's place on the map, where it has one.</summary>
        private void PrepareRefresh()
        {
            BoundsInfo accuracy;
            bool placed;
            Point2D place;
            this.isReady = this.preferences.TryGetLastPosition(out accuracy, out placed, out place) && placed;
            if (this.isReady)
            {
                this.dateRange = place;
            }
        }

        /// <summary>
        /// Shows the point picked: its name on the wide button (whose Tag it is) and, unless a
        /// field is being typed in, in the footer's fields; full also draws the map again, on the
        /// point picked.
        /// </summary>
        private void RefreshContent(bool full)
        {
            if (this.pageList == null || this.isClosing)
            {
                return;
            }
            this.PrepareRefresh();
            EntryEventArgs picked = this.currentSelection;
            this.previousButton.Tag = picked;
            this.previousButton.Text = picked == null ? "" : picked.Name;
            this.nextButton.Enabled = this.presenter.Project.Entries.Count > 0;
            if (!full)
            {
                return;
            }
            if (picked != null && this.isUpdatingText)
            {
                this.isUpdatingText = false;
                this.headerStyle.Text = picked.Name;
                this.currentPage.Text = picked.Description;
                this.isUpdatingText = true;
            }
            if (picked != null && picked.HasPosition)
            {
                this.pageList.MoveMapTo(picked.Position.X, picked.Position.Y, 0d, true, false);
            }
            else
            {
                this.pageList.Redraw();
            }
        }

        /// <summary>The map's paint: each point with a position, the one picked in red.</summary>
        private void OnPaintEntries()
        {
            this.drawnEntries.Clear();
            short id = 0;
            foreach (object item in this.presenter.Project.Entries)
            {
                EntryEventArgs entry = item as EntryEventArgs;
                if (entry == null || entry.IsDeleted || !entry.HasPosition)
                {
                    continue;
                }
                short color = entry == this.currentSelection ? PickedColor : PointColor;
                this.pageList.DrawPoint(entry.Position.X, entry.Position.Y, 0d, entry.Name, entry.Code, entry.Position.Z, 3, color, color, 1, UpdateMode.Normal, DrawMode.Normal, false, ref id);
                this.drawnEntries.Add(entry);
            }
        }

        /// <summary>Picks entry (null: none); the fields show it, or the next point's.</summary>
        private void Pick(EntryEventArgs entry)
        {
            this.currentSelection = entry;
            if (entry == null)
            {
                this.headerStyle.Text = "";
                this.UpdateStatusText(true);
            }
            this.RefreshContent(true);
        }

        // The map's events

        private void OnItemClicked(object sender, int index)
        {
            if (index >= 0 && index < this.drawnEntries.Count)
            {
                this.Pick((EntryEventArgs)this.drawnEntries[index]);
            }
        }

        /// <summary>A tap on the map marks the place a point is added at or moved to.</summary>
        private void OnItemChanged(double x, double y)
        {
            this.visibleRange = new Point2D(x, y, 0d, false);
            this.isTrackingMouse = true;
            this.pageList.ShowMarker(Emphasis.Strong, x, y, 0d, 5);
        }

        private void OnPageSelectionChanged(object sender, EventArgs e)
        {
            this.RefreshContent(false);
        }

        /// <summary>The view asks for the place of the point picked among those drawn.</summary>
        private void OnIndexChanging(out int value)
        {
            value = this.drawnEntries.IndexOf(this.currentSelection);
        }

        private void OnIndexChanged(out int value)
        {
            this.OnIndexChanging(out value);
        }

        private void OnPageAdded()
        {
            this.RefreshContent(true);
        }

        private void OnPageRemoved()
        {
            this.RefreshContent(true);
        }

        private void OnPageMoved()
        {
            this.RefreshContent(true);
        }

        private void OnListClosed(object sender, EventArgs e)
        {
            this.refreshTimer.Stop();
        }

        /// <summary>Editing the point picked starts in its name.</summary>
        private void OnEditRequested(object sender, EventArgs e)
        {
            if (this.currentSelection != null && !this.isLocked)
            {
                this.headerStyle.Focus();
            }
        }

        /// <summary>Deletes the point picked, once the user agrees.</summary>
        private void OnDeleteRequested(object sender, EventArgs e)
        {
            EntryEventArgs picked = this.currentSelection;
            if (picked == null || this.isLocked || Logger.Ask(this.resourceNames[2] + picked.Name) != DialogResult.Yes)
            {
                return;
            }
            this.presenter.AddId(picked.Id);
            this.presenter.Flush();
            this.Pick(null);
        }

        private void OnRefreshRequested(object sender, EventArgs e)
        {
            this.UpdateStatusText(false);
            this.RefreshContent(true);
        }

        /// <summary>The clock shows UTC, or the session's time again.</summary>
        private void OnClockClick(object sender, EventArgs e)
        {
            bool utc = this.exporter.UtcOffset == TimeSpan.Zero && this.exporter.TimeZone == this.resourceNames[3];
            this.exporter.UtcOffset = utc ? this.AppContext.UserSession.UtcOffset : TimeSpan.Zero;
            this.exporter.TimeZone = utc ? this.AppContext.UserSession.TimeZone : this.resourceNames[3];
            this.exporter.Invalidate();
        }

        // The footer's fields

        private void OnEditorGotFocus(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void OnHeaderLostFocus(object sender, EventArgs e)
        {
            this.CommitName();
        }

        private void OnHeaderKeyDown(object sender, KeyEventArgs e)
        {
            if (this.IsEnterKey(e.KeyCode))
            {
                this.CommitName();
            }
        }

        private void OnPageLostFocus(object sender, EventArgs e)
        {
            this.CommitDescription();
        }

        private void OnPageTextCommitted(object sender, EventArgs e)
        {
            this.CommitDescription();
        }

        private void OnPageHistoryOpened(object sender, EventArgs e)
        {
            this.CommitDescription();
        }

        private void OnPageKeyDown(object sender, KeyEventArgs e)
        {
            if (this.IsEnterKey(e.KeyCode))
            {
                this.CommitDescription();
            }
        }

        /// <summary>
        /// Renames the point picked to the name typed; an empty name, or one another point has,
        /// is refused with a message and the old name comes back.
        /// </summary>
        private void CommitName()
        {
            EntryEventArgs picked = this.currentSelection;
            if (picked == null || this.isLocked || !this.isUpdatingText)
            {
                return;
            }
            string name = this.headerStyle.Text.Trim();
            if (name == picked.Name)
            {
                return;
            }
            EntryEventArgs other;
            if (name.Length == 0 || (this.presenter.Project.TryFindEntry(name, true, true, out other) && other != picked))
            {
                this.isUpdatingText = false;
                this.headerStyle.Text = picked.Name;
                this.isUpdatingText = true;
                // The old name is back before the message takes the focus, so the box's leaving
                // finds nothing to refuse again.
                Logger.ShowMessage(name.Length == 0 ? this.resourceNames[4] : this.resourceNames[5] + name);
                return;
            }
            picked.Name = name;
            this.Store(picked);
        }

        /// <summary>The description typed becomes the point picked's.</summary>
        private void CommitDescription()
        {
            EntryEventArgs picked = this.currentSelection;
            if (picked == null || this.isLocked || !this.isUpdatingText)
            {
                return;
            }
            string description = this.currentPage.Text.Trim();
            if (description != picked.Description)
            {
                picked.Description = description;
                this.Store(picked);
            }
        }

        private void Store(EntryEventArgs entry)
        {
            entry.IsModified = true;
            if (this.presenter.Storage != null)
            {
                entry.Store(this.presenter.Storage);
            }
            this.pageList.Redraw();
        }

        // The footer's buttons

        /// <summary>
        /// The place a point goes: the position source's place on the map or else the place
        /// tapped; false when there is neither.
        /// </summary>
        private bool TryGetPlace(out Point2D place)
        {
            this.PrepareRefresh();
            place = this.isReady ? this.dateRange : this.visibleRange;
            return this.isReady || this.isTrackingMouse;
        }

        /// <summary>
        /// Adds a point through the store-point dialog, named as typed (or as the next point),
        /// with the instrument's last reading, else the description typed; the new point is
        /// picked.
        /// </summary>
        private void OnFirstButtonClick(object sender, EventArgs e)
        {
            if (this.isLocked)
            {
                return;
            }
            Point2D place;
            bool hasPlace = this.TryGetPlace(out place);
            this.pageHandler = Snapshot.ForPoint(this.presenter, hasPlace, place);
            string name = this.currentSelection == null ? this.headerStyle.Text.Trim() : "";
            string description = this.readingText.Length > 0 ? this.readingText : this.currentPage.Text.Trim();
            this.pageHandler.Prepare(name.Length > 0 ? name : this.presenter.NextPointName(), description, place);
            if (!hasPlace)
            {
                this.pageHandler.ClearRows();
                this.pageHandler.Complete();
            }
            int count = this.presenter.Project.Entries.Count;
            using (this.pageHandler)
            {
                NavigationForm.ShowModal(this.pageHandler);
            }
            this.pageHandler = null;
            if (this.presenter.Project.Entries.Count > count)
            {
                this.readingText = "";
                this.Pick((EntryEventArgs)this.presenter.Project.Entries[0]);
            }
        }

        /// <summary>Moves the point picked (the wide button's Tag) to the place a point goes.</summary>
        private void OnPreviousButtonClick(object sender, EventArgs e)
        {
            EntryEventArgs picked = this.previousButton.Tag as EntryEventArgs;
            Point2D place;
            if (picked == null || this.isLocked || !this.TryGetPlace(out place))
            {
                return;
            }
            if (!this.isReady)
            {
                place.Z = picked.Position.Z;
            }
            picked.HasPosition = true;
            this.presenter.AddEntry(picked.Id, place);
            this.presenter.Flush();
            this.RefreshContent(true);
        }

        /// <summary>Picks the point after the one picked, in the drawing's order, from the first again.</summary>
        private void OnNextButtonClick(object sender, EventArgs e)
        {
            RecordList entries = this.presenter.Project.Entries;
            if (entries.Count == 0)
            {
                return;
            }
            int index = entries.IndexOf(this.currentSelection) + 1;
            this.Pick((EntryEventArgs)entries[index % entries.Count]);
        }

        // The instrument

        /// <summary>
        /// A reading of the instrument: the horizontal distance and height difference, shown for
        /// a while over the description field and kept for the next point.
        /// </summary>
        private void OnValuesReceived(Measurement first, Measurement second)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ValuesReceivedHandler(this.OnValuesReceived), first, second);
                return;
            }
            if (this.isClosing || !first.HasValue)
            {
                return;
            }
            this.readingText = this.colorScheme.FormatDistance(first.Value);
            if (second.HasValue)
            {
                this.readingText += " " + this.colorScheme.FormatHeight(second.Value);
            }
            this.pageCounter.Text = this.readingText;
            this.pageCounter.Visible = true;
            this.pageCounter.BringToFront();
            this.blinkTimer.Stop();
            this.blinkTimer.Start();
        }
    }
}
