/*
 * A dialog screen that fills most of its client area with a list of the importer's heading
 * entries. It attaches the importer to that list when the form loads, and closes with OK when an
 * entry is activated. The constructor stores its arguments before building controls because the
 * list is built from the importer.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace App
{
    internal sealed class HostDialog : ScreenBase
    {
        private ItemListView itemList;
        private bool isDetaching = false;
        private bool isClosing = false;
        private DataImporter importer;
        private ConnectionState sessionState;
        private DataSource dataSource;

        public HostDialog(DataImporter importer, ConnectionState session, DataSource source)
        {
            this.importer = importer;
            sessionState = session;
            dataSource = source;
            InitializeComponent();
        }

        #region

        /// <summary>
        /// The list sits 32 scaled units below the top and is 92 shorter than the client area; with
        /// Factor 2 and height 600 it starts at top+64 and is 416 tall.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            IsDialog = true;

            Rectangle bounds = ClientArea;
            itemList =
                new ItemListView(
                    importer.Items2.Headings.
                        Entries, (PlotUnit)0);
            itemList.Location = new Point(0, bounds.Top + 32*DisplayMetrics.Factor);
            itemList.Size = new Size(bounds.Width, bounds.Height - 92*DisplayMetrics.Factor);
            itemList.ItemActivated += ItemList_ItemActivated;
            Controls.Add(itemList);

            Load += HostDialog_Load;

            Closed += HostDialog_Closed;
            Disposed += HostDialog_Disposed;

            ResumeLayout();
        }

        #endregion

        #region Events

        private void HostDialog_Load(object sender, EventArgs e)
        {
            BindList();
        }

        private void HostDialog_Closed(object sender, EventArgs e)
        {
            // Sets isDetaching once on the first Closed event; later Closed events leave it
            // unchanged.
            if (!isDetaching)
            {
                isDetaching = true;
            }
        }

        private void HostDialog_Disposed(object sender, EventArgs e)
        {
            // Like the Closed handler, this sets isClosing on the first Disposed event only.
            if (!isClosing)
            {
                isClosing = true;
            }
        }

        private void BindList()
        {
            // Attach runs on Load, after the list exists, and ZoomToExtent follows it.
            importer.Attach(itemList);
            itemList.ZoomToExtent();
        }

        private void ItemList_ItemActivated(object sender, EventArgs e)
        {
            // DialogResult is set before Close so the caller sees OK as soon as any entry is
            // activated.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion
    }
}
