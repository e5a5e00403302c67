/*
 * A three-step setup wizard. It shows install choices, writes them into AppContext.Dataset, saves
 * them to the settings file, and then runs an installer while a progress bar updates. The soft
 * keys drive the flow. OnBack and OnNext only change mainTabs.SelectedIndex, and the change event
 * runs OnTabChanged, which sets the key captions and builds each page the first time it is shown.
 * Entering the third page reads the controls of the first two pages, so it relies on the Load and
 * OnNext order having built those pages first. The form closes with Cancel, OK or Abort depending
 * on where the user leaves it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    internal sealed partial class SetupWizardForm : ScreenBase
    {
        #region declarations

        /// <summary>
        /// Holds the three pages in order. Its selected index (0, 1 or 2) is the wizard step that
        /// every handler below branches on.
        /// </summary>
        private Resco.Controls.CommonControls.TabControl mainTabs;
        private Resco.Controls.CommonControls.TabPage OptionsPage;
        private Resco.Controls.CommonControls.TabPage DetailsPage;
        private Resco.Controls.CommonControls.TabPage ProgressPage;
        /// <summary>
        /// Scrollable panel that wraps the first page's group. OnTabChanged activates it each time
        /// the first page is shown.
        /// </summary>
        private Resco.Controls.CommonControls.TouchPanel OptionsControl;
        private GroupPanel mOptionsGroup;
        private CaptionLabel OptionsHeader;
        /// <summary>
        /// Its selected index is stored as Dataset.SelectedTypeId. Index 0 selects Installer, and
        /// any other index selects LegacyInstaller.
        /// </summary>
        private AmountComboBox mCbInstallType;
        private ConfirmBox chkLogging;
        private ConfirmBox chkShortcut;
        private ConfirmBox chkFileTypes;
        private ConfirmBox chkVerify;
        private GroupPanel mDetailsGroup;
        /// <summary>
        /// Its checked state enables or disables the amount label, the amount editor, and the
        /// license and options boxes through OnIntroCheckedChanged.
        /// </summary>
        private ConfirmBox chkIntro;
        private CaptionLabel mLblAmount;
        /// <summary>
        /// Two-decimal value editor. Its value is written to Dataset.Amount as a float when the
        /// last page is entered.
        /// </summary>
        private IValueEditor mAmountEditor;
        private ConfirmBox chkLicense;
        private ConfirmBox chkOptions;
        private GroupPanel mProgressGroup;
        private ProgressIndicator mProgressBar1;

        /// <summary>
        /// Supplies the Dataset that seeds every control's initial state and receives the user's
        /// choices, plus the SettingsFile it is saved to.
        /// </summary>
        private DataImporter AppContext;
        /// <summary>
        /// Passed unchanged to whichever installer runs.
        /// </summary>
        private string mTargetPath;
        /// <summary>
        /// Caption table read by fixed position. Indices up to 15 are used, so it must hold at
        /// least 16 entries.
        /// </summary>
        private string[] LabelTexts;
        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the SetupWizardForm class.
        /// </summary>
        public SetupWizardForm(DataImporter appContext, string targetPath)
        {
            // Loaded before InitializeComponent because that method reads LabelTexts[0] for the
            // title.
            this.LabelTexts = ResourceStrings.GetTexts(22);
            this.AppContext = appContext;
            this.mTargetPath = targetPath;
            this.InitializeComponent();
        }

        /// <summary>
        /// Initialize all the controls on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            base.Title = LabelTexts[0];
            base.SetDefaultSoftKeyViews = true;
            base.LeftSoftKeyReleased += new EventHandler(this.OnBack);
            base.RightSoftKeyReleased += new EventHandler(this.OnNext);
            Rectangle orrec = base.WorkArea;

            #region Pages

            this.OptionsPage = new Resco.Controls.CommonControls.TabPage();
            this.DetailsPage = new Resco.Controls.CommonControls.TabPage();
            this.ProgressPage = new Resco.Controls.CommonControls.TabPage();

            // Set up the tab control that will hold all pages
            this.mainTabs = new Resco.Controls.CommonControls.TabControl();
            ((ISupportInitialize)this.mainTabs).BeginInit();
            this.mainTabs.Location = new Point(0, orrec.Top);
            this.mainTabs.ToolbarSize = new Size(226, 0);
            this.mainTabs.Size = new Size(orrec.Width, orrec.Height);
            this.mainTabs.TabPages.Add(this.OptionsPage);
            this.mainTabs.TabPages.Add(this.DetailsPage);
            this.mainTabs.TabPages.Add(this.ProgressPage);
            this.mainTabs.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
            this.Controls.Add(this.mainTabs);
            ((ISupportInitialize)this.mainTabs).EndInit();

            #endregion // Pages

            this.Load += new EventHandler(this.SetupWizardForm_Load);
            this.ResumeLayout();
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// Starts on the first page. OnTabChanged is called directly, so the first page is built
        /// and the soft keys are set without depending on a change event.
        /// </summary>
        private void SetupWizardForm_Load(object sender, EventArgs e)
        {
            this.mainTabs.SelectedIndex = 0;
            this.OnTabChanged(null, null);
        }

        /// <summary>
        /// On the first page Back cancels and closes the form. On the second page it returns to the
        /// first. On the last page this handler does nothing.
        /// </summary>
        private void OnBack(object sender, EventArgs e)
        {
            if (this.mainTabs.SelectedIndex == 0)
            {
                // Close the dialog - cancel
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (mainTabs.SelectedIndex == 1)
            {
                this.mainTabs.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Each index assignment raises SelectedIndexChanged, so OnTabChanged builds and configures
        /// the new page. Only the last page closes the form, with OK.
        /// </summary>
        private void OnNext(object sender, EventArgs e)
        {
            if (mainTabs.SelectedIndex == 0)
            {
                // Set next tab and change panel buttons to next.
                this.mainTabs.SelectedIndex = 1;
            }
            else if (mainTabs.SelectedIndex == 1)
            {
                // Set next tab and change panel buttons to next.
                this.mainTabs.SelectedIndex = 2;
            }
            else if (mainTabs.SelectedIndex == 2)
            {
                // Last page: close the dialog with OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Resets the soft keys and then configures them for the current page. The Controls.Count
        /// == 0 checks mean each page's controls are created once and kept on later visits, so
        /// values the user entered survive going back and forth.
        /// </summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            base.ResetSoftKeys();
            if (mainTabs.SelectedIndex == 0)
            {
                base.LeftSoftKeyText = this.LabelTexts[11];
                base.LeftSoftKeyStyle = WindowStyle.Cancel;
                base.RightSoftKeyText = this.LabelTexts[2];
                if (this.OptionsPage.Controls.Count == 0)
                {
                    InitializeComponentPage1();
                }
                // Focuses the first page's panel every time it is shown, not only when it is first
                // built.
                base.ActivatePanel(this.OptionsControl);
            }
            else if (mainTabs.SelectedIndex == 1)
            {
                base.LeftSoftKeyText = this.LabelTexts[1];
                base.LeftSoftKeyStyle = WindowStyle.Normal;
                base.RightSoftKeyText = this.LabelTexts[12];
                if (this.DetailsPage.Controls.Count == 0)
                {
                    InitializeComponentPage2();
                }
            }
            else if (mainTabs.SelectedIndex == 2)
            {
                // These two flags are cleared while the install runs and SetDefaultSoftKeyViews is
                // set back to true only after Install returns or fails.
                base.bUserTerminate = false;
                base.SetDefaultSoftKeyViews = false;
                base.LeftSoftKeyText = this.LabelTexts[3];
                base.LeftSoftKeyStyle = WindowStyle.Normal;
                base.RightSoftKeyText = this.LabelTexts[4];

                if (this.ProgressPage.Controls.Count == 0)
                {
                    InitializeComponentPage3();
                }

                // The combo holds six items, so the index is 0 to 5 and fits Int16 without loss.
                this.AppContext.Dataset.SelectedTypeId = (Int16)this.mCbInstallType.SelectedIndex;
                // Each check box sets or clears exactly one bit, so bits not tied to a check box
                // keep their stored value. For example, if Options has ShowIntro set and chkIntro
                // is unchecked, the & ~ShowIntro step clears only that bit.
                if (this.chkIntro.Checked)
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options | PaletteStyle.ShowIntro;
                }
                else
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options & ~PaletteStyle.ShowIntro;
                }

                if (this.chkLicense.Checked)
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options | PaletteStyle.ShowLicense;
                }
                else
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options & ~PaletteStyle.ShowLicense;
                }

                if (this.chkOptions.Checked)
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options | PaletteStyle.ShowOptions;
                }
                else
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options & ~PaletteStyle.ShowOptions;
                }

                if (this.chkLogging.Checked)
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options | PaletteStyle.EnableLogging;
                }
                else
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options & ~PaletteStyle.EnableLogging;
                }

                if (this.chkShortcut.Checked)
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options | PaletteStyle.CreateShortcut;
                }
                else
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options & ~PaletteStyle.CreateShortcut;
                }

                if (this.chkFileTypes.Checked)
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options | PaletteStyle.RegisterFileTypes;
                }
                else
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options & ~PaletteStyle.RegisterFileTypes;
                }

                if (this.chkVerify.Checked)
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options | PaletteStyle.VerifyInstall;
                }
                else
                {
                    this.AppContext.Dataset.Options = this.AppContext.Dataset.Options & ~PaletteStyle.VerifyInstall;
                }

                // The editor works in double and the dataset stores float. A value such as 12.34
                // is narrowed here.
                this.AppContext.Dataset.Amount = (float)this.mAmountEditor.Value;
                // Saved before installing, so the chosen settings are on disk even if the
                // installer throws.
                this.AppContext.Dataset.Save(this.AppContext.SettingsFile);
                // Runs synchronously inside this handler. The page stays on screen while progress
                // arrives through UpdateProgress.
                this.Install();
                base.SetDefaultSoftKeyViews = true;
            }
        }

        /// <summary>
        /// Chooses the installer by the stored type: 0 uses Installer, and every other value uses
        /// LegacyInstaller. Both receive the same target path and flags. Any exception is shown as
        /// a message and closes the form with Abort.
        /// </summary>
        private void Install()
        {
            if (this.AppContext.Dataset.SelectedTypeId == 0)
            {
                Installer installer = new Installer(this.AppContext);
                try
                {
                    // Subscribed before Install starts so the first progress report already
                    // reaches the bar.
                    installer.ProgressChanged += new ProgressCallback(this.UpdateProgress);
                    // Processes pending messages so the newly shown progress page can paint before
                    // the blocking install begins.
                    Application.DoEvents();
                    installer.Install(this.mTargetPath, this.chkFileTypes.Checked, this.chkVerify.Checked);
                }
                catch (Exception ex)
                {
                    // Only the message text is shown, and the dialog result tells the caller that
                    // setup was aborted.
                    Logger.ShowError(ex.Message);
                    this.DialogResult = DialogResult.Abort;
                    this.Close();
                }
            }
            else
            {
                LegacyInstaller installer = new LegacyInstaller(this.AppContext);
                try
                {
                    installer.ProgressChanged += new ProgressCallback(this.UpdateProgress);
                    Application.DoEvents();
                    installer.Install(this.mTargetPath, this.chkFileTypes.Checked, this.chkVerify.Checked);
                }
                catch (Exception ex)
                {
                    Logger.ShowError(ex.Message);
                    this.DialogResult = DialogResult.Abort;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Called by the installer on this same thread. Without DoEvents the bar would not repaint
        /// until the install finished.
        /// </summary>
        private void UpdateProgress(int value)
        {
            this.mProgressBar1.Value = value;
            Application.DoEvents();
        }

        /// <summary>
        /// Keeps the dependent controls enabled only while chkIntro is checked. It runs only when
        /// the check state changes.
        /// </summary>
        private void OnIntroCheckedChanged(object sender, EventArgs e)
        {
            this.mLblAmount.Enabled = this.chkIntro.Checked;
            this.mAmountEditor.Enabled = this.chkIntro.Checked;
            this.chkLicense.Enabled = this.chkIntro.Checked;
            this.chkOptions.Enabled = this.chkIntro.Checked;
        }

        #endregion // Methods

        #region TabPage

        /// <summary>
        /// Initializes the first page.
        /// </summary>
        private void InitializeComponentPage1()
        {
            // Everything is sized in units multiplied by DisplayMetrics.Factor. Four check boxes
            // are stacked 34 units apart at y = 40, 74, 108 and 142. The group height of 172
            // leaves 6 units below the last box (142 + 24 = 166).
            Rectangle cObjectRect = this.OptionsPage.ClientRectangle;
            this.OptionsPage.BackColor = ScreenBase.DefaultBackground;
            // The touch panel fills the page and hosts the group so the content can scroll.
            this.OptionsControl = base.createTouchPanel(cObjectRect);
            this.OptionsPage.Controls.Add(this.OptionsControl);

            this.mOptionsGroup = new GroupPanel();
            this.mOptionsGroup.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            this.mOptionsGroup.Size = new Size(cObjectRect.Width - 4 * DisplayMetrics.Factor, 172 * DisplayMetrics.Factor);
            // From here on, widths are measured against the group's client area instead of the
            // page's.
            cObjectRect = this.mOptionsGroup.ClientRectangle;

            this.OptionsHeader = new CaptionLabel(true);
            this.OptionsHeader.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            this.OptionsHeader.Size = new Size(76 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.OptionsHeader.Text = LabelTexts[13];

            this.mCbInstallType = new AmountComboBox();
            // Right-aligned with a 6-unit margin. With a client width of 230 and a factor of 1,
            // the combo starts at x = 84 and is 140 wide.
            this.mCbInstallType.Location = new Point(cObjectRect.Width - 146 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            this.mCbInstallType.Size = new Size(140 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // Item order must match the SelectedTypeId values, since the index is saved and
            // restored directly.
            this.mCbInstallType.Items.Add(Strings.GetString(17631));
            this.mCbInstallType.Items.Add(Strings.GetString(17650));
            this.mCbInstallType.Items.Add(Strings.GetString(17675));
            this.mCbInstallType.Items.Add(Strings.GetString(17700));
            this.mCbInstallType.Items.Add(Strings.GetString(17725));
            this.mCbInstallType.Items.Add(Strings.GetString(17750));
            // Out-of-range stored values, such as -1 or 6, fall back to the first item instead of
            // assigning an invalid index.
            if (this.AppContext.Dataset.SelectedTypeId >= 0 && this.AppContext.Dataset.SelectedTypeId < this.mCbInstallType.Items.Count)
            {
                this.mCbInstallType.SelectedIndex = this.AppContext.Dataset.SelectedTypeId;
            }
            else
            {
                this.mCbInstallType.SelectedIndex = 0;
            }

            this.chkLogging = new ConfirmBox();
            this.chkLogging.Location = new Point(6 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            this.chkLogging.Size = new Size(cObjectRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.chkLogging.Text = LabelTexts[14];
            // Checked only when the EnableLogging bit is present in the saved options. The three
            // boxes below follow the same pattern.
            this.chkLogging.Checked = (this.AppContext.Dataset.Options & PaletteStyle.EnableLogging) == PaletteStyle.EnableLogging;

            this.chkShortcut = new ConfirmBox();
            this.chkShortcut.Location = new Point(6 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
            this.chkShortcut.Size = new Size(cObjectRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.chkShortcut.Text = LabelTexts[9];
            this.chkShortcut.Checked = (this.AppContext.Dataset.Options & PaletteStyle.CreateShortcut) == PaletteStyle.CreateShortcut;

            this.chkFileTypes = new ConfirmBox();
            this.chkFileTypes.Location = new Point(6 * DisplayMetrics.Factor, 108 * DisplayMetrics.Factor);
            this.chkFileTypes.Size = new Size(cObjectRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.chkFileTypes.Text = LabelTexts[10];
            this.chkFileTypes.Checked = (this.AppContext.Dataset.Options & PaletteStyle.RegisterFileTypes) == PaletteStyle.RegisterFileTypes;

            this.chkVerify = new ConfirmBox();
            this.chkVerify.Location = new Point(6 * DisplayMetrics.Factor, 142 * DisplayMetrics.Factor);
            this.chkVerify.Size = new Size(cObjectRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.chkVerify.Text = LabelTexts[15];
            this.chkVerify.Checked = (this.AppContext.Dataset.Options & PaletteStyle.VerifyInstall) == PaletteStyle.VerifyInstall;

            // On wide screens the header and combo split the row. For example, with a group width
            // of 400 and a factor of 1, the header width is (400 - 12) / 2 = 194 and its right
            // edge is 200. The combo then starts at 200 and is 400 - 6 - 200 = 194 wide.
            if (DisplayMetrics.Mode == DeviceModel.WideScreen)
            {
                this.OptionsHeader.Width = (this.mOptionsGroup.Width - 12 * DisplayMetrics.Factor) / 2;
                this.mCbInstallType.Left = this.OptionsHeader.Right;
                this.mCbInstallType.Width = this.mOptionsGroup.Width - 6 * DisplayMetrics.Factor - this.OptionsHeader.Right;
            }

            this.mOptionsGroup.Controls.Add(this.OptionsHeader);
            this.mOptionsGroup.Controls.Add(this.mCbInstallType);
            this.mOptionsGroup.Controls.Add(this.chkLogging);
            this.mOptionsGroup.Controls.Add(this.chkShortcut);
            this.mOptionsGroup.Controls.Add(this.chkFileTypes);
            this.mOptionsGroup.Controls.Add(this.chkVerify);
            this.OptionsControl.Controls.Add(this.mOptionsGroup);
            // Scrolling is attached after the group is added so it covers the full content.
            base.AttachScrolling(this.OptionsControl);
        }

        /// <summary>
        /// Initializes the second page.
        /// </summary>
        private void InitializeComponentPage2()
        {
            // Rows sit at y = 6, 40, 74 and 108. The group height of 138 is the last row's top
            // plus its 24-unit height plus a 6-unit margin.
            Rectangle cObjectRect = this.DetailsPage.ClientRectangle;
            this.DetailsPage.BackColor = ScreenBase.DefaultBackground;

            this.mDetailsGroup = new GroupPanel();
            this.mDetailsGroup.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            this.mDetailsGroup.Size = new Size(cObjectRect.Width - 4 * DisplayMetrics.Factor, 138 * DisplayMetrics.Factor);
            cObjectRect = this.mDetailsGroup.ClientRectangle;

            this.chkIntro = new ConfirmBox();
            this.chkIntro.Location = new Point(6 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            this.chkIntro.Size = new Size(cObjectRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.chkIntro.Text = LabelTexts[5];
            this.chkIntro.Checked = (this.AppContext.Dataset.Options & PaletteStyle.ShowIntro) == PaletteStyle.ShowIntro;
            // The handler is attached after Checked is set, so restoring the saved state does not
            // run OnIntroCheckedChanged.
            this.chkIntro.CheckedChanged += new EventHandler(this.OnIntroCheckedChanged);

            this.mLblAmount = new CaptionLabel(true);
            this.mLblAmount.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            this.mLblAmount.Size = new Size(130 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.mLblAmount.Text = LabelTexts[6];

            // The editor is given its caption label at construction.
            this.mAmountEditor = new IValueEditor(this.mLblAmount);
            this.mAmountEditor.Location = new Point(cObjectRect.Width - 90 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            this.mAmountEditor.Size = new Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // Two decimals with a 0.01 step means each spin-button press changes the amount by one
            // hundredth.
            this.mAmountEditor.DecimalPlaces = 2;
            this.mAmountEditor.Increment = 0.01;
            // Widened from the stored float to the editor's double.
            this.mAmountEditor.Value = (double)this.AppContext.Dataset.Amount;
            this.mAmountEditor.ShowSpinButtons = true;

            this.chkLicense = new ConfirmBox();
            this.chkLicense.Location = new Point(6 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
            this.chkLicense.Size = new Size(cObjectRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.chkLicense.Text = LabelTexts[7];
            this.chkLicense.Checked = (this.AppContext.Dataset.Options & PaletteStyle.ShowLicense) == PaletteStyle.ShowLicense;

            this.chkOptions = new ConfirmBox();
            this.chkOptions.Location = new Point(6 * DisplayMetrics.Factor, 108 * DisplayMetrics.Factor);
            this.chkOptions.Size = new Size(cObjectRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.chkOptions.Text = LabelTexts[8];
            this.chkOptions.Checked = (this.AppContext.Dataset.Options & PaletteStyle.ShowOptions) == PaletteStyle.ShowOptions;

            this.mDetailsGroup.Controls.Add(this.chkIntro);
            this.mDetailsGroup.Controls.Add(this.mLblAmount);
            this.mDetailsGroup.Controls.Add(this.mAmountEditor);
            this.mDetailsGroup.Controls.Add(this.chkLicense);
            this.mDetailsGroup.Controls.Add(this.chkOptions);
            this.DetailsPage.Controls.Add(this.mDetailsGroup);
        }

        /// <summary>
        /// Initializes the third page.
        /// </summary>
        private void InitializeComponentPage3()
        {
            // The page holds only a 36-unit group containing a 24-unit progress bar with 6-unit
            // margins.
            Rectangle cObjectRect = this.ProgressPage.ClientRectangle;
            this.ProgressPage.BackColor = ScreenBase.DefaultBackground;

            this.mProgressGroup = new GroupPanel();
            this.mProgressGroup.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            this.mProgressGroup.Size = new Size(cObjectRect.Width - 4 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
            cObjectRect = this.mProgressGroup.ClientRectangle;

            this.mProgressBar1 = new ProgressIndicator();
            this.mProgressBar1.Location = new Point(6 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            this.mProgressBar1.Size = new Size(cObjectRect.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // Starts empty. The installer's ProgressChanged reports move it forward through
            // UpdateProgress.
            this.mProgressBar1.Value = 0;

            this.mProgressGroup.Controls.Add(this.mProgressBar1);
            this.ProgressPage.Controls.Add(this.mProgressGroup);
        }
        #endregion
    }
}
