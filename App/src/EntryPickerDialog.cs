/*
 * A modal dialog that lists stored entries of a chosen group, either to pick one or, after OK
 * switches modes, to create, edit and delete them. Entries are loaded from the store when the
 * group combo changes and handed to the list row by row through the row-adding callback. The
 * selectMode flag decides what a row tap means and how tall the selected row is, and OK and Back
 * switch between the two modes. The picked entry is exposed through SelectedEntry once the dialog
 * closes with OK.
 */
namespace App
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Collections;

	internal sealed class EntryPickerDialog : ScreenBase
	{
		private BrushStyle headerPanel;
		private Resco.Controls.CommonControls.TransparentLabel
 groupLabel;
		private AmountComboBox groupComboBox;
		private DateCellSet entryList;
		private DividerLine rowTemplate;
		private Resco.Controls.AdvancedList.ImageCell
 iconCell;
		private LabelCell titleCell;
		private LabelCell detailCell;
		private Resco.Controls.AdvancedList.ButtonCell
 editButtonCell;
		private Resco.Controls.AdvancedList.ButtonCell
 deleteButtonCell;
		private DividerLine alternateTemplate;
		private DividerLine selectedTemplate;
		/// <summary>
		/// True while a row tap picks and closes; false while rows show edit and delete buttons.
		/// </summary>
		private bool selectMode = true;

		private DataImporter dataSource;
		private IEntryStore store;
		/// <summary>
		/// Entries of the current group, in row order; HandleRowAdding reads rows from it by index.
		/// </summary>
		private System.Collections.ArrayList entries;
		private PatternData selectedEntry;

		// translate
		private string[] labels;

		public EntryPickerDialog(DataImporter importer, IEntryStore entryStore)
		{
			dataSource = importer;
			store = entryStore;
			// Left null until a group is chosen, so the load at the end of InitializeComponent
			// adds no rows.
			entries = null;
			selectedEntry = null;

			// Must run before InitializeComponent, which reads labels 0 to 4.
			labels = ResourceStrings.LoadLabels(10);

			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            this.SuspendLayout();
            this.Title = this.labels[0];
            this.OkButtonText = this.labels[1];
            this.OkButtonEnabled = true;
            base.BackClick += HandleBackClick;
            base.OkClick += HandleOkClick;

            Rectangle bounds = this.ContentBounds;

            this.headerPanel = new BrushStyle();
            this.headerPanel.Location = new System.Drawing.Point(0, bounds.Top);
            this.headerPanel.Size = new System.Drawing.Size(bounds.Width,
				32 * DisplayMetrics.Factor);
			this.headerPanel.BackColor = ThemeColors.HeaderBackColor;
			
			//
			//			
			this.groupLabel = new Resco.Controls.CommonControls.TransparentLabel();
			this.groupLabel.Location = new System.Drawing.Point(
				4 * DisplayMetrics.Factor,
				5 * DisplayMetrics.Factor);
			this.groupLabel.Size = new System.Drawing.Size(
				96 * DisplayMetrics.Factor,
				16 * DisplayMetrics.Factor);			
			this.groupLabel.Text = this.labels[2];
			this.groupLabel.Font = DisplayMetrics.HeaderFont;
			this.groupLabel.ForeColor = Color.White;

			//
			//
			this.groupComboBox = new AmountComboBox();
			this.groupComboBox.Size = new System.Drawing.Size(
				bounds.Width - 104 * DisplayMetrics.Factor,
				24 * DisplayMetrics.Factor);
			this.groupComboBox.Location = new System.Drawing.Point(
				100 * DisplayMetrics.Factor,
				4 * DisplayMetrics.Factor);
			this.groupComboBox.SelectedIndexChanged += HandleGroupChanged;
			this.groupComboBox.MaxListHeight = 24 * DisplayMetrics.Factor * 6;

			this.headerPanel.Controls.Add(this.groupLabel);
			this.headerPanel.Controls.Add(this.groupComboBox);
			
			//
			//
			this.iconCell = new Resco.Controls.AdvancedList.ImageCell();
			this.iconCell.Alignment = Resco.Controls.AdvancedList.Alignment.Top;
			this.iconCell.AutoTransparent = true;

			if (DisplayMetrics.IsHighResolution)
				this.iconCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
			else
				this.iconCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();
				
			this.iconCell.Location = new Point(
				2 * DisplayMetrics.Factor,
				2 * DisplayMetrics.Factor);
			this.iconCell.Size = new Size(
				32 * DisplayMetrics.Factor,
				32 * DisplayMetrics.Factor);
			this.iconCell.AutoResize = true;
			this.iconCell.CellSource.ColumnIndex = 0;

			//
			//
			this.titleCell = new LabelCell();
			this.titleCell.Alignment = Resco.Controls.AdvancedList.Alignment.Bottom;
			this.titleCell.Location = new Point(
				36 * DisplayMetrics.Factor, 0);
			this.titleCell.Size = new Size(-1, 20 * DisplayMetrics.Factor);
			this.titleCell.TextFont = DisplayMetrics.TitleFont;
			this.titleCell.CellSource.ColumnIndex = 1;
			//
			//
			this.detailCell = new LabelCell();
			this.detailCell.Alignment = Resco.Controls.AdvancedList.Alignment.Bottom;
			this.detailCell.Location = new System.Drawing.Point(
				36 * DisplayMetrics.Factor,
				18 * DisplayMetrics.Factor);
			this.detailCell.Size = new System.Drawing.Size(
				-1,
				14 * DisplayMetrics.Factor);
			this.detailCell.TextFont = DisplayMetrics.DetailFont;
			this.detailCell.CellSource.ColumnIndex = 2;
			//
			//
			this.editButtonCell = new Resco.Controls.AdvancedList.ButtonCell();
			this.editButtonCell.Location = new System.Drawing.Point(
				36 * DisplayMetrics.Factor,
				36 * DisplayMetrics.Factor);
			this.editButtonCell.CustomizeCell = true;
			this.editButtonCell.Name = Strings.Get(14351);
			this.editButtonCell.Text = this.labels[3];
			DateCellSet.StyleButtonCell(this.editButtonCell);
			this.editButtonCell.Visible = !selectMode;

			//
			//
			this.deleteButtonCell = new Resco.Controls.AdvancedList.ButtonCell();
			this.deleteButtonCell.Location = new System.Drawing.Point(
				106 * DisplayMetrics.Factor,
				36 * DisplayMetrics.Factor);
			this.deleteButtonCell.CustomizeCell = true;
			this.deleteButtonCell.Name = Strings.Get(14366);
			this.deleteButtonCell.Text = this.labels[4];
			DateCellSet.StyleButtonCell(this.deleteButtonCell);
			this.deleteButtonCell.Visible = !this.selectMode;
			//
			//
			this.rowTemplate = new DividerLine();
			this.rowTemplate.CellTemplates.Add(this.iconCell);
			this.rowTemplate.CellTemplates.Add(this.titleCell);
			this.rowTemplate.CellTemplates.Add(this.detailCell);
			this.rowTemplate.GradientBackColor = DateCellSet.NormalBackColor;
			this.rowTemplate.Height = 36 * DisplayMetrics.Factor;
			this.alternateTemplate = this.rowTemplate.CreatePressedRowTemplate();
			this.alternateTemplate.GradientBackColor = DateCellSet.AlternateBackColor;
			this.selectedTemplate = this.rowTemplate.CreatePressedRowTemplate();
			this.selectedTemplate.CellTemplates.Add(this.editButtonCell);
			this.selectedTemplate.CellTemplates.Add(this.deleteButtonCell);
			this.selectedTemplate.ForeColor = DateCellSet.SelectedForeColor;
			this.selectedTemplate.GradientBackColor = DateCellSet.SelectedBackColor;
			if (!this.selectMode)
				this.selectedTemplate.Height = 64 * DisplayMetrics.Factor;
			//
			//
			this.entryList = new DateCellSet();
			this.entryList.Location = new Point(0, headerPanel.Bottom);
			this.entryList.Size = new Size(bounds.Width, bounds.Height - this.headerPanel.Height);
			this.entryList.Templates.Add(this.rowTemplate);
			this.entryList.Templates.Add(this.alternateTemplate);
			this.entryList.Templates.Add(this.selectedTemplate);
			this.entryList.DelayLoad = true;
			this.entryList.RowAdding += HandleRowAdding;
			this.entryList.ButtonClick += HandleButtonClick;
			this.entryList.CustomizeCell += HandleCustomizeCell;
			this.entryList.ActiveRowChanged += HandleActiveRowChanged;

			base.Controls.Add(this.headerPanel);
			base.Controls.Add(this.entryList);
			this.Load += HandleLoad;

			if (entries != null)			
				this.entryList.ExpectedRows = entries.Count;
			this.entryList.LoadDataManually();
			this.ResumeLayout();
		}
		#endregion

		private void HandleLoad(object sender, EventArgs e)
		{
			LoadGroups();
		}

		/// <summary>
		/// In select mode Back cancels the dialog; in edit mode it returns to select mode and
		/// rebuilds the rows.
		/// </summary>
		private void HandleBackClick(object sender, EventArgs e)
		{
			if (selectMode)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			this.selectMode = true;
			this.OkButtonText = this.labels[5];

			this.selectedTemplate.Height = 36 * DisplayMetrics.Factor;
			this.deleteButtonCell.Visible = false;
			this.editButtonCell.Visible = false;

			// The active row index is kept so the rebuilt list can scroll back to it.
			int i = this.entryList.ActiveRowIndex;		
			this.entryList.DataRows.Clear();			
			this.entryList.ExpectedRows = entries.Count;
			this.entryList.LoadDataManually();	
			if (i >= 0)
				this.entryList.EnsureVisible(i);
			// Re-attaches the handler that HandleOkClick detached when entering edit mode, so a
			// tap picks again.
			this.entryList.ActiveRowChanged += HandleActiveRowChanged;
		}

		private void HandleOkClick(object sender, EventArgs e)
		{
			if (selectMode)
			{
				// Entering edit mode detaches the row-change handler so selecting a row shows its
				// buttons instead of closing.
				this.selectMode = false;
				this.OkButtonText = this.labels[6];

				this.selectedTemplate.Height = 64 * DisplayMetrics.Factor;
				this.deleteButtonCell.Visible = true;
				this.editButtonCell.Visible = true;

				this.entryList.ActiveRowChanged -= HandleActiveRowChanged;
				this.entryList.DataRows.Clear();
				this.entryList.ExpectedRows = entries.Count;
				this.entryList.LoadDataManually();
				return;
			}

			// create new
			EntryEditDialog form = new EntryEditDialog(dataSource, store, false);
			if (NavigationForm.ShowModal(form) == DialogResult.OK)
			{
				PatternData item = form.Entry;
				int i = entries.Add(item);
				Resco.Controls.AdvancedList.Row row = new Resco.Controls.AdvancedList.Row();
				row.AlternateTemplateIndex = 1;
				row.SelectedTemplateIndex = 2;
				row.TemplateIndex = 0;
				row.Tag = item;
				row.StringData = new string[] { GetIcon(item), GetDisplayName(item.Key), item.GetSummary(false) };
				this.entryList.DataRows.Add(row);
				this.entryList.ActiveRowIndex = this.entryList.DataRows.Count - 1;
				this.entryList.EnsureVisible(this.entryList.ActiveRowIndex);
				store.Add(this.groupComboBox.Text, item);
			}		
			form.Dispose();
		}

		private void HandleGroupChanged(object sender, EventArgs e)
		{
			this.entryList.BeginUpdate();			
			this.entryList.DataRows.Clear();
			// ExpectedRows and LoadDataManually then pull the new group's rows through
			// HandleRowAdding.
			entries = store.GetEntries(this.groupComboBox.Text);
			this.entryList.EndUpdate();			
			this.entryList.ExpectedRows = entries.Count;
			this.entryList.LoadDataManually();	

			bool focused = this.entryList.Focus();
		}

		private void HandleButtonClick(object sender, Resco.Controls.AdvancedList.CellEventArgs e)
		{
			PatternData item = (PatternData)e.DataRow.Tag;

			// Cell index 3 is handled as edit and 4 as delete.
			if (e.CellIndex == 3)
			{
				// change
				EntryEditDialog form = new EntryEditDialog(dataSource, store, false);
                form.Entry = item;
                if (NavigationForm.ShowModal(form) == DialogResult.OK)
				{
					// Copies the edited values onto the same object held in entries and the row
					// tag; the row's strings are then assigned back to show the new name and
					// summary.
					item.CopyFrom(form.Entry);
					string[] s = e.DataRow.StringData;
					s[1] = GetDisplayName(item.Key);
					s[2] = item.GetSummary(false);
					e.DataRow.StringData = s;		
					store.Update(this.groupComboBox.Text, item);
				}
                form.Dispose();
				return;			
			}
			if (e.CellIndex == 4)
			{			
				// delete
				if (Logger.AskQuestion(this.labels[7] + DisplayMetrics.ErrorSeparator + GetDisplayName(item.Key)) == DialogResult.Yes)
				{					
					// The entry is removed from entries, the list and the store in turn, keeping
					// all three in step.
					entries.Remove(item);

					this.entryList.DataRows.RemoveAt(e.RowIndex);
					bool removed = store.Remove(this.groupComboBox.Text, item.Key);
				}
			}
		}

		private void HandleActiveRowChanged(object sender, System.EventArgs e)
		{
            if (this.entryList.IsUpdating)
                return;

			if (this.entryList.ActiveRowIndex >= 0)
			{
				// A tap on a row that isn't using the selected template, in select mode, picks its
				// entry and closes with OK.
				if (this.entryList.DataRows[this.entryList.ActiveRowIndex].TemplateIndex != 2 
					&& this.selectMode)
				{
					// selecting
					this.entryList.Refresh();
					selectedEntry = (PatternData)this.entryList.DataRows[this.entryList.ActiveRowIndex].Tag;
					this.DialogResult = DialogResult.OK;
					this.Close();
					return;
				}
			}
		}


		private void HandleRowAdding(object sender, Resco.Controls.AdvancedList.RowAddingEventArgs e)
		{
			// Cancelling when entries is null or the index passes its count ends the delayed load.
			if (entries != null)
			{
				if (e.RowIndex < entries.Count)
				{
					PatternData item = (PatternData)entries[e.RowIndex];

					e.Row = new Resco.Controls.AdvancedList.Row();
					e.Row.SelectedTemplateIndex = 2;
					e.Row.AlternateTemplateIndex = 1;
					e.Row.TemplateIndex = 0;
					e.Row.Tag = item;
					e.Row.StringData = new string[] { GetIcon(item), GetDisplayName(item.Key), item.GetSummary(false) };
				
					return;
				}	
			}		
			e.Cancel = true;
		}

		private void HandleCustomizeCell(object sender, Resco.Controls.AdvancedList.CustomizeCellEventArgs e)
		{
			// Buttons are told apart by the names given in InitializeComponent; the edit text
			// follows IsActive and delete shows only for active entries.
			if (e.Cell.Name == Strings.Get(14351))
			{
				PatternData item = (PatternData)e.DataRow.Tag;
				if (item.IsActive)
					((Resco.Controls.AdvancedList.ButtonCell)e.Cell).Text = labels[8];	
				else
					((Resco.Controls.AdvancedList.ButtonCell)e.Cell).Text = labels[9];				
				return;
			}
			if (e.Cell.Name == Strings.Get(14366))
			{
				PatternData item = (PatternData)e.DataRow.Tag;
				((Resco.Controls.AdvancedList.ButtonCell)e.Cell).Visible = item.IsActive;
			}
		}

		private void LoadGroups()
		{
			// fill lists/combos
			ArrayList groups = store.GetGroups();
			for (int i = 0; i < groups.Count; i++)
				this.groupComboBox.Items.Add(groups[i]);
			// The default group is put first when missing, so setting index 0 selects it and loads
			// its entries through HandleGroupChanged.
			if (this.groupComboBox.Items.IndexOf(PatternData.DefaultGroup) < 0)
				this.groupComboBox.Items.Insert(0, PatternData.DefaultGroup);
			if (this.groupComboBox.Items.Count > 0)
				this.groupComboBox.SelectedIndex = 0;
			else
				this.groupComboBox.Enabled = false;
			this.OkButtonEnabled = (this.groupComboBox.Items.Count > 0);
		}

		/// <summary>
		/// Picks one of four icon strings by resolution and active state; it becomes column 0,
		/// which the icon cell reads.
		/// </summary>
		private string GetIcon(PatternData item)
		{
			if (DisplayMetrics.IsHighResolution)
			{
				if (item.IsActive)
				{
					return Strings.Get(14379);
				}
				return Strings.Get(14384);
			}
			if (item.IsActive)
			{
				return Strings.Get(14389);
			}
			return Strings.Get(14394);
		}

		/// <summary>
		/// Shows only the text after the first '@': "abc@def" gives "def", and a key without '@' is
		/// returned whole.
		/// </summary>
		private string GetDisplayName(string key)
		{
			int i = key.IndexOf('@');
			if (i >= 0)
				return key.Substring(i+1);
			return key;
		}

		/// <summary>
		/// Null unless the dialog closed by picking a row.
		/// </summary>
		public PatternData SelectedEntry
		{ 
			get { return selectedEntry; } 
		}

	}
}
