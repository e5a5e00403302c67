/*
 * Runs a five-page tab wizard that edits a ConnectionSettings2 object. The constructor folds
 * alternate connection kinds into their base kind and sets useAlternateMode, then looks up the
 * default host and path. The menu-panel cancel and show events act as Back and Next. They move
 * pageTabs.SelectedIndex along a route chosen by connectionKind and the options check box. Each
 * index change runs OnPageSelectionChanged, which builds a page's controls on its first visit and
 * sets the captions and buttons. Next on the last page saves into pageData and closes with OK.
 * Back on the first page closes with Cancel.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;

namespace App
{
	/// <summary>
	/// Connection settings wizard.
	/// </summary>
	internal sealed partial class AudioOptionsForm : ScreenBase
	{
		#region indexes
		
		/// <summary>
		/// These positions match the order the pages are added to pageTabs in InitializeComponent.
		/// Back and Next compare SelectedIndex against them, so changing that Add order breaks
		/// navigation.
		/// </summary>
		private const int cPageIndex = 0;
		private const int cOptionsIndex = 1;
		private const int cConnectionIndex = 2;
		private const int cConfirmIndex = 3;
		private const int cFinishIndex = 4;
		
		#endregion


		private Resco.Controls.CommonControls.TabControl pageTabs;
		private Resco.Controls.CommonControls.TabPage page;
		private Resco.Controls.CommonControls.TabPage optionsPage;
		private Resco.Controls.CommonControls.TabPage finishPage;
		private Resco.Controls.CommonControls.TabPage connectionPage;
		private Resco.Controls.CommonControls.TabPage confirmPage;
		private GroupPanel contentPanel;
		private CaptionLabel titleLabel;
		private InputBox valueInput;
		private CaptionLabel primaryLabel;
		private AmountComboBox primaryCombo;
		private CaptionLabel secondaryLabel;
		private AmountComboBox secondaryCombo;
		private CaptionLabel tertiaryLabel;
		private AmountComboBox tertiaryCombo;
		private GroupPanel optionsPanel;
		private CaptionLabel kindLabel;
		private AmountComboBox kindCombo;
		private CaptionLabel modeLabel;
		private AmountComboBox modeCombo;
		private Resco.Controls.OutlookControls.ImageButton iconButton;
		private Resco.Controls.CommonControls.TouchPanel finishPanel;
		private GroupPanel finishGroup;
		private CaptionLabel firstLabel;
		private AmountComboBox firstBox;
		private CaptionLabel secondLabel;
		private AmountComboBox secondBox;
		private CaptionLabel thirdLabel;
		private AmountComboBox thirdBox;
		private CaptionLabel fourthLabel;
		private AmountComboBox fourthBox;
		private CaptionLabel fifthLabel;
		private AmountComboBox fifthBox;
		private CaptionLabel sixthLabel;
		private AmountComboBox sixthBox;
		private ConfirmBox confirmBox;
		private CaptionLabel angleLabel;
		private AngleIndicator angleIndicator;
		private Resco.Controls.CommonControls.TouchPanel connectionPanel;
		private GroupPanel primaryGroup;
		private ConfirmBox options;
		private CaptionLabel firstCaption;
		private AngleIndicator firstIndicator;
		private CaptionLabel secondCaption;
		private AngleIndicator secondIndicator;
		private CaptionLabel thirdCaption;
		private AngleIndicator thirdIndicator;
		private CaptionLabel fourthCaption;
		private AngleIndicator fourthIndicator;
		private GroupPanel secondaryGroup;
		private ConfirmBox secondaryOption;
		private CaptionLabel lowerCaption;
		private ValueField lowerField;
		private CaptionLabel upperCaption;
		private ValueField upperField;
		private DocumentModel parentHost;
		/// <summary>
		/// Receives the results through SaveSettings only when Next is pressed on the last page.
		/// When the caller passes null, an empty object is created instead.
		/// </summary>
		private ConnectionSettings2 pageData;
		private string defaultHost;
		private string defaultPath;
		private bool isEditable;
		/// <summary>
		/// Holds the base kind after the constructor's folding. Next recomputes it when leaving the
		/// first page, and it decides both the page route and which session class the connection
		/// test uses.
		/// </summary>
		private int connectionKind;
		/// <summary>
		/// Starts from the constructor's folding. Next on the options page overwrites it from
		/// kindCombo.
		/// </summary>
		private bool useAlternateMode;
		private ArrayList validationErrors;
		/// <summary>
		/// Indexed by position throughout the form, so the order of the resource strings matters.
		/// </summary>
		private string[] captions;


		
		/// <summary>
		/// CONNECTION SETTINGS
		/// </summary>
		/// <param name="parentHost">parent</param>
		/// <param name="pageData">settings</param>
		public AudioOptionsForm(DocumentModel parentHost, ConnectionSettings2 pageData, bool isEditable)
		{
			this.parentHost = parentHost;
			this.captions = ResourceStrings.GetStrings(96);
			this.useAlternateMode = false;

			// With no settings given, the form starts from empty defaults and kind 0.
			if (pageData != null)
			{
				this.pageData = pageData;
				this.connectionKind = this.pageData.Kind;
				// Example: a stored NetworkAltKind becomes NetworkKind with useAlternateMode true.
				// Kinds that are not alternate variants keep their value, and the flag stays
				// false.
				if (this.connectionKind == ItemStorage.NetworkAltKind)
				{
					this.connectionKind = ItemStorage.NetworkKind;
					this.useAlternateMode = true;
				}
				else if (this.connectionKind == ItemStorage.SerialAltKind)
				{
					this.connectionKind = ItemStorage.SerialKind;
					this.useAlternateMode = true;
				}
				else if (this.connectionKind == ItemStorage.SerialKind3Alt)
				{
					this.connectionKind = ItemStorage.SerialKind3;
					this.useAlternateMode = true;
				}
				
				// Runs after the folding, so the name pair is looked up for the base kind.
				ItemStorage.GetNamePair(this.connectionKind, out this.defaultHost, out this.defaultPath);
			}
			else
			{
				this.pageData = new ConnectionSettings2();
				this.defaultHost = "";
				this.defaultPath = "";
				this.connectionKind = 0;
			}

			this.isEditable = isEditable;

			validationErrors = new ArrayList();

			// Called last because InitializeComponent reads captions[0], which must already be
			// loaded.
			InitializeComponent();
		}
		
		
		/// <summary>
		/// On Load, Standard dialog functions (only!)
		/// </summary>
		private void InitializeComponent()
		{
			#region method body

			this.SuspendLayout();
			// 
			// AudioOptionsForm
			// 
			this.BackColor = ScreenBase.DefaultBackground;
			this.RightButtonShow = true;

			this.MenuButtonText = "";
			this.Condensed = true;
			this.RightButtonText = this.captions[0];
			this.RightButtonType = WindowStyle.Default;
			this.MenuPanelCancel += new EventHandler(this.OnBackClicked);
			this.MenuPanelShow += new EventHandler(this.OnNextClicked);
			this.MenuButtonClick += new EventHandler(this.OnConnectionTestRequested);

			Rectangle mainControlArea = this.MainControlArea;
			// page
			this.page = new Resco.Controls.CommonControls.TabPage();
			// optionsPage
			this.optionsPage = new Resco.Controls.CommonControls.TabPage();
			// finishPage
			this.finishPage = new Resco.Controls.CommonControls.TabPage();
			// connectionPage
			this.connectionPage = new Resco.Controls.CommonControls.TabPage();
			// confirmPage
			this.confirmPage = new Resco.Controls.CommonControls.TabPage();
            // 
            // pageTabs
            // 
            this.pageTabs = new Resco.Controls.CommonControls.TabControl();
			((ISupportInitialize)this.pageTabs).BeginInit();
			this.pageTabs.Location = new System.Drawing.Point(0, mainControlArea.Top);
			this.pageTabs.ToolbarSize = new System.Drawing.Size(226, 0);
            this.pageTabs.Size = new System.Drawing.Size(mainControlArea.Width, mainControlArea.Height);
			this.pageTabs.TabPages.Add(this.page);	
			this.pageTabs.TabPages.Add(this.optionsPage);	
			this.pageTabs.TabPages.Add(this.connectionPage);	
			this.pageTabs.TabPages.Add(this.confirmPage);	
			this.pageTabs.TabPages.Add(this.finishPage);	
			// Windows.Forms handler
			this.pageTabs.SelectedIndexChanged += new System.EventHandler(this.OnPageSelectionChanged);
			// Form: 
			this.Controls.Add(this.pageTabs);
			((ISupportInitialize)this.pageTabs).EndInit();

			#endregion 
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.ResumeLayout();
		}
		// Windows.Forms handler
		private void OnFormLoad(object sender, System.EventArgs e)
		{
			// The handler is also called directly, so the first page is built and captioned even
			// if setting the index raises no change event.
			this.pageTabs.SelectedIndex = 0;
			OnPageSelectionChanged(null, null);
		}


		/****************** events ******************/
		/// <summary>
		/// BACK BUTTON
		/// </summary>
		private void OnBackClicked(object sender, System.EventArgs e)
		{
			#region method body

			// On the first page, Back cancels the whole dialog.
			if (this.pageTabs.SelectedIndex == cPageIndex)
			{	// close
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			// From the finish page, Back returns to whichever page Next came from. Device kinds go
			// to the confirm page if options is checked, otherwise to the connection page. The
			// standalone kind goes to the first page, and all other kinds go to the options page.
			if (this.pageTabs.SelectedIndex == cFinishIndex)
			{
				bool isDeviceKind = (this.connectionKind == ItemStorage.NetworkKind ||
									 this.connectionKind == ItemStorage.NetworkAltKind ||
									 this.connectionKind == ItemStorage.SerialKind ||
									 this.connectionKind == ItemStorage.SerialAltKind ||
									 this.connectionKind == ItemStorage.SerialKind2 ||
									 this.connectionKind == ItemStorage.SerialKind3 ||
									 this.connectionKind == ItemStorage.SerialKind3Alt ||
									 this.connectionKind == ItemStorage.SerialKind4 ||
									 this.connectionKind == ItemStorage.NetworkKind2);

				if (isDeviceKind == true)
				{	// connection test page used ?
					if (this.options.Checked)
					{
						this.pageTabs.SelectedIndex = cConfirmIndex;
						return;
					}
					this.pageTabs.SelectedIndex = cConnectionIndex;
					return;
				}
				if (this.connectionKind == ItemStorage.StandaloneKind)
				{
					this.pageTabs.SelectedIndex = cPageIndex;
					return;
				}
				this.pageTabs.SelectedIndex = cOptionsIndex;
				return;
			}

			if (this.pageTabs.SelectedIndex == cConnectionIndex)
			{
				this.pageTabs.SelectedIndex = cOptionsIndex;
				return;
			}

			// The remaining cases step back by one, e.g. confirm (3) to connection (2), or options
			// (1) to the first page (0).
			this.pageTabs.SelectedIndex--;

			#endregion 
		}
		
		
		/// <summary>
		/// NEXT BUTTON
		/// </summary>
		private void OnNextClicked(object sender, System.EventArgs e)
		{
			#region method body

			if (this.pageTabs.SelectedIndex == cPageIndex)
			{	// save new kind
				// The kind is recomputed from the group and the secondary and tertiary combo texts
				// before any routing below. The first-page branch further down therefore routes by
				// the newly chosen kind.
				this.connectionKind = ItemStorage.FindCode(this.pageData.Group, this.secondaryCombo.Text, this.tertiaryCombo.Text);
			}

			// The finish page is last (Count-1 = 4), so Next here saves the settings and closes
			// with OK.
			if (this.pageTabs.SelectedIndex == this.pageTabs.TabPages.Count-1)
			{	// save settings, close
				this.SaveSettings(this.pageData);
				this.DialogResult = DialogResult.OK;
				this.Close();
				return;
			}

			if (this.pageTabs.SelectedIndex == cOptionsIndex)
			{
				// Device kinds continue to the connection page. All other kinds skip straight to
				// the finish page.
				if (this.connectionKind == ItemStorage.NetworkKind ||
					this.connectionKind == ItemStorage.NetworkAltKind ||
					this.connectionKind == ItemStorage.SerialKind ||
					this.connectionKind == ItemStorage.SerialAltKind ||
					this.connectionKind == ItemStorage.SerialKind2 ||
					this.connectionKind == ItemStorage.SerialKind3 ||
					this.connectionKind == ItemStorage.SerialKind3Alt ||
					this.connectionKind == ItemStorage.SerialKind4 ||
					this.connectionKind == ItemStorage.NetworkKind2)
				{
					this.pageTabs.SelectedIndex = cConnectionIndex;
				}
				else
				{
					this.pageTabs.SelectedIndex = cFinishIndex;
				}
				// Only the third kindCombo entry (index 2) enables alternate mode. Any other index
				// clears it, replacing the constructor's value.
				if (this.kindCombo.SelectedIndex == 2)
				{
					useAlternateMode = true;
				}
				else
				{
					useAlternateMode = false;
				}
				return;
			}

			if (this.pageTabs.SelectedIndex == cConnectionIndex)
			{
				// The confirm page is visited only when the options box is checked.
				if (this.options.Checked)
				{
					this.pageTabs.SelectedIndex = cConfirmIndex;
				}
				else
				{
					this.pageTabs.SelectedIndex = cFinishIndex;
				}
				return;
			}

			if (this.pageTabs.SelectedIndex == cPageIndex)
			{	// skip options ?
				// The standalone kind skips the options page entirely.
				if (this.connectionKind == ItemStorage.StandaloneKind)
				{
					this.pageTabs.SelectedIndex = cFinishIndex;
				}
				else
				{
					this.pageTabs.SelectedIndex = cOptionsIndex;
				}
				return;
			}

			// Fallback step forward, e.g. confirm (3) to finish (4).
			this.pageTabs.SelectedIndex = this.pageTabs.SelectedIndex + 1;

			#endregion 
		}


		/// <summary>
		/// CONNECTION TEST
		/// </summary>
		private void OnConnectionTestRequested(object sender, System.EventArgs e)
		{
			#region method body

			// The test acts only while the connection page is shown. That is the only page whose
			// handler may set a menu button caption.
			if (this.pageTabs.SelectedIndex == cConnectionIndex)
			{
				string message = this.captions[22];
				string caption = this.captions[23];
				string[] choices = new string[3];
				choices[0] = this.captions[24];
				choices[1] = this.captions[25];
				choices[2] = this.captions[26];
				// The user picks one of three tests, and a negative result means none was chosen.
				// The choice number (0 to 2) selects which Test method runs below.
				int choice = Logger.AskChoice(message, caption, choices);

				if (choice >= 0)
				{
					AppContext2 session = null;
					ConnectionSettings2 testData = new ConnectionSettings2();
					// The current inputs are saved into a fresh object, so pageData stays
					// unchanged until the wizard finishes.
					this.SaveSettings(testData);

					// The session class is chosen by kind. A kind outside these three lists leaves
					// session null, and no test runs.
					if (this.connectionKind == ItemStorage.NetworkKind ||
						this.connectionKind == ItemStorage.NetworkAltKind ||
						this.connectionKind == ItemStorage.NetworkKind2)
					{
						session = new SessionBase(testData);
					}
					else if (this.connectionKind == ItemStorage.SerialKind ||
						this.connectionKind == ItemStorage.SerialKind2 ||
						this.connectionKind == ItemStorage.SerialKind3 ||
						this.connectionKind == ItemStorage.SerialKind4)
					{
						session = new SerialSession(testData);
					}
					else if (this.connectionKind == ItemStorage.SerialAltKind ||
						this.connectionKind == ItemStorage.SerialKind3Alt)
					{
						session = new ConfiguredSession(testData);
					}

					if (session != null)
					{
						// The test runs only if the session reports open after Open.
						session.Open(false, false);
						if (session.IsOpen)
						{
							try
							{
								if (choice == 0)
								{
									this.TestFirstOption(session);
								}
								else if (choice == 1)
								{
									this.TestSecondOption(session);
								}
								else if (choice == 2)
								{
									this.TestThirdOption(session);
								}
							}
							catch
							{
							}
							finally
							{
								// The session is shut down and deactivated whether the chosen test
								// finished or threw.
								session.Shutdown();
								session.SetActive(false);
							}
						}
					}
				}
			}

			#endregion 
		}
	
	
		/// <summary>
		/// tab changed
		/// </summary>
		private void OnPageSelectionChanged(object sender, System.EventArgs e)
		{
			#region method body

			// Buttons are reset first, and each branch then sets its own captions and button
			// state.
			this.ResetButtons();

			#region set captions for each tab and create its dialog
			if (this.pageTabs.SelectedIndex == cPageIndex)
			{
				// The argument is true only on the first visit, when the page has no controls yet.
				this.BuildLayout2(this.page.Controls.Count == 0);

				// standard options
				this.RightButtonShow = true;
				this.MenuButtonText = "";
				this.Condensed = true;
				this.RightButtonText = this.captions[0];
				this.RightButtonType = WindowStyle.Default;
				this.CaptionText = this.captions[1];
				this.SubCaptionText = "";
				this.valueInput.Focus();
				return;
			}

			if (this.pageTabs.SelectedIndex == cOptionsIndex)
			{
				this.BuildOptionsPage(this.optionsPage.Controls.Count == 0);

				// standard options
				this.RightButtonShow = true;
				this.MenuButtonText = "";
				this.Condensed = true;
				this.RightButtonText = this.captions[0];
				this.RightButtonType = WindowStyle.Default;
				this.CaptionText = this.captions[2];
				this.SubCaptionText = "";
				return;
			}

			if (this.pageTabs.SelectedIndex == cConnectionIndex)
			{
				// The connection page is built and filled from the settings once. Later visits
				// keep whatever the user has already entered.
				if (this.connectionPage.Controls.Count == 0)
				{
					this.BuildPrimaryPanel();
					this.LoadSettingValues();
				}

				// standard options
				this.CaptionText = this.captions[27];
				this.SubCaptionText = this.captions[28];
				this.RightButtonText = this.captions[0];
				this.RightButtonType = WindowStyle.Default;
				this.RightButtonShow = true;
				// The test caption appears on the menu button only when the options box is
				// checked.
				if (this.options.Checked)
				{
					this.MenuButtonText = this.captions[29];
				}
				else
				{
					this.MenuButtonText = "";
				}
				this.setCurrentFocusedControl(this.connectionPanel);
				return;
			}

			if (this.pageTabs.SelectedIndex == cConfirmIndex)
			{
				// The confirm page is built and loaded once, like the connection page.
				if (this.confirmPage.Controls.Count == 0)
				{
					this.BuildSecondaryPanel();
					this.LoadSecondaryValues();
				}

				// standard options
				this.CaptionText = this.captions[27];
				this.SubCaptionText = this.captions[30];
				this.RightButtonShow = true;
				this.MenuButtonText = "";
				this.RightButtonText = this.captions[0];
				this.RightButtonType = WindowStyle.Default;
				return;
			}

			if (this.pageTabs.SelectedIndex == cFinishIndex)
			{
				// The finish page is built on its first visit. Later visits refresh it so it
				// reflects changes made on earlier pages.
				if (this.finishPage.Controls.Count == 0)
				{
					this.BuildLayout(true);
				}
				else
				{
					this.RefreshFinishPanel();
					this.UpdateFinishValues();
				}

				// standard options
				this.RightButtonShow = true;
				this.MenuButtonText = "";
				this.Condensed = true;
				// The last page gets a different button caption and the Done style, because Next
				// here saves and closes.
				this.RightButtonText = this.captions[3];
				this.RightButtonType = WindowStyle.Done;
				this.CaptionText = this.captions[4];
				this.SubCaptionText = "";
				this.setCurrentFocusedControl(this.finishPanel);
			}
			#endregion
			#endregion
		}
	}
}
