/*
 * Holds a block of view and display settings that is stored as one chapter of a path stream. The
 * constructor fills in defaults. Load reads the fields in a fixed order and remembers the
 * chapter's position. Save uses that position to rewrite the same chapter, or creates a new one
 * when there is none. ClampedSaveRecord loads the same way but raises a negative Slot to zero.
 */
using App.Resources;
namespace App {
    public partial class SaveRecord : SettingsChapter {
	/// <summary>
	/// Stream position of this record's chapter; zero means no chapter exists yet, which makes Save
	/// create one.
	/// </summary>
	internal long Timestamp;
	public BoundingBox Bounds;
	public int Slot;
	public Emphasis Mode;
	public float Scale;
	public float Offset;
	public StatusFlags Flags;
	public short Level;
	public float Speed;
	public int Stage;
	public int Phase;
	public int Channel;
	public int Variant;
	public int Region;
	public PaletteStyle Options;
	public float Weight;
	public short Revision;

	public SaveRecord() {
	    ResetDefaults();
	}

	public void ResetDefaults() {
	    Timestamp = 0L;
	    Bounds.MinX = -10d;
	    Bounds.MinY = -10d;
	    Bounds.MaxX = 10d;
	    Bounds.MaxY = 10d;
	    // The default Slot is -1; ClampedSaveRecord replaces negative loaded values with 0.
	    Slot = -1;
	    Mode = Emphasis.Default;
	    Scale = 2f;
	    Offset = 0f;
	    Flags = StatusFlags.ShowScale | StatusFlags.ShowNorthArrow | StatusFlags.ShowGrid
	        | StatusFlags.ShowCoordinates | StatusFlags.ShowStatus | StatusFlags.ShowToolbar
	        | StatusFlags.ShowCompass | StatusFlags.ShowSatellites | StatusFlags.ShowTrack;
	    Level = 6;
	    Speed = 1f;
	    Stage = 0;
	    Phase = 0;
	    Channel = 0;
	    Variant = 0;
	    Region = 0;
	    Options = PaletteStyle.Default;
	    Weight = 0.5f;
	    Revision = 0;
	}

	/// <summary>
	/// Reads fields in exactly the order Save writes them; changing one side without the other
	/// misaligns every later field.
	/// </summary>
	public virtual void Load(IPathStream str, long chapterPosition, ushort chapterVersion) {
	    // Keeping the chapter position lets a later Save seek back to this chapter and overwrite
	    // it.
	    Timestamp = chapterPosition;
	    Bounds.MinX = str.ReadDouble();
	    Bounds.MinY = str.ReadDouble();
	    Bounds.MaxX = str.ReadDouble();
	    Bounds.MaxY = str.ReadDouble();
	    Slot = str.ReadInt32();
	    Mode = (Emphasis)str.ReadInt16();
	    Scale = str.ReadSingle();
	    Offset = str.ReadSingle();
	    Speed = str.ReadSingle();
	    Flags = (StatusFlags)str.ReadInt32();
	    Level = str.ReadInt16();
	    Stage = str.ReadInt32();
	    Phase = str.ReadInt32();
	    Channel = str.ReadInt32();
	    Variant = str.ReadInt32();
	    Region = str.ReadInt32();
	    Options = (PaletteStyle)str.ReadInt32();
	    Weight = str.ReadSingle();
	    // Version 1 chapters have no Revision, so it keeps its current value, which is 0 after
	    // ResetDefaults.
	    if (chapterVersion >= 2) {
	        Revision = str.ReadInt16();
	    }
	}

	public void Save(IPathStream str) {
	    // Holding the stream's SyncRoot keeps the create-or-seek step and the writes together
	    // against other code that locks the same object.
	    lock (str.SyncRoot) {
	        bool ready;
	        if (Timestamp == 0L) {
	            // A result of zero or less means creation failed, and nothing is written.
	            Timestamp = str.CreateChapter((short)102, (ushort)2, 0u);
	            ready = Timestamp > 0L;
	        } else {
	            // If the seek fails, writing is skipped as well.
	            ready = str.SeekChapter(Timestamp);
	        }
	        if (ready) {
	            str.WriteDouble(Bounds.MinX);
	            str.WriteDouble(Bounds.MinY);
	            str.WriteDouble(Bounds.MaxX);
	            str.WriteDouble(Bounds.MaxY);
	            str.WriteInt32(Slot);
	            str.WriteInt16((short)Mode);
	            str.WriteSingle(Scale);
	            str.WriteSingle(Offset);
	            str.WriteSingle(Speed);
	            str.WriteInt32((int)Flags);
	            str.WriteInt16(Level);
	            str.WriteInt32(Stage);
	            str.WriteInt32(Phase);
	            str.WriteInt32(Channel);
	            str.WriteInt32(Variant);
	            str.WriteInt32(Region);
	            str.WriteInt32((int)Options);
	            str.WriteSingle(Weight);
	            // Revision is always written, which matches the version 2 given when the chapter
	            // is created.
	            str.WriteInt16(Revision);
	            str.EndChapter();
	        }
	    }
	}
    }

    public sealed class ClampedSaveRecord : SaveRecord {
	public ClampedSaveRecord() {
	}

	public override void Load(IPathStream str, long chapterPosition, ushort chapterVersion) {
	    base.Load(str, chapterPosition, chapterVersion);
	    // Only negative slots change: a stored -1 becomes 0, while 5 stays 5.
	    if (Slot < 0) {
	        Slot = 0;
	    }
	}
    }
}
