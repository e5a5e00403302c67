/*
 * Shows a dialog for creating or editing a PageEntry, prefilled from the entry when one is given.
 * The type combo box decides which rows are visible and how the source row is labelled. The choice
 * combo boxes sit on the same rows as the three parameter boxes and replace them through
 * visibility. OK checks the required fields and closes with DialogResult.OK only when they pass.
 * The caller then uses GetEntry to copy the field values into the entry.
 */
namespace App
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Resco.Controls.AdvancedComboBox;
    using Resco.Controls.CommonControls;

    internal sealed class EntryDialog : ScreenBase
    {
        private GroupPanel contentPanel;
        private CaptionLabel nameLabel;
        private InputBox nameBox;
        private CaptionLabel typeLabel;
        private AmountComboBox typeComboBox;
        private CaptionLabel sourceLabel;
        private InputBox sourceBox;
        private CaptionLabel parameter1Label;
        private InputBox parameter1Box;
        private CaptionLabel parameter2Label;
        private InputBox parameter2Box;
        private CaptionLabel parameter3Label;
        private InputBox parameter3Box;
        private CaptionLabel choice1Label;
        private AmountComboBox choice1ComboBox;
        private CaptionLabel choice2Label;
        private AmountComboBox choice2ComboBox;
        private CaptionLabel choice3Label;
        private AmountComboBox choice3ComboBox;
        private CaptionLabel extraLabel;
        private InputBox extraBox;
        /// <summary>
        /// Starts true and is cleared the first time the source hint is shown, so the hint appears
        /// at most once per dialog.
        /// </summary>
        private bool sourceHintPending;
        private PageEntry entry;
        /// <summary>
        /// Decides whether a fourth type item is added (IsGroupTwo) and whether the choice rows
        /// appear for type index 2 (IsGroupOne).
        /// </summary>
        private int itemGroup;
        /// <summary>
        /// Texts are read by fixed position, so the indexes used below depend on the order of
        /// resource set 0x2a.
        /// </summary>
        private string[] texts;

        /// <summary>
        /// A null entry means a new entry; GetEntry then creates one. The texts must be loaded
        /// before InitializeComponent, which reads them.
        /// </summary>
        public EntryDialog(PageEntry entry, int group)
        {
            this.sourceHintPending = true;
            this.entry = entry;
            this.itemGroup = group;
            this.texts = ResourceStrings.GetTexts(0x2a);
            this.InitializeComponent();
        }

        /// <summary>
        /// All positions and sizes are scaled by DisplayMetrics.Factor. A stored Choice value
        /// outside the item range falls back to index 0. The last call to the type handler applies
        /// the initial visibility, because setting SelectedIndex happens before the handler is
        /// attached.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Caption = this.texts[0];
            if (this.entry != null)
            {
                base.Subtitle = this.entry.Name;
            }
            base.ShowOkButton = true;
            base.OkButtonText = this.texts[1];
            base.Style = WindowStyle.Dialog;
            base.OkClick += new EventHandler(this.OnOk);
            Rectangle bounds = base.ClientBounds;
            this.BackColor = ScreenBase.DefaultBackground;
            TouchPanel touchPanel = base.CreateTouchPanel(bounds);
            base.Controls.Add(touchPanel);
            this.contentPanel = new GroupPanel();
            this.contentPanel.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            this.contentPanel.Size = new Size(bounds.Width - (4 * DisplayMetrics.Factor), 0x42 + (0xce * DisplayMetrics.Factor));
            bounds = this.contentPanel.ClientRectangle;
            this.nameLabel = new CaptionLabel(true);
            this.nameLabel.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            this.nameLabel.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.nameLabel.Text = this.texts[2];
            this.nameBox = new InputBox(this.nameLabel);
            this.nameBox.Location = new Point(0x5c * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            this.nameBox.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            if (this.entry != null)
            {
                this.nameBox.Text = this.entry.Name;
            }
            this.typeLabel = new CaptionLabel(true);
            this.typeLabel.Location = new Point(6 * DisplayMetrics.Factor, 0x2c * DisplayMetrics.Factor);
            this.typeLabel.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.typeLabel.Text = this.texts[10];
            this.typeComboBox = new AmountComboBox();
            this.typeComboBox.Location = new Point(0x5c * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            this.typeComboBox.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            this.typeComboBox.Items.Add(Strings.Get(0xae29));
            this.typeComboBox.Items.Add(Strings.Get(0xae34));
            this.typeComboBox.Items.Add(Strings.Get(0xae5d));
            if (ItemStorage.IsGroupTwo(this.itemGroup))
            {
                this.typeComboBox.Items.Add(Strings.Get(0xae80));
            }
            if (this.entry != null)
            {
                if (this.entry.Kind == EntryKind.Tertiary)
                {
                    this.typeComboBox.SelectedIndex = 2;
                }
                else if (this.entry.Kind == EntryKind.Secondary)
                {
                    this.typeComboBox.SelectedIndex = 1;
                }
                else if (this.entry.Kind == EntryKind.Extended)
                {
                    this.typeComboBox.SelectedIndex = 3;
                }
                else
                {
                    this.typeComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                this.typeComboBox.SelectedIndex = 0;
            }
            this.typeComboBox.SelectedIndexChanged += new EventHandler(this.TypeComboBox_SelectedIndexChanged);
            this.extraLabel = new CaptionLabel(true);
            this.extraLabel.Location = new Point(6 * DisplayMetrics.Factor, 0x4e * DisplayMetrics.Factor);
            this.extraLabel.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.extraLabel.Text = this.texts[0x12];
            this.extraLabel.Visible = false;
            this.extraBox = new InputBox();
            this.extraBox.Location = new Point(0x5c * DisplayMetrics.Factor, 0x4a * DisplayMetrics.Factor);
            this.extraBox.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            this.extraBox.Visible = false;
            if (this.entry != null)
            {
                this.extraBox.Text = this.entry.Extra;
            }
            this.sourceLabel = new CaptionLabel(true);
            this.sourceLabel.Location = new Point(6 * DisplayMetrics.Factor, 0x44 + (0x4e * DisplayMetrics.Factor));
            this.sourceLabel.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.sourceLabel.Text = this.texts[3];
            this.sourceBox = new InputBox(this.sourceLabel);
            this.sourceBox.Location = new Point(0x5c * DisplayMetrics.Factor, 0x44 + (0x4a * DisplayMetrics.Factor));
            this.sourceBox.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            if (this.entry != null)
            {
                this.sourceBox.Text = this.entry.Source;
            }
            this.sourceBox.InputMode = LabelKind.Numeric;
            this.sourceBox.GotFocus += new EventHandler(this.SourceBox_GotFocus);
            this.sourceBox.LostFocus += new EventHandler(this.SourceBox_LostFocus);
            this.parameter1Label = new CaptionLabel(true);
            this.parameter1Label.Location = new Point(6 * DisplayMetrics.Factor, 0x44 + (0x70 * DisplayMetrics.Factor));
            this.parameter1Label.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.parameter1Label.Text = this.texts[4];
            this.parameter1Box = new InputBox(this.parameter1Label);
            this.parameter1Box.Location = new Point(0x5c * DisplayMetrics.Factor, 0x44 + (0x6c * DisplayMetrics.Factor));
            this.parameter1Box.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            if (this.entry != null)
            {
                this.parameter1Box.Text = this.entry.Parameter1;
            }
            this.parameter1Box.InputMode = LabelKind.Numeric;
            this.parameter2Label = new CaptionLabel(true);
            this.parameter2Label.Location = new Point(6 * DisplayMetrics.Factor, 0x44 + (0x92 * DisplayMetrics.Factor));
            this.parameter2Label.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.parameter2Label.Text = this.texts[5];
            this.parameter2Box = new InputBox(this.parameter2Label);
            this.parameter2Box.Location = new Point(0x5c * DisplayMetrics.Factor, 0x44 + (0x8e * DisplayMetrics.Factor));
            this.parameter2Box.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            if (this.entry != null)
            {
                this.parameter2Box.Text = this.entry.Parameter2;
            }
            this.parameter3Label = new CaptionLabel(true);
            this.parameter3Label.Location = new Point(6 * DisplayMetrics.Factor, 0x44 + (0xb4 * DisplayMetrics.Factor));
            this.parameter3Label.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.parameter3Label.Text = this.texts[6];
            this.parameter3Box = new InputBox(this.parameter3Label);
            this.parameter3Box.Location = new Point(0x5c * DisplayMetrics.Factor, 0x44 + (0xb0 * DisplayMetrics.Factor));
            this.parameter3Box.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            if (this.entry != null)
            {
                this.parameter3Box.Text = this.entry.Parameter3;
            }
            this.choice1Label = new CaptionLabel(true);
            this.choice1Label.Location = new Point(6 * DisplayMetrics.Factor, 0x44 + (0x70 * DisplayMetrics.Factor));
            this.choice1Label.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.choice1Label.Text = this.texts[15];
            this.choice1Label.Visible = false;
            this.choice1ComboBox = new AmountComboBox();
            this.choice1ComboBox.Location = new Point(0x5c * DisplayMetrics.Factor, 0x44 + (0x6c * DisplayMetrics.Factor));
            this.choice1ComboBox.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            this.choice1ComboBox.Items.Add(Strings.Get(0xaea5));
            this.choice1ComboBox.Items.Add(Strings.Get(0xaeb2));
            this.choice1ComboBox.Visible = false;
            if ((this.entry != null) && (this.entry.Choice1 >= 0))
            {
                if (this.entry.Choice1 < this.choice1ComboBox.Items.Count)
                {
                    this.choice1ComboBox.SelectedIndex = this.entry.Choice1;
                }
                else
                {
                    this.choice1ComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                this.choice1ComboBox.SelectedIndex = 0;
            }
            this.choice2Label = new CaptionLabel(true);
            this.choice2Label.Location = new Point(6 * DisplayMetrics.Factor, 0x44 + (0x92 * DisplayMetrics.Factor));
            this.choice2Label.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.choice2Label.Text = this.texts[0x10];
            this.choice2Label.Visible = false;
            this.choice2ComboBox = new AmountComboBox();
            this.choice2ComboBox.Location = new Point(0x5c * DisplayMetrics.Factor, 0x44 + (0x8e * DisplayMetrics.Factor));
            this.choice2ComboBox.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            this.choice2ComboBox.Items.Add(Strings.Get(0xaec7));
            this.choice2ComboBox.Items.Add(Strings.Get(0x67f5));
            this.choice2ComboBox.Items.Add(Strings.Get(0x67fe));
            this.choice2ComboBox.Items.Add(Strings.Get(0x5f4c));
            this.choice2ComboBox.Items.Add(Strings.Get(0xaed0));
            this.choice2ComboBox.Visible = false;
            if ((this.entry != null) && (this.entry.Choice2 >= 0))
            {
                if (this.entry.Choice2 < this.choice2ComboBox.Items.Count)
                {
                    this.choice2ComboBox.SelectedIndex = this.entry.Choice2;
                }
                else
                {
                    this.choice2ComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                this.choice2ComboBox.SelectedIndex = 0;
            }
            this.choice3Label = new CaptionLabel(true);
            this.choice3Label.Location = new Point(6 * DisplayMetrics.Factor, 0x44 + (0xb4 * DisplayMetrics.Factor));
            this.choice3Label.Size = new Size(0x56 * DisplayMetrics.Factor, 0x10 * DisplayMetrics.Factor);
            this.choice3Label.Text = this.texts[0x11];
            this.choice3Label.Visible = false;
            this.choice3ComboBox = new AmountComboBox();
            this.choice3ComboBox.Location = new Point(0x5c * DisplayMetrics.Factor, 0x44 + (0xb0 * DisplayMetrics.Factor));
            this.choice3ComboBox.Size = new Size(bounds.Width - (0x62 * DisplayMetrics.Factor), 0x18 * DisplayMetrics.Factor);
            this.choice3ComboBox.Items.Add(Strings.Get(0xaedb));
            this.choice3ComboBox.Items.Add(Strings.Get(0xaef2));
            this.choice3ComboBox.Visible = false;
            if ((this.entry != null) && (this.entry.Choice3 >= 0))
            {
                if (this.entry.Choice3 < this.choice3ComboBox.Items.Count)
                {
                    this.choice3ComboBox.SelectedIndex = this.entry.Choice3;
                }
                else
                {
                    this.choice3ComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                this.choice3ComboBox.SelectedIndex = 0;
            }
            this.contentPanel.Controls.Add(this.nameLabel);
            this.contentPanel.Controls.Add(this.nameBox);
            this.contentPanel.Controls.Add(this.typeLabel);
            this.contentPanel.Controls.Add(this.typeComboBox);
            this.contentPanel.Controls.Add(this.extraLabel);
            this.contentPanel.Controls.Add(this.extraBox);
            this.contentPanel.Controls.Add(this.sourceLabel);
            this.contentPanel.Controls.Add(this.sourceBox);
            this.contentPanel.Controls.Add(this.parameter1Label);
            this.contentPanel.Controls.Add(this.parameter1Box);
            this.contentPanel.Controls.Add(this.parameter2Label);
            this.contentPanel.Controls.Add(this.parameter2Box);
            this.contentPanel.Controls.Add(this.parameter3Label);
            this.contentPanel.Controls.Add(this.parameter3Box);
            this.contentPanel.Controls.Add(this.choice1Label);
            this.contentPanel.Controls.Add(this.choice1ComboBox);
            this.contentPanel.Controls.Add(this.choice2Label);
            this.contentPanel.Controls.Add(this.choice2ComboBox);
            this.contentPanel.Controls.Add(this.choice3Label);
            this.contentPanel.Controls.Add(this.choice3ComboBox);
            touchPanel.Controls.Add(this.contentPanel);
            base.SetScrollContent(touchPanel);
            base.Load += new EventHandler(this.EntryDialog_Load);
            this.TypeComboBox_SelectedIndexChanged(null, null);
            base.ResumeLayout();
        }

        /// <summary>
        /// Removes every occurrence of one resource string from the source text when the box loses
        /// focus.
        /// </summary>
        private void SourceBox_LostFocus(object sender, EventArgs e)
        {
            this.sourceBox.Text = this.sourceBox.Text.Replace(Strings.Get(0xcea), "");
        }

        private void SourceBox_GotFocus(object sender, EventArgs e)
        {
            // The hint applies only to type index 2, and only while the box is still empty.
            if (this.typeComboBox.SelectedIndex == 2)
            {
                if ((this.sourceBox.Text.Length == 0) && this.sourceHintPending)
                {
                    this.sourceHintPending = false;
                    // Shows two texts joined by the display error separator as a single message.
                    Logger.ShowMessage(this.texts[11] + (DisplayMetrics.ErrorSeparator + this.texts[12]));
                }
            }
        }

        /// <summary>
        /// Source text is cleared when its format does not fit the new type. For example, "1.5" is
        /// cleared on switching to index 2, while "15" is cleared on switching to index 0 or 1.
        /// Index 3 keeps either form. The arguments are not used, so the call with nulls during
        /// setup is valid.
        /// </summary>
        private void TypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.typeComboBox.SelectedIndex == 2)
            {
                this.sourceLabel.Text = this.texts[13];
                if (this.sourceBox.Text.IndexOf('.') >= 0)
                {
                    this.sourceBox.Text = "";
                }
            }
            else if (this.typeComboBox.SelectedIndex == 3)
            {
                this.sourceLabel.Text = this.texts[0x13];
            }
            else
            {
                this.sourceLabel.Text = this.texts[3];
                if (this.sourceBox.Text.IndexOf('.') < 0)
                {
                    this.sourceBox.Text = "";
                }
            }
            this.parameter1Label.Visible = this.typeComboBox.SelectedIndex != 2;
            this.parameter1Box.Visible = this.typeComboBox.SelectedIndex != 2;
            this.parameter2Label.Visible = this.typeComboBox.SelectedIndex != 2;
            this.parameter2Box.Visible = this.typeComboBox.SelectedIndex != 2;
            this.parameter3Label.Visible = this.typeComboBox.SelectedIndex != 2;
            this.parameter3Box.Visible = this.typeComboBox.SelectedIndex != 2;
            this.extraLabel.Visible = this.typeComboBox.SelectedIndex == 3;
            this.extraBox.Visible = this.typeComboBox.SelectedIndex == 3;
            // Choice rows show only for index 2 in group one, on the rows the parameter boxes
            // leave empty.
            bool showChoices = (this.typeComboBox.SelectedIndex == 2) && ItemStorage.IsGroupOne(this.itemGroup);
            this.choice1Label.Visible = showChoices;
            this.choice1ComboBox.Visible = showChoices;
            this.choice2Label.Visible = showChoices;
            this.choice2ComboBox.Visible = showChoices;
            this.choice3Label.Visible = showChoices;
            this.choice3ComboBox.Visible = showChoices;
        }

        private void EntryDialog_Load(object sender, EventArgs e)
        {
            this.nameBox.Focus();
        }

        /// <summary>
        /// Checks run in a fixed order: name, then extra (index 3 only), then source, then
        /// parameter1 if visible. The first failure shows its message, focuses that field and
        /// leaves the dialog open.
        /// </summary>
        private void OnOk(object sender, EventArgs e)
        {
            if (this.nameBox.Text.Trim().Length == 0)
            {
                Logger.ShowMessage(this.texts[7]);
                this.nameBox.Focus();
            }
            else if ((this.extraBox.Text.Trim().Length == 0) && (this.typeComboBox.SelectedIndex == 3))
            {
                Logger.ShowMessage(this.texts[0x15]);
                this.extraBox.Focus();
            }
            else if (this.sourceBox.Text.Trim().Length == 0)
            {
                // The empty-source message depends on the selected type.
                if (this.typeComboBox.SelectedIndex == 2)
                {
                    Logger.ShowMessage(this.texts[14]);
                }
                else if (this.typeComboBox.SelectedIndex == 3)
                {
                    Logger.ShowMessage(this.texts[20]);
                }
                else
                {
                    Logger.ShowMessage(this.texts[8]);
                }
                this.sourceBox.Focus();
            }
            else if (this.parameter1Box.Visible && (this.parameter1Box.Text.Trim().Length == 0))
            {
                Logger.ShowMessage(this.texts[9]);
                this.parameter1Box.Focus();
            }
            else
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        /// <summary>
        /// Writes into the entry given to the constructor, or into a new one, and returns it. Every
        /// field is copied whatever its visibility, so values in hidden parameter or choice rows
        /// are saved too.
        /// </summary>
        public PageEntry GetEntry()
        {
            if (this.entry == null)
            {
                this.entry = new PageEntry();
            }
            this.entry.Name = this.nameBox.Text.Trim();
            if (this.typeComboBox.SelectedIndex == 2)
            {
                this.entry.Kind = EntryKind.Tertiary;
            }
            else if (this.typeComboBox.SelectedIndex == 3)
            {
                this.entry.Kind = EntryKind.Extended;
            }
            else if (this.typeComboBox.SelectedIndex == 1)
            {
                this.entry.Kind = EntryKind.Secondary;
            }
            else
            {
                this.entry.Kind = EntryKind.Default;
            }
            this.entry.Source = this.sourceBox.Text.Trim();
            this.entry.Parameter1 = this.parameter1Box.Text.Trim();
            this.entry.Parameter2 = this.parameter2Box.Text.Trim();
            this.entry.Parameter3 = this.parameter3Box.Text.Trim();
            this.entry.Choice1 = (short) this.choice1ComboBox.SelectedIndex;
            this.entry.Choice2 = (short) this.choice2ComboBox.SelectedIndex;
            this.entry.Choice3 = (short) this.choice3ComboBox.SelectedIndex;
            // Unlike the other text fields, Extra is stored without trimming.
            this.entry.Extra = this.extraBox.Text;
            return this.entry;
        }
    }
}
