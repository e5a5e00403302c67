/*
 * Builds the first tab page: a group panel inside a scroll panel holds a mode combo box, two curve
 * series pickers, two distance fields, an angle editor, an option check box and an item list view.
 * Every offset and size is scaled by DisplayMetrics.Factor. Edit events go to page handlers, and
 * the list view calls back into the page for selection drawing, range checks and index lookups. On
 * wide screens the label and editor columns are recomputed. The combo box index is set only after
 * every control has been added, so any handler it raises sees the finished layout.
 */
namespace App {
    internal sealed partial class ConfigurationPage : ScreenBase {
        private void BuildLayout3() {
            System.Drawing.Rectangle bounds = firstTabPage.ClientRectangle;
            firstTabPage.BackColor = ScreenBase.DefaultBackground;
            // The scroll panel takes the tab's client rectangle and is added to the tab before
            // anything is placed inside it.
            scrollPanel = base.CreateScrollPanel(bounds);
            firstTabPage.Controls.Add(scrollPanel);
            groupPanel = new GroupPanel();
            // With Factor 2, the panel starts 4 px from the left and top edges, is 8 px narrower
            // than the tab and is 486 px tall.
            groupPanel.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, bounds.Top + 2 * DisplayMetrics.Factor);
            groupPanel.Size = new System.Drawing.Size(bounds.Width - 4 * DisplayMetrics.Factor, 243 * DisplayMetrics.Factor);
            // From here on, bounds is the group panel's client area, so the widths below are
            // measured against the panel, not the tab.
            bounds = groupPanel.ClientRectangle;
            modeLabel = new CaptionLabel(true);
            modeLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            modeLabel.Size = new System.Drawing.Size(58 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            modeLabel.Text = texts[16];
            comboBox = new AmountComboBox();
            comboBox.Location = new System.Drawing.Point(64 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            comboBox.Size = new System.Drawing.Size(bounds.Width - 70 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // The four items come from texts 17 to 20. Their order fixes the index seen by
            // OnComboIndexChanged.
            comboBox.Items.Add(texts[17]);
            comboBox.Items.Add(texts[18]);
            comboBox.Items.Add(texts[19]);
            comboBox.Items.Add(texts[20]);
            comboBox.SelectedIndexChanged += new System.EventHandler(OnComboIndexChanged);
            firstSeriesLabel = new CaptionLabel(true);
            firstSeriesLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            firstSeriesLabel.Size = new System.Drawing.Size(58 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            firstSeriesLabel.Text = texts[21];
            // Each series control gets its caption label at construction, alongside the shared
            // context.
            firstSeries = new CurveSeries(context, firstSeriesLabel);
            firstSeries.Location = new System.Drawing.Point(64 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            firstSeries.Size = new System.Drawing.Size(bounds.Width - 70 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // The first entry is preselected only when the project has at least one entry.
            // Otherwise the series keeps its own default.
            if (context.Project.Entries.Count > 0) {
                firstSeries.SelectedEntry = (EntryEventArgs)context.Project.Entries.GetAt(0);
            }
            firstSeries.Changed += new System.EventHandler(OnRangeChanged);
            firstSeries.Editable = true;
            secondSeriesLabel = new CaptionLabel(true);
            secondSeriesLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
            secondSeriesLabel.Size = new System.Drawing.Size(58 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            secondSeriesLabel.Text = texts[22];
            secondSeries = new CurveSeries(context, secondSeriesLabel);
            secondSeries.Location = new System.Drawing.Point(64 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
            secondSeries.Size = new System.Drawing.Size(bounds.Width - 70 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // The second series preselects the entry at index 2, so it needs at least three
            // entries. With two or fewer it is left unset.
            if (context.Project.Entries.Count > 2) {
                secondSeries.SelectedEntry = (EntryEventArgs)context.Project.Entries.GetAt(2);
            }
            secondSeries.Changed += new System.EventHandler(OnRangeChanged);
            secondSeries.Editable = true;
            startLabel = new CaptionLabel(true);
            // The start label and the angle label use the same y of 78 as the second series label,
            // so these rows occupy the same place in the panel.
            startLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
            startLabel.Size = new System.Drawing.Size(140 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            startLabel.Text = texts[23];
            startItem = new ValueField(startLabel);
            startItem.Location = new System.Drawing.Point(bounds.Width - 90 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
            startItem.Size = new System.Drawing.Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            startItem.Unit = NavigationForm.Instance.Context.Profile.Headings.DistanceUnit;
            ((IValueEditor)startItem).Decimals = (int)NavigationForm.Instance.Context.Profile.Precision.Distance;
            ((IValueEditor)startItem).Minimum = 0.001;
            ((IValueEditor)startItem).UseMinimum = true;
            ((IValueEditor)startItem).Value = 10d;
            // The start field's Validated event goes to OnEndItemChanged, the same handler that
            // endItem uses below.
            startItem.Validated += new System.EventHandler(OnEndItemChanged);
            angleLabel = new CaptionLabel(true);
            angleLabel.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
            angleLabel.Size = new System.Drawing.Size(140 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            angleLabel.Text = texts[24];
            angleEditor = new AngleIndicator(angleLabel);
            angleEditor.Location = new System.Drawing.Point(bounds.Width - 90 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
            angleEditor.Size = new System.Drawing.Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // Unit, format and direction all come from the profile headings, so the angle is shown
            // in the user's convention. It starts at 0.
            angleEditor.AngleUnit = NavigationForm.Instance.Context.Profile.Headings.AngleUnit;
            angleEditor.AngleFormat = NavigationForm.Instance.Context.Profile.Headings.AngleFormat;
            angleEditor.AngleDirection = NavigationForm.Instance.Context.Profile.Headings.AngleDirection;
            angleEditor.Decimals = (int)NavigationForm.Instance.Context.Profile.Precision.Angle;
            angleEditor.Value = 0d;
            // The angle editor's Validated event goes to OnStartItemChanged.
            angleEditor.Validated += new System.EventHandler(OnStartItemChanged);
            label = new CaptionLabel(true);
            label.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 112 * DisplayMetrics.Factor);
            label.Size = new System.Drawing.Size(140 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            label.Text = texts[25];
            endItem = new ValueField(label);
            endItem.Location = new System.Drawing.Point(bounds.Width - 90 * DisplayMetrics.Factor, 108 * DisplayMetrics.Factor);
            endItem.Size = new System.Drawing.Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            endItem.Unit = NavigationForm.Instance.Context.Profile.Headings.DistanceUnit;
            ((IValueEditor)endItem).Decimals = (int)NavigationForm.Instance.Context.Profile.Precision.Distance;
            ((IValueEditor)endItem).Minimum = 0d;
            ((IValueEditor)endItem).UseMinimum = true;
            ((IValueEditor)endItem).Value = 0d;
            endItem.Validated += new System.EventHandler(OnEndItemChanged);
            optionsBox = new Axis();
            optionsBox.Location = new System.Drawing.Point(6 * DisplayMetrics.Factor, 142 * DisplayMetrics.Factor);
            optionsBox.Size = new System.Drawing.Size(bounds.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            optionsBox.Text = texts[26];
            ((ICheckable)optionsBox).Checked = true;
            ((ICheckable)optionsBox).CheckedChanged += new System.EventHandler(OnOptionChanged);
            // The list view is built with the distance unit and the point caption from the page's
            // context profile.
            host = new ItemListView(context.Profile.Headings.DistanceUnit, context.Profile.Translations.PointCaption);
            host.ShowHeader = false;
            host.ShowGrid = false;
            host.Location = new System.Drawing.Point(DisplayMetrics.Factor, 172 * DisplayMetrics.Factor);
            host.Size = new System.Drawing.Size(bounds.Width - 2 * DisplayMetrics.Factor, 70 * DisplayMetrics.Factor);
            // The page supplies these four callbacks: selection rendering, range checking, and the
            // index and current-index lookups.
            host.SelectionRendering += new CallbackQueue(RenderSelection);
            host.RangeChecking += new ItemChangedHandler(CheckRange);
            host.IndexRequested += new IndexProvider(ReadIndex);
            host.CurrentIndexRequested += new IndexProvider(ReadCurrentIndex);
            host.MultiSelect = false;
            if (DisplayMetrics.Mode == DeviceModel.WideScreen) {
                // The inner width, less 12 Factor units, is split into thirds. Labels take one
                // third and editors the rest. For example, with width 300 and Factor 1, column is
                // 96, the combo's left edge is 6+96=102 and its width is 300-6-102=192. The option
                // box and the list view keep their original geometry.
                int column = (bounds.Width - 12 * DisplayMetrics.Factor) / 3;
                modeLabel.Width = column;
                comboBox.Left = modeLabel.Right;
                comboBox.Width = bounds.Width - 6 * DisplayMetrics.Factor - comboBox.Left;
                firstSeriesLabel.Width = modeLabel.Width;
                firstSeries.Left = comboBox.Left;
                firstSeries.Width = comboBox.Width;
                secondSeriesLabel.Width = modeLabel.Width;
                secondSeries.Left = comboBox.Left;
                secondSeries.Width = comboBox.Width;
                startLabel.Width = modeLabel.Width;
                startItem.Left = comboBox.Left;
                startItem.Width = comboBox.Width;
                angleLabel.Width = modeLabel.Width;
                angleEditor.Left = comboBox.Left;
                angleEditor.Width = comboBox.Width;
                label.Width = modeLabel.Width;
                endItem.Left = comboBox.Left;
                endItem.Width = comboBox.Width;
            }
            // Labels and editors are added in pairs, top to bottom.
            groupPanel.Controls.Add(modeLabel);
            groupPanel.Controls.Add(comboBox);
            groupPanel.Controls.Add(firstSeriesLabel);
            groupPanel.Controls.Add(firstSeries);
            groupPanel.Controls.Add(secondSeriesLabel);
            groupPanel.Controls.Add(secondSeries);
            groupPanel.Controls.Add(startLabel);
            groupPanel.Controls.Add(startItem);
            groupPanel.Controls.Add(angleLabel);
            groupPanel.Controls.Add(angleEditor);
            groupPanel.Controls.Add(label);
            groupPanel.Controls.Add(endItem);
            groupPanel.Controls.Add(optionsBox);
            groupPanel.Controls.Add(host);
            scrollPanel.Controls.Add(groupPanel);
            // The scroll panel is attached only after the group panel is inside it.
            base.AttachScrollPanel(scrollPanel);
            // This runs last, so any SelectedIndexChanged raised here reaches OnComboIndexChanged
            // with every control created and added.
            comboBox.SelectedIndex = 0;
        }
    }
}
