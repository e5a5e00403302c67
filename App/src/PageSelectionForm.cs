/*
 * Shows the page list for the current channel and returns the page the user picks. The constructor
 * loads the stored list through ItemStorage before the list control is built, and rowAdding then
 * turns each stored entry into a row. Picking a page row closes the screen with OK, and the caller
 * reads SelectedName and SelectedPath from the active row. The right button runs downloadPageList
 * under a progress dialog. That method fetches a fresh list from a provider, replaces the rows and
 * saves the list for the next time the screen opens.
 */
using System;
using System.Collections.Generic;
using Resco.Controls.AdvancedList;
using System.Windows.Forms;
using System.Drawing;

namespace App
{
    internal sealed class PageSelectionForm : ScreenBase
    {
        /// <summary>
        /// Templates are added in a fixed order, so their indexes are 0 page row, 1 selected page
        /// row, 2 message row and 3 selected message row; rowAdding and the selection code rely on
        /// these numbers.
        /// </summary>
        private DateCellSet advancedList1;
        private DividerLine rowTemplate;
        private ImageCell iconCell;
        private LabelCell nameCell;
        private LabelCell firstDetailCell;
        private LabelCell secondDetailCell;
        private LabelCell thirdDetailCell;
        private LabelCell fourthDetailCell;
        private DividerLine selectedRowTemplate;
        private LabelCell messageCell;
        private DividerLine messageTemplate;
        private DividerLine selectedMessageTemplate;
        OptionsContext options;
        /// <summary>
        /// Holds the PageEntry2 objects; rowAdding reads it by row index, so it must be filled
        /// before rows are loaded.
        /// </summary>
        System.Collections.ArrayList items;
        /// <summary>
        /// Set by downloadPageList so that updateStatus can forward provider messages; it is null
        /// until the first download.
        /// </summary>
        ProgressDialog progress;
        bool addNewMission;
        /// <summary>
        /// Set by buttonOk_Click from the user's answer and passed on to LoadPageList.
        /// </summary>
        bool deleteSettings;
        /// <summary>
        /// May be null, in which case downloadPageList creates, and later closes, a connection of
        /// its own.
        /// </summary>
        ConnectionState session;
        String[] lngStringsMessage;

        public PageSelectionForm(OptionsContext options, bool addNewMission, ConnectionState session)
        {
            items = new System.Collections.ArrayList();
            this.session = session;
            this.options = options;
            this.addNewMission = addNewMission;
            deleteSettings = false;
            // Loaded before InitializeComponent, which uses entries 0 and 1 for the caption and
            // the button text.
            lngStringsMessage = ResourceStrings.GetStrings(45);

            // Must run before InitializeComponent, because that method sets ExpectedRows from
            // items.Count.
            ItemStorage.LoadPages(NavigationForm.StoreDirectory, options.Configuration.Channel.Name, items);
            InitializeComponent();
        }

        /// <summary>
        /// Every position and size is multiplied by DisplayMetrics.Factor. With a factor of 2, rows
        /// are 80 pixels high and the four detail cells form a 2x2 grid at x 72 and 276, y 32 and
        /// 56.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Caption = lngStringsMessage[0];
            LeftButtonText = "";
            RightButtonText = lngStringsMessage[1];
            RightButtonEnabled = true;
            RightButtonClick += new EventHandler(buttonOk_Click);
            Rectangle bounds = ClientBounds;
            int factor = DisplayMetrics.Factor;

            iconCell = new ImageCell();
            iconCell.Alignment = Alignment.TopLeft;
            iconCell.AutoTransparent = true;
            iconCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
            iconCell.Location = new Point(2 * factor, 2 * factor);
            iconCell.Size = new Size(32 * factor, 32 * factor);
            iconCell.AutoResize = true;
            // Each cell shows the column of the row's data at its own place (rowAdding).
            iconCell.CellSource.ColumnIndex = 0;

            nameCell = new LabelCell();
            nameCell.Alignment = Alignment.TopRight;
            nameCell.Name = Strings.Get(37);
            nameCell.Location = new Point(36 * factor, 0);
            nameCell.Size = new Size(-1, 16 * factor);
            nameCell.TextFont = DisplayMetrics.BoldFont;
            nameCell.CellSource.ColumnIndex = 1;

            firstDetailCell = new LabelCell();
            firstDetailCell.Alignment = Alignment.TopRight;
            firstDetailCell.Name = Strings.Get(44815);
            firstDetailCell.Location = new Point(36 * factor, 16 * factor);
            firstDetailCell.Size = new Size(100 * factor, 12 * factor);
            firstDetailCell.TextFont = DisplayMetrics.SmallFont;
            firstDetailCell.CellSource.ColumnIndex = 2;

            secondDetailCell = new LabelCell();
            secondDetailCell.Alignment = Alignment.TopRight;
            secondDetailCell.Name = Strings.Get(44844);
            secondDetailCell.Location = new Point(138 * factor, 16 * factor);
            secondDetailCell.Size = new Size(100 * factor, 12 * factor);
            secondDetailCell.TextFont = DisplayMetrics.SmallFont;
            secondDetailCell.CellSource.ColumnIndex = 3;

            thirdDetailCell = new LabelCell();
            thirdDetailCell.Alignment = Alignment.TopRight;
            thirdDetailCell.Name = Strings.Get(44871);
            thirdDetailCell.Location = new Point(36 * factor, 28 * factor);
            thirdDetailCell.Size = new Size(100 * factor, 12 * factor);
            thirdDetailCell.TextFont = DisplayMetrics.SmallFont;
            thirdDetailCell.CellSource.ColumnIndex = 4;

            fourthDetailCell = new LabelCell();
            fourthDetailCell.Alignment = Alignment.TopRight;
            fourthDetailCell.Name = Strings.Get(44894);
            fourthDetailCell.Location = new Point(138 * factor, 28 * factor);
            fourthDetailCell.Size = new Size(100 * factor, 12 * factor);
            fourthDetailCell.TextFont = DisplayMetrics.SmallFont;
            fourthDetailCell.CellSource.ColumnIndex = 5;

            rowTemplate = new DividerLine();
            rowTemplate.CellTemplates.Add(iconCell);
            rowTemplate.CellTemplates.Add(nameCell);
            rowTemplate.CellTemplates.Add(firstDetailCell);
            rowTemplate.CellTemplates.Add(secondDetailCell);
            rowTemplate.CellTemplates.Add(thirdDetailCell);
            rowTemplate.CellTemplates.Add(fourthDetailCell);
            rowTemplate.GradientBackColor = DateCellSet.RowBackColor;
            rowTemplate.Height = 40 * factor;

            selectedRowTemplate = rowTemplate.CreateSelectedTemplate();
            selectedRowTemplate.ForeColor = DateCellSet.SelectedForeColor;
            selectedRowTemplate.GradientBackColor = DateCellSet.SelectedBackColor;

            messageCell = new LabelCell();
            messageCell.Size = new Size(bounds.Width, 32 * factor);
            messageCell.Location = new Point(0, 0);
            messageCell.Alignment = Alignment.TopLeft;
            messageCell.TextFont = DisplayMetrics.NormalFont;
            messageCell.CellSource.ColumnIndex = 0;

            messageTemplate = new DividerLine();
            messageTemplate.CellTemplates.Add(messageCell);
            messageTemplate.Height = 32 * factor;
            messageTemplate.GradientBackColor = DateCellSet.RowBackColor;
            messageTemplate.ForeColor = DateCellSet.MessageForeColor;

            selectedMessageTemplate = messageTemplate.CreateSelectedTemplate();
            selectedMessageTemplate.ForeColor = DateCellSet.SelectedForeColor;
            selectedMessageTemplate.GradientBackColor = DateCellSet.SelectedBackColor;

            advancedList1 = new DateCellSet();
            advancedList1.Location = new Point(0, bounds.Top);
            advancedList1.Size = new Size(bounds.Width, bounds.Height);
            advancedList1.Templates.Add(rowTemplate);
            advancedList1.Templates.Add(selectedRowTemplate);
            advancedList1.Templates.Add(messageTemplate);
            advancedList1.Templates.Add(selectedMessageTemplate);
            advancedList1.DelayLoad = true;
            advancedList1.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.SelectOnly;
            advancedList1.MultiSelect = false;
            advancedList1.RowAdding += new RowAddingEventHandler(rowAdding);
            advancedList1.ActiveRowChanged += new EventHandler(activeSelectionChanged);
            Controls.Add(advancedList1);
            advancedList1.ExpectedRows = items.Count;
            advancedList1.LoadDataManually();
            ResumeLayout();
        }

        ///<sumary>
        ///Event reaguje na aktivaci prvku v listview
        ///</sumary>
        private void activeSelectionChanged(object sender, EventArgs e)
        {
            // Row changes raised while the list is updating are ignored, so refilling the rows
            // does not close the screen.
            if (advancedList1.IsUpdating)
                return;
            if (advancedList1.ActiveRowIndex >= 0)
            {
                // Template 2 is the "no pages" message row, and picking it keeps the screen open.
                if (advancedList1.DataRows[advancedList1.ActiveRowIndex].TemplateIndex == 2)
                    return;
                advancedList1.Refresh();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Column 1 holds the page name. The setter ignores an empty value, skips message rows and
        /// selects the first matching row; if nothing matches, the active row stays as it was.
        /// </summary>
        public String SelectedName
        {
            get
            {
                if (advancedList1.ActiveRowIndex >= 0)
                    return advancedList1.DataRows[advancedList1.ActiveRowIndex].StringData[1];
                return "";
            }
            set
            {
                if (value.Length > 0)
                {
                    for (int i = 0; i < advancedList1.DataRows.Count; i++)
                    {
                        if (advancedList1.DataRows[i].TemplateIndex != 2 && advancedList1.DataRows[i].StringData[1] == value)
                        {
                            advancedList1.ActiveRowIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column 2 holds the page path; an empty string is returned when no row is active.
        /// </summary>
        public String SelectedPath
        {
            get
            {
                if (advancedList1.ActiveRowIndex >= 0)
                    return advancedList1.DataRows[advancedList1.ActiveRowIndex].StringData[2];
                return "";
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            deleteSettings = false;
            bool loadOk = true;
            // For group three and four sources, Cancel stops the download, No sets deleteSettings
            // and Yes clears it.
            if (ItemStorage.IsGroupThree(options.SourceType) || ItemStorage.IsGroupFour(options.SourceType))
            {
                DialogResult conf = Logger.AskYesNoCancel(lngStringsMessage[6] + DisplayMetrics.ErrorSeparator + lngStringsMessage[7]);
                if (conf == DialogResult.Cancel)
                    loadOk = false;
                else
                    deleteSettings = (conf == DialogResult.No);
            }
            if (loadOk)
            {
                ProgressDialog.Run(NavigationForm.Current, lngStringsMessage[2], new WorkerCallback(downloadPageList), "");
            }
        }

        private void downloadPageList(ProgressDialog dialog, object state)
        {
            Cursor.Current = Cursors.WaitCursor;
            progress = dialog;
            // Only a connection created here is closed and released in finally; a session passed
            // to the constructor stays open.
            bool ownsConnection = false;
            List<PageEntry2> pages = new List<PageEntry2>();
            ConnectionState connection = session;
            try
            {
                dialog.SetStatus(lngStringsMessage[3]);
                if (connection == null)
                {
                    int sourceType = options.SourceType;
                    if (ItemStorage.IsGroupOne(sourceType) || ItemStorage.IsGroupThree(sourceType) || ItemStorage.IsGroupTwo(sourceType) || ItemStorage.IsGroupFour(sourceType) || sourceType == ItemStorage.TypeCached)
                    {
                        ownsConnection = true;
                        // Checks run in this order and the first match picks the provider: local,
                        // then remote, then cached, then archive, then web.
                        if (ItemStorage.IsGroupOne(sourceType))
                            connection = new LocalPageProvider(options, null);
                        else if (ItemStorage.IsGroupThree(sourceType) || ItemStorage.IsGroupFour(sourceType))
                            connection = new RemotePageProvider(options, null);
                        else if (sourceType == ItemStorage.TypeCached)
                            connection = new CachedPageProvider(options, null);
                        else if (sourceType == ItemStorage.TypeArchive)
                            connection = new ArchivePageProvider(options, null);
                        else if (ItemStorage.IsGroupTwo(sourceType))
                            connection = new WebPageProvider(options, null, AppHost.GetCurrent());
                        if (connection != null)
                            connection.Open(false, false);
                    }
                }
                // If no connection could be opened, the method ends without any message.
                if (connection != null && connection.IsOpen)
                {
                    // On success the rows are rebuilt from the new list. For example, 3 pages give
                    // ExpectedRows 3 and three page rows, while 0 pages give the single message
                    // row.
                    if (connection.LoadPageList(addNewMission, pages, new StatusCallback(updateStatus), deleteSettings))
                    {
                        items.Clear();
                        foreach (PageEntry2 page in pages)
                            items.Add(page);
                        advancedList1.DataRows.Clear();
                        advancedList1.ExpectedRows = items.Count;
                        advancedList1.LoadDataManually();
                        // The list is saved under the store directory and channel name, the same
                        // key the constructor loads from.
                        ItemStorage.SavePages(NavigationForm.StoreDirectory, options.Configuration.Channel.Name, items);
                    }
                    else
                        Logger.ShowWarning(lngStringsMessage[4]);
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown as an error, and finally still closes an owned connection
                // and restores the cursor.
                Logger.ShowError(String.Concat(Strings.Get(44919), DisplayMetrics.ErrorSeparator, ex.Message));
            }
            finally
            {
                if (connection != null && ownsConnection)
                {
                    connection.Close(true);
                    connection.Release(false);
                }
                Cursor.Current = Cursors.Default;
            }
        }

        private void updateStatus(String text)
        {
            // Called by the provider during LoadPageList, after progress has been set.
            progress.SetStatus(text);
        }

        /// <summary>
        /// Called once for each row index while LoadDataManually fills the list.
        /// </summary>
        private void rowAdding(object sender, RowAddingEventArgs e)
        {
            if (e.RowIndex < items.Count)
            {
                e.Row = new Row();
                e.Row.SelectedTemplateIndex = 1;
                e.Row.TemplateIndex = 0;
                PageEntry2 page = (PageEntry2)items[e.RowIndex];
                // Array positions match the cells' ColumnIndex values: icon, name, then path,
                // created, modified and size in the four detail cells. Tag keeps the entry itself.
                e.Row.StringData = new String[] { Strings.Get(44954), page.Name, page.Path, page.Created, page.Modified, page.Size };
                e.Row.Tag = page;
                return;
            }
            // An empty list still gets one row at index 0, showing message 5 with the message
            // templates.
            if (e.RowIndex == 0 && items.Count == 0)
            {
                e.Row = new Row();
                e.Row.SelectedTemplateIndex = 3;
                e.Row.TemplateIndex = 2;
                e.Row.StringData = new String[] { lngStringsMessage[5] };
                return;
            }
            // Cancelling tells the list that no row exists at this index.
            e.Cancel = true;
        }
    }
}
