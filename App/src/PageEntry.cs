namespace App
{
    /// <summary>
    /// One typed item of the settings file (ItemStorage.LoadTypedItems). EntryDialog edits the
    /// same slots under its own names: Source to Parameter3 are Caption to Folder, and Choice1 to
    /// Choice3 are X, Y and Size.
    /// </summary>
    public sealed class PageEntry
    {
        public string Name = "";
        public string Caption = "";
        public string Target = "";
        public string FileName = "";
        public string Folder = "";
        public EntryKind Kind;
        public short X;
        public short Y;
        public short Size;
        public string Extra = "";

        public string Source { get { return Caption; } set { Caption = value; } }
        public string Parameter1 { get { return Target; } set { Target = value; } }
        public string Parameter2 { get { return FileName; } set { FileName = value; } }
        public string Parameter3 { get { return Folder; } set { Folder = value; } }
        public short Choice1 { get { return X; } set { X = value; } }
        public short Choice2 { get { return Y; } set { Y = value; } }
        public short Choice3 { get { return Size; } set { Size = value; } }

        /// <summary>The name, as the channel wizard looks the entry up by it.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public string sCoordinateSystemName { get { return Name; } set { Name = value; } }

        /// <summary>The correction format the entry's stream sends: EntryDialog's second choice,
        /// whose first entry asks for none.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public CorrectionFormat Format { get { return (CorrectionFormat)Choice2; } }

        public void Clear()
        {
            CopyFrom(new PageEntry());
        }

        public void CopyFrom(PageEntry other)
        {
            Name = other.Name;
            Caption = other.Caption;
            Target = other.Target;
            FileName = other.FileName;
            Folder = other.Folder;
            Kind = other.Kind;
            X = other.X;
            Y = other.Y;
            Size = other.Size;
            Extra = other.Extra;
        }
    }
}
