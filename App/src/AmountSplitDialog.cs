/*
 * Lets the user pick one of three modes and edit a value split into a first amount plus a
 * mode-dependent offset, keeping a total field equal to their sum. The constructors load the
 * string table and read the element's current mode and code before building the dialog shell. The
 * field controls are created only when the form loads; there the total is seeded from the stored
 * code and the first amount is derived as total minus offset. Changing the mode fetches a new
 * offset from the element and recomputes the total. OK optionally writes the chosen mode and total
 * back to the element and the data source.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

#region Compact framework
using Resco.Controls.AdvancedComboBox;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;

using OpenNETCF.Drawing.Imaging;
#endregion

namespace App
{
    #region AmountSplitDialog
    internal sealed class AmountSplitDialog : ScreenBase
    {
        private Resco.Controls.CommonControls.TabControl mainTabs;
        private Resco.Controls.CommonControls.TabPage tab_page1;
        private GroupPanel small_cwindow;
        private CaptionLabel the_label_d;
        private AmountComboBox combobox1;
        private CaptionLabel the_label_a;
        private ValueField the_textbox_a;
        private CaptionLabel the_label_b;
        private ValueField the_textbox_b;
        private CaptionLabel the_label_e;
        private ValueField the_textbox_d;
        private PictureBox picturebox1;
        /// <summary>
        /// Its element supplies the starting mode and code, the offset for each mode, and receives
        /// both values on OK when updating is enabled.
        /// </summary>
        private ConnectionState FLabel_current;
        private DataSource dataSource;
        /// <summary>
        /// Holds the mode currently chosen in the combo box, not only the starting one;
        /// Combo_with_selection overwrites it and Ok_Click writes it back.
        /// </summary>
        private BindingMode2 the_old_attributes;

        /// <summary>
        /// Starting total, read from the element's code; it only takes effect when the form loads,
        /// so the NewLabel setter must run before Load to matter.
        /// </summary>
        private double the_new_label;
        /// <summary>
        /// When false, OK only closes the dialog and the caller reads NewLabel and Descriptor
        /// itself instead of having the element updated.
        /// </summary>
        private bool with_update;
        private string[] LabelTexts;
        public AmountSplitDialog(ConnectionState the_current, DataSource the_project, bool up)
        {
            with_update = up;

            FLabel_current = the_current;
            dataSource = the_project;

            Startup();
        }
        /// <summary>
        /// Same as the three-argument constructor with updating on OK enabled.
        /// </summary>
        public AmountSplitDialog(ConnectionState the_current, DataSource the_project)
        {
            with_update = true;

            FLabel_current = the_current;
            dataSource = the_project;

            Startup();
        }
        private void Startup()
        {
            // Must run before InitializeComponent, which reads entries 0 and 1 for the header and
            // OK button text.
            LabelTexts = ResourceStrings.GetStrings_for_language(155);
            the_old_attributes = FLabel_current.Element.Attributes.Descriptor;
            the_new_label = FLabel_current.Element.Attributes.Code;
            InitializeComponent();
        }
        public double NewLabel
        {
            // Reads the total field directly, so it needs the dialog to have loaded; before Load
            // the field has not been created yet.
            get
            {
                return ((IValueEditor)the_textbox_d).Value;
            }
            set
            {
                the_new_label = value;
            }
        }
        public BindingMode2 Descriptor
        {
            get
            {
                return the_old_attributes;
            }
            set
            {
                the_old_attributes = value;
            }
        }

        /// <summary>
        /// Writes both the mode and the total to the element, mirrors the total into the data
        /// source, then refreshes the project so the new values are shown.
        /// </summary>
        private void the_label_update(BindingMode2 mode, double value)
        {
            if (FLabel_current != null)
            {
                FLabel_current.Element.Attributes.Descriptor = mode;
                FLabel_current.Element.Attributes.Code = value;
                dataSource.CurrentValue = value;
                NavigationForm.Instance.Project.Refresh();
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = ScreenBase.DefaultBackground;

            HeaderText = LabelTexts[0];
            HasOkButton = true;
            FrameStyle = WindowStyle.Dialog;
            OkText = LabelTexts[1];
            CancelClicked += new EventHandler(this.Cancel_Click);
            OkClicked += new EventHandler(this.Ok_Click);
            AutoScrollContent = false;
            Rectangle _ = ContentBounds;
            tab_page1 = new Resco.Controls.CommonControls.TabPage();
            mainTabs = new Resco.Controls.CommonControls.TabControl();
            ((System.ComponentModel.ISupportInitialize)(mainTabs)).BeginInit();

            mainTabs.Location = new Point(0, _.Top);
            mainTabs.ToolbarSize = new Size(226, 0);
            mainTabs.Size = new Size(_.Width, _.Height);
            mainTabs.TabPages.Add(tab_page1);
            Controls.Add(mainTabs);

            ((System.ComponentModel.ISupportInitialize)(mainTabs)).EndInit();
            ResumeLayout();
            Load += new EventHandler(this.InitializeComponent_2);
        }
        /// <summary>
        /// Runs on Load, after the shell from InitializeComponent exists, so the field controls can
        /// be sized from the tab page's client area.
        /// </summary>
        private void InitializeComponent_2(object sender, EventArgs e)
        {
            CreateTabControls();

            ((IValueEditor)the_textbox_b).Value = FLabel_current.Element.GetOffset(the_old_attributes);
            ((IValueEditor)the_textbox_d).Value = the_new_label;
            ((IValueEditor)the_textbox_a).Value = ((IValueEditor)the_textbox_d).Value - ((IValueEditor)the_textbox_b).Value;

            // Selecting the stored mode in the combo box runs Combo_with_selection, which
            // refetches the offset, recomputes the total from the first amount and sets the
            // picture; a mode outside the three leaves the selection at -1 and none of this runs.
            label_opacity_update();
            the_textbox_a.Focus();
        }

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void Ok_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            if (with_update)
            {
                // Saves the mode last chosen in the combo box together with the current total;
                // with updating disabled nothing is written.
                the_label_update(the_old_attributes, ((IValueEditor)the_textbox_d).Value);
            }

            Close();
        }
        private void CreateTabControls()
        {
            // Create tab page controls
            Rectangle _ = tab_page1.ClientRectangle;

            small_cwindow = new GroupPanel();

            // Every size and position is multiplied by DisplayMetrics.Factor so the layout scales
            // with the display.
            small_cwindow.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            small_cwindow.Size = new Size(_.Width - 4 * DisplayMetrics.Factor, _.Height - 8 * DisplayMetrics.Factor);
            // From here on the rectangle is the group panel's client area, which the right-aligned
            // positions below are measured from.
            _ = small_cwindow.ClientRectangle;

            the_label_d = new CaptionLabel(true);
            the_label_d.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            the_label_d.Size = new Size(60 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            the_label_d.Text = LabelTexts[2];

            combobox1 = new AmountComboBox();
            // On small screens the combo box and fields are right-aligned: the combo starts 166
            // factors from the right edge and each field starts 96 factors from it, leaving a 6
            // factor margin.
            combobox1.Location = new Point(_.Width - 166 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            combobox1.Size = new Size(160 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            combobox1.Items.Add(LabelTexts[3]);
            combobox1.Items.Add(LabelTexts[4]);
            combobox1.Items.Add(LabelTexts[8]);
            // Starts with no selection so that label_opacity_update's later assignment counts as a
            // change and raises the selection handler.
            combobox1.SelectedIndex = -1;
            combobox1.SelectedIndexChanged += new EventHandler(this.Combo_with_selection);

            the_label_a = new CaptionLabel(true);
            the_label_a.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            the_label_a.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            the_label_a.Text = LabelTexts[5];

            the_textbox_a = new ValueField(the_label_a);
            the_textbox_a.Location = new Point(_.Width - 96 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            the_textbox_a.Size = new Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            the_textbox_a.InitialValue = NavigationForm.Instance.Settings.Session.Parameters.DefaultValue;
            ((IValueEditor)the_textbox_a).DataType = 3;

            // Both losing focus and text changes recompute the partner field, so the total is
            // rebuilt even if no TextChanged arrives.
            the_textbox_a.LostFocus += new EventHandler(this.com_box_OnTextChanged);
            the_textbox_a.TextChanged += new EventHandler(this.textbox_with_changes);
            the_label_b = new CaptionLabel(true);
            the_label_b.Location = new Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
            the_label_b.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            the_label_b.Text = LabelTexts[6];

            the_textbox_b = new ValueField(the_label_b);
            the_textbox_b.Location = new Point(_.Width - 96 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
            the_textbox_b.Size = new Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            the_textbox_b.InitialValue = NavigationForm.Instance.Settings.Session.Parameters.DefaultValue;
            ((IValueEditor)the_textbox_b).DataType = 3;
            // The offset comes only from the element via GetOffset, so the user cannot edit it.
            the_textbox_b.Enabled = false;

            the_label_e = new CaptionLabel(true);
            the_label_e.Location = new Point(6 * DisplayMetrics.Factor, 112 * DisplayMetrics.Factor);
            the_label_e.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            the_label_e.Text = LabelTexts[7];

            the_textbox_d = new ValueField(the_label_e);
            the_textbox_d.Location = new Point(_.Width - 96 * DisplayMetrics.Factor, 108 * DisplayMetrics.Factor);

            the_textbox_d.Size = new Size(90 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            the_textbox_d.InitialValue = NavigationForm.Instance.Settings.Session.Parameters.DefaultValue;
            ((IValueEditor)the_textbox_d).DataType = 3;

            the_textbox_d.LostFocus += new EventHandler(this.com_box_OnTextChanged);
            the_textbox_d.TextChanged += new EventHandler(this.textbox_with_changes);

            picturebox1 = new PictureBox();
            picturebox1.Size = new Size(110 * DisplayMetrics.Factor, 95 * DisplayMetrics.Factor);
            // On small screens the picture goes below the total field, starting one and a half
            // picture widths (165 factors) left of the right edge.
            picturebox1.Location = new Point(_.Width - picturebox1.Width - picturebox1.Width / 2, the_textbox_d.Bottom + 10 * DisplayMetrics.Factor);
            picturebox1.SizeMode = PictureBoxSizeMode.StretchImage;
            picturebox1.Tag = GroupPanel.SkipHitTest;

            if (!DisplayMetrics.IsSmallScreen)
            {
                // On larger screens all inputs share one left edge just right of the 90-factor
                // labels: 6 + 90 + 6 = 102 factors in.
                int _1 = the_label_a.Right + 6 * DisplayMetrics.Factor;

                combobox1.Location = new Point(_1, 6 * DisplayMetrics.Factor);

                // The combo box stretches from that shared edge to a 6 factor right margin instead
                // of keeping its fixed 160 width.
                combobox1.Size = new Size(_.Width - _1 - 6 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);

                the_textbox_a.Location = new Point(_1, 40 * DisplayMetrics.Factor);
                the_textbox_b.Location = new Point(_1, 74 * DisplayMetrics.Factor);
                the_textbox_d.Location = new Point(_1, 108 * DisplayMetrics.Factor);

                the_textbox_d.Tag = GroupPanel.SkipHitTest;

                // The picture moves to the right edge, level with the first amount field.
                picturebox1.Location = new Point(_.Width - picturebox1.Width - 6 * DisplayMetrics.Factor, the_textbox_a.Top);
            }
            small_cwindow.Controls.Add(the_label_d);
            small_cwindow.Controls.Add(combobox1);
            small_cwindow.Controls.Add(the_label_a);
            small_cwindow.Controls.Add(the_textbox_a);
            small_cwindow.Controls.Add(the_label_b);
            small_cwindow.Controls.Add(the_textbox_b);
            small_cwindow.Controls.Add(the_label_e);
            small_cwindow.Controls.Add(the_textbox_d);
            small_cwindow.Controls.Add(picturebox1);
            tab_page1.Controls.Add(small_cwindow);

            // Without control points the mode is locked to the first entry and only the first
            // amount is shown.
            if (!NavigationForm.Instance.Project.HasControlPoints)
            {
                combobox1.Enabled = false;
                the_label_b.Visible = false;
                the_textbox_b.Visible = false;
                the_label_e.Visible = false;
                the_textbox_d.Visible = false;
                combobox1.SelectedIndex = 0;
            }
        }
        private void label_opacity_update()
        {
            // Maps the mode to its combo index in the same order the items were added.
            switch (the_old_attributes)
            {
                default:
                    break;
                case BindingMode2.GEODETIC:
                    combobox1.SelectedIndex = 0;
                    break;
                case BindingMode2.PERSPECTIVE:
                    combobox1.SelectedIndex = 1;
                    break;
                case BindingMode2.ACADEMIC:
                    combobox1.SelectedIndex = 2;
                    break;
            }
        }
        private void textbox_with_changes(object this_sender, EventArgs e)
        {
            com_box_OnTextChanged(this_sender, e);
        }
        private void com_box_OnTextChanged(object this_sender, EventArgs e)
        {
            // Editing the first amount sets total = first + offset; for example, offset 5 and
            // first 100 give total 105.
            if (this_sender == (object)the_textbox_a)
            {
                // The handler is detached while the total is written, so that write does not come
                // back here and recompute the first amount. Removing a fresh delegate works
                // because delegates compare equal by target and method.
                the_textbox_d.TextChanged -= new EventHandler(this.textbox_with_changes);  // Disable editbox changes
                ((IValueEditor)the_textbox_d).Value = ((IValueEditor)the_textbox_a).Value + ((IValueEditor)the_textbox_b).Value;
                the_textbox_d.TextChanged += new EventHandler(this.textbox_with_changes);
                return;
            }
            else if (this_sender == (object)the_textbox_d)
            {
                // Editing the total does the reverse; with offset 5, typing 120 sets the first
                // amount to 115.
                the_textbox_a.TextChanged -= new EventHandler(this.textbox_with_changes);
                ((IValueEditor)the_textbox_a).Value = ((IValueEditor)the_textbox_d).Value - ((IValueEditor)the_textbox_b).Value;
                the_textbox_a.TextChanged += new EventHandler(this.textbox_with_changes);
            }
        }
        private void Combo_with_selection(object this_sender, EventArgs e)
        {
            // Only the first mode hides the offset and total fields; the other two show them.
            if (combobox1.SelectedIndex == 0)
            {
                the_old_attributes = BindingMode2.GEODETIC;
                ((IValueEditor)the_textbox_b).Value = FLabel_current.Element.GetOffset(the_old_attributes);
                the_label_b.Visible = false;
                the_textbox_b.Visible = false;
                the_label_e.Visible = false;
                the_textbox_d.Visible = false;
            }
            else if (combobox1.SelectedIndex == 1)
            {
                the_old_attributes = BindingMode2.PERSPECTIVE;
                ((IValueEditor)the_textbox_b).Value = FLabel_current.Element.GetOffset(the_old_attributes);
                the_label_b.Visible = true;
                the_textbox_b.Visible = true;
                the_label_e.Visible = true;
                the_textbox_d.Visible = true;
            }
            else if (combobox1.SelectedIndex == 2)
            {
                the_old_attributes = BindingMode2.ACADEMIC;
                ((IValueEditor)the_textbox_b).Value = FLabel_current.Element.GetOffset(the_old_attributes);
                the_label_b.Visible = true;
                the_textbox_b.Visible = true;
                the_label_e.Visible = true;
                the_textbox_d.Visible = true;
            }
            ((IValueEditor)the_textbox_d).Value = ((IValueEditor)the_textbox_a).Value + ((IValueEditor)the_textbox_b).Value;
            update_picture();

        }
        private void update_picture()
        {
            // The guard skips the update when the picture box has not been created yet.
            if (picturebox1 != null)
            {
                switch (the_old_attributes)
                {
                    default:
                        break;
                    case BindingMode2.GEODETIC:
                        picturebox1.Image = (Image)ImageResources4.GeodeticImage;
                        break;
                    case BindingMode2.PERSPECTIVE:
                    // Both non-first modes share one image.
                    case BindingMode2.ACADEMIC:
                        picturebox1.Image = (Image)ImageResources4.SplitImage;
                        break;
                }
            }
        }
    }
    #endregion
}
