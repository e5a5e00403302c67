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
        public const string DrawingExtension = "lseld";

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

        /// <summary>The drawing's profile under the names the drawn objects format by.</summary>
        public DocumentModel Session { get { return this.Items2; } }
        public DocumentModel Document { get { return this.Items2; } }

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

        public static void OnClosed(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void OnStreamOpened(IPathStream stream)
        {
            OnOpened(stream);
        }

        private void OnStreamClosed(object sender, EventArgs e)
        {
            OnClosed(sender, e);
        }

        /// <summary>
        /// Opens the drawing file at path for work (a missing one is made) and reads it into the
        /// context: its entries (newest first, deleted ones left out), observations, lines,
        /// traverses, GNSS points and alignments into the project and the alignment layer, its
        /// line styles into Filter, its raster images into Items, and its settings records into
        /// the parts they belong to.
        /// Records of other kinds stay in the file as they are. False when the file can't be
        /// opened.
        /// </summary>
        public bool OpenDrawing(string path)
        {
            IPathStream stream = new IPathStream(DefaultChunkSize);
            stream.Opened += new OpenedHandler(this.OnStreamOpened);
            stream.Closed += new ClosedHandler(this.OnStreamClosed);
            if (!stream.Open(path, true))
            {
                return false;
            }
            this.connection = stream;
            this.FilePath = path;
            this.Project.Reset();
            this.Quest.Clear();
            this.Items.Clear();
            this.Filter = new KeyNames();
            stream.ReadFirst();
            while (!stream.AtEnd())
            {
                this.ReadRecord(stream, stream.Offset, stream.Version, stream.Size);
                if (!stream.ReadNext())
                {
                    break;
                }
            }
            return true;
        }

        private void ReadRecord(IPathStream stream, long position, ushort version, uint owner)
        {
            switch (stream.RecordType)
            {
                case 300:
                    EntryEventArgs entry = new EntryEventArgs();
                    entry.Load(stream, position, version);
                    if (!entry.IsDeleted)
                    {
                        this.Project.Entries.Insert(0, entry);
                    }
                    break;
                case 306:
                    PageRecord observation = new PageRecord();
                    observation.Load(stream, position, version);
                    this.Project.Measurements.Insert(0, observation);
                    break;
                case 301:
                    ListRecord line = new ListRecord();
                    line.Load(stream, position, version);
                    // A completed line record is kept with the records, as the map's line-record
                    // tool keeps it (CoordinateEditor.CreateRecord); a line still being built is a batch.
                    (line.Completed ? this.Project.Records : this.Project.Batches).Insert(0, line);
                    break;
                case 312:
                    PassRecord traverse = new PassRecord();
                    traverse.Load(stream, position, version);
                    this.Project.Items.Insert(0, traverse);
                    break;
                case 302:
                    FolderNode fix = new FolderNode();
                    fix.Load(stream, position, version);
                    this.Project.Records.Insert(0, fix);
                    break;
                case 101: this.Filter.Load(stream, position); break;
                case 102: this.Dataset.Load(stream, position, version); break;
                case 103: this.Items2.Deserialize(stream, position, version); this.Items2.Timestamp = position; break;
                case 105: this.Project.ReadState(stream, position, version); break;
                case 106: this.Chat.Load(stream, position, version); break;
                case 107: this.Clock.Load(stream, position, version); break;
                case 109: this.FirstStage.Load(stream, position, version); break;
                case 110: this.Channel.Deserialize(stream, position, version); break;
                case 113: this.Guild.Load(stream, position, version); break;
                case 350: this.Project.Record.Load(stream, position, version); break;
                case 108:
                    ImagePage image = new PathResolvedEntry(this, "");
                    image.Load(stream, position, version);
                    this.Items.Add(image);
                    break;
                case 601:
                case 604:
                case 204:
                    this.Aggregator.Entries.Insert(0, this.ReadConstruction(stream, position, version));
                    break;
                default: this.ReadAlignmentRecord(stream, position, version, owner); break;
            }
        }

        /// <summary>An alignment, or an element of one (its owner, the alignment, comes first in
        /// the file).</summary>
        private void ReadAlignmentRecord(IPathStream stream, long position, ushort version, uint owner)
        {
            short type = stream.RecordType;
            if (type == 400 || type == 500)
            {
                PendingAction alignment = new PendingAction(this, "");
                alignment.Load(stream, position, version);
                this.Quest.Add(alignment);
                return;
            }
            PendingAction target = this.Quest.Find(owner);
            if (target == null)
            {
                return;
            }
            MotionStateBase horizontal = type == 401 ? new CircularMotionState(owner) : type == 402 ? new PrimaryRecordBase(owner) : type == 403 ? (MotionStateBase)new AmountRecord(owner) : null;
            TrackSegment vertical = type == 411 ? new StraightTrackSegment(owner) : type == 412 ? new CurvedTrackSegment(owner) : type == 413 ? (TrackSegment)new ShiftedSegment(owner) : null;
            if (horizontal != null)
            {
                horizontal.Load(stream, position, owner);
                target.Horizontal.Add(horizontal);
            }
            else if (vertical != null)
            {
                vertical.ReadSegment(stream, position, owner);
                target.Vertical.Add(vertical);
            }
            else if (type == 414)
            {
                ImageHandle section = new ImageHandle(owner);
                section.Load(stream, position, owner);
                target.Images.Add(section);
            }
            else if (type == 415 || type == 416)
            {
                this.ReadSectionRecord(stream, position, owner, target);
            }
            else if (type == 419)
            {
                Link link = new Link(owner);
                link.Load(stream, position, owner);
                link.Target = this.Quest.Find(link.TargetId);
                target.AddLink(link);
            }
        }

        /// <summary>A line of a cross-section, or a point of such a line.</summary>
        private void ReadSectionRecord(IPathStream stream, long position, uint owner, PendingAction alignment)
        {
            if (stream.RecordType == 415)
            {
                Track line = new Track(owner, 0u);
                line.Load(stream, position, owner);
                foreach (ImageHandle section in alignment.Images)
                {
                    if (section.ParentId == line.SectionId)
                    {
                        section.Lines.Add(line);
                    }
                }
                return;
            }
            Marker point = new Marker(owner, 0u);
            point.Load(stream, position, owner);
            foreach (ImageHandle section in alignment.Images)
            {
                foreach (Track line in section.Lines)
                {
                    if (line.ParentId == point.ParentId)
                    {
                        line.Points.Add(point);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the open drawing and closes it: the entries deleted (AddId) or moved (AddEntry)
        /// meanwhile, every entry, observation, line, traverse, GNSS point, alignment and raster
        /// image (each into its own record, a new one for what is new), and the settings records.
        /// Nothing happens while no drawing is open.
        /// </summary>
        public void SaveDrawing()
        {
            IPathStream stream = this.connection;
            if (stream == null)
            {
                return;
            }
            this.Aggregator.Flush(stream, this);
            this.Project.Flush(stream, this);
            this.pendingEntries.Clear();
            this.eventLog.Clear();
            foreach (PageRecord observation in this.Project.Measurements)
            {
                observation.Save(stream);
            }
            foreach (ListRecord line in this.Project.Batches)
            {
                line.Save(stream);
            }
            foreach (PassRecord traverse in this.Project.Items)
            {
                traverse.Save(stream);
            }
            this.SaveMapRecords(stream);
            for (int i = 0; i < this.Quest.Count; i++)
            {
                this.SaveAlignment((PendingAction)this.Quest.GetItem(i), stream);
            }
            for (int i = 0; i < this.Items.Count; i++)
            {
                ((Widget)this.Items.GetItem(i)).Save(stream);
            }
            this.Dataset.Save(stream);
            this.Items2.Save(stream);
            this.Project.Save(stream);
            this.Chat.Save(stream);
            this.Clock.Save(stream);
            this.FirstStage.Save(stream);
            this.Channel.Save(stream);
            this.Guild.Save(stream);
            this.Project.Record.Save(stream);
            stream.Close();
            this.connection = null;
        }

        private void SaveAlignment(PendingAction alignment, IPathStream stream)
        {
            alignment.Write(stream);
            foreach (MotionStateBase element in alignment.Horizontal)
            {
                element.Save(stream);
            }
            foreach (TrackSegment element in alignment.Vertical)
            {
                element.WriteSegment(stream);
            }
            foreach (ImageHandle section in alignment.Images)
            {
                section.Write(stream);
                foreach (Track line in section.Lines)
                {
                    line.Write(stream);
                    foreach (Marker point in line.Points)
                    {
                        point.Write(stream);
                    }
                }
            }
            foreach (Link link in alignment.Links)
            {
                link.Write(stream);
            }
        }
    }
}
