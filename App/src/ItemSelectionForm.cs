/*
 * Shows the records from an IEntryStore as a scrollable list, working in two modes kept in
 * m_bCollapsed. In the collapsed mode, activating a row stores its record in m_pResult and closes
 * the form with OK, and the left button cancels. The right button switches to the expanded mode.
 * There the selected row grows to show edit and delete buttons, the right button opens
 * ItemEditorForm to add a record, and the left button returns to the collapsed mode. OnRowAdding
 * builds rows on demand from m_lstCapL, which must stay in step with the list's rows and with the
 * store.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Resco.Controls.AdvancedList;

namespace App
{
	internal sealed class ItemSelectionForm : ScreenBase
	{
        private DateCellSet m_pCapLList;
        
        private DividerLine m_pHeaderTitleTemplate;
        private DividerLine m_pCompressedTemplate;
        private DividerLine m_pExpandedTemplate;
        
        private ImageCell m_pImageCell;
        private LabelCell m_pTextCell;
        private ButtonCell m_pEditButton;
        private ButtonCell m_pDeleteButton;

        /// <summary>
        /// True means selection mode, where activating a row closes the form; false means editing
        /// mode.
        /// </summary>
        bool m_bCollapsed = true;
        DataImporter m_pWork;
        IEntryStore m_pData;
        /// <summary>
        /// Row i of the list is built from entry i, so any addition or removal must be made here
        /// and in the list rows together.
        /// </summary>
        System.Collections.ArrayList m_lstCapL;

        /// <summary>
        /// Set only when a row is activated in the collapsed mode; it stays null when the form is
        /// cancelled.
        /// </summary>
        ExportRecord m_pResult = null;

        string[] m_aTexts;

        public ItemSelectionForm(DataImporter work, IEntryStore data)
        {
            m_bCollapsed = true;

            m_pWork = work;
            m_pData = data;
            m_lstCapL = m_pData.GetCapLList();

            m_pResult = null;
            // Must be loaded before InitializeComponent, which reads entries 0 to 3; the handlers
            // read entries up to 8, so at least nine are needed.
            m_aTexts = ResourceStrings.GetSentences(15);

            InitializeComponent();
        }

        /// <summary>
        /// Rows are 32*Factor high. The expanded template grows to 60*Factor, with its buttons at y
        /// = 32*Factor below the image and text, so with Factor 2 a selected row is 120 pixels and
        /// its buttons start at 64. The order of the templates fixes the indices 0, 1 and 2 that
        /// rows use for their normal, alternate and selected looks. The order of the cells fixes
        /// the indices OnButtonClick tests: image 0, text 1, edit 2, delete 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            
            this.LeftButton = m_aTexts[0];
            this.RightButton = m_aTexts[1];
            this.RightButtonVisible = true;
            this.LeftButtonClick += new System.EventHandler(this.LeftButton_Click);
            this.RightButtonClick += new System.EventHandler(this.RightButton_Click);
            
            Rectangle r = this.ClientArea;

            m_pImageCell = new ImageCell();
            m_pImageCell.Alignment = Alignment.TopLeft;
            m_pImageCell.AutoTransparent = true;
            if (DisplayMetrics.IsTablet)
            {
                m_pImageCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
            }
            else
            {
                m_pImageCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();
            }
            m_pImageCell.Location = new Point(2 * DisplayMetrics.Factor, 0);
            m_pImageCell.Size = new Size(32 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            m_pImageCell.AutoResize = true;
            m_pImageCell.CellSource.ColumnIndex = 0;

            m_pTextCell = new LabelCell();
            m_pTextCell.Alignment = Alignment.TopRight;
            m_pTextCell.Location = new Point(36 * DisplayMetrics.Factor, 0);
            m_pTextCell.Size = new Size(-1, 32 * DisplayMetrics.Factor);
            m_pTextCell.TextFont = DisplayMetrics.SmallFont;
            m_pTextCell.CellSource.ColumnIndex = 1;

            m_pEditButton = new ButtonCell();
            m_pEditButton.Location = new Point(36 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            m_pEditButton.CustomizeCell = true;
            m_pEditButton.Text = m_aTexts[2];
            m_pEditButton.Name = Strings.GetSentence(14351);
            DateCellSet.AddCellSmall(m_pEditButton);
            m_pEditButton.Visible = !m_bCollapsed;

            m_pDeleteButton = new ButtonCell();
            m_pDeleteButton.Location = new Point(106 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            m_pDeleteButton.CustomizeCell = true;
            m_pDeleteButton.Text = m_aTexts[3];
            m_pDeleteButton.Name = Strings.GetSentence(14366);
            DateCellSet.AddCellSmall(m_pDeleteButton);
            m_pDeleteButton.Visible = !m_bCollapsed;

            m_pHeaderTitleTemplate = new DividerLine();
            m_pHeaderTitleTemplate.CellTemplates.Add(m_pImageCell);
            m_pHeaderTitleTemplate.CellTemplates.Add(m_pTextCell);
            m_pHeaderTitleTemplate.GradientBackColor = DateCellSet.HeaderGradient;
            m_pHeaderTitleTemplate.Height = 32 * DisplayMetrics.Factor;
            m_pCompressedTemplate = m_pHeaderTitleTemplate.Copy();
            m_pCompressedTemplate.GradientBackColor = DateCellSet.AlternateGradient;

            m_pExpandedTemplate = m_pHeaderTitleTemplate.Copy();
            m_pExpandedTemplate.CellTemplates.Add(m_pEditButton);
            m_pExpandedTemplate.CellTemplates.Add(m_pDeleteButton);
            m_pExpandedTemplate.ForeColor = DateCellSet.SelectedForeColor;
            m_pExpandedTemplate.GradientBackColor = DateCellSet.SelectedGradient;
            if (!m_bCollapsed)
            {
                m_pExpandedTemplate.Height = 60 * DisplayMetrics.Factor;
            }

            this.m_pCapLList = new DateCellSet();
            m_pCapLList.Location = new Point(0, r.Top);
            m_pCapLList.Size = new Size(r.Width, r.Height);
            int nHeaderTitle = m_pCapLList.Templates.Add(m_pHeaderTitleTemplate);
            int nCompressed = m_pCapLList.Templates.Add(m_pCompressedTemplate);
            int nExpanded = m_pCapLList.Templates.Add(m_pExpandedTemplate);
            m_pCapLList.DelayLoad = true;
            m_pCapLList.RowAdding += new RowAddingEventHandler(OnRowAdding);
            m_pCapLList.ButtonClick += new ButtonEventHandler(OnButtonClick);
            m_pCapLList.CustomizeCell += new CustomizeCellEventHandler(OnCustomizeCell);
            
            this.Controls.Add(m_pCapLList);

            m_pCapLList.ExpectedRows = m_lstCapL.Count;
            m_pCapLList.LoadDataManually();

            this.ResumeLayout();

            this.Load += new System.EventHandler(this.ItemSelectionForm_Load);
        }

        /// <summary>
        /// Activation handling is attached only here, after InitializeComponent has already loaded
        /// the rows.
        /// </summary>
        private void ItemSelectionForm_Load(object sender, EventArgs e)
        {
            m_pCapLList.ActiveRowChanged += new System.EventHandler(this.OnActiveRowChanged);
        }

        public ExportRecord SelectedRecord
        {
            get
            {
                return m_pResult;
            }

            // Only scrolls to the first record whose Name matches; m_pResult is not changed, and a
            // null value or no match does nothing.
            set
            {
                if (value != null)
                {
                    ExportRecord pCapL;

                    for (int i = 0; i < m_lstCapL.Count; ++i)
                    {
                        pCapL = (ExportRecord)m_lstCapL[i];

                        if (pCapL.Name == value.Name)
                        {
                            int index = m_pCapLList.EnsureVisible(i);

                            break;
                        }
                    }
                }
            }
        }

        private void LeftButton_Click(object sender, EventArgs e)
        {
            if (m_bCollapsed == true)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else
            {
		        m_bCollapsed = true;
                RightButton = m_aTexts[4];

                m_pExpandedTemplate.Height = 32 * DisplayMetrics.Factor;
                m_pDeleteButton.Visible = false;
                m_pEditButton.Visible = false;

                // The rows are rebuilt so the smaller expanded template and the hidden buttons
                // take effect.
                int oldIndex = m_pCapLList.ActiveRowIndex;
                m_pCapLList.DataRows.Clear();
                m_pCapLList.ExpectedRows = m_lstCapL.Count;
                m_pCapLList.LoadDataManually();
                if (oldIndex >= 0)
                {
                    m_pCapLList.ActiveRowIndex = oldIndex + 1;
                    int index = m_pCapLList.EnsureVisible(m_pCapLList.ActiveRowIndex);
                }
                m_pCapLList.ActiveRowChanged += new System.EventHandler(this.OnActiveRowChanged);
            }
        }

        private void RightButton_Click(object sender, EventArgs e)
        {
            if (m_bCollapsed == true)
            {
                m_bCollapsed = false;
                RightButton = m_aTexts[5];

                m_pExpandedTemplate.Height = 60 * DisplayMetrics.Factor;
                m_pDeleteButton.Visible = true;
                m_pEditButton.Visible = true;

                // Detached before the reload so that in the expanded mode activating a row only
                // selects it and does not close the form; LeftButton_Click attaches it again.
                m_pCapLList.ActiveRowChanged -= new System.EventHandler(this.OnActiveRowChanged);

                m_pCapLList.DataRows.Clear();
                m_pCapLList.ExpectedRows = m_lstCapL.Count;
                m_pCapLList.LoadDataManually();
            }
            else
            {
                ItemEditorForm pDlg = new ItemEditorForm(m_pWork, m_pData);

                if (NavigationForm.ShowModal(pDlg) == DialogResult.OK)
                {
                    ExportRecord newCapL = new ExportRecord();

                    pDlg.GetCapL(newCapL);

                    m_pData.AddCapL(newCapL);

                    // The new record goes to the store, to m_lstCapL and to a new row with the
                    // same template indices as in OnRowAdding, which keeps all three in step.
                    int index = m_lstCapL.Add(newCapL);
                    Row row = new Row();
                    row.AlternateTemplateIndex = 1;
                    row.SelectedTemplateIndex = 2;
                    row.TemplateIndex = 0;
                    row.Tag = newCapL;
                    row.StringData = new string[] { GetCapLType(newCapL), newCapL.Name };
                    index = m_pCapLList.DataRows.Add(row);
                    m_pCapLList.ActiveRowIndex = row.Index;
                    index = m_pCapLList.EnsureVisible(row);
                }
                pDlg.Dispose();
            }
        }

        private void OnActiveRowChanged(object sender, EventArgs e)
        {
            if (m_pCapLList.bIgnoreActive == true)
            {
                return;
            }
            if (m_pCapLList.ActiveRowIndex >= 0)
            {
                // Rows get template 0 when created, so a row is skipped only if its TemplateIndex
                // has been set to the selected template 2.
                if (m_pCapLList.DataRows[m_pCapLList.ActiveRowIndex].TemplateIndex != 2)
                {
                    if (m_bCollapsed == true)
                    {
                        this.m_pCapLList.Refresh();
                        m_pResult = (ExportRecord)m_pCapLList.DataRows[m_pCapLList.ActiveRowIndex].Tag;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
        }

        private void OnButtonClick(object sender, CellEventArgs e)
        {
            ExportRecord pCL = (ExportRecord)e.DataRow.Tag;

            // Cell index 2 is the edit button and 3 is the delete button, following the order of
            // the expanded template's cells.
            if (e.CellIndex == 2)
            {
                ItemEditorForm pDlg = new ItemEditorForm(m_pWork, m_pData);

                pDlg.SetCapL(pCL);
                if (NavigationForm.ShowModal(pDlg) == DialogResult.OK)
                {
                    pDlg.GetCapL(pCL);
                    m_pData.CapLUpdate(pCL);
                }
                pDlg.Dispose();
            }
            else if (e.CellIndex == 3)
            {
                if (Logger.AskQuestion(m_aTexts[6] + DisplayMetrics.ErrorSeparator + pCL.Name) == DialogResult.Yes)
                {
                    // Removing from m_lstCapL and from the rows together keeps later rows matched
                    // to their entries; the store entry is then removed by name.
                    m_lstCapL.Remove(pCL);
				    m_pCapLList.DataRows.RemoveAt(e.RowIndex);

                    bool bOK = m_pData.RemoveCapL(pCL.Name);
                }
            }
        }

        private void OnCustomizeCell(object sender, CustomizeCellEventArgs e)
        {
            // Buttons are recognised by the names given to them in InitializeComponent. The edit
            // text depends on IsValid for each row, and the delete button is shown only for valid
            // records.
            if (e.Cell.Name == Strings.GetSentence(14351))
            {
                ExportRecord pCL = (ExportRecord)e.DataRow.Tag;
                if (pCL.IsValid)
                {
                    ((ButtonCell)e.Cell).Text = m_aTexts[7];
                }
                else
                {
                    ((ButtonCell)e.Cell).Text = m_aTexts[8];
                }
            }
            else if (e.Cell.Name == Strings.GetSentence(14366))
            {
                ExportRecord pCL = (ExportRecord)e.DataRow.Tag;
                e.Cell.Visible = pCL.IsValid;
            }
        }

        private void OnRowAdding(object sender, RowAddingEventArgs e)
        {
            // With DelayLoad and ExpectedRows set to the list count, the list asks for rows as
            // they are needed; an index past the end cancels the row.
            if (e.RowIndex < m_lstCapL.Count)
            {
                ExportRecord pCL = (ExportRecord)m_lstCapL[e.RowIndex];

                e.Row = new Row();
                e.Row.AlternateTemplateIndex = 1;
                e.Row.SelectedTemplateIndex = 2;
                e.Row.TemplateIndex = 0;
                e.Row.Tag = pCL;
                e.Row.StringData = new string[] 
                    { 
                        GetCapLType(pCL) , 
                        pCL.Name
                    };
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Gives the column 0 value used by the image cell, choosing one of four sentences by
        /// device type and IsValid.
        /// </summary>
        private string GetCapLType(ExportRecord cl)
        {
            if (DisplayMetrics.IsTablet == true)
            {
                if (cl.IsValid)
                {
                    return Strings.GetSentence(14399);
                }
                else
                {
                    return Strings.GetSentence(14404);
                }
            }
            else
            {
                if (cl.IsValid)
                {
                    return Strings.GetSentence(14409);
                }
                else
                {
                    return Strings.GetSentence(6462);
                }
            }
        }
    }
}
