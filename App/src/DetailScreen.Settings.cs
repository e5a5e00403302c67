using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The settings screen: a numbered menu (page 0) and the option pages it leads to: the
    /// customer values, the export amounts, the counts, the receiver page (only when the
    /// advanced tab is shown), the limits and the display choices. Each page is built when it is
    /// first shown; OK writes the values of the pages built into the context's settings and the
    /// settings file, and closes the screen with OK.
    /// </summary>
    internal sealed partial class DetailScreen : ScreenBase
    {
        // The screen's label table.
        private const int LabelTable = 193;

        // The stored texts the display page's second choice offers, in its entries 1 to 4.
        private static readonly int[] SecondaryValueIds = { 5437, 17782, 17951, 3306 };

        private readonly DataImporter itemSource;
        private readonly int startPage;
        private readonly bool showAdvancedTab;
        private readonly string[] labels;

        private TabControl tabControl;
        private TabPage listPage;
        private TabPage primaryPage;
        private TabPage secondaryPage;
        private TabPage modePage;
        private TabPage mainPanel;
        private TabPage contentPage;
        private TabPage tabPage;

        // The menu.
        private AdvancedList rowList;
        private ImageCell iconCell;
        private ImageCell secondIconCell;
        private LabelCell titleCell;
        private LabelCell valueCell;
        private ImageCell arrowCell;
        private DividerLine primaryTemplate;
        private DividerLine selectedTemplate;

        // The customer values.
        private TouchPanel primaryContainer;
        private GroupPanel primaryGroup;
        private CaptionLabel firstValueLabel;
        private InputBox firstValueBox;
        private CaptionLabel secondValueLabel;
        private InputBox secondValueBox;
        private CaptionLabel thirdValueLabel;
        private InputBox thirdValueBox;
        private CaptionLabel optionLabel;
        private AmountComboBox optionComboBox;
        private CaptionLabel unitLabel;
        private AmountComboBox unitComboBox;

        // The export amounts.
        private TouchPanel secondaryContainer;
        private GroupPanel secondaryGroup;
        private CaptionLabel firstAmountLabel;
        private LabelledEditor firstAmountEditor;
        private CaptionLabel secondAmountLabel;
        private LabelledEditor secondAmountEditor;
        private CaptionLabel rateLabel;
        private ValueField rateEditor;

        // The counts.
        private GroupPanel modeGroup;
        private AmountComboBox modeSelector;
        private CaptionLabel messageCaption;
        private CountField valueEdit;
        private ValueField singleValueField;
        private CaptionLabel thirdCaption;
        private CaptionLabel fourthCaption;
        private ValueField rangeValueField;

        // The receiver page.
        private TouchPanel g_leftPanel;
        private GroupPanel groupPanel;
        private CaptionLabel lTimeWork;
        private ValueField tBTimeWork;
        private CaptionLabel lOrg;
        private ValueField tBBUPWROrg;
        private CaptionLabel lPlonnost;
        private Magnitude tBPlonnost;
        private ConfirmBox cbOption;
        private CaptionLabel lReceiver;
        private AmountComboBox cboxReceiver;
        private CaptionLabel btnDVP;
        private AmountComboBox cboxDVP;
        private CaptionLabel btnTBP;
        private ValueField tbTBP;
        private ConfirmBox cbStatus;

        // The limits.
        private TouchPanel scrollPanel;
        private GroupPanel detailsHost;
        private ConfirmBox confirmBox;
        private CaptionLabel firstCaption;
        private ValueField firstValueField;
        private CaptionLabel secondCaption;
        private ValueField secondValueField;

        // The display choices.
        private GroupPanel contentPanel;
        private ConfirmBox captionLabel;
        private ConfirmBox detailLabel;
        private CaptionLabel primaryCheckBox;
        private AmountComboBox primaryCombo;
        private CaptionLabel secondaryCheckBox;
        private AmountComboBox secondaryCombo;

        /// <summary>
        /// Makes the screen over the context (the hub that opens it is the program's one, which
        /// the menu's first entry shows); it opens on page (0 the menu), and shows the
        /// receiver page as page 4 when showAdvancedTab is set, which moves the later pages one
        /// on.
        /// </summary>
        public DetailScreen(DataImporter itemSource, NavigationForm navigation, int page, bool showAdvancedTab)
        {
            this.itemSource = itemSource;
            this.startPage = page;
            this.showAdvancedTab = showAdvancedTab;
            this.labels = ResourceStrings.GetStrings(LabelTable);
            this.InitializeComponent();
        }

        /// <summary>The context the customer and export pages read (the same as itemSource).</summary>
        private DataImporter AppState { get { return this.itemSource; } }

        /// <summary>The last page: the display choices.</summary>
        private int MaxTabIndex { get { return this.showAdvancedTab ? 6 : 5; } }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.Caption = this.labels[0];
            this.ShowBackButton = true;
            this.ShowRightButton = true;
            this.RightButtonClick += new EventHandler(this.OnOk);
            Rectangle b = this.ContentBounds;
            this.listPage = new TabPage();
            this.primaryPage = new TabPage();
            this.secondaryPage = new TabPage();
            this.modePage = new TabPage();
            this.mainPanel = new TabPage();
            this.contentPage = new TabPage();
            this.tabPage = new TabPage();
            this.tabControl = new TabControl();
            this.tabControl.Location = new Point(0, b.Top);
            this.tabControl.Size = new Size(b.Width, b.Height);
            this.tabControl.ToolbarSize = new Size(b.Width, 0);
            this.tabControl.TabPages.Add(this.listPage);
            this.tabControl.TabPages.Add(this.primaryPage);
            this.tabControl.TabPages.Add(this.secondaryPage);
            this.tabControl.TabPages.Add(this.modePage);
            if (this.showAdvancedTab)
            {
                this.tabControl.TabPages.Add(this.mainPanel);
            }
            this.tabControl.TabPages.Add(this.contentPage);
            this.tabControl.TabPages.Add(this.tabPage);
            this.tabControl.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
            base.Controls.Add(this.tabControl);
            base.Load += new EventHandler(this.OnScreenLoad);
            base.ResumeLayout();
        }

        private void OnScreenLoad(object sender, EventArgs e)
        {
            this.tabControl.SelectedIndex = this.startPage;
            // Called directly so the start page is built even when the index did not change.
            this.OnTabChanged(null, null);
        }

        /// <summary>Builds the page shown when it is shown for the first time.</summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            TabPage page = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            if (page.Tag != null)
            {
                return;
            }
            if (page == this.listPage)
            {
                this.BuildLayout();
                // The menu's cells show the rows' texts in the cells' own order.
                foreach (RowTemplate template in this.rowList.Templates)
                {
                    for (int i = 0; i < template.CellTemplates.Count; i++)
                    {
                        template.CellTemplates[i].CellSource.ColumnIndex = i;
                    }
                }
            }
            else if (page == this.primaryPage)
            {
                this.BuildPrimaryView(true);
            }
            else if (page == this.secondaryPage)
            {
                this.BuildSecondaryView(true);
            }
            else if (page == this.modePage)
            {
                this.BuildModeView();
            }
            else if (page == this.mainPanel)
            {
                this.BuildLayout3(true);
            }
            else if (page == this.contentPage)
            {
                this.BuildLayout2(true);
            }
            else
            {
                this.BuildLayout(true);
            }
            page.Tag = 1;
        }

        /// <summary>
        /// The counts page: a choice of what is set (a count, the first or the second amount, or
        /// a count with its range amount) over the fields OnModeChanged shows for it.
        /// </summary>
        private void BuildModeView()
        {
            int x = DisplayMetrics.Factor;
            Rectangle bounds = this.modePage.ClientRectangle;
            this.modePage.BackColor = ScreenBase.DefaultBackground;
            TouchPanel panel = base.CreateScrollPanel(bounds);
            this.modePage.Controls.Add(panel);
            this.modeGroup = new GroupPanel();
            this.modeGroup.Location = new Point(2 * x, 2 * x);
            this.modeGroup.Size = new Size(bounds.Width - 4 * x, 138 * x);
            bounds = this.modeGroup.ClientRectangle;

            this.modeSelector = new AmountComboBox();
            this.modeSelector.Location = new Point(6 * x, 6 * x);
            this.modeSelector.Size = new Size(bounds.Width - 12 * x, 24 * x);
            // The order is the modes' order in OnModeChanged.
            this.modeSelector.Items.Add(this.labels[77]);
            this.modeSelector.Items.Add(this.labels[78]);
            this.modeSelector.Items.Add(this.labels[79]);
            this.modeSelector.Items.Add(this.labels[80]);

            this.messageCaption = new CaptionLabel(true);
            this.messageCaption.Location = new Point(6 * x, 44 * x);
            this.messageCaption.Size = new Size(120 * x, 16 * x);

            this.valueEdit = new CountField(this.messageCaption);
            this.valueEdit.Location = new Point(bounds.Width - 90 * x, 40 * x);
            this.valueEdit.Size = new Size(84 * x, 24 * x);
            this.valueEdit.Minimum = 0;
            this.valueEdit.Maximum = short.MaxValue;

            this.singleValueField = new ValueField(this.messageCaption);
            this.singleValueField.Location = this.valueEdit.Location;
            this.singleValueField.Size = this.valueEdit.Size;
            this.singleValueField.PositiveOnly = true;
            this.singleValueField.DecimalPlaces = this.itemSource.Items2.ProductKeys.Decimals;

            this.thirdCaption = new CaptionLabel(true);
            this.thirdCaption.Location = new Point(6 * x, 78 * x);
            this.thirdCaption.Size = new Size(120 * x, 16 * x);

            this.rangeValueField = new ValueField(this.thirdCaption);
            this.rangeValueField.Location = new Point(bounds.Width - 90 * x, 74 * x);
            this.rangeValueField.Size = new Size(84 * x, 24 * x);
            this.rangeValueField.PositiveOnly = true;
            this.rangeValueField.DecimalPlaces = this.itemSource.Items2.ProductKeys.Decimals;

            this.fourthCaption = new CaptionLabel(false);
            this.fourthCaption.Location = new Point(6 * x, 104 * x);
            this.fourthCaption.Size = new Size(bounds.Width - 12 * x, 28 * x);

            this.modeGroup.Controls.Add(this.modeSelector);
            this.modeGroup.Controls.Add(this.messageCaption);
            this.modeGroup.Controls.Add(this.valueEdit);
            this.modeGroup.Controls.Add(this.singleValueField);
            this.modeGroup.Controls.Add(this.thirdCaption);
            this.modeGroup.Controls.Add(this.rangeValueField);
            this.modeGroup.Controls.Add(this.fourthCaption);
            panel.Controls.Add(this.modeGroup);
            base.AddContent(panel);

            this.modeSelector.SelectedIndexChanged += new EventHandler(this.OnModeChanged);
            this.modeSelector.SelectedIndex = 0;
            // Called directly so the first mode's fields show even when the index did not change.
            this.OnModeChanged(null, null);
        }

        /// <summary>Writes the values of the pages built into the settings, saves them and
        /// closes the screen with OK.</summary>
        private void OnOk(object sender, EventArgs e)
        {
            // Leaving the field being edited keeps its value within its bounds first.
            this.tabControl.Focus();
            this.StoreValues();
            this.itemSource.Items2.Save(this.itemSource.SettingsFile);
            this.itemSource.ExportColumns.Save(this.itemSource.SettingsFile);
            this.itemSource.Chat.Save(this.itemSource.SettingsFile);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>The values of each page built, into the records its fields were loaded from.</summary>
        private void StoreValues()
        {
            if (this.primaryPage.Tag != null)
            {
                DocumentModel.CustomerValues customer = this.AppState.SessionData.CustomerRecord;
                customer.FirstValue = this.firstValueBox.Text;
                customer.SecondValue = this.secondValueBox.Text;
                customer.ThirdValue = this.thirdValueBox.Text;
                customer.OptionEnabled = this.optionComboBox.SelectedIndex == 0;
                if (this.unitComboBox.SelectedIndex == 1)
                {
                    customer.PlotUnit = PlotUnit.Alternate;
                }
                else if (customer.PlotUnit == PlotUnit.Alternate)
                {
                    customer.PlotUnit = PlotUnit.Default;
                }
            }
            ExportColumns columns = this.itemSource.ExportColumns;
            if (this.secondaryPage.Tag != null)
            {
                columns.FirstAmount = this.firstAmountEditor.Value;
                columns.SecondAmount = this.secondAmountEditor.Value;
                columns.Rate = ((IValueEditor)this.rateEditor).Value;
            }
            ChatHandler chat = this.itemSource.Chat;
            if (this.modePage.Tag != null)
            {
                if (this.modeSelector.SelectedIndex == 0)
                {
                    chat.Count = (short)this.valueEdit.Value;
                }
                else if (this.modeSelector.SelectedIndex == 1)
                {
                    chat.FirstAmount = (float)this.singleValueField.Value;
                }
                else if (this.modeSelector.SelectedIndex == 2)
                {
                    chat.SecondAmount = (float)this.singleValueField.Value;
                }
                else
                {
                    chat.RangeCount = (short)this.valueEdit.Value;
                    chat.RangeAmount = (float)this.rangeValueField.Value;
                }
            }
            if (this.mainPanel.Tag != null)
            {
                columns.Timework = (float)this.tBTimeWork.Value;
                columns.Org = (float)this.tBBUPWROrg.Value;
                columns.Plonnost = (float)this.tBPlonnost.Value;
                columns.Option = this.cbOption.Checked;
                if (this.cboxReceiver != null)
                {
                    // Entry 2 is the automatic or custom receiver the record had.
                    if (this.cboxReceiver.SelectedIndex == 0)
                    {
                        columns.DVP = ReceiverModel.None;
                    }
                    else if (this.cboxReceiver.SelectedIndex == 1)
                    {
                        columns.DVP = ReceiverModel.Manual;
                    }
                }
                else if (this.cboxDVP != null)
                {
                    if (this.cboxDVP.SelectedIndex == 0)
                    {
                        columns.DVPg = TraceMode.Disabled;
                    }
                    else if (this.cboxDVP.SelectedIndex == 2)
                    {
                        columns.DVPg = TraceMode.Enabled;
                    }
                }
                columns.Status = this.cbStatus.Checked;
                columns.Height = (float)this.tbTBP.Value;
            }
            if (this.contentPage.Tag != null)
            {
                chat.Flags = this.confirmBox.Checked ? chat.Flags | Access.Allowed : chat.Flags & ~Access.Allowed;
                chat.FirstLimit = (float)this.firstValueField.Value;
                chat.SecondLimit = (float)this.secondValueField.Value;
            }
            if (this.tabPage.Tag != null)
            {
                chat.ShowDetails = this.detailLabel.Checked;
                chat.AccessFlags = this.captionLabel.Checked ? chat.AccessFlags | Access.Write : chat.AccessFlags & ~Access.Write;
                chat.PrimaryChoice = this.primaryCombo.SelectedIndex + 1;
                if (this.secondaryCombo.SelectedIndex > 0)
                {
                    chat.SecondaryValue = Strings.Get(SecondaryValueIds[this.secondaryCombo.SelectedIndex - 1]);
                }
                else if (Array.Exists(SecondaryValueIds, id => Strings.Get(id) == chat.SecondaryValue))
                {
                    chat.SecondaryValue = "";
                }
            }
        }
    }
}
