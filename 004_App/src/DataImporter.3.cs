using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The drawing file of the context: the open stream (connection, under the other names the
    /// screens use), the drawing's parts read from it and written to it, the queues Flush
    /// writes, and the opening and saving of a drawing.
    /// </summary>
    public sealed partial class DataImporter
    {
        /// <summary>The buffer size drawing streams are made with.</summary>
        public const int DefaultChunkSize = 4096;

        /// <summary>The extension of a drawing file.</summary>
        public const string MessageText1 = "lseld";

        /// <summary>The extension of the backup copy kept beside a drawing.</summary>
        public const string BackupExtension = "bak";

        internal IPathStream connection;
        internal readonly ArrayList pendingEntries = new ArrayList();
        internal readonly ArrayList eventLog = new ArrayList();
        private SaveRecord dataset = new SaveRecord();
        private ItemList2 items;
        private TradeHandler trade;
        private PartyHandler party;
        private ReplayRecorder replay = new ReplayRecorder();
        private KeyNames filter = new KeyNames();

        /// <summary>The open drawing (null while none is open).</summary>
        public IPathStream Database { get { return this.connection; } }
        public IPathStream Context { get { return this.connection; } }
        public IPathStream Storage { get { return this.connection; } }
        public IPathStream Store { get { return this.connection; } }
        public IPathStream Output { get { return this.connection; } }

        /// <summary>The drawing's view settings (record 102).</summary>
        public SaveRecord Dataset { get { return this.dataset; } set { this.dataset = value; } }

        /// <summary>The drawing's layers of referenced files.</summary>
        public ItemList2 Items { get { return this.items ?? (this.items = new ItemList2(this)); } set { this.items = value; } }
        public TradeHandler Trade { get { return this.trade ?? (this.trade = new TradeHandler(this)); } set { this.trade = value; } }
        public PartyHandler Party { get { return this.party ?? (this.party = new PartyHandler(this)); } set { this.party = value; } }

        public ReplayRecorder Replay { get { return this.replay; } set { this.replay = value; } }
        public KeyNames Filter { get { return this.filter; } set { this.filter = value; } }

        /// <summary>A drawing stream shows the wait cursor while it is open.</summary>
        public static void OnOpened(IPathStream stream)
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void OnClosed(IPathStream stream)
        {
            Cursor.Current = Cursors.Default;
        }

        private void OnStreamOpened(IPathStream stream)
        {
            OnOpened(stream);
        }

        private void OnStreamClosed(IPathStream stream)
        {
            OnClosed(stream);
        }
    }
}
