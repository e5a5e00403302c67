/*
 * Builds a form with two tab pages above a bottom toolbar of four items, sized from the content
 * bounds and scaled by DisplayMetrics.Factor, with a shorter toolbar and compact fonts on small
 * screens. On load, list mode (forced on small screens) builds or refreshes the layout, zooms, and
 * selects the first tab; otherwise the second tab is selected. Close and dispose handlers each do
 * their teardown once, guarded by flags.
 */
using System;
using System.Windows.Forms;

using Resco.Controls.CommonControls;
using App;
using App.Resources;

namespace App
{
	internal sealed partial class MainForm2 : ScreenBase
	{
		/// <summary>
		/// The tab control's height leaves room for the toolbar: 48 units times Factor, or 28 on
		/// small screens. A non-positive refresh interval falls back to 1000 ms.
		/// </summary>
		private void InitializeComponent()
		{
			base.SuspendLayout();
			base.ShowCaption = false;
			base.ShowStatus = false;
			
			System.Drawing.Rectangle formClientRectangle = base.ContentBounds;
			this.listTab = new Resco.Controls.CommonControls.TabPage();
			this.detailTab = new Resco.Controls.CommonControls.TabPage();
			this.mainTabs = new Resco.Controls.CommonControls.TabControl();
			((System.ComponentModel.ISupportInitialize)(this.mainTabs)).BeginInit();
			this.mainTabs.Location = new System.Drawing.Point(0, formClientRectangle.Top);
			this.mainTabs.ToolbarSize = new System.Drawing.Size(226, 0);
			this.mainTabs.Size = new System.Drawing.Size(formClientRectangle.Width, formClientRectangle.Height - 48*DisplayMetrics.Factor);
			this.mainTabs.TabPages.Add(this.listTab);
			this.mainTabs.TabPages.Add(this.detailTab);
			this.mainTabs.SelectedIndexChanged += new System.EventHandler(this.OnTabChanged);

			this.firstItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.firstItem.AutoTransparent = true;
			this.firstItem.BackColor = System.Drawing.Color.Black;
			this.firstItem.CustomSize = new System.Drawing.Size(49*DisplayMetrics.Factor, 48*DisplayMetrics.Factor);
			this.firstItem.FocusedColor = FocusColor;
			this.firstItem.FocusedForeColor = System.Drawing.Color.White;
			this.firstItem.FocusedFont = DisplayMetrics.ToolbarFont;
			this.firstItem.Font = DisplayMetrics.ToolbarFont;
			this.firstItem.ForeColor = System.Drawing.Color.White;
			this.firstItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.firstItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Static;
			this.firstItem.Name = Strings.Get(11864);
			this.firstItem.Text = this.labelTexts[0];
			this.firstItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.firstItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Single;

			this.previousItem2 = new Resco.Controls.CommonControls.ToolbarItem();
			this.previousItem2.AutoTransparent = true;
			this.previousItem2.BackColor = System.Drawing.Color.Black;
			this.previousItem2.CustomSize = new System.Drawing.Size(50*DisplayMetrics.Factor, 48*DisplayMetrics.Factor);
			this.previousItem2.FocusedColor = FocusColor;
			this.previousItem2.FocusedForeColor = System.Drawing.Color.White;
			this.previousItem2.FocusedFont = DisplayMetrics.ToolbarFont;
			this.previousItem2.Font = DisplayMetrics.ToolbarFont;
			this.previousItem2.ForeColor = System.Drawing.Color.White;
			this.previousItem2.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.previousItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Static;
			this.previousItem2.Name = Strings.Get(11849);
			this.previousItem2.Text = this.labelTexts[1];
			this.previousItem2.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.previousItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Single;

			this.exitItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.exitItem.AutoTransparent = true;
			this.exitItem.BackColor = System.Drawing.Color.Black;
			this.exitItem.CustomSize = new System.Drawing.Size(69*DisplayMetrics.Factor, 48*DisplayMetrics.Factor);
			this.exitItem.FocusedColor = FocusColor;
			this.exitItem.FocusedForeColor = System.Drawing.Color.White;
			this.exitItem.FocusedFont = DisplayMetrics.ToolbarFont;
			this.exitItem.Font = DisplayMetrics.ToolbarFont;
			this.exitItem.ForeColor = System.Drawing.Color.White;
			this.exitItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.exitItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Static;
			this.exitItem.Name = Strings.Get(11890);
			this.exitItem.Text = this.labelTexts[2];
			this.exitItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.exitItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Single;
			this.exitItem.ImageDisabled = new System.Drawing.Bitmap(1, 1);
			this.exitItem.ImageDisabledVGA = this.exitItem.ImageDisabled;
			
			this.lastItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.lastItem.AutoTransparent = true;
			this.lastItem.BackColor = System.Drawing.Color.Black;
			this.lastItem.CustomSize = new System.Drawing.Size(69*DisplayMetrics.Factor, 48*DisplayMetrics.Factor);
			this.lastItem.FocusedColor = FocusColor;
			this.lastItem.FocusedForeColor = System.Drawing.Color.White;
			this.lastItem.FocusedFont = DisplayMetrics.ToolbarFont;
			this.lastItem.Font = DisplayMetrics.ToolbarFont;
			this.lastItem.ForeColor = System.Drawing.Color.White;
			this.lastItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.lastItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Static;
			this.lastItem.Name = Strings.Get(43379);
			this.lastItem.Text = this.labelTexts[3];
			this.lastItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.lastItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Single;
			
			this.commandToolbar = new Resco.Controls.CommonControls.ToolbarControl();
			if (DisplayMetrics.IsLargeScreen) {
				this.commandToolbar.BackColor = System.Drawing.Color.Black;
			} else {
				this.commandToolbar.BackColor = System.Drawing.Color.FromArgb(221, 221, 221);
			}
			this.commandToolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.commandToolbar.Items.Add(this.firstItem);
			this.commandToolbar.Items.Add(this.previousItem2);
			this.commandToolbar.Items.Add(this.exitItem);
			this.commandToolbar.Items.Add(this.lastItem);
			this.commandToolbar.Name = Strings.Get(11909);
			this.commandToolbar.Size = new System.Drawing.Size(formClientRectangle.Width, 48*DisplayMetrics.Factor);
			this.commandToolbar.TabStop = false;
			this.commandToolbar.ItemEntered += new System.EventHandler(this.CommitSelection);
			this.commandToolbar.ItemSpacing = DisplayMetrics.Factor;
			this.commandToolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;

			if (!DisplayMetrics.IsLargeScreen) {
				this.mainTabs.Size = new System.Drawing.Size(formClientRectangle.Width, formClientRectangle.Height - 28*DisplayMetrics.Factor);
				this.commandToolbar.Height = 28*DisplayMetrics.Factor;
				this.firstItem.CustomSize = new System.Drawing.Size(CompactFirstWidth*DisplayMetrics.Factor, 28*DisplayMetrics.Factor);
				this.firstItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.firstItem.FocusedFont = DisplayMetrics.CompactToolbarFont;
				this.firstItem.Font = DisplayMetrics.CompactToolbarFont;
				this.previousItem2.CustomSize = new System.Drawing.Size(CompactSecondWidth*DisplayMetrics.Factor, 28*DisplayMetrics.Factor);
				this.previousItem2.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.previousItem2.FocusedFont = DisplayMetrics.CompactToolbarFont;
				this.previousItem2.Font = DisplayMetrics.CompactToolbarFont;
				this.previousItem2.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.exitItem.CustomSize = new System.Drawing.Size(CompactThirdWidth*DisplayMetrics.Factor, 28*DisplayMetrics.Factor);
				this.exitItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.exitItem.FocusedFont = DisplayMetrics.CompactToolbarFont;
				this.exitItem.Font = DisplayMetrics.CompactToolbarFont;
				this.exitItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.lastItem.CustomSize = new System.Drawing.Size(CompactFourthWidth*DisplayMetrics.Factor, 28*DisplayMetrics.Factor);
				this.lastItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.lastItem.FocusedFont = DisplayMetrics.CompactToolbarFont;
				this.lastItem.Font = DisplayMetrics.CompactToolbarFont;
			}
			base.Controls.Add(this.mainTabs);
			base.Controls.Add(this.commandToolbar);
			((System.ComponentModel.ISupportInitialize)(this.mainTabs)).EndInit();

			base.Load += new System.EventHandler(this.OnFormLoad);
			base.Closed += new System.EventHandler(this.OnFormClosed);
			base.Disposed += new System.EventHandler(this.OnFormDisposed);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleKeyDown);
			
			this.refreshTimer = new System.Windows.Forms.Timer();
			if (session.Config.Options.RefreshInterval > 0)
				this.refreshTimer.Interval = (int)session.Config.Options.RefreshInterval;
			else
				this.refreshTimer.Interval = 1000;
			this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTick);
			if (NavigationForm.Instance.Settings.UseExtentMode)
			{
				base.AddHeaderButton(ImageResources4.ExtentIcon, new System.EventHandler(this.OnExtentButtonClick));
				this.autoSaveTimer = new System.Windows.Forms.Timer();
				this.autoSaveTimer.Interval = 500;
				this.autoSaveTimer.Tick += new System.EventHandler(this.OnDelayTimerTick);
				this.autoSaveTimer.Enabled = false;
			}
			base.ResumeLayout();
		}
		
		private void OnFormLoad(object b, System.EventArgs c)
		{
			this.isBusy = false;
			this.emptySelection.DatasetId = this.appHost.Dataset.Id;
			this.emptySelection.LayerCode = NavigationForm.Instance.Settings.LayerCode;
			this.emptySelection.LayerName = NavigationForm.Instance.Settings.LayerName;
			if (!DisplayMetrics.IsLargeScreen)
			{
				this.localeInfo.Settings.ListMode = true;
			}
			if (this.localeInfo.Settings.ListMode)
			{
				this.isCompact2 = true;
				bool initial = false;
				// An empty list tab means the layout was never built; `initial` tells
				// ApplyViewState which case ran.
				if (this.listTab.Controls.Count == 0)
				{
					initial = true;
					this.BuildLayout();
				}
				else
				{
					this.RefreshLayout();
				}
				this.UpdateControls();
				this.LoadItems();
				if (this.contentPanel != null)
				{
					bool zoomed = false;
					if (NavigationForm.Instance.Settings.HasExtent)
					{
						BoundingBox p = NavigationForm.Instance.Settings.Extent;
						double x = p.MinX;
						BoundingBox p2 = NavigationForm.Instance.Settings.Extent;
						// Zooms only if the stored extent's MinX differs from its MaxX. For
						// example, MinX = MaxX = 5 falls through to SetDefaultView(10, 10).
						if (x != p2.MaxX)
						{
							this.contentPanel.ZoomTo(NavigationForm.Instance.Settings.Extent, false, true);
							zoomed = true;
						}
					}
					if (!zoomed)
					{
						this.SetDefaultView(10.0, 10.0);
					}
				}
				this.ApplyViewState(initial);
				this.mainTabs.SelectedIndex = 0;
			}
			else
			{
				this.isCompact2 = false;
				this.mainTabs.SelectedIndex = 1;
				this.LoadItems();
			}
			this.OnTabChanged(null, null);
			// With an auto-save timer and a stored extent, the timer is enabled and StartupLoad is
			// not called here.
			if (this.autoSaveTimer != null && NavigationForm.Instance.Settings.HasExtent)
			{
				this.autoSaveTimer.Enabled = true;
			}
			else
			{
				this.StartupLoad();
			}
			this.navigationLevel = 0;
			this.UpdateToolbar();
			this.UpdateTitle();
			if (this.detailPanel != null)
			{
				this.detailPanel.DisplayMode = this.appHost.Items2.Settings.DisplayMode;
			}
			if (this.headerPanel != null)
			{
				this.headerPanel.DisplayMode = this.appHost.Items2.Settings.DisplayMode;
			}	
		}
		
		private void OnFormClosed(object b, System.EventArgs c)
		{
			// isBusy is reset on load and set here, so this teardown runs once per load.
			if (!this.isBusy)
			{
				this.ReleaseResources();
				this.session.ObservationReceived -= new ObservationCallback(this.OnObservation);
				this.session.Config.Save();
				this.localeInfo.Settings.LastLayerCode = this.emptySelection.LayerCode;
				this.localeInfo.Save(NavigationForm.Instance.Paths.SettingsFile);
				this.appHost.Project.Close();
				this.isBusy = true;
			}
		}
		
		private void OnFormDisposed(object b, System.EventArgs c)
		{
			if (!this.isClosing)
			{
				this.ReleaseResources();
				// Each option is read before its setter is called with false and then written
				// back, so the config keeps the value it had before the call.
				bool doZoomRef = this.session.Config.Options.AutoZoom;
				this.session.SetAutoZoom(false);
				this.session.Config.Options.AutoZoom = doZoomRef;
				bool showGPSTrajectory = this.session.Config.Options.ShowTrack;
				this.session.SetShowTrack(false);
				this.session.Config.Options.ShowTrack = showGPSTrajectory;
				this.session.ObservationReceived -= new ObservationCallback(this.OnObservation);
				this.appHost.Auth.SetState(101);
				this.appHost.Auth.Reset();
				if (this.busySpinner != null)
				{
					this.busySpinner.Dispose();
					this.busySpinner = null;
				}
				NavigationForm.Instance.Settings.LayerName = "";
				NavigationForm.Instance.Settings.LayerCode = "";
				// isClosing makes this teardown run only once.
				this.isClosing = true;
			}
		}
	}
}
