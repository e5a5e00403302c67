/*
 * Loads saved CurrencyOptions from NavigationForm.Storage, shows them as a column of
 * caption-and-list rows, and on OK writes the chosen values back into the same object and saves
 * it. The constructor must load the texts and options before the lists are built, because the
 * lists are filled and preselected from both. context.Group decides which entries the standard,
 * scale, northing and horizontal-scale lists get, and whether the length row is shown. The amount
 * lists are read and written through two pairs of index mappings, and each pair must match the
 * order in which its entries are added.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Resco.Controls.CommonControls;

namespace App
{
    public sealed class CurrencyOptionsForm : ScreenBase
    {
        /// <summary>
        /// Holds every row; its height of 308 units is cut by 34 when the length row is hidden.
        /// </summary>
        private GroupPanel contentPanel;
        private CaptionLabel standardLabel;
        /// <summary>
        /// Has three entries for groups one and two, two for groups three and four, and none for
        /// any other group, so its index can be -1, which OnOkClicked saves as standard 0.
        /// </summary>
        private AmountComboBox standardList;
        private CaptionLabel rotationLabel;
        private AmountComboBox rotationList;
        private CaptionLabel scaleLabel;
        private AmountComboBox scaleList;
        private CaptionLabel northingLabel;
        private AmountComboBox northingList;
        private CaptionLabel horizontalLabel;
        private AmountComboBox horizontalList;
        private CaptionLabel heightLabel;
        private AmountComboBox heightList;
        private CaptionLabel lengthLabel;
        private AmountComboBox lengthList;
        private CaptionLabel deformationLabel;
        private AmountComboBox deformationList;
        private CaptionLabel horizontalScaleLabel;
        private AmountComboBox horizontalScaleList;
        /// <summary>
        /// Loaded in the constructor, changed in place by OnOkClicked and returned as is by
        /// Options.
        /// </summary>
        private CurrencyOptions options;
        /// <summary>
        /// Its Group is read both when the lists are filled and when their indexes are mapped back,
        /// so it must not change while the dialog is open.
        /// </summary>
        private OptionsContext context;
        /// <summary>
        /// Entries 0 to 11 are used for titles, captions and list entries.
        /// </summary>
        private String[] labelTexts;

        public CurrencyOptionsForm(OptionsContext context)
        {
            // The texts and the saved options are loaded before InitializeComponent, because it
            // reads both to fill and select the lists.
            labelTexts = ResourceStrings.GetTexts(143);

            ItemStorage.Load(NavigationForm.Storage, out options);

            this.context = context;

            InitializeComponent();
        }

        /// <summary>
        /// Rows sit 34 units apart, with the list 4 units above its caption. The rotation list
        /// selects the entry whose text equals options.Rotation.ToString() and falls back to entry
        /// 4 when none does. For groups three and four the length row is hidden and top drops from
        /// 278 to 244, the length row's place, so the horizontal-scale row moves up. Even when
        /// hidden, lengthList is still preselected and saved, so 1000 to 10000 survive a save and
        /// any other length becomes 0.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            this.HeaderTitle = labelTexts[0];

            this.HeaderSubtitle = labelTexts[1];
            this.ShowHelpMark = true; //Paint mark for Help

            this.OkClicked += new EventHandler(OnOkClicked);

            Rectangle moveableClient = this.MovableClientArea;
            Resco.Controls.CommonControls.TouchPanel touchPanel = CreateTouchPanel(moveableClient);
            Controls.Add(touchPanel);

            // Create the contents panel
            this.contentPanel = new GroupPanel();
            this.contentPanel.Location = new Point(DisplayMetrics.Factor * 2, DisplayMetrics.Factor * 2);
            this.contentPanel.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 4, DisplayMetrics.Factor * 308);

            moveableClient = this.contentPanel.ClientRectangle; // Contents panel client area

            this.standardLabel = new CaptionLabel(true);
            this.standardLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * 10);
            this.standardLabel.Size = new Size(DisplayMetrics.Factor * 66, DisplayMetrics.Factor * 16);
            this.standardLabel.Text = labelTexts[2];

            this.standardList = new AmountComboBox();
            this.standardList.Location = new Point(DisplayMetrics.Factor * 72, DisplayMetrics.Factor * 6);
            this.standardList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 78, DisplayMetrics.Factor * 24);
            if (ItemStorage.IsGroupOne(context.Group) ||
                ItemStorage.IsGroupTwo(context.Group))
            {
                int idx = this.standardList.Items.Add(labelTexts[11]);
                idx = this.standardList.Items.Add(labelTexts[4]);
                idx = this.standardList.Items.Add(labelTexts[3]);
            }
            else if (ItemStorage.IsGroupThree(context.Group) ||
                     ItemStorage.IsGroupFour(context.Group))
            {
                int idx = this.standardList.Items.Add(labelTexts[5]);
                idx = this.standardList.Items.Add(labelTexts[4]);
            }
            this.standardList.MaxListHeight = DisplayMetrics.Factor * 24 * 3;
            if (options.Standard == 2 &&
                    this.standardList.Items.Count > 2)
            {
                this.standardList.SelectedIndex = 2;
            }
            else if (options.Standard == 1 &&
                    this.standardList.Items.Count > 1)
            {
                this.standardList.SelectedIndex = 1;
            }
            else if (this.standardList.Items.Count > 0)
            {
                this.standardList.SelectedIndex = 0;
            }

            this.rotationLabel = new CaptionLabel(true);
            this.rotationLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * 44);
            this.rotationLabel.Size = new Size(DisplayMetrics.Factor * 106, DisplayMetrics.Factor * 16);
            this.rotationLabel.Text = labelTexts[10];

            this.rotationList = new AmountComboBox();
            this.rotationList.Location = new Point(DisplayMetrics.Factor * 112, DisplayMetrics.Factor * 40);
            this.rotationList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 118, DisplayMetrics.Factor * 24);
            int i = this.rotationList.Items.Add(Strings.Get(24396));
            i = this.rotationList.Items.Add(Strings.Get(24405));
            i = this.rotationList.Items.Add(Strings.Get(24416));
            i = this.rotationList.Items.Add(Strings.Get(24427));
            i = this.rotationList.Items.Add(Strings.Get(24438));
            this.rotationList.MaxListHeight = DisplayMetrics.Factor * 24 * 4;
            this.rotationList.SelectedIndex = this.rotationList.Items.IndexOf(options.Rotation.ToString());
            if (this.rotationList.SelectedIndex < 0)
            {
                this.rotationList.SelectedIndex = 4;
            }

            this.scaleLabel = new CaptionLabel(true);
            this.scaleLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * 78);
            this.scaleLabel.Size = new Size(DisplayMetrics.Factor * 66, DisplayMetrics.Factor * 16);
            this.scaleLabel.Text = Strings.Get(24451);

            this.scaleList = new AmountComboBox();
            this.scaleList.Location = new Point(DisplayMetrics.Factor * 72, DisplayMetrics.Factor * 74);
            this.scaleList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 78, DisplayMetrics.Factor * 24);
            if (context.Group != ItemStorage.None)
            {
                this.scaleList.Items.Add(Strings.Get(24458));
                this.scaleList.Items.Add(Strings.Get(24467));
            }
            this.scaleList.Items.Add(Strings.Get(24476));
            this.scaleList.Items.Add(Strings.Get(24483));
            this.scaleList.Items.Add(Strings.Get(24490));
            this.scaleList.Items.Add(labelTexts[6]);
            this.scaleList.Items.Add(labelTexts[7]);
            this.scaleList.Items.Add(labelTexts[8]);
            this.scaleList.Items.Add(labelTexts[9]);
            this.scaleList.MaxListHeight = DisplayMetrics.Factor * 24 * 4;
            this.scaleList.SelectedIndex = AmountToIndex(options.ScaleAmount);

            this.northingLabel = new CaptionLabel(true);
            this.northingLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * 112);
            this.northingLabel.Size = new Size(DisplayMetrics.Factor * 66, DisplayMetrics.Factor * 16);
            this.northingLabel.Text = Strings.Get(24497);

            this.northingList = new AmountComboBox();
            this.northingList.Location = new Point(DisplayMetrics.Factor * 72, DisplayMetrics.Factor * 108);
            this.northingList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 78, DisplayMetrics.Factor * 24);
            if (context.Group != ItemStorage.None)
            {
                this.northingList.Items.Add(Strings.Get(24458));
                this.northingList.Items.Add(Strings.Get(24467));
            }
            this.northingList.Items.Add(Strings.Get(24476));
            this.northingList.Items.Add(Strings.Get(24483));
            this.northingList.Items.Add(Strings.Get(24490));
            this.northingList.Items.Add(labelTexts[6]);
            this.northingList.Items.Add(labelTexts[7]);
            this.northingList.Items.Add(labelTexts[8]);
            this.northingList.Items.Add(labelTexts[9]);
            this.northingList.MaxListHeight = DisplayMetrics.Factor * 24 * 4;
            this.northingList.SelectedIndex = AmountToIndex(options.NorthingAmount);

            this.horizontalLabel = new CaptionLabel(true);
            this.horizontalLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * 146);
            this.horizontalLabel.Size = new Size(DisplayMetrics.Factor * 66, DisplayMetrics.Factor * 16);
            this.horizontalLabel.Text = Strings.Get(24504);

            this.horizontalList = new AmountComboBox();
            this.horizontalList.Location = new Point(DisplayMetrics.Factor * 72, DisplayMetrics.Factor * 142);
            this.horizontalList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 78, DisplayMetrics.Factor * 24);
            this.horizontalList.Items.Add(Strings.Get(24490));
            this.horizontalList.Items.Add(labelTexts[6]);
            this.horizontalList.Items.Add(labelTexts[7]);
            this.horizontalList.Items.Add(labelTexts[8]);
            this.horizontalList.Items.Add(labelTexts[9]);
            this.horizontalList.MaxListHeight = DisplayMetrics.Factor * 24 * 4;
            this.horizontalList.SelectedIndex = FixedAmountToIndex(options.HorizontalAmount);

            this.heightLabel = new CaptionLabel(true);
            this.heightLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * 180);
            this.heightLabel.Size = new Size(DisplayMetrics.Factor * 66, DisplayMetrics.Factor * 16);
            this.heightLabel.Text = Strings.Get(24511);

            this.heightList = new AmountComboBox();
            this.heightList.Location = new Point(DisplayMetrics.Factor * 72, DisplayMetrics.Factor * 176);
            this.heightList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 78, DisplayMetrics.Factor * 24);
            this.heightList.Items.Add(Strings.Get(24490));
            this.heightList.Items.Add(labelTexts[6]);
            this.heightList.Items.Add(labelTexts[7]);
            this.heightList.Items.Add(labelTexts[8]);
            this.heightList.Items.Add(labelTexts[9]);
            this.heightList.MaxListHeight = DisplayMetrics.Factor * 24 * 4;
            this.heightList.SelectedIndex = FixedAmountToIndex(options.HeightAmount);

            this.deformationLabel = new CaptionLabel(true);
            this.deformationLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * 214);
            this.deformationLabel.Size = new Size(DisplayMetrics.Factor * 66, DisplayMetrics.Factor * 16);
            this.deformationLabel.Text = Strings.Get(24518);

            this.deformationList = new AmountComboBox();
            this.deformationList.Location = new Point(DisplayMetrics.Factor * 72, DisplayMetrics.Factor * 210);
            this.deformationList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 78, DisplayMetrics.Factor * 24);
            this.deformationList.Items.Add(Strings.Get(24490));
            this.deformationList.Items.Add(labelTexts[6]);
            this.deformationList.Items.Add(labelTexts[7]);
            this.deformationList.Items.Add(labelTexts[8]);
            this.deformationList.Items.Add(labelTexts[9]);
            this.deformationList.MaxListHeight = DisplayMetrics.Factor * 24 * 4;
            this.deformationList.SelectedIndex = FixedAmountToIndex(options.DeformationAmount);

            this.lengthLabel = new CaptionLabel(true);
            this.lengthLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * 248);
            this.lengthLabel.Size = new Size(DisplayMetrics.Factor * 66, DisplayMetrics.Factor * 16);
            this.lengthLabel.Text = Strings.Get(24525);

            this.lengthList = new AmountComboBox();
            this.lengthList.Location = new Point(DisplayMetrics.Factor * 72, DisplayMetrics.Factor * 244);
            this.lengthList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 78, DisplayMetrics.Factor * 24);
            this.lengthList.Items.Add(Strings.Get(24490));
            this.lengthList.Items.Add(labelTexts[6]);
            this.lengthList.Items.Add(labelTexts[7]);
            this.lengthList.Items.Add(labelTexts[8]);
            this.lengthList.Items.Add(labelTexts[9]);
            this.lengthList.MaxListHeight = DisplayMetrics.Factor * 24 * 4;
            this.lengthList.SelectedIndex = FixedAmountToIndex(options.LengthAmount);

            int top = 278;

            if (ItemStorage.IsGroupThree(context.Group) ||
                    ItemStorage.IsGroupFour(context.Group))
            {
                this.lengthLabel.Visible = false;
                this.lengthList.Visible = false;
                top = top - 34;
                this.contentPanel.Height = this.contentPanel.Height - DisplayMetrics.Factor * 34;
            }

            this.horizontalScaleLabel = new CaptionLabel(true);
            this.horizontalScaleLabel.Location = new Point(DisplayMetrics.Factor * 6, DisplayMetrics.Factor * (top + 4));
            this.horizontalScaleLabel.Size = new Size(DisplayMetrics.Factor * 66, DisplayMetrics.Factor * 16);
            this.horizontalScaleLabel.Text = Strings.Get(24532);

            // Horizontal scale
            this.horizontalScaleList = new AmountComboBox();
            this.horizontalScaleList.Location = new Point(DisplayMetrics.Factor * 72, DisplayMetrics.Factor * top);
            this.horizontalScaleList.Size = new Size(moveableClient.Width - DisplayMetrics.Factor * 78, DisplayMetrics.Factor * 24);
            if (context.Group != ItemStorage.None)
            {
                this.horizontalScaleList.Items.Add(Strings.Get(24458));
                this.horizontalScaleList.Items.Add(Strings.Get(24467));
            }
            this.horizontalScaleList.Items.Add(Strings.Get(24476));
            this.horizontalScaleList.Items.Add(Strings.Get(24483));
            this.horizontalScaleList.Items.Add(Strings.Get(24490));
            this.horizontalScaleList.Items.Add(labelTexts[6]);
            this.horizontalScaleList.Items.Add(labelTexts[7]);
            this.horizontalScaleList.Items.Add(labelTexts[8]);
            this.horizontalScaleList.Items.Add(labelTexts[9]);
            this.horizontalScaleList.MaxListHeight = DisplayMetrics.Factor * 24 * 4;
            this.horizontalScaleList.SelectedIndex = AmountToIndex(options.HorizontalScaleAmount);

            this.contentPanel.Controls.Add(this.standardLabel);
            this.contentPanel.Controls.Add(this.standardList);
            this.contentPanel.Controls.Add(this.rotationLabel);
            this.contentPanel.Controls.Add(this.rotationList);
            this.contentPanel.Controls.Add(this.scaleLabel);
            this.contentPanel.Controls.Add(this.scaleList);
            this.contentPanel.Controls.Add(this.northingLabel);
            this.contentPanel.Controls.Add(this.northingList);
            this.contentPanel.Controls.Add(this.horizontalLabel);
            this.contentPanel.Controls.Add(this.horizontalList);
            this.contentPanel.Controls.Add(this.heightLabel);
            this.contentPanel.Controls.Add(this.heightList);
            this.contentPanel.Controls.Add(this.deformationLabel);
            this.contentPanel.Controls.Add(this.deformationList);
            this.contentPanel.Controls.Add(this.lengthLabel);
            this.contentPanel.Controls.Add(this.lengthList);
            this.contentPanel.Controls.Add(this.horizontalScaleLabel);
            this.contentPanel.Controls.Add(this.horizontalScaleList);
            touchPanel.Controls.Add(this.contentPanel);

            AttachTouchPanel(touchPanel);

            standardList.Focus();

            ResumeLayout();
        }

        private void OnOkClicked(Object sender, EventArgs e)
        {
            // Standard 2 can only be selected when three entries were added (group one or two).
            // Groups three and four offer only indexes 0 and 1.
            if (standardList.SelectedIndex == 2)
            {
                options.Standard = 2;
            }
            else if (standardList.SelectedIndex == 1)
            {
                options.Standard = 1;
            }
            else
            {
                options.Standard = 0;
            }
            // Rotation is read back by parsing the shown text. This only works while every
            // rotation entry is a number that matches options.Rotation.ToString() when the dialog
            // loads.
            options.Rotation = DisplayMetrics.ParseInt(rotationList.Text);
            // IndexToAmount applies the same group shift that AmountToIndex used to preselect
            // these three lists.
            options.ScaleAmount = IndexToAmount(scaleList.SelectedIndex);
            options.NorthingAmount = IndexToAmount(northingList.SelectedIndex);
            // These four lists use the five-entry mapping; an unselected list (-1) saves as 0.
            options.HorizontalAmount = IndexToFixedAmount(horizontalList.SelectedIndex);
            options.HeightAmount = IndexToFixedAmount(heightList.SelectedIndex);
            options.LengthAmount = IndexToFixedAmount(lengthList.SelectedIndex);
            options.DeformationAmount = IndexToFixedAmount(deformationList.SelectedIndex);
            options.HorizontalScaleAmount = IndexToAmount(horizontalScaleList.SelectedIndex);
            // The options are saved before the dialog closes, so the caller sees them already
            // stored.
            ItemStorage.Save(NavigationForm.Storage, options);
            // DialogResult is set before Close so the caller sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Gets the grid settings from the dialog
        /// </summary>
        /// <value>The new grid settings (the object is the same as given when this dialog was loaded)</value>
        public CurrencyOptions Options
        {
            // This is the same instance that was loaded in the constructor, changed in place by
            // OnOkClicked.
            get
            {
                // Returnerar resultatet från dialogen
                return options;
            }
        }

        /// <summary>
        /// Maps a saved amount to its entry in the full list: 50, 100, 200, 500, 1000, 2000, 5000
        /// and 10000 are entries 0 to 7, and any other amount goes to entry 8, the last one, which
        /// IndexToAmount saves back as 0.
        /// </summary>
        public short AmountToIndex(int amount)
        {
            short index;
            if (amount == 50)
            {
                index = 0;
            }
            else if (amount == 100)
            {
                index = 1;
            }
            else if (amount == 200)
            {
                index = 2;
            }
            else if (amount == 500)
            {
                index = 3;
            }
            else if (amount == 1000)
            {
                index = 4;
            }
            else if (amount == 2000)
            {
                index = 5;
            }
            else if (amount == 5000)
            {
                index = 6;
            }
            else if (amount == 10000)
            {
                index = 7;
            }
            else
            {
                index = 8;
            }

            // Without a group the 50 and 100 entries are not added, so every entry sits two places
            // earlier. For example, 1000 gives 4 - 2 = 2, and 50 or 100 is clamped to 0, which is
            // the 200 entry.
            if (context.Group == ItemStorage.None)
            {
                // The first two options are not listed.
                index -= 2;
                if (index < 0)
                {
                    index = 0;
                }
            }

            return index;
        }


        /// <summary>
        /// These lists always have five entries (1000, 2000, 5000, 10000, then the last entry). An
        /// amount that is not listed selects the last entry, which saves as 0.
        /// </summary>
        public short FixedAmountToIndex(int amount)
        {
            if (amount == 1000)
            {
                return 0;
            }
            else if (amount == 2000)
            {
                return 1;
            }
            else if (amount == 5000)
            {
                return 2;
            }
            else if (amount == 10000)
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }

        /// <summary>
        /// This is the inverse of AmountToIndex. The +2 shift must match the entries that are left
        /// out there, or a save would store a different amount than the one shown.
        /// </summary>
        public short IndexToAmount(int index)
        {
            if (context.Group == ItemStorage.None)
            {
                // Moves a shortened-list index back to the full list. For example, entry 0, which
                // is 200 without a group, becomes 2 and returns 200.
                index += 2;
            }

            if (index == 0)
            {
                return 50;
            }
            else if (index == 1)
            {
                return 100;
            }
            else if (index == 2)
            {
                return 200;
            }
            else if (index == 3)
            {
                return 500;
            }
            else if (index == 4)
            {
                return 1000;
            }
            else if (index == 5)
            {
                return 2000;
            }
            else if (index == 6)
            {
                return 5000;
            }
            else if (index == 7)
            {
                return 10000;
            }
            else
            {
                // The last entry and any index past it, including -1 when nothing is selected,
                // save as 0.
                return 0;
            }
        }
        /// <summary>
        /// Inverse of FixedAmountToIndex: entries 0 to 3 give 1000, 2000, 5000 and 10000, and entry
        /// 4, -1 or any other index gives 0.
        /// </summary>
        public short IndexToFixedAmount(int index)
        {
            if (index == 0)
            {
                return 1000;
            }
            else if (index == 1)
            {
                return 2000;
            }
            else if (index == 2)
            {
                return 5000;
            }
            else if (index == 3)
            {
                return 10000;
            }
            else
            {
                return 0;
            }
        }
    }
}
