/*
 * Builds a settings page with a name box and three stacked choice lists, then keeps those lists
 * chained. Choosing in the first list refills the second from ItemStorage for DirectionKind.Gamma.
 * Choosing in the second list refills the third, using the second list's text as the lookup key.
 * On creation, the saved host and path are preselected by walking that chain in order.
 */
namespace App {
    sealed partial class AudioOptionsForm: ScreenBase
    { 
        /// <summary>
        /// When create is false, nothing is built and the call only moves focus to the name box.
        /// </summary>
        void BuildLayout2(bool create)  
        { 
            if(create)
            {
                System.Drawing.Rectangle bounds = page.ClientRectangle;
                page.BackColor = ScreenBase.DefaultBackground;
                contentPanel = new GroupPanel();
                contentPanel.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, bounds.Top + 2 * DisplayMetrics.Factor);
                contentPanel.Size = new System.Drawing.Size(bounds.Width - 4 * DisplayMetrics.Factor, 156 * DisplayMetrics.Factor);
                // From here on, bounds is the panel's client area, so child widths follow the
                // panel and not the page. For example, with Factor 2 and a 300-pixel client width,
                // each combo is 300 - 176 = 124 pixels wide.
                bounds = contentPanel.ClientRectangle;
                titleLabel = new CaptionLabel(true);
                titleLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
                titleLabel.Size = new System.Drawing.Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                titleLabel.Text = captions[5];
                valueInput = new InputBox(titleLabel);
                valueInput.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                valueInput.Size = new System.Drawing.Size(bounds.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                valueInput.Text = "";
                primaryLabel = new CaptionLabel(true);
                primaryLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 62 * DisplayMetrics.Factor);
                primaryLabel.Size = new System.Drawing.Size(76 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                primaryLabel.Text = captions[6];
                primaryLabel.Enabled = isEditable;
                primaryCombo = new AmountComboBox();
                primaryCombo.Location = new System.Drawing.Point(82 * DisplayMetrics.Factor, 58 * DisplayMetrics.Factor);
                primaryCombo.Size = new System.Drawing.Size(bounds.Width - 88 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                // The first list gets a single fixed entry.
                int added = primaryCombo.Items.Add(captions[7]);
                primaryCombo.SelectedIndexChanged += new System.EventHandler(OnPrimaryChanged);
                primaryCombo.Enabled = isEditable;
                secondaryLabel = new CaptionLabel(true);
                secondaryLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 96 * DisplayMetrics.Factor);
                secondaryLabel.Size = new System.Drawing.Size(76 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                secondaryLabel.Text = captions[8];
                secondaryLabel.Enabled = isEditable;
                secondaryCombo = new AmountComboBox();
                secondaryCombo.Location = new System.Drawing.Point(82 * DisplayMetrics.Factor, 92 * DisplayMetrics.Factor);
                secondaryCombo.Size = new System.Drawing.Size(bounds.Width - 88 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                secondaryCombo.SelectedIndexChanged += new System.EventHandler(OnSecondaryChanged);
                secondaryCombo.Enabled = isEditable;
                tertiaryLabel = new CaptionLabel(true);
                tertiaryLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 130 * DisplayMetrics.Factor);
                tertiaryLabel.Size = new System.Drawing.Size(76 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                tertiaryLabel.Text = captions[9];
                tertiaryLabel.Enabled = isEditable;
                tertiaryCombo = new AmountComboBox();
                tertiaryCombo.Location = new System.Drawing.Point(82 * DisplayMetrics.Factor, 126 * DisplayMetrics.Factor);
                tertiaryCombo.Size = new System.Drawing.Size(bounds.Width - 88 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
                tertiaryCombo.Enabled = isEditable;
                // The controls must be added to the panel, and the panel to the page, before the
                // selections below. This way the chained handlers act on controls that are already
                // in place.
                contentPanel.Controls.Add(titleLabel);
                contentPanel.Controls.Add(valueInput);
                contentPanel.Controls.Add(primaryLabel);
                contentPanel.Controls.Add(primaryCombo);
                contentPanel.Controls.Add(secondaryLabel);
                contentPanel.Controls.Add(secondaryCombo);
                contentPanel.Controls.Add(tertiaryLabel);
                contentPanel.Controls.Add(tertiaryCombo);
                page.Controls.Add(contentPanel);
                valueInput.Text = pageData.Name;
                // This selection runs OnPrimaryChanged, which fills the second list and selects
                // its first entry. Without it, the host lookup below would search an empty list.
                primaryCombo.SelectedIndex = 0;
                int index = secondaryCombo.Items.IndexOf(defaultHost);
                if(index>= 0)
                {
                    // Selecting the saved host refills the third list for that host through
                    // OnSecondaryChanged. That refill must happen before the saved path is
                    // searched for in it.
                    secondaryCombo.SelectedIndex = index;
                    index = tertiaryCombo.Items.IndexOf(defaultPath);
                    if(index>= 0)
                    {
                        tertiaryCombo.SelectedIndex = index;  
                    } 
                }
                else if(secondaryCombo.Items.Count > 0)
                {
                    // When the saved host is not listed, the first entry is selected instead. If
                    // the second list is empty, it is left with no selection.
                    secondaryCombo.SelectedIndex = 0; 
                } 
            }
            // Runs on every call, so the name box gets focus whether or not the page was just
            // built.
            bool focused = valueInput.Focus();
        }
        /// <summary>
        /// Appends to the second list without clearing it, so callers clear it first.
        /// </summary>
        void FillSecondaryOptions(DirectionKind kind)
        {
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            ItemStorage.AddItemsForKind(kind, items);
            string item;
            foreach(string entry in items)
            {
                item = entry;
                int added = secondaryCombo.Items.Add(item);
            }
        }
        void OnPrimaryChanged(object sender,System.EventArgs e)
        {
            // Both lower lists are emptied before refilling, so entries from an earlier choice
            // never mix with new ones.
            secondaryCombo.Items.Clear();
            secondaryCombo.SelectedIndex = -1;
            tertiaryCombo.Items.Clear();
            tertiaryCombo.SelectedIndex = -1;

            // The second list is filled for DirectionKind.Gamma, whatever entry is chosen in the
            // first.
            FillSecondaryOptions(DirectionKind.Gamma);
            // If the lookup returns nothing, the second list stays empty with no selection. In
            // that case the third list stays empty too, because OnSecondaryChanged is not reached
            // from here.
            if(secondaryCombo.Items.Count>0)
            {
                secondaryCombo.Enabled = isEditable;
                secondaryCombo.SelectedIndex = 0;
            }
        } 
        void OnSecondaryChanged(object sender,System.EventArgs e)
        { 
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            // The key is the displayed text of the current second-list entry, not its index.
            ItemStorage.AddItemsForKey(DirectionKind.Gamma, secondaryCombo.Text, items);
            tertiaryCombo.Items.Clear();
            tertiaryCombo.SelectedIndex = -1;
           
            foreach(string entry in items)
            {
                int added = tertiaryCombo.Items.Add(entry);
            }
            // Selecting the first path only when one exists avoids an out-of-range index on an
            // empty list.
            if(tertiaryCombo.Items.Count>0)
            {
                tertiaryCombo.Enabled = isEditable;
                tertiaryCombo.SelectedIndex = 0;
            }
        } 
        /// <summary>
        /// The body is empty, so attaching this handler to an event has no effect.
        /// </summary>
        void OnIgnoredEvent(
            object sender,
            System.EventArgs e)
        {
          
        }
    }
}
