/*
 * Runs a multi-page wizard on a Resco tab control whose eight pages are reached by index, and
 * keeps a band mode taken from the supplied options. The constructor loads the localized strings,
 * copies the mode and a start/end name pair out of the options (or falls back to defaults when
 * none are given), and creates the empty channel lists. Only then does it build the pages, because
 * page building reads the loaded strings. Page building wires the header's navigate and action
 * events and the tab change event, and the load handler starts on the first page. The navigate
 * handler moves to an earlier page along a route that depends on the band mode and, on page 5, on
 * the selected page kind.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;

namespace App
{
	internal sealed partial class ChannelWizardForm : ScreenBase
	{
		/// <summary>
		/// Positions of the pages in wizardTabs; they hold because BuildPages adds the pages in
		/// this same order, and the navigate handler uses the matching literal numbers (2 is the
		/// band page, 5 the review host page, 7 the finish page).
		/// </summary>
		private const int TabIndexStart = 0;
		private const int TabIndexRegion = 1;
		private const int TabIndexBand = 2;
		private const int TabIndexChannel = 3;
		private const int TabIndexSetup = 4;
		private const int TabIndexReview = 5;
		private const int TabIndexSummary = 6;
		private const int TabIndexFinish = 7;
		/// <summary>
		/// Eight pipe-separated entries spaced 0.125 apart, from 442.000 up to 442.875.
		/// </summary>
		private const string LowBandChannels = "442.000|442.125|442.250|442.375|442.500|442.625|442.750|442.875";
		/// <summary>
		/// Sixteen entries: the low band list followed by eight more in the same 0.125 steps up to
		/// 443.875; split at the pipes, index 8 is 443.000.
		/// </summary>
		private const string FullBandChannels = ("442.000|442.125|442.250|442.375|442.500|442.625|442.750|442.875|443.000|443.125|443.250|443.375" + "|443.500|443.625|443.750|443.875");
		private Resco.Controls.CommonControls.TabControl wizardTabs;
		private Resco.Controls.CommonControls.TabPage introPage;
		private Resco.Controls.CommonControls.TabPage regionPage;
		private Resco.Controls.CommonControls.TabPage bandPage;
		private Resco.Controls.CommonControls.TabPage channelPage;
		private Resco.Controls.CommonControls.TabPage setupPage;
		private Resco.Controls.CommonControls.TabPage pageHost;
		private Resco.Controls.CommonControls.TabPage summaryPage;
		private Resco.Controls.CommonControls.TabPage finishPage;
		private GroupPanel bandLabel;
		private CaptionLabel bandText;
		private InputBox bandSelector;
		private CaptionLabel applyButton;
		private AmountComboBox bandLowValue;
		private CaptionLabel bandHighText;
		private AmountComboBox bandHighValue;
		private CaptionLabel bandStepText;
		private AmountComboBox bandStepValue;
		private GroupPanel regionLabel;
		private CaptionLabel regionText;
		private AmountComboBox regionValue;
		private CaptionLabel regionNoteText;
		private AmountComboBox regionNoteValue;
		private Resco.Controls.OutlookControls.ImageButton helpButton;
		private GroupPanel channelLabel;
		private CaptionLabel channelText;
		private AmountComboBox channelValue;
		private CaptionLabel channelNoteText;
		private AmountComboBox channelNoteValue;
		private CaptionLabel channelCountText;
		private AmountComboBox channelCountValue;
		private CaptionLabel channelSpacingText;
		private AmountComboBox channelSpacingValue;
		private ConfirmBox lowBandToggle;
		private ConfirmBox highBandToggle;
		private Resco.Controls.CommonControls.TouchPanel setupPanel;
		private GroupPanel setupLabel;
		private CaptionLabel setupText;
		private AmountComboBox setupValue;
		private CaptionLabel setupUnitText;
		private AmountComboBox setupUnitValue;
		private CaptionLabel setupNoteText;
		private DomainTextBox setupPicker;
		private CaptionLabel summaryText;
		private AmountComboBox summaryValue;
		private CaptionLabel summaryNoteText;
		private AmountComboBox summaryNoteValue;
		private CaptionLabel summaryCountText;
		private AmountComboBox summaryCountValue;
		private GroupPanel reviewLabel;
		private CaptionLabel reviewText;
		private AmountComboBox reviewValue;
		private CaptionLabel reviewNoteText;
		private AmountComboBox reviewNoteValue;
		private ConfirmBox reviewToggle;
		private CaptionLabel finishText;
		private CaptionLabel finishNoteText;
		private CountField finishSpinner;
		private InputBox finishSelector;
		private CaptionLabel finishTitleText;
		private AmountComboBox finishTitleValue;
		private Resco.Controls.CommonControls.TouchPanel finishPanel;
		private GroupPanel advancedPanel;
		private CaptionLabel finishDetailText;
		private CountField finishDetailSpinner;
		private ConfirmBox detailToggleA;
		private ConfirmBox detailToggleB;
		private ConfirmBox detailToggleC;
		private ConfirmBox detailToggleD;
		private CaptionLabel enableFilterCheck;
		private AmountComboBox lowerValue;
		private GroupPanel generalPanel;
		private CaptionLabel lowerUnitText;
		private CaptionLabel dateToggle;
		private ValueEditor leftBadge;
		private ValueEditor endEditor;
		private ConfirmBox masterToggle;
		private GroupPanel groupPanel;
		private CaptionLabel captionLabel;
		private ConfirmBox reminderCheckBox;
		private CaptionLabel detailLabel;
		private AmountComboBox reminderComboBox;
		private CaptionLabel offsetLabel;
		private AmountComboBox optionComboBox;
		private GroupPanel stepLabel;
		private AmountComboBox stepValue;
		private CaptionLabel stepText;
		private ValueField stepGrid;
		private GroupPanel gridLabel;
		private Resco.Controls.OutlookControls.ImageButton previousButton;
		private Resco.Controls.OutlookControls.ImageButton cancelButton;
		/// <summary>
		/// Set in the constructor to either the caller's options or a fresh OptionsContext, so it
		/// is assigned even when null options are passed.
		/// </summary>
		private OptionsContext settings;
		private string lowBandStart;
		private string lowBandEnd;
		private bool controlsEnabled;
		/// <summary>
		/// Set from settings.Kind in the constructor, or 0 without options; the navigate handler
		/// compares it against the ItemStorage kinds to pick the back route.
		/// </summary>
		private int bandMode;
		private string introTitle;
		private string introBody;
		private string regionTitle;
		private string regionBody;
		private string channelTitle;
		private string channelBody;
		private string helpText;
		private string cancelText;
		private string backText;
		/// <summary>
		/// The three lists are created empty in the constructor before the pages are built.
		/// </summary>
		private ArrayList selectedChannels;
		private ArrayList skippedChannels;
		private ArrayList pendingChannels;
		/// <summary>
		/// Localized table 41, loaded first in the constructor; slot 0 becomes the window title and
		/// slots 28 to 33 fill the intro, region and channel texts.
		/// </summary>
		private string[] resourceStrings;

		/// <summary>
		/// options may be null, in which case defaults are used; enableControls is only stored
		/// here.
		/// </summary>
		public ChannelWizardForm(OptionsContext options, bool enableControls)
		{
			resourceStrings = ResourceStrings.GetTable(41);
			if (options != null)
			{
				settings = options;
				// Both out parameters are written by this call, so lowBandStart and lowBandEnd
				// need no earlier default on this path.
				ItemStorage.GetNamePair(settings.Kind, out lowBandStart, out lowBandEnd);
				bandMode = settings.Kind;
			}
			else
			{
				// Without caller options a new context is made, the name pair is left empty and
				// the mode is 0.
				settings = new OptionsContext(true);
				lowBandStart = "";
				lowBandEnd = "";
				bandMode = 0;
			}
			controlsEnabled = enableControls;
			selectedChannels = new ArrayList();
			skippedChannels = new ArrayList();
			pendingChannels = new ArrayList();
			introTitle = resourceStrings[28];
			introBody = resourceStrings[29];
			regionTitle = resourceStrings[30];
			regionBody = resourceStrings[31];
			channelTitle = resourceStrings[32];
			channelBody = resourceStrings[33];
			helpText = Strings.GetString(50136);
			cancelText = Strings.GetString(60612);
			backText = Strings.GetString(60631);
			// Must come last: BuildPages reads resourceStrings[0] for the title, so the table has
			// to be loaded first.
			BuildPages();
		}

		private void BuildPages()
		{
			// Layout is suspended while the header, events and tab control are set up, and resumed
			// at the end so the form lays out once.
			base.SuspendLayout();
			base.ShowHeader = true;
			base.Title = resourceStrings[0];
			base.Style = WindowStyle.Wizard;
			base.NavigateClicked += OnNavigateClicked;
			base.ActionClicked += OnActionClicked;
			// The tab control is placed at the client area's top edge and given the client area's
			// full width and height.
			Rectangle bounds = base.ClientBounds;
			introPage = new Resco.Controls.CommonControls.TabPage();
			regionPage = new Resco.Controls.CommonControls.TabPage();
			bandPage = new Resco.Controls.CommonControls.TabPage();
			channelPage = new Resco.Controls.CommonControls.TabPage();
			setupPage = new Resco.Controls.CommonControls.TabPage();
			pageHost = new Resco.Controls.CommonControls.TabPage();
			summaryPage = new Resco.Controls.CommonControls.TabPage();
			finishPage = new Resco.Controls.CommonControls.TabPage();
			wizardTabs = new Resco.Controls.CommonControls.TabControl();
			((System.ComponentModel.ISupportInitialize)wizardTabs).BeginInit();
			wizardTabs.Location = new Point(0, bounds.Top);
			wizardTabs.ToolbarSize = new Size(226, 0);
			wizardTabs.Size = new Size(bounds.Width, bounds.Height);
			// The order of adding fixes each page's index: intro 0, region 1, band 2, channel 3,
			// setup 4, host 5, summary 6, finish 7, which matches the TabIndex constants.
			wizardTabs.TabPages.Add(introPage);
			wizardTabs.TabPages.Add(regionPage);
			wizardTabs.TabPages.Add(bandPage);
			wizardTabs.TabPages.Add(channelPage);
			wizardTabs.TabPages.Add(setupPage);
			wizardTabs.TabPages.Add(pageHost);
			wizardTabs.TabPages.Add(summaryPage);
			wizardTabs.TabPages.Add(finishPage);
			wizardTabs.SelectedIndexChanged += OnTabChanged;
			base.Controls.Add(wizardTabs);
			((System.ComponentModel.ISupportInitialize)wizardTabs).EndInit();
			wizardTabs.SelectedIndex = 0;
			base.Load += OnFormLoad;
			base.ResumeLayout();
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			// Resets to the first page and runs the page-change logic directly, which covers the
			// case where selecting the already selected index raises no change event; OnTabChanged
			// must therefore accept a null sender and null arguments.
			wizardTabs.SelectedIndex = 0;
			OnTabChanged(null, null);
		}

		/// <summary>
		/// Moves one logical step back; on the first page it cancels and closes the form instead.
		/// An index that is not listed for the current mode leaves the page unchanged. Example: in
		/// PrimaryKind mode on page 2 it jumps straight to 0, bypassing region page 1.
		/// </summary>
		private void OnNavigateClicked(object sender, EventArgs e)
		{
			if (wizardTabs.SelectedIndex == 0)
			{
				base.DialogResult = DialogResult.Cancel;
				base.Close();
				return;
			}
			// In PrimaryKind mode the region page 1 is not on the back route, and pages 1, 4 and 6
			// have no back step.
			if (bandMode == ItemStorage.PrimaryKind)
			{
				if (wizardTabs.SelectedIndex == 2)
				{
					wizardTabs.SelectedIndex = 0;
					return;
				}
				if (wizardTabs.SelectedIndex == 3)
				{
					wizardTabs.SelectedIndex = 2;
					return;
				}
				// From the host page the route depends on the selected page kind: a channel list
				// returns to channel page 3, and anything else returns to band page 2.
				if (wizardTabs.SelectedIndex == 5)
				{
					PageKind pageKind = GetSelectedPageKind();
					if (pageKind == PageKind.ChannelList)
					{
						wizardTabs.SelectedIndex = 3;
						return;
					}
					wizardTabs.SelectedIndex = 2;
					return;
				}
				// The finish page goes back to host page 5, skipping summary page 6.
				if (wizardTabs.SelectedIndex == 7)
				{
					wizardTabs.SelectedIndex = 5;
					return;
				}
			}
			else if (bandMode == ItemStorage.SecondaryKind)
			{
				// SecondaryKind follows the same route as PrimaryKind, except that band page 2
				// returns to region page 1, which then returns to the intro.
				if (wizardTabs.SelectedIndex == 1)
				{
					wizardTabs.SelectedIndex = 0;
					return;
				}
				if (wizardTabs.SelectedIndex == 2)
				{
					wizardTabs.SelectedIndex = 1;
					return;
				}
				if (wizardTabs.SelectedIndex == 3)
				{
					wizardTabs.SelectedIndex = 2;
					return;
				}
				if (wizardTabs.SelectedIndex == 5)
				{
					PageKind pageKind2 = GetSelectedPageKind();
					if (pageKind2 == PageKind.ChannelList)
					{
						wizardTabs.SelectedIndex = 3;
						return;
					}
					wizardTabs.SelectedIndex = 2;
					return;
				}
				if (wizardTabs.SelectedIndex == 7)
				{
					wizardTabs.SelectedIndex = 5;
					return;
				}
			}
			else
			{
				if (wizardTabs.SelectedIndex == 1)
				{
					wizardTabs.SelectedIndex = 0;
					return;
				}
				// Both the channel page 3 and the setup page 4 return to band page 2.
				if (wizardTabs.SelectedIndex == 3 || wizardTabs.SelectedIndex == 4)
				{
					wizardTabs.SelectedIndex = 2;
					return;
				}
				if (wizardTabs.SelectedIndex == 5)
				{
					PageKind pageKind3 = GetSelectedPageKind();
					// Both group pairs route the same way: setup kinds go to page 4, a channel
					// range or list goes to page 3, and anything else goes to band page 2.
					if (ItemStorage.IsGroupOne(bandMode) || ItemStorage.IsGroupTwo(bandMode))
					{
						if (pageKind3 == PageKind.SetupDefault || pageKind3 == PageKind.SetupCustom)
						{
							wizardTabs.SelectedIndex = 4;
							return;
						}
						if (pageKind3 == PageKind.ChannelRange || pageKind3 == PageKind.ChannelList)
						{
							wizardTabs.SelectedIndex = 3;
							return;
						}
						wizardTabs.SelectedIndex = 2;
						return;
					}
					if (ItemStorage.IsGroupThree(bandMode) || ItemStorage.IsGroupFour(bandMode))
					{
						if (pageKind3 == PageKind.SetupDefault || pageKind3 == PageKind.SetupCustom)
						{
							wizardTabs.SelectedIndex = 4;
							return;
						}
						if (pageKind3 == PageKind.ChannelRange || pageKind3 == PageKind.ChannelList)
						{
							wizardTabs.SelectedIndex = 3;
							return;
						}
						wizardTabs.SelectedIndex = 2;
						return;
					}
					// A BasicKind mode that matches none of the groups returns to the intro page;
					// any other mode stays on page 5.
					if (bandMode == ItemStorage.BasicKind)
					{
						wizardTabs.SelectedIndex = 0;
						return;
					}
				}
				else
				{
					// Only pages 2, 6 and 7 reach this branch, since pages 0, 1, 3, 4 and 5 have
					// already returned or been handled above.
					if (wizardTabs.SelectedIndex == 2)
					{
						wizardTabs.SelectedIndex = 1;
						return;
					}
					if (wizardTabs.SelectedIndex == 6)
					{
						wizardTabs.SelectedIndex = 5;
						return;
					}
					if (wizardTabs.SelectedIndex == 7)
					{
						// From the finish page, CompactKind goes back to region page 1, BasicKind
						// goes to host page 5, and every other mode goes to summary page 6.
						if (bandMode == ItemStorage.CompactKind)
						{
							wizardTabs.SelectedIndex = 1;
							return;
						}
						if (bandMode == ItemStorage.BasicKind)
						{
							wizardTabs.SelectedIndex = 5;
							return;
						}
						wizardTabs.SelectedIndex = 6;
					}
				}
			}
		}
	}
}
