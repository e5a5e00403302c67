using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;


namespace App
{
    public sealed class SelectionDialog : ScreenBase
    {
        public enum PickMode
        {
            Single,
            Multi
        }

        List<string> m_items;
        int m_selCount = 0;
        DateCellSet listPages;
        DividerLine labelOne;
        ImageCell iconCell;
        ImageCell imageCellHeader;
        LabelCell valueCellThree;
        DividerLine labelTwo;
        PickMode selMeth_;
        string[] LabelTexts = ResourceStrings.GetArray(157);

        public SelectionDialog(List<string> items, PickMode selMeth)
        {
            // Sorted into a new list, so the caller's list is never reordered; row indexes below
            // follow this sorted order.
            m_items = items.OrderBy(r => r).ToList();
            m_selCount = 0;

            selMeth_ = selMeth;

            InitializeComponent();
        }

        void InitializeComponent()
        {
            SuspendLayout();

            if (selMeth_ == PickMode.Single)
                Caption = LabelTexts[0];
            else if (selMeth_ == PickMode.Multi)
                Caption = LabelTexts[7];

            if (selMeth_ == PickMode.Single)
                LeftToolStack = LabelTexts[1];

            if (selMeth_ == PickMode.Multi)
                LeftToolStack = LabelTexts[8];

            LeftToolText = LabelTexts[2];
            EnableLeftTool = false;
            RightToolText = LabelTexts[3];
            EnableRightTool = true;

            LeftToolUpdated += new EventHandler(OnToolCancelChanges);
            RightToolUpdated += new EventHandler(OnToolConfirmChanges);
            OnSwitchedToForeground += new EventHandler(OnListViewEditFormShown);

            Rectangle r = ClientArea;

            // icon cell template 1
            iconCell = new ImageCell();
            iconCell.CellSource.ColumnIndex = 0;
            iconCell.Name = Strings.Get(1);

            iconCell.ImageList = IconGalleryForm.Instance.GetImages48List();
            iconCell.Location = new Point(4 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            iconCell.Size = new Size(24 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            iconCell.AutoResize = true;
            iconCell.AutoTransparent = true;

            // icon cell template 2
            imageCellHeader = new ImageCell();
            imageCellHeader.CellSource.ColumnIndex = 0;
            imageCellHeader.Name = Strings.Get(16);

            imageCellHeader.ImageList = IconGalleryForm.Instance.GetImages48List();
            imageCellHeader.Location = new Point(4 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            imageCellHeader.Size = new Size(24 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            imageCellHeader.AutoResize = true;
            imageCellHeader.AutoTransparent = true;

            // text cell template
            valueCellThree = new LabelCell();
            valueCellThree.Alignment = Alignment.MiddleLeft;
            valueCellThree.CellSource.ColumnIndex = 1;
            valueCellThree.Name = Strings.Get(37);
            valueCellThree.Location = new Point(32 * DisplayMetrics.Factor, 0);
            valueCellThree.Size = new Size(-1, 32 * DisplayMetrics.Factor);

            valueCellThree.TextFont = DisplayMetrics.PhoneMediumFont;

            // row template 1
            labelOne = new DividerLine();

            int iTemp;
            iTemp = labelOne.CellTemplates.Add(iconCell);
            iTemp = labelOne.CellTemplates.Add(valueCellThree);

            labelOne.GradientBackColor = DateCellSet.ControlColorEnd;
            labelOne.Height = 28 * DisplayMetrics.Factor;

            // row template 2
            labelTwo = labelOne.Clone();

            labelTwo.CellTemplates.RemoveAt(0);
            labelTwo.CellTemplates.Insert(0, imageCellHeader);
            labelTwo.ForeColor = DateCellSet.ControlFontColor;
            labelTwo.GradientBackColor = DateCellSet.ControlColorHighlight;

            // advanced list
            listPages = new DateCellSet();
            listPages.Location = new Point(0, r.Top);
            listPages.Size = new Size(r.Width, r.Height);

            int iTemp2;
            iTemp = listPages.Templates.Add(labelOne);
            iTemp2 = listPages.Templates.Add(labelTwo);
            listPages.DelayLoad = true;

            listPages.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.SelectRow;
            listPages.MultiSelect = false;

            listPages.RowAdding += new RowAddingEventHandler(OnListPages_RowAdding);
            listPages.MouseDown += new System.Windows.Forms.MouseEventHandler(OnListPages_MouseDown);

            listPages.ExpectedRows = m_items.Count;
            listPages.LoadDataManually();

            Controls.Add(listPages);

            ResumeLayout();
        }

        private void OnListViewEditFormShown(object sender, EventArgs e)
        {
            string dxfDir = LabelTexts[3];
            string dxfFilname = LabelTexts[4];
            string[] patterns = new string[] { LabelTexts[5], LabelTexts[6] };

            int iRes = Logger.GetDxfFiles(dxfDir, dxfFilname, patterns);

            // A negative result leaves every row as added (crossed) and the tick count at zero.
            if (iRes >= 0)
            {
                string ctrlString;

                // Zero ticks every row, any positive result crosses every row; the count below is
                // set to match.
                if (iRes == 0)
                    ctrlString = Strings.Get(54);
                else
                    ctrlString = Strings.Get(57);

                // With DelayLoad set, rows are created on demand; moving the active row to the
                // last item forces all of them to load before DataRows is indexed, and -1 then
                // clears the highlight.
                listPages.ActiveRowIndex = 0;
                listPages.ActiveRowIndex = m_items.Count - 1;
                listPages.ActiveRowIndex = -1;

                for (int i = 0; i < m_items.Count; ++i)
                {
                    Row row = listPages.DataRows[i];
                    string[] tempData = row.StringData;

                    tempData[0] = ctrlString;
                    // The array is assigned back so the list sees the changed icon.
                    row.StringData = tempData;
                }

                // m_selCount must equal the number of ticked rows, since toggling only adjusts it
                // by one.
                if (iRes == 0)
                {
                    EnableLeftTool = listPages.DataRows.Count > 0;
                    m_selCount = listPages.DataRows.Count;
                }
                else
                {
                    EnableLeftTool = false;
                    m_selCount = 0;
                }
            }
        }

        private void OnListPages_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //Get cell under point
            CellEventArgs cea = listPages.GetCellAtPoint(new Point(e.X, e.Y));
            
            if (null != cea && null != cea.DataRow)
            {
                if (0 == cea.CellIndex && cea.RowIndex >= 0)
                {
                    string[] rowData = listPages.DataRows[cea.RowIndex].StringData;

                    // Any value other than the cross string counts as ticked, so such a row
                    // toggles to a cross and decrements the count.
                    if (Strings.Get(57) == cea.DataRow.StringData[0])
                    {
                        rowData[0] = Strings.Get(54);
                        m_selCount++; 
                    }
                    else
                    {
                        rowData[0] = Strings.Get(57);
                        m_selCount--;  
                    }

                    listPages.DataRows[cea.RowIndex].StringData = rowData;
                    // The left tool is enabled only while at least one row is ticked.
                    EnableLeftTool = m_selCount > 0; 
                }
            }
        }

        private void OnToolConfirmChanges(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        
        private void OnToolCancelChanges(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();           
        }

        private void OnListPages_RowAdding(object sender, RowAddingEventArgs e)
        {
            // Cancelling past the item count stops the list from asking for more rows.
            if (e.RowIndex < m_items.Count)
            {
                e.Row = new Row();
                // Template 1 (the highlighted row) is used while the row is selected, template 0
                // otherwise.
                e.Row.SelectedTemplateIndex = 1;
                e.Row.TemplateIndex = 0;

                e.Row.StringData = new string[] { Strings.Get(57), m_items[e.RowIndex] };
            }
            else
                e.Cancel = true;
        }

        public List<string> SelectedItems
        {
            get
            {
                List<string> res = new List<string>();

                // Same forced load as on show, so every row exists before it is read.
                listPages.ActiveRowIndex = 0;
                listPages.ActiveRowIndex = m_items.Count - 1;
                listPages.ActiveRowIndex = -1;

                for (int i = 0; i < m_items.Count; ++i)
                {
                    Row row = listPages.DataRows[i];

                    // Results come back in sorted order, holding only ticked items.
                    if (Strings.Get(54) == row.StringData[0])
                        res.Add(row.StringData[1]);
                }
            
                return res;
            }
        }
    }
}
