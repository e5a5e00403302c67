using System;
using System.Windows.Forms;
using System.Drawing;
using Resco.Controls.OutlookControls;

namespace App
{
    internal sealed partial class ItemListScreen : ScreenBase
    {
        private void BuildLayout()
        {
            this.SuspendLayout();
            //
            // tabControl
            //
            this.ShowTitleBar = false;
            this.ShowMenuBar = false;
            var screenRect = this.ContentBounds;

            this.firstTabPage = new Resco.Controls.CommonControls.TabPage();
            this.secondTabPage = new Resco.Controls.CommonControls.TabPage();

            this.tabControl = new Resco.Controls.CommonControls.TabControl();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.Location = new System.Drawing.Point(0, screenRect.Top);
            this.tabControl.ToolbarSize = new System.Drawing.Size(226, 0);
            this.tabControl.Size = new System.Drawing.Size(screenRect.Width, screenRect.Height - 48 * DisplayMetrics.Factor);

            this.tabControl.TabPages.Add(this.firstTabPage);
            this.tabControl.TabPages.Add(this.secondTabPage);

            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabChanged);
            //
            // saveItem
            //
            this.saveItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.saveItem.AutoTransparent = true;
            this.saveItem.BackColor = Color.Black;
            this.saveItem.CustomSize = new System.Drawing.Size(49 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.saveItem.FocusedColor = FocusedItemColor;
            this.saveItem.FocusedForeColor = Color.White;
            this.saveItem.FocusedFont = DisplayMetrics.ToolbarFont;
            this.saveItem.Font = DisplayMetrics.ToolbarFont;
            this.saveItem.ForeColor = Color.White;

            this.saveItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            this.saveItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.saveItem.Name = Strings.Get(11849);
            this.saveItem.Text = labels[0];
            this.saveItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.saveItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.TabSwitcher;

            this.saveItem.Enabled = false;
            this.saveItem.Text = "";
            //
            // cancelItem
            //
            this.cancelItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.cancelItem.AutoTransparent = true;
            this.cancelItem.BackColor = Color.Black;
            this.cancelItem.CustomSize = new System.Drawing.Size(50 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.cancelItem.FocusedColor = FocusedItemColor;
            this.cancelItem.FocusedForeColor = Color.White;
            this.cancelItem.FocusedFont = DisplayMetrics.ToolbarFont;
            this.cancelItem.Font = DisplayMetrics.ToolbarFont;
            this.cancelItem.ForeColor = Color.White;

            this.cancelItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            this.cancelItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.cancelItem.Name = Strings.Get(11864);
            this.cancelItem.Text = labels[1];
            this.cancelItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.cancelItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.TabSwitcher;

            //
            // printItem
            //
            this.printItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.printItem.AutoTransparent = true;
            this.printItem.BackColor = Color.Black;
            this.printItem.CustomSize = new System.Drawing.Size(49 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.printItem.FocusedColor = FocusedItemColor;
            this.printItem.FocusedForeColor = Color.White;
            this.printItem.FocusedFont = DisplayMetrics.ToolbarFont;
            this.printItem.Font = DisplayMetrics.ToolbarFont;
            this.printItem.ForeColor = Color.White;

            this.printItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            this.printItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.printItem.Name = Strings.Get(11877);
            this.printItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.printItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.TabSwitcher;
            this.printItem.Enabled = false;

            //
            // shareItem
            //
            this.shareItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.shareItem.AutoTransparent = true;
            this.shareItem.BackColor = Color.Black;
            this.shareItem.CustomSize = new System.Drawing.Size(49 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.shareItem.FocusedColor = FocusedItemColor;
            this.shareItem.FocusedForeColor = Color.White;
            this.shareItem.FocusedFont = DisplayMetrics.ToolbarFont;
            this.shareItem.Font = DisplayMetrics.ToolbarFont;
            this.shareItem.ForeColor = Color.White;

            this.shareItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            this.shareItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.shareItem.Name = Strings.Get(11937);
            this.shareItem.Text = "";
            this.shareItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.shareItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.TabSwitcher;
            this.shareItem.Visible = false;
            this.shareItem.Enabled = false;

            //
            // refreshItem
            //
            this.refreshItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.refreshItem.AutoTransparent = true;
            this.refreshItem.BackColor = Color.Black;
            this.refreshItem.CustomSize = new System.Drawing.Size(49 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.refreshItem.FocusedColor = FocusedItemColor;
            this.refreshItem.FocusedForeColor = Color.White;
            this.refreshItem.FocusedFont = DisplayMetrics.ToolbarFont;
            this.refreshItem.Font = DisplayMetrics.ToolbarFont;
            this.refreshItem.ForeColor = Color.White;

            this.refreshItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            this.refreshItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.refreshItem.Name = Strings.Get(11952);
            this.refreshItem.Text = labels[36];
            this.refreshItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.refreshItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.TabSwitcher;
            this.refreshItem.Visible = false;
            //
            // closeItem
            //
            this.closeItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.closeItem.AutoTransparent = true;
            this.closeItem.BackColor = Color.Black;
            this.closeItem.CustomSize = new System.Drawing.Size(89 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.closeItem.FocusedColor = FocusedItemColor;
            this.closeItem.FocusedForeColor = Color.White;
            this.closeItem.FocusedFont = DisplayMetrics.ToolbarFont;
            this.closeItem.Font = DisplayMetrics.ToolbarFont;
            this.closeItem.ForeColor = Color.White;

            this.closeItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            this.closeItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.closeItem.Name = Strings.Get(11890);
            this.closeItem.Text = labels[2];
            this.closeItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
            this.closeItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.TabSwitcher;
            //
            // image changes for bitmap resources
            //
            if (DisplayMetrics.IsLargeLayout)
            {
                if (DisplayMetrics.IsHighResolution)
                {                    
                    if (DisplayMetrics.UseLeadtools)
                    {
                        this.cancelItem.ImageDefaultVGA = ImageResources4.Tab2Image;
                        this.printItem.ImageDefaultVGA = null;
                        this.closeItem.ImageDefaultVGA = ImageResources4.BackImage;
                        this.shareItem.ImageDefaultVGA = null;
                        this.closeItem.ImageDefaultVGA = ImageResources4.BackImage;
                        this.refreshItem.ImageDefaultVGA = ImageResources4.SeeImage;
                        this.cancelItem.ImageDisabledVGA = new System.Drawing.Bitmap(1, 1);
                        this.printItem.ImageDisabledVGA = this.cancelItem.ImageDisabledVGA;
                    }
                    else
                    {
                        this.cancelItem.ImageDefault = ImageResources4.Tab2Image;
                        this.printItem.ImageDefault = null;
                        this.closeItem.ImageDefault = ImageResources4.BackImage;
                        this.shareItem.ImageDefault = null;
                        this.closeItem.ImageDefault = ImageResources4.BackImage;
                        this.refreshItem.ImageDefault = ImageResources4.SeeImage;
                        this.cancelItem.ImageDisabled = new System.Drawing.Bitmap(1, 1);
                        this.printItem.ImageDisabled = this.cancelItem.ImageDisabled;
                    }
                }
                else
                {
                    this.cancelItem.ImageDefault = ImageResources4.Tab1Image;
                    this.printItem.ImageDefault = null;
                    this.closeItem.ImageDefault = ImageResources4.BackImageLowRes;
                    this.shareItem.ImageDefault = null;
                    this.closeItem.ImageDefault = ImageResources4.BackImageLowRes;
                    this.refreshItem.ImageDefault = ImageResources4.SeeImageLowRes;
                    this.cancelItem.ImageDisabled = new System.Drawing.Bitmap(1, 1);
                    this.printItem.ImageDisabled = this.cancelItem.ImageDisabled;
                }
            }
            //
            // bottomToolbar
            //
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            if (DisplayMetrics.IsLargeLayout)
            {
                this.toolbar.BackColor = Color.Black;
            }
            else
            {
                this.toolbar.BackColor = System.Drawing.Color.FromArgb(221, 221, 221);
            }
            
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Items.Add(this.cancelItem);
            this.toolbar.Items.Add(this.saveItem);
            this.toolbar.Items.Add(this.printItem);
            this.toolbar.Items.Add(this.shareItem);
            this.toolbar.Items.Add(this.refreshItem);
            this.toolbar.Items.Add(this.closeItem);

            this.toolbar.Name = Strings.Get(11909);
            this.toolbar.Size = new System.Drawing.Size(screenRect.Width, 48 * DisplayMetrics.Factor);
            this.toolbar.TabStop = false;

            this.toolbar.ItemSpacing = DisplayMetrics.Factor;
            this.toolbar.ItemEntered += new System.EventHandler(this.OnToolbarItemClick);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            if (!DisplayMetrics.IsLargeLayout)
            {
                this.tabControl.Size = new System.Drawing.Size(screenRect.Width, screenRect.Height - 28 * DisplayMetrics.Factor);
                this.toolbar.Height = 28 * DisplayMetrics.Factor;
                this.cancelItem.CustomSize = new System.Drawing.Size(cancelItemWidth * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
                this.cancelItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                this.cancelItem.FocusedFont = DisplayMetrics.SmallToolbarFont;
                this.cancelItem.Font = DisplayMetrics.SmallToolbarFont;
                this.cancelItem.ImageDefault = ImageResources4.SmallTabImage;
                this.cancelItem.ImageDefaultVGA = ImageResources4.SmallTabImageVga;
                this.cancelItem.Text = "";

                this.saveItem.CustomSize = new System.Drawing.Size(smallItemWidth * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
                this.saveItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                this.saveItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                this.saveItem.FocusedFont = DisplayMetrics.SmallToolbarFont;
                this.saveItem.Font = DisplayMetrics.SmallToolbarFont;

                this.printItem.CustomSize = new System.Drawing.Size(mediumItemWidth * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
                this.printItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                this.printItem.FocusedFont = DisplayMetrics.SmallToolbarFont;
                this.printItem.Font = DisplayMetrics.SmallToolbarFont;

                this.shareItem.CustomSize = new System.Drawing.Size(smallItemWidth * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
                this.shareItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                this.shareItem.FocusedFont = DisplayMetrics.SmallToolbarFont;
                this.shareItem.Font = DisplayMetrics.SmallToolbarFont;

                this.closeItem.CustomSize = new System.Drawing.Size(closeItemWidth * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
                this.closeItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                this.closeItem.FocusedFont = DisplayMetrics.SmallToolbarFont;
                this.closeItem.Font = DisplayMetrics.SmallToolbarFont;

                this.refreshItem.CustomSize = new System.Drawing.Size(mediumItemWidth * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
                this.refreshItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                this.refreshItem.FocusedFont = DisplayMetrics.SmallToolbarFont;
                this.refreshItem.Font = DisplayMetrics.SmallToolbarFont;
            }
            //
            // ItemListScreen
            //
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.toolbar);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();

            this.Activated += new System.EventHandler(this.OnActivated);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.Closed += new System.EventHandler(this.OnDetach);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.Disposed += new System.EventHandler(this.OnFormClosing);
            this.refreshTimer = new System.Windows.Forms.Timer();
            if (Context.Settings.Timing.RefreshInterval > 0)
                this.refreshTimer.Interval = (int)Context.Settings.Timing.RefreshInterval;
            else
                this.refreshTimer.Interval = 1000;//time in milliseconds
            this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTick);

            this.ResumeLayout();


        }
        public void ResetSession(RenderMode mode, Point2D start, Point2D end)
        {
            pageIndex = 0; 
            itemSource = mode;
            selection = null;
            origin = start;
            target = end;
            isBusy = false;
            endPoint.X = 0;
            endPoint.Y = 0;
            endPoint.State.Distance = 0;
            endPoint.State.IsValid = false;
        }
    }
}
