/*
 * Builds a screen with a header, an eight-page tab control holding a list, and a bottom toolbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace App
{
	public sealed partial class NavigationForm : ScreenBase
	{
		/// <summary>
		/// Landscape and square modes insert two extra buttons, which moves the later toolbar
		/// indices to 2–5.
		/// </summary>
		private void InitializeComponent()
		{
			base.ShowTitleBar = false;
			base.ShowMenuBar = false;
			Rectangle workingArea = base.WorkingArea;
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(NavigationForm));
			ScreenBase.DataChanged += new EventHandler(this.OnDataChanged);
			ScreenBase.ConnectionChanged += new EventHandler(this.OnConnectionChanged);
			ScreenBase.StatusChanged += new EventHandler(this.OnStatusChanged);
			this.bottomToolbar = new Resco.Controls.CommonControls.ToolbarControl();
			this.firstButton = new Resco.Controls.CommonControls.ToolbarItem();
			this.thirdButton = new Resco.Controls.CommonControls.ToolbarItem();
			this.secondButton = new Resco.Controls.CommonControls.ToolbarItem();
			this.lastButton = new Resco.Controls.CommonControls.ToolbarItem();
			this.extraButtonOne = new Resco.Controls.CommonControls.ToolbarItem();
			this.extraButtonTwo = new Resco.Controls.CommonControls.ToolbarItem();
			this.headerToolbar = new Resco.Controls.CommonControls.ToolbarControl();
			this.previousTabItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.titleItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.nextTabItem = new Resco.Controls.CommonControls.ToolbarItem();
			this.tabControl = new Resco.Controls.CommonControls.TabControl();
			this.firstTabPage = new Resco.Controls.CommonControls.TabPage();
			this.secondTabPage = new Resco.Controls.CommonControls.TabPage();
			this.thirdTabPage = new Resco.Controls.CommonControls.TabPage();
			this.fourthTabPage = new Resco.Controls.CommonControls.TabPage();
			this.sixthTabPage = new Resco.Controls.CommonControls.TabPage();
			this.fifthTabPage = new Resco.Controls.CommonControls.TabPage();
			this.seventhTabPage = new Resco.Controls.CommonControls.TabPage();
			this.eighthTabPage = new Resco.Controls.CommonControls.TabPage();
			this.refreshTimer = new System.Windows.Forms.Timer();
			((System.ComponentModel.ISupportInitialize)this.tabControl).BeginInit();
			this.tabControl.SuspendLayout();
			this.firstTabPage.SuspendLayout();
			base.SuspendLayout();
			this.bottomToolbar.ArrowsTransparency = 140;
			this.bottomToolbar.BackgroundImage = (Bitmap)componentResourceManager.GetObject(Strings.Get(86313));
			this.bottomToolbar.Dock = DockStyle.Bottom;
			this.bottomToolbar.ForeColor = SystemColors.ActiveCaption;
			this.bottomToolbar.Items.Add(this.firstButton);
			this.bottomToolbar.Items.Add(this.secondButton);
			if (DisplayMetrics.Mode == DeviceModel.LandscapeScreen || (DisplayMetrics.Mode == DeviceModel.SquareScreen || DisplayMetrics.Mode == DeviceModel.WideLandscapeScreen))
			{
				this.bottomToolbar.Items.Add(this.extraButtonOne);
				this.bottomToolbar.Items.Add(this.extraButtonTwo);
				extraButtonOneIndex = 2;
				extraButtonTwoIndex = 3;
				thirdButtonIndex = 4;
				lastButtonIndex = 5;
			}
			this.bottomToolbar.Items.Add(this.thirdButton);
			this.bottomToolbar.Items.Add(this.lastButton);
			this.bottomToolbar.Location = new Point(0, workingArea.Height - BottomBarHeight * DisplayMetrics.Factor);
			this.bottomToolbar.Size = new Size(workingArea.Width, BottomBarHeight * DisplayMetrics.Factor);
			this.bottomToolbar.StretchBackgroundImage = true;
			if (DisplayMetrics.IsCompactLayout)
			{
				this.bottomToolbar.ItemEntered += new EventHandler(this.BottomToolbar_ItemSelected);
			}
			else
			{
				this.bottomToolbar.SelectionChanged += new EventHandler(this.BottomToolbar_ItemSelected);
			}
			this.firstButton.BackColor = Color.Transparent;
			this.firstButton.CustomSize = new Size(60 * DisplayMetrics.Factor, BottomBarHeight * DisplayMetrics.Factor);
			this.firstButton.FocusedFont = DisplayMetrics.NormalFont;
			this.firstButton.FocusedForeColor = Color.White;
			this.firstButton.Font = DisplayMetrics.NormalFont;
			this.firstButton.ForeColor = Color.Silver;
			this.firstButton.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.firstButton.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.firstButton.Text = LabelTexts[4];
			this.firstButton.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.firstButton.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OnceClick;
			this.firstButton.Enabled = false;
			this.extraButtonOne.BackColor = Color.Transparent;
			this.extraButtonOne.CustomSize = new Size(60 * DisplayMetrics.Factor, BottomBarHeight * DisplayMetrics.Factor);
			this.extraButtonOne.FocusedFont = DisplayMetrics.NormalFont;
			this.extraButtonOne.FocusedForeColor = Color.White;
			this.extraButtonOne.Font = DisplayMetrics.NormalFont;
			this.extraButtonOne.ForeColor = Color.Silver;
			this.extraButtonOne.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.extraButtonOne.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.extraButtonOne.Text = Strings.Get(86344);
			this.extraButtonOne.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.extraButtonOne.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OnceClick;
			this.extraButtonOne.Enabled = false;
			this.extraButtonTwo.BackColor = Color.Transparent;
			this.extraButtonTwo.CustomSize = new Size(60 * DisplayMetrics.Factor, BottomBarHeight * DisplayMetrics.Factor);
			this.extraButtonTwo.FocusedFont = DisplayMetrics.NormalFont;
			this.extraButtonTwo.FocusedForeColor = Color.White;
			this.extraButtonTwo.Font = DisplayMetrics.NormalFont;
			this.extraButtonTwo.ForeColor = Color.Silver;
			this.extraButtonTwo.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.extraButtonTwo.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.extraButtonTwo.Text = Strings.Get(86357);
			this.extraButtonTwo.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.extraButtonTwo.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OnceClick;
			this.extraButtonTwo.Enabled = false;
			this.thirdButton.BackColor = Color.Transparent;
			this.thirdButton.CustomSize = new Size(60 * DisplayMetrics.Factor, BottomBarHeight * DisplayMetrics.Factor);
			this.thirdButton.FocusedFont = DisplayMetrics.NormalFont;
			this.thirdButton.Font = DisplayMetrics.NormalFont;
			this.thirdButton.FocusedForeColor = Color.White;
			this.thirdButton.ForeColor = Color.White;
			this.thirdButton.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.thirdButton.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.thirdButton.Text = LabelTexts[5];
			this.thirdButton.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.thirdButton.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OnceClick;
			this.thirdButton.Enabled = false;
			this.secondButton.BackColor = Color.Transparent;
			this.secondButton.CustomSize = new Size(ButtonWidth * DisplayMetrics.Factor, BottomBarHeight * DisplayMetrics.Factor);
			this.secondButton.FocusedFont = DisplayMetrics.NormalFont;
			this.secondButton.Font = DisplayMetrics.NormalFont;
			this.secondButton.ForeColor = Color.White;
			this.secondButton.FocusedForeColor = Color.White;
			this.secondButton.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.secondButton.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.secondButton.Text = "";
			this.secondButton.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.secondButton.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OnceClick;
			this.lastButton.BackColor = Color.Transparent;
			this.lastButton.CustomSize = new Size(ButtonWidth * DisplayMetrics.Factor, BottomBarHeight * DisplayMetrics.Factor);
			this.lastButton.FocusedFont = DisplayMetrics.NormalFont;
			this.lastButton.Font = DisplayMetrics.NormalFont;
			this.lastButton.ForeColor = Color.White;
			this.lastButton.FocusedForeColor = Color.White;
			this.lastButton.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.lastButton.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.lastButton.Text = LabelTexts[7];
			this.lastButton.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.lastButton.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OnceClick;
			if (!DisplayMetrics.IsCompactLayout)
			{
				this.bottomToolbar.Location = new Point(0, workingArea.Height - 36 * DisplayMetrics.Factor);
				this.bottomToolbar.Size = new Size(workingArea.Width, 36 * DisplayMetrics.Factor);
				int num = 80;
				int num2 = 80;
				if (DisplayMetrics.Mode == DeviceModel.LandscapeScreen || DisplayMetrics.Mode == DeviceModel.SquareScreen)
				{
					num = 54;
					num2 = 53;
				}
				else
				{
					if (DisplayMetrics.Mode == DeviceModel.WideLandscapeScreen)
					{
						num = 68;
						num2 = 66;
					}
				}
				this.firstButton.Text = string.Empty;
				this.firstButton.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.firstButton.CustomSize = new Size(num * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
				this.extraButtonOne.Text = string.Empty;
				this.extraButtonOne.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.extraButtonOne.CustomSize = new Size(num2 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
				this.extraButtonTwo.Text = string.Empty;
				this.extraButtonTwo.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.extraButtonTwo.CustomSize = new Size(num2 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
				this.thirdButton.Text = string.Empty;
				this.thirdButton.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.thirdButton.CustomSize = new Size(num2 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
				this.secondButton.Text = string.Empty;
				this.secondButton.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.secondButton.CustomSize = new Size(num2 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
				this.lastButton.Text = string.Empty;
				this.lastButton.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
				this.lastButton.CustomSize = new Size(num * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
			}
			this.headerToolbar.ArrowsTransparency = 140;
			this.headerToolbar.BackColor = ThemeColors.Background;
			this.headerToolbar.ForeColor = SystemColors.ActiveCaption;
			this.headerToolbar.Items.Add(this.previousTabItem);
			this.headerToolbar.Items.Add(this.titleItem);
			this.headerToolbar.Items.Add(this.nextTabItem);
			this.headerToolbar.Location = new Point(0, workingArea.Top);
			this.headerToolbar.Size = new Size(workingArea.Width, HeaderHeight * DisplayMetrics.Factor);
			this.headerToolbar.StretchBackgroundImage = true;
			this.headerToolbar.SelectionChanged += new EventHandler(this.HeaderToolbar_SelectionChanged);
			this.previousTabItem.AutoTransparent = true;
			this.previousTabItem.BackColor = Color.Transparent;
			this.previousTabItem.CustomSize = new Size(48 * DisplayMetrics.Factor, HeaderItemHeight * DisplayMetrics.Factor);
			this.previousTabItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopLeft;
			this.previousTabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.previousTabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
			this.previousTabItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OnceClick;
			this.titleItem.BackColor = Color.Transparent;
			this.titleItem.CustomSize = new Size(workingArea.Width - 96 * DisplayMetrics.Factor, StatusIconSize * DisplayMetrics.Factor);
			this.titleItem.FocusedFont = DisplayMetrics.TitleFont;
			this.titleItem.Font = DisplayMetrics.TitleFont;
			this.titleItem.ForeColor = Color.White;
			this.titleItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
			this.titleItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.titleItem.Text = Strings.Get(86374);
			this.titleItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
			this.titleItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ContinuousClick;
			this.nextTabItem.AutoTransparent = true;
			this.nextTabItem.BackColor = Color.Transparent;
			this.nextTabItem.CustomSize = new Size(48 * DisplayMetrics.Factor, HeaderItemHeight * DisplayMetrics.Factor);
			this.nextTabItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopRight;
			this.nextTabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.nextTabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
			this.nextTabItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.OnceClick;
			if (!DisplayMetrics.IsCompactLayout)
			{
				this.headerToolbar.Size = new Size(workingArea.Width, 16 * DisplayMetrics.Factor);
				this.titleItem.CustomSize = new Size(workingArea.Width - 96 * DisplayMetrics.Factor, LargeHeaderItemHeight * DisplayMetrics.Factor);
				this.nextTabItem.CustomSize = new Size(48 * DisplayMetrics.Factor, LargeHeaderItemHeight * DisplayMetrics.Factor);
				this.previousTabItem.CustomSize = new Size(48 * DisplayMetrics.Factor, LargeHeaderItemHeight * DisplayMetrics.Factor);
			}
			this.tabControl.BackColor = ThemeColors.Background;
			this.tabControl.Location = new Point(0, this.headerToolbar.Bottom);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(workingArea.Width, workingArea.Height - this.bottomToolbar.Height - this.headerToolbar.Height);
			this.tabControl.TabPages.Add(this.firstTabPage);
			this.tabControl.TabPages.Add(this.secondTabPage);
			this.tabControl.TabPages.Add(this.thirdTabPage);
			this.tabControl.TabPages.Add(this.fourthTabPage);
			this.tabControl.TabPages.Add(this.fifthTabPage);
			this.tabControl.TabPages.Add(this.sixthTabPage);
			this.tabControl.TabPages.Add(this.seventhTabPage);
			this.tabControl.TabPages.Add(this.eighthTabPage);
			this.tabControl.ToolbarSize = new Size(workingArea.Width, 8 * DisplayMetrics.Factor);
			this.tabControl.SelectedIndexChanged += new EventHandler(this.TabControl_SelectedIndexChanged);
			this.firstTabPage.Location = new Point(0, 0);
			this.firstTabPage.Size = new Size(workingArea.Width, 340);
			this.firstTabPage.TabItem.AutoTransparent = true;
			this.firstTabPage.TabItem.BackColor = ThemeColors.Background;
			this.firstTabPage.TabItem.CustomSize = new Size(12 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			this.firstTabPage.TabItem.FocusedColor = Color.Transparent;
			this.firstTabPage.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.secondTabPage.Location = new Point(0, 0);
			this.secondTabPage.Size = new Size(workingArea.Width, 340);
			this.secondTabPage.TabItem.AutoTransparent = true;
			this.secondTabPage.TabItem.BackColor = ThemeColors.Background;
			this.secondTabPage.TabItem.CustomSize = new Size(12 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			this.secondTabPage.TabItem.FocusedColor = Color.Transparent;
			this.secondTabPage.TabItem.ForeColor = Color.Transparent;
			this.secondTabPage.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.thirdTabPage.Location = new Point(0, 0);
			this.thirdTabPage.Size = new Size(workingArea.Width, 340);
			this.thirdTabPage.TabItem.AutoTransparent = true;
			this.thirdTabPage.TabItem.BackColor = ThemeColors.Background;
			this.thirdTabPage.TabItem.CustomSize = new Size(12 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			this.thirdTabPage.TabItem.FocusedColor = Color.Transparent;
			this.thirdTabPage.TabItem.ForeColor = Color.Transparent;
			this.thirdTabPage.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.fourthTabPage.TabItem.AutoTransparent = true;
			this.fourthTabPage.TabItem.BackColor = ThemeColors.Background;
			this.fourthTabPage.TabItem.CustomSize = new Size(12 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			this.fourthTabPage.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.sixthTabPage.Location = new Point(0, 0);
			this.sixthTabPage.Size = new Size(workingArea.Width, 340);
			this.sixthTabPage.TabItem.AutoTransparent = true;
			this.sixthTabPage.TabItem.BackColor = ThemeColors.Background;
			this.sixthTabPage.TabItem.CustomSize = new Size(12 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			this.sixthTabPage.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.seventhTabPage.Location = new Point(0, 0);
			this.seventhTabPage.Size = new Size(workingArea.Width, 340);
			this.seventhTabPage.TabItem.AutoTransparent = true;
			this.seventhTabPage.TabItem.BackColor = ThemeColors.Background;
			this.seventhTabPage.TabItem.CustomSize = new Size(12 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			this.seventhTabPage.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.eighthTabPage.Location = new Point(0, 0);
			this.eighthTabPage.Size = new Size(workingArea.Width, 340);
			this.eighthTabPage.TabItem.AutoTransparent = true;
			this.eighthTabPage.TabItem.BackColor = ThemeColors.Background;
			this.eighthTabPage.TabItem.CustomSize = new Size(12 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			this.eighthTabPage.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.fifthTabPage.Location = new Point(0, 0);
			this.fifthTabPage.Size = new Size(workingArea.Width, 340);
			this.fifthTabPage.TabItem.AutoTransparent = true;
			this.fifthTabPage.TabItem.BackColor = Color.FromArgb(236, 116, 4);
			this.fifthTabPage.TabItem.CustomSize = new Size(12 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			this.fifthTabPage.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			int num3;
			if (DisplayMetrics.IsCompactLayout)
			{
				num3 = 32;
			}
			else
			{
				num3 = RowHeight;
			}
			this.statusImageCell = new ImageCell();
			this.statusImageCell.Alignment = Resco.Controls.AdvancedList.Alignment.TopLeft;
			this.statusImageCell.AutoTransparent = true;
			this.statusImageCell.DesignName = Strings.Get(86385);
			this.statusImageCell.Location = new Point(0, 0);
			this.statusImageCell.Size = new Size(StatusIconSize * DisplayMetrics.Factor, num3 * DisplayMetrics.Factor);
			this.indicatorCell = new LabelCell();
			(this.indicatorCell as TextCell).Alignment = Resco.Controls.AdvancedList.Alignment.TopLeft;
			this.indicatorCell.DesignName = Strings.Get(86408);
			this.indicatorCell.ForeColor = Color.White;
			this.indicatorCell.Location = new Point(0, 0);
			(this.indicatorCell as TextCell).SelectedBackColor = Color.Transparent;
			(this.indicatorCell as TextCell).SelectedForeColor = Color.White;
			if (DisplayMetrics.Factor == 1)
			{
				this.indicatorCell.Size = new Size(StatusIconSize, (num3 - 2) * DisplayMetrics.Factor);
			}
			else
			{
				this.indicatorCell.Size = new Size(IndicatorWidth * DisplayMetrics.Factor, (num3 - 2) * DisplayMetrics.Factor);
			}
			(this.indicatorCell as TextCell).TextFont = DisplayMetrics.SmallFont;
			this.titleCell = new LabelCell();
			(this.titleCell as TextCell).Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
			this.titleCell.DesignName = Strings.Get(86425);
			this.titleCell.Location = new Point(StatusIconSize * DisplayMetrics.Factor, 0);
			this.titleCell.Size = new Size(-1, num3 * DisplayMetrics.Factor);
			(this.titleCell as TextCell).TextFont = DisplayMetrics.NormalFont;
			this.titleCell.CustomizeCell = true;
			this.arrowImageCell = new ImageCell();
			this.arrowImageCell.Alignment = Resco.Controls.AdvancedList.Alignment.TopLeft;
			this.arrowImageCell.AutoTransparent = true;
			this.arrowImageCell.CellSource.ConstantData = Strings.Get(57);
			this.arrowImageCell.DesignName = Strings.Get(1);
			arrowImageCell.ImageIndex = 1;
			arrowImageCell.ImageListIndex = 1;
			this.arrowImageCell.Location = new Point(0, 0);
			this.arrowImageCell.Size = new Size(16 * DisplayMetrics.Factor, num3 * DisplayMetrics.Factor);
			this.labelOne = new DividerLine();
			int index = this.labelOne.CellTemplates.Add(this.statusImageCell);
			int index2 = this.labelOne.CellTemplates.Add(this.indicatorCell);
			int index3 = this.labelOne.CellTemplates.Add(this.titleCell);
			int index4 = this.labelOne.CellTemplates.Add(this.arrowImageCell);
			this.labelOne.GradientBackColor = new GradientColor(Color.White, Color.Transparent, Color.Transparent, Color.FromArgb(229, 229, 229), FillDirection.Horizontal);
			this.labelOne.Height = num3 * DisplayMetrics.Factor;
			this.labelTwo = this.labelOne.Copy();
			this.labelTwo.CellTemplates[2].ForeColor = Color.White;
			this.labelTwo.ForeColor = Color.White;
			this.labelTwo.GradientBackColor = DateCellSet.SelectedGradient;
			this.listScrollBar = new ListScrollBar();
			this.itemList = new AdvancedList();
			int num4 = this.itemList.Templates.Add(this.labelOne);
			int num5 = this.itemList.Templates.Add(this.labelTwo);
			this.itemList.AlternateTemplateIndex = 0;
			this.itemList.SelectedTemplateIndex = 1;
			this.itemList.BackColor = Color.FromArgb(222, 222, 222);
			this.itemList.Dock = DockStyle.Fill;
			this.itemList.FocusOnClick = true;
			this.itemList.Location = new Point(0, 0);
			this.itemList.Name = Strings.Get(86442);
			this.itemList.TouchScrolling = true;
			this.itemList.ActiveRowChanged += new EventHandler(this.ItemList_ActiveRowChanged);
			this.itemList.KeyDown += new KeyEventHandler(this.ItemList_KeyDown);
			this.itemList.CustomizeCell += new CustomizeCellEventHandler(this.ItemList_CustomizeCell);
			if (AppHost.Current.Configuration.IsOptionSet((int)AppHost.ListBackgroundOption))
			{
				this.itemList.BackgroundImage = (Image)ImageResources4.ListBackground;
			}
			this.itemList.Tag = -1;
			this.itemList.ScrollBar = this.listScrollBar;
			this.itemList.ScrollbarOverlap = false;
			this.itemList.ScrollbarWidth = 4 * DisplayMetrics.Factor;
			this.firstTabPage.Controls.Add(this.itemList);
			this.refreshTimer.Interval = 60000;
			this.refreshTimer.Tick += new EventHandler(this.RefreshTimer_Tick);
			base.Controls.Add(this.headerToolbar);
			base.Controls.Add(this.tabControl);
			base.Controls.Add(this.bottomToolbar);
			this.tabControl.TabPages[1].Visible = false;
			this.tabControl.TabPages[2].Visible = false;
			this.tabControl.TabPages[3].Visible = false;
			this.tabControl.TabPages[4].Visible = false;
			this.tabControl.TabPages[5].Visible = false;
			this.tabControl.TabPages[6].Visible = false;
			this.tabControl.TabPages[7].Visible = false;
			string text = Strings.Get(86457);
			string text2 = Strings.Get(86482);
			string text3 = Strings.Get(86503);
			string text4 = Strings.Get(86524);
			if (DisplayMetrics.IsHighResolution)
			{
				if (DisplayMetrics.UseLeadtools)
				{
					this.firstButton.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86541));
					this.firstButton.ImageDisabledVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86558));
					this.firstButton.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86581));
					this.extraButtonOne.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86608));
					this.extraButtonOne.ImageDisabledVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86631));
					this.extraButtonOne.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86660));
					this.extraButtonTwo.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86693));
					this.extraButtonTwo.ImageDisabledVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86720));
					this.extraButtonTwo.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86753));
					this.thirdButton.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86790));
					this.thirdButton.ImageDisabledVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86811));
					this.thirdButton.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86838));
					this.lastButton.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86869));
					this.lastButton.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86888));
					if (DisplayMetrics.IsCompactLayout)
					{
						this.previousTabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86917));
						this.previousTabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86917));
						this.nextTabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86978));
						this.nextTabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(86978));
					}
					else
					{
						this.previousTabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(87039));
						this.previousTabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(87039));
						this.nextTabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(87102));
						this.nextTabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(Strings.Get(87102));
					}
					this.firstTabPage.TabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(text2);
					this.firstTabPage.TabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(text4);
					this.secondTabPage.TabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(text2);
					this.secondTabPage.TabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(text4);
					this.thirdTabPage.TabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(text2);
					this.thirdTabPage.TabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(text4);
					this.fourthTabPage.TabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(text2);
					this.fourthTabPage.TabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(text4);
					this.sixthTabPage.TabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(text2);
					this.sixthTabPage.TabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(text4);
					this.fifthTabPage.TabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(text2);
					this.fifthTabPage.TabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(text4);
					this.seventhTabPage.TabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(text2);
					this.seventhTabPage.TabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(text4);
					this.eighthTabPage.TabItem.ImageDefaultVGA = (Bitmap)componentResourceManager.GetObject(text2);
					this.eighthTabPage.TabItem.ImagePressedVGA = (Bitmap)componentResourceManager.GetObject(text4);
				}
				else
				{
					this.firstButton.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(86541));
					this.firstButton.ImageDisabled = (Bitmap)componentResourceManager.GetObject(Strings.Get(86558));
					this.firstButton.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(86581));
					this.extraButtonOne.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(86608));
					this.extraButtonOne.ImageDisabled = (Bitmap)componentResourceManager.GetObject(Strings.Get(86631));
					this.extraButtonOne.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(86660));
					this.extraButtonTwo.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(86693));
					this.extraButtonTwo.ImageDisabled = (Bitmap)componentResourceManager.GetObject(Strings.Get(86720));
					this.extraButtonTwo.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(86753));
					this.thirdButton.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(86790));
					this.thirdButton.ImageDisabled = (Bitmap)componentResourceManager.GetObject(Strings.Get(86811));
					this.thirdButton.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(86838));
					this.lastButton.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(86869));
					this.lastButton.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(86888));
					if (DisplayMetrics.IsCompactLayout)
					{
						this.previousTabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(86917));
						this.previousTabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(86917));
						this.nextTabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(86978));
						this.nextTabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(86978));
					}
					else
					{
						this.previousTabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87039));
						this.previousTabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87039));
						this.nextTabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87102));
						this.nextTabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87102));
					}
					this.firstTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text2);
					this.firstTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text4);
					this.secondTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text2);
					this.secondTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text4);
					this.thirdTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text2);
					this.thirdTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text4);
					this.fourthTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text2);
					this.fourthTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text4);
					this.sixthTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text2);
					this.sixthTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text4);
					this.fifthTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text2);
					this.fifthTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text4);
					this.seventhTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text2);
					this.seventhTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text4);
					this.eighthTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text2);
					this.eighthTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text4);
				}
				this.statusImageCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
			}
			else
			{
				this.firstButton.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87165));
				this.firstButton.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87182));
				this.extraButtonOne.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87209));
				this.extraButtonOne.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87232));
				this.extraButtonTwo.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87265));
				this.extraButtonTwo.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87292));
				this.thirdButton.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87329));
				this.thirdButton.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87350));
				this.lastButton.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87381));
				this.lastButton.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87400));
				if (DisplayMetrics.IsCompactLayout)
				{
					this.previousTabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87429));
					this.previousTabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87484));
					this.nextTabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87539));
					this.nextTabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87594));
				}
				else
				{
					this.previousTabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87649));
					this.previousTabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87649));
					this.nextTabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(Strings.Get(87680));
					this.nextTabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(Strings.Get(87680));
				}
				this.firstTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text);
				this.firstTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text3);
				this.secondTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text);
				this.secondTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text3);
				this.thirdTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text);
				this.thirdTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text3);
				this.fourthTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text);
				this.fourthTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text3);
				this.sixthTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text);
				this.sixthTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text3);
				this.fifthTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text);
				this.fifthTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text3);
				this.seventhTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text);
				this.seventhTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text3);
				this.eighthTabPage.TabItem.ImageDefault = (Bitmap)componentResourceManager.GetObject(text);
				this.eighthTabPage.TabItem.ImagePressed = (Bitmap)componentResourceManager.GetObject(text3);
				this.statusImageCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();
			}
			this.InitializeListImages();
			this.arrowImageCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();
			this.arrowImageCell.Location = new Point(workingArea.Width - this.arrowImageCell.Size.Width, 0);
			base.Load += new EventHandler(this.NavigationForm_Load);
			base.Closed += new EventHandler(this.NavigationForm_Closed);
			base.Closing += new System.ComponentModel.CancelEventHandler(this.NavigationForm_Closing);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NavigationForm_KeyDown);
			this.tabControl.ResumeLayout(false);
			this.firstTabPage.ResumeLayout(false);
			base.ResumeLayout(false);
			this.pageTitles = new string[]
			{
				LabelTexts[8],
				LabelTexts[9],
				LabelTexts[10],
				LabelTexts[11],
				LabelTexts[97],
				LabelTexts[12],
				LabelTexts[39],
				LabelTexts[149]
			};
			if (this.tabControl.SelectedIndex != 0)
			{
				this.tabControl.SelectedIndex = 0;
			}
			this.headerToolbar.Items[1].Text = this.pageTitles[this.tabControl.SelectedIndex];
			this.UpdateView();
		}
	}
}
