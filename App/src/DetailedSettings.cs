namespace App
{
    /// <summary>
    /// The page, source, target, output and device settings of one settings element
    /// (ItemStorage.ReadDetailedSettings/WriteDetailedEntry). The properties at the end are the
    /// writer's names for the same attribute slots.
    /// </summary>
    internal struct DetailedSettings
    {
        public PageKind Page;
        public SourceSettings Source;
        public TargetSettings Target;
        public string OutputPath;
        public CorrectionFormat Correction;
        public short Port;
        public int BaudRate;
        public short DataBits;
        public short StopBits;
        public string DeviceName;
        public string Address;
        public short Timeout;
        public TrackingStatus Tracking;
        public DeviceStatus Status;
        public bool ExtendedExport;
        public int RecordInterval;
        public bool XmlFormat;
        public PortMode Mode;
        public bool SendEnabled;

        public PageKind EntryType { get { return Page; } }
        public SourceSettings Primary { get { return Source; } }
        public TargetSettings Secondary { get { return Target; } }
        public string Caption { get { return OutputPath; } }
        public CorrectionFormat Layout { get { return Correction; } }
        public short Scale { get { return Port; } }
        public int MinValue { get { return BaudRate; } }
        public short MaxValue { get { return DataBits; } }
        public short DefaultValue { get { return StopBits; } }
        public string Prefix { get { return DeviceName; } }
        public string Suffix { get { return Address; } }
        public short Precision { get { return Timeout; } }
        public TrackingStatus Alignment { get { return Tracking; } }
        public DeviceStatus Units { get { return Status; } }
        public bool IsRequired { get { return ExtendedExport; } }
        public int Order { get { return RecordInterval; } }
        public bool IsVisible { get { return XmlFormat; } }
        public bool IsReadOnly { get { return SendEnabled; } }
    }

    /// <summary>The source table of DetailedSettings; Name to IsEnabled are the writer's names.</summary>
    internal struct SourceSettings
    {
        public string Table;
        public string KeyField;
        public string XField;
        public string YField;
        public string Filter;
        public bool Enabled;

        public string Name { get { return Table; } }
        public string Code { get { return KeyField; } }
        public string Description { get { return XField; } }
        public string Path { get { return YField; } }
        public string Label { get { return Filter; } }
        public bool IsEnabled { get { return Enabled; } }
    }

    /// <summary>The target table of DetailedSettings; Name to Format are the writer's names.</summary>
    internal struct TargetSettings
    {
        public string Table;
        public string IdField;
        public string NameField;
        public string XField;
        public string YField;
        public EntryKind Kind;
        public short FirstColumn;
        public short SecondColumn;
        public short ThirdColumn;
        public string Extra;

        public string Name { get { return Table; } }
        public string Title { get { return IdField; } }
        public string Group { get { return NameField; } }
        public string Description { get { return XField; } }
        public string Path { get { return YField; } }
        public EntryKind Style { get { return Kind; } }
        public short Width { get { return FirstColumn; } }
        public short Height { get { return SecondColumn; } }
        public short Size { get { return ThirdColumn; } }
        public string Format { get { return Extra; } }
    }
}
