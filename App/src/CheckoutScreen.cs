/*
 * Builds the checkout screen's tabs, bottom toolbar and refresh timer, sized by display mode.
 */
namespace App {
    using System;
    using System.ComponentModel;
    using System.Drawing;
	using System.Windows.Forms;

	using Resco.Controls.CommonControls;

	internal sealed partial class CheckoutScreen : ScreenBase {
		private void InitializeComponent() {
			this.SuspendLayout();
			base.HasCaption = this.isCompact;
			if (this.isCompact) {
				base.Caption = labels[37];
			}
			base.IsFullScreen = this.isCompact;
			System.Drawing.Rectangle b = this.ContentBounds;
			this.firstTabPage = new Resco.Controls.CommonControls.TabPage();
			this.secondTabPage = new Resco.Controls.CommonControls.TabPage();
			this.tabControl = new Resco.Controls.CommonControls.TabControl();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.Location = new System.Drawing.Point(0, b.Top);
			this.tabControl.ToolbarSize = new System.Drawing.Size(226, 0);
			if (this.isCompact) {
				this.tabControl.Size = new System.Drawing.Size(b.Width, b.Height);
			}
			else {
				this.tabControl.Size = new System.Drawing.Size(b.Width, b.Height - 48 * DisplayMetrics.Factor);
			}
			this.tabControl.TabPages.Add(this.firstTabPage);
			this.tabControl.TabPages.Add(this.secondTabPage);
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabChanged);
			this.firstToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.firstToolbarItem.AutoTransparent = true;
			this.firstToolbarItem.BackColor = System.Drawing.Color.Black;
			this.firstToolbarItem.CustomSize = new System.Drawing.Size(50 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
			this.firstToolbarItem.FocusedColor = HighlightColor;
			this.firstToolbarItem.FocusedForeColor = System.Drawing.Color.White;
			this.firstToolbarItem.FocusedFont = DisplayMetrics.LargeFont;
			this.firstToolbarItem.Font = DisplayMetrics.LargeFont;
			this.firstToolbarItem.ForeColor = System.Drawing.Color.White;
			this.firstToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.firstToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.firstToolbarItem.Name = Strings.Get(11849);
			this.firstToolbarItem.Text = labels[0];
			this.firstToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.firstToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Tab;
			this.secondToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.secondToolbarItem.AutoTransparent = true;
			this.secondToolbarItem.BackColor = System.Drawing.Color.Black;
			this.secondToolbarItem.CustomSize = new System.Drawing.Size(49 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
			this.secondToolbarItem.FocusedColor = HighlightColor;
			this.secondToolbarItem.FocusedForeColor = System.Drawing.Color.White;
			this.secondToolbarItem.FocusedFont = DisplayMetrics.LargeFont;
			this.secondToolbarItem.Font = DisplayMetrics.LargeFont;
			this.secondToolbarItem.ForeColor = System.Drawing.Color.White;
			this.secondToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.secondToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.secondToolbarItem.Name = Strings.Get(11864);
			this.secondToolbarItem.Text = labels[1];
			this.secondToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.secondToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Tab;
			this.thirdToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.thirdToolbarItem.AutoTransparent = true;
			this.thirdToolbarItem.BackColor = System.Drawing.Color.Black;
			this.thirdToolbarItem.CustomSize = new System.Drawing.Size(49 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
			this.thirdToolbarItem.FocusedColor = HighlightColor;
			this.thirdToolbarItem.FocusedForeColor = System.Drawing.Color.White;
			this.thirdToolbarItem.FocusedFont = DisplayMetrics.LargeFont;
			this.thirdToolbarItem.Font = DisplayMetrics.LargeFont;
			this.thirdToolbarItem.ForeColor = System.Drawing.Color.White;
			this.thirdToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.thirdToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.thirdToolbarItem.Name = Strings.Get(11877);
			this.thirdToolbarItem.Text = labels[2];
			this.thirdToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.thirdToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Tab;
			this.fourthToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.fourthToolbarItem.AutoTransparent = true;
			this.fourthToolbarItem.BackColor = System.Drawing.Color.Black;
			this.fourthToolbarItem.CustomSize = new System.Drawing.Size(89 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
			this.fourthToolbarItem.FocusedColor = HighlightColor;
			this.fourthToolbarItem.FocusedForeColor = System.Drawing.Color.White;
			this.fourthToolbarItem.FocusedFont = DisplayMetrics.LargeFont;
			this.fourthToolbarItem.Font = DisplayMetrics.LargeFont;
			this.fourthToolbarItem.ForeColor = System.Drawing.Color.White;
			this.fourthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.fourthToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.fourthToolbarItem.Name = Strings.Get(11890);
			this.fourthToolbarItem.Text = labels[3];
			this.fourthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.fourthToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Tab;
			if (DisplayMetrics.IsHighResolution) {
				if (DisplayMetrics.UseLeadtools) {
					this.secondToolbarItem.ImageDefaultVGA = ImageResources4.SecondItemLarge;
					this.secondToolbarItem.ImageDisabledVGA = new System.Drawing.Bitmap(1, 1);
					this.firstToolbarItem.ImageDefaultVGA = ImageResources4.FirstItemLarge;
					this.firstToolbarItem.ImageDisabledVGA = this.secondToolbarItem.ImageDisabledVGA;
					this.thirdToolbarItem.ImageDefaultVGA = ImageResources4.ThirdItemLarge;
					this.thirdToolbarItem.ImageDisabledVGA = this.secondToolbarItem.ImageDisabledVGA;
					this.fourthToolbarItem.ImageDefaultVGA = ImageResources4.FourthItemLarge;
				}
				else {
					this.secondToolbarItem.ImageDefault = ImageResources4.SecondItemLarge;
					this.secondToolbarItem.ImageDisabled = new System.Drawing.Bitmap(1, 1);
					this.firstToolbarItem.ImageDefault = ImageResources4.FirstItemLarge;
					this.firstToolbarItem.ImageDisabled = this.secondToolbarItem.ImageDisabled;
					this.thirdToolbarItem.ImageDefault = ImageResources4.ThirdItemLarge;
					this.thirdToolbarItem.ImageDisabled = this.secondToolbarItem.ImageDisabled;
					this.fourthToolbarItem.ImageDefault = ImageResources4.FourthItemLarge;
				}
			}
			else {
				this.secondToolbarItem.ImageDefault = ImageResources4.SecondItemSmall;
				this.secondToolbarItem.ImageDisabled = new System.Drawing.Bitmap(1, 1);
				this.firstToolbarItem.ImageDefault = ImageResources4.FirstItemSmall;
				this.firstToolbarItem.ImageDisabled = this.secondToolbarItem.ImageDisabled;
				this.thirdToolbarItem.ImageDefault = ImageResources4.ThirdItemSmall;
				this.thirdToolbarItem.ImageDisabled = this.secondToolbarItem.ImageDisabled;
				this.fourthToolbarItem.ImageDefault = ImageResources4.FourthItemSmall;
			}
			this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
			if (DisplayMetrics.UseIconToolbar) {
				this.toolbar.BackColor = System.Drawing.Color.Black;
			}
			else {
				this.toolbar.BackColor = System.Drawing.Color.FromArgb(221, 221, 221);
			}
			this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolbar.Items.Add(this.secondToolbarItem);
			this.toolbar.Items.Add(this.firstToolbarItem);
			this.toolbar.Items.Add(this.thirdToolbarItem);
			this.toolbar.Items.Add(this.fourthToolbarItem);
			this.toolbar.Name = Strings.Get(11909);
			this.toolbar.Size = new System.Drawing.Size(b.Width, 48 * DisplayMetrics.Factor);
			this.toolbar.TabStop = false;
			this.toolbar.ItemEntered += new System.EventHandler(this.OnToolbarItemClick);
			this.toolbar.ItemSpacing = DisplayMetrics.Factor;
			this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
			this.toolbar.Visible = !this.isCompact;
			if (!DisplayMetrics.UseIconToolbar) {
				this.tabControl.Size = new System.Drawing.Size(b.Width, b.Height - 28 * DisplayMetrics.Factor);
				this.toolbar.Height = 28 * DisplayMetrics.Factor;
				this.secondToolbarItem.CustomSize = new System.Drawing.Size(80 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
				this.secondToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.secondToolbarItem.FocusedFont = DisplayMetrics.SmallFont;
				this.secondToolbarItem.Font = DisplayMetrics.SmallFont;
				this.secondToolbarItem.ImageDefault = ImageResources4.SecondItemCompact;
				this.secondToolbarItem.ImageDefaultVGA = ImageResources4.SecondItemCompactVga;
				this.secondToolbarItem.Text = "";
				this.firstToolbarItem.CustomSize = new System.Drawing.Size(79 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
				this.firstToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.firstToolbarItem.FocusedFont = DisplayMetrics.SmallFont;
				this.firstToolbarItem.Font = DisplayMetrics.SmallFont;
				this.firstToolbarItem.ImageDefault = null;
				this.firstToolbarItem.ImageDefaultVGA = null;
				this.thirdToolbarItem.CustomSize = new System.Drawing.Size(79 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
				this.thirdToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.thirdToolbarItem.FocusedFont = DisplayMetrics.SmallFont;
				this.thirdToolbarItem.Font = DisplayMetrics.SmallFont;
				this.thirdToolbarItem.ImageDefault = null;
				this.thirdToolbarItem.ImageDefaultVGA = null;
				this.fourthToolbarItem.CustomSize = new System.Drawing.Size(79 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
				this.fourthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.fourthToolbarItem.FocusedFont = DisplayMetrics.SmallFont;
				this.fourthToolbarItem.Font = DisplayMetrics.SmallFont;
				this.fourthToolbarItem.ImageDefault = null;
				this.fourthToolbarItem.ImageDefaultVGA = null;
			}
			base.Controls.Add(this.tabControl);
			base.Controls.Add(this.toolbar);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			base.Load += new System.EventHandler(this.OnFormLoad);
			base.Closed += new System.EventHandler(this.OnDetach);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			base.Disposed += new System.EventHandler(this.OnFormClosing);
			this.navigator.Connect(this.presenter.Chat.ServerName, this.presenter.Chat.ServerPort, this.presenter.Chat.UserName, this.presenter.Chat.Password, this.presenter.Chat.ResourceName, this.presenter.Chat.IsSecure && !this.presenter.Chat.IsLocal, this.presenter.Chat.Timeout);
			this.refreshTimer = new System.Windows.Forms.Timer();
			this.refreshTimer.Interval = (int)this.settingsProvider.Current.PreferenceValues.RefreshInterval;
			this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTick);
			this.ResumeLayout();
		}
	}
}
