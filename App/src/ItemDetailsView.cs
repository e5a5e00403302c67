/*
 * A tabbed details screen that holds the edit state of the shared dataset for as long as it is
 * open. The constructor saves the settings record's Suspended flag and the dataset flags, then
 * sets Suspended and adds Editing. OnPageClosed puts both saved values back, so the constructor's
 * changes last exactly as long as the screen. InitializeComponent builds ten tab pages, and
 * OnPageLoad picks the first or second one from the channel's state before it turns Readings on.
 * OnPageClosed also saves the selector's transmit mode if it changed, then turns Readings off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using Resco.Controls.AdvancedList;
using Resco.Controls.OutlookControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
	internal sealed partial class ItemDetailsView : ScreenBase
	{
		private const int SlotIndex0 = 0;
		private const int SlotIndex1 = 1;
		private const int SlotIndex2 = 2;
		private const int SlotIndex3 = 3;
		private const int SlotIndex4 = 4;
		private const int SlotIndex5 = 5;
		private const int SlotIndex6 = 6;
		private const int SlotIndex7 = 7;
		private const int SlotIndex8 = 8;
		private const int SlotIndex9 = 9;
		private const int NoSelectionIndex = 999;
		private const int HiddenSelectionIndex = 998;
		private TabControl mainTabs;
		private TabPage tabPageOne;
		private TabPage tabPageTwo;
		private TabPage tabPageThree;
		private TabPage tabPageFour;
		private TabPage tabPageFive;
		private TabPage secondTabPage;
		private TabPage tabPageSeven;
		private TabPage tabPageEight;
		private TabPage tabPageNine;
		private TabPage tabPageTen;
		private TouchPanel touchPanelMain;
		private GroupPanel panelMain;
		private CaptionLabel captionMain;
		private CurveSeries boxNear;
		private CaptionLabel captionTop;
		private ValueField labelTop;
		private InputBox cardFront;
		private ImageButton imageButtonNext;
		private GroupPanel panelDetails;
		private CaptionLabel captionDetailsOne;
		private ValueField amountDetailsOne;
		private CaptionLabel captionDetailsTwo;
		private ValueField amountDetailsTwo;
		private CaptionLabel captionDetailsThree;
		private ValueField amountDetailsThree;
		private ImageCell imageCellHeader;
		private LabelCell numberSix;
		private LabelCell numberOne;
		private LabelCell numberTwo;
		private LabelCell numberThree;
		private LabelCell numberFour;
		private LabelCell numberFive;
		private ListRowTemplate labelOne;
		private ListRowTemplate labelTwo;
		private DateCellSet listMain;
		private TouchPanel touchPanelSecondary;
		private GroupPanel panelSecondary;
		private CaptionLabel captionSecondary;
		private ActionButton buttonSecondary;
		private CaptionLabel captionSecondaryTop;
		private ValueField amountSecondaryTop;
		private CaptionLabel captionHistory;
		private HistoryTextBox checkBoxMain;
		private CaptionLabel captionSecondaryOne;
		private ValueField amountSecondaryOne;
		private CaptionLabel captionSecondaryTwo;
		private ValueField amountSecondaryTwo;
		private CaptionLabel captionSecondaryThree;
		private ValueField amountSecondaryThree;
		private GroupPanel panelCards;
		private CaptionLabel captionCards;
		private ActionButton boxFar;
		private CaptionLabel cardBack;
		private AmountComboBox dropdownMain;
		private CaptionLabel captionDropdown;
		private AmountComboBox comboBoxSelector;
		private OptionButton listSource;
		private ImageButton imageButtonPrevious;
		private ImageCell imageCellOne;
		private ImageCell imageCellTwo;
		private ImageCell imageCellThree;
		private LabelCell valueCellOne;
		private TextCell textCellOne;
		private LabelCell valueCellTwo;
		private TextCell textCellTwo;
		private LabelCell valueCellThree;
		private LabelCell tabLabelFour;
		private LabelCell tabLabelFive;
		private ButtonCell buttonCellOne;
		private ListRowTemplate rowTemplateOne;
		private ListRowTemplate subLabelOne;
		private ListRowTemplate subLabelThree;
		private DateCellSet dateBoxTwo;
		private DateCellSet dateBoxOne;
		private ListRowTemplate timeLabel;
		private ListRowTemplate dateLabel;
		private LabelCell valueLabelOne;
		private LabelCell valueLabelTwo;
		private LabelCell valueLabelThree;
		private LabelCell checkBoxFour;
		private ListRowTemplate textLabelSix;
		private ListRowTemplate subLabelTwo;
		private TouchPanel touchPanelFooter;
		private GroupPanel panelLeft;
		private OptionButton rowTwo;
		private OptionButton rowOne;
		private OptionButton rowThree;
		private ImageButton imageButtonClose;
		private GroupPanel panelFooter;
		private CaptionLabel captionFooterOne;
		private ValueField amountFooterOne;
		private CaptionLabel captionFooterTwo;
		private ValueField amountFooterTwo;
		private CaptionLabel captionFooterThree;
		private ValueField amountFooterThree;
		private GroupPanel panelRight;
		private CaptionLabel captionRight;
		private InputBox editBoxRight;
		private CaptionLabel flagOne;
		private ValueField amountFlagOne;
		private CaptionLabel flagTwo;
		private ValueField flagFour;
		private CaptionLabel flagThree;
		private ValueField flagFive;
		private ImageCell imageCellFour;
		private LabelCell hintOne;
		private LabelCell hintTwo;
		private LabelCell hintThree;
		private LabelCell hintFour;
		private LabelCell hintFive;
		private ButtonCell buttonCellTwo;
		private ListRowTemplate captionLabel;
		private ListRowTemplate subtitleLabel;
		private ListRowTemplate footerLabel;
		private DateCellSet pageSettings;
		/// <summary>
		/// Supplies Channel, Dataset, Replay, Chat and SettingsStore, which the constructor, the
		/// handlers and ApplyPreset all read or change.
		/// </summary>
		private DataImporter AppContext;
		/// <summary>
		/// Turned on in OnPageLoad and off in OnPageClosed. EnsureContext can swap it for the
		/// navigation form's current context.
		/// </summary>
		private AppContext2 Readings;
		private RangeUnit currentMode;
		private double startAngle;
		/// <summary>
		/// Set to π/2 in the constructor.
		/// </summary>
		private double quarterTurn;
		private ContactTrack renderHelper;
		private bool isDirty;
		private ArrayList pendingItems;
		private Vector3 currentItem;
		private double elapsed;
		private Measurement rectFull;
		private Measurement rectTop;
		private Measurement rectBottom;
		private Measurement rectSide;
		/// <summary>
		/// Starts as true, unlike the other flags, which start false.
		/// </summary>
		private bool isEnabled = true;
		private List<Vector3> itemList;
		private bool isLocked;
		private Selection layoutInfo;
		private double ratio;
		private string captionText;
		private string titleText;
		private ExportDefaults stateKind;
		private ExportEntry selectedRecord;
		private ArrayList recordList;
		private double lastOffset;
		/// <summary>
		/// Holds the settings record's Suspended value from before the constructor forced it to
		/// true. OnPageClosed writes it back.
		/// </summary>
		private bool savedFlag;
		/// <summary>
		/// Holds the dataset flags from before Editing was added, so that closing removes only what
		/// this screen added.
		/// </summary>
		private StatusFlags savedFlagMask;
		/// <summary>
		/// Holds the tab height after any status bar reduction. For example, with Factor 2 and a
		/// 320-pixel content area it is 320 − 36 = 284.
		/// </summary>
		private int mainTabsHeight;
		private EntryEventArgs currentEntry;
		private ViewMode viewMode;
		/// <summary>
		/// Entry 0 becomes the screen caption in InitializeComponent.
		/// </summary>
		private string[] LabelTexts;
		/// <summary>
		/// LabelTexts must be loaded before InitializeComponent, because that method reads
		/// LabelTexts[0]. renderHelper gets its own ContactTrack that copies the channel, so work
		/// on it does not touch AppContext.Channel.
		/// </summary>
		public ItemDetailsView(DataImporter b, AppContext2 c)
		{
			this.LabelTexts = ResourceStrings.GetTexts(99);
			this.AppContext = b;
			this.Readings = c;
			this.currentMode = RangeUnit.Meters;
			this.startAngle = 0.0;
			this.quarterTurn = 1.5707963267948966;
			this.isDirty = false;
			this.pendingItems = null;
			this.itemList = null;
			this.selectedRecord = null;
			this.renderHelper = new ContactTrack();
			this.renderHelper.CopyFrom(this.AppContext.Channel);
			this.currentItem = default(Vector3);
			this.elapsed = 0.0;
			this.rectFull = default(Measurement);
			this.rectTop = default(Measurement);
			this.rectBottom = default(Measurement);
			this.rectSide = default(Measurement);
			this.stateKind = ExportDefaults.None;
			this.currentEntry = null;
			this.recordList = null;
			this.lastOffset = 0.0;
			this.captionText = Strings.Get(54);
			this.titleText = Strings.Get(57);
			this.viewMode = ViewMode.Normal;
			// Saves the current values before changing them, so OnPageClosed can restore them.
			SettingsRecord d = (SettingsRecord)this.AppContext.Replay.Get(AppContext.Dataset.SettingsKey);
			this.savedFlag = d.Suspended;
			d.Suspended = true;
			this.savedFlagMask = AppContext.Dataset.Flags;
			AppContext.Dataset.Flags = (AppContext.Dataset.Flags | StatusFlags.Editing);
			this.InitializeComponent();
		}
		/// <summary>
		/// Moves the channel's current Label into Notes before the preset name overwrites it, so
		/// the previous label is kept.
		/// </summary>
		public void ApplyPreset(Selection b)
		{
			this.currentMode = RangeUnit.Meters;
			this.AppContext.Channel.Notes = this.AppContext.Channel.Label;
			this.AppContext.Channel.Label = b.Name;
			// Index 2 is tabPageThree, the third page added.
			this.mainTabs.SelectedIndex = 2;
		}
		/// <summary>
		/// Callers that use Readings after this call get the navigation form's fresh context if the
		/// old one was not ready.
		/// </summary>
		private void EnsureContext()
		{
			if (!this.Readings.IsReady())
			{
				// Restart runs first, so CurrentContext is read only after the restart.
				NavigationForm.Instance.Restart();
				this.Readings = NavigationForm.Instance.CurrentContext;
			}
		}
		/// <summary>
		/// Pages are added in field order, and a tab index follows that order, so index 5 is
		/// secondTabPage. With a status bar the tabs lose 18 pixels times DisplayMetrics.Factor of
		/// height. mainTabsHeight keeps the resulting height.
		/// </summary>
		private void InitializeComponent()
		{
			base.SuspendLayout();
			this.Caption = this.LabelTexts[0];
			this.ShowBackButton = true;
			this.StatusText = "";
			this.FirstAction += new EventHandler(this.OnFirstAction);
			this.SecondAction += new EventHandler(this.OnSecondAction);
			this.ThirdAction += new EventHandler(this.OnThirdAction);
			this.BackColor = ScreenBase.DefaultBackground;
			Rectangle b = this.ContentBounds;
			this.tabPageOne = new TabPage();
			this.tabPageTwo = new TabPage();
			this.tabPageThree = new TabPage();
			this.tabPageFour = new TabPage();
			this.tabPageFive = new TabPage();
			this.secondTabPage = new TabPage();
			this.tabPageSeven = new TabPage();
			this.tabPageEight = new TabPage();
			this.tabPageNine = new TabPage();
			this.tabPageTen = new TabPage();
			this.mainTabs = new TabControl();
			((System.ComponentModel.ISupportInitialize)this.mainTabs).BeginInit();
			this.mainTabs.Location = new Point(0, b.Top);
			this.mainTabs.ToolbarSize = new Size(226, 0);
			if (DisplayMetrics.HasStatusBar)
			{
				this.mainTabs.Size = new Size(b.Width, b.Height - 18 * DisplayMetrics.Factor);
			}
			else
			{
				this.mainTabs.Size = new Size(b.Width, b.Height);
			}
			this.mainTabs.TabPages.Add(this.tabPageOne);
			this.mainTabs.TabPages.Add(this.tabPageTwo);
			this.mainTabs.TabPages.Add(this.tabPageThree);
			this.mainTabs.TabPages.Add(this.tabPageFour);
			this.mainTabs.TabPages.Add(this.tabPageFive);
			this.mainTabs.TabPages.Add(this.secondTabPage);
			this.mainTabs.TabPages.Add(this.tabPageSeven);
			this.mainTabs.TabPages.Add(this.tabPageEight);
			this.mainTabs.TabPages.Add(this.tabPageNine);
			this.mainTabs.TabPages.Add(this.tabPageTen);
			this.mainTabs.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
			this.mainTabsHeight = this.mainTabs.Height;
			base.Controls.Add(this.mainTabs);
			((System.ComponentModel.ISupportInitialize)this.mainTabs).EndInit();
			base.Load += new EventHandler(this.OnPageLoad);
			base.Closed += new EventHandler(this.OnPageClosed);
			base.KeyDown += new KeyEventHandler(this.HandleKeyDown);
			base.ResumeLayout();
		}
		/// <summary>
		/// Runs only while index 0 is still selected. A page already chosen before loading, for
		/// example by ApplyPreset, is kept.
		/// </summary>
		private void OnPageLoad(object b, EventArgs c)
		{
			try
			{
				// EndBusy is in finally, so the busy state ends even if tab setup throws.
				base.BeginBusy();
				if (this.mainTabs.SelectedIndex == 0)
				{
					if (this.AppContext.Channel.IsActive)
					{
						this.mainTabs.SelectedIndex = 0;
					}
					else
					{
						// An inactive channel opens on tabPageTwo instead of tabPageOne.
						this.mainTabs.SelectedIndex = 1;
					}
					// Calling the handler directly makes page setup run even when the index stays
					// 0 and no change event fires.
					this.OnTabChanged(null, null);
				}
			}
			finally
			{
				base.EndBusy();
			}
			// These lines come after the try block, so an exception in tab setup skips the filter
			// reset and leaves Readings inactive.
			GeodeticMath.ResetFilter();
			this.Readings.SetActive(true);
		}
		private void OnPageClosed(object b, EventArgs c)
		{
			// Reverses the constructor's changes: first the flags, then the settings record's
			// Suspended value.
			this.AppContext.Dataset.Flags = this.savedFlagMask;
			SettingsRecord d = (SettingsRecord)this.AppContext.Replay.Get(AppContext.Dataset.SettingsKey);
			d.Suspended = this.savedFlag;
			// The null check skips saving when the selector was never created. Combo position i is
			// compared with TransmitMode value i, so the item order must match the enum order.
			if (this.comboBoxSelector != null && (int)this.AppContext.Chat.Mode != this.comboBoxSelector.SelectedIndex)
			{
				this.AppContext.Chat.Mode = (TransmitMode)this.comboBoxSelector.SelectedIndex;
				// Settings are written only when the mode actually changed.
				this.AppContext.Chat.Serialize(this.AppContext.SettingsStore);
			}
			// Pairs with SetActive(true) in OnPageLoad.
			this.Readings.SetActive(false);
		}
	}
}
