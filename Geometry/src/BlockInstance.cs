namespace Geometry
{
    using System;

    /// <summary>
    /// How a text is placed on its points; Horizontal is the plain left-on-baseline placement,
    /// which uses the first point, all others use the second.
    /// </summary>
    public enum Alignment
    {
        Horizontal,
        BaselineCenter,
        BaselineRight,
        Aligned,
        Middle,
        Fit,
        BottomLeft,
        BottomCenter,
        BottomRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        TopLeft,
        TopCenter,
        TopRight
    }

    /// <summary>
    /// Attribute flags (group code 70).
    /// </summary>
    [Flags]
    public enum Mode
    {
        None = 0,
        Hidden = 1,
        Constant = 2,
    }

    /// <summary>
    /// The definition of an attribute in a block: its tag, default value, placement and the
    /// layer (Settings), line pattern (Style) and text style (Pattern) it uses.
    /// </summary>
    public sealed class BlockDefinition : NamedEntity
    {
        private readonly string tag;
        private object value;
        private ConnectionOptions settings;
        private DiscreteFilter style;
        private FileSettings pattern;
        private Vector3 position;
        private double rotation;
        private double height;
        private double widthFactor;
        private Alignment alignment;
        private Mode mode;

        internal BlockDefinition(string tag, string codeName) : base(codeName)
        {
            this.tag = tag;
            this.settings = ConnectionOptions.Default;
            this.style = DiscreteFilter.ByLayer;
            this.pattern = FileSettings.Default;
            this.position = Vector3.Zero;
            this.height = this.pattern.Height;
            this.widthFactor = this.pattern.WidthFactor;
        }

        public string Tag => this.tag;

        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public ConnectionOptions Settings
        {
            get { return this.settings; }
            set { this.settings = value; }
        }

        public DiscreteFilter Style
        {
            get { return this.style; }
            set { this.style = value; }
        }

        public FileSettings Pattern
        {
            get { return this.pattern; }
            set { this.pattern = value; }
        }

        public Vector3 Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public double Rotation
        {
            get { return this.rotation; }
            set { this.rotation = Geometry2.NormalizeAngle(value); }
        }

        public double Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public double WidthFactor
        {
            get { return this.widthFactor; }
            set { this.widthFactor = value; }
        }

        public Alignment Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        public Mode Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }
    }

    /// <summary>
    /// An attribute of a block reference: a value placed as text, made from its definition.
    /// </summary>
    public sealed class BlockInstance : Entity
    {
        private BlockDefinition definition;
        private string definitionName;
        private object value;
        private Vector3 position;
        private Alignment alignment;
        private Mode mode;
        private FileSettings settings;
        private double height;
        private double widthFactor;
        private double rotation;

        internal BlockInstance() : base(EntityKind.Attribute, TextResources.GetText(3126))
        {
            this.settings = FileSettings.Default;
            this.widthFactor = 1.0;
        }

        /// <summary>
        /// Takes the definition's value, placement, text style, layer and line pattern.
        /// </summary>
        public BlockInstance(BlockDefinition definition) : this()
        {
            this.definition = definition;
            this.definitionName = definition.Tag;
            this.value = definition.Value;
            this.position = definition.Position;
            this.alignment = definition.Alignment;
            this.mode = definition.Mode;
            this.settings = definition.Pattern;
            this.height = definition.Height;
            this.widthFactor = definition.WidthFactor;
            this.rotation = definition.Rotation;
            this.layer = definition.Settings;
            this.linetype = definition.Style;
        }

        public BlockDefinition Definition
        {
            get { return this.definition; }
            internal set { this.definition = value; }
        }

        /// <summary>
        /// The tag of the definition, kept while the definition itself is not yet resolved.
        /// </summary>
        internal string DefinitionName
        {
            get { return this.definitionName; }
            set { this.definitionName = value; }
        }

        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public Vector3 Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public Alignment Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        public Mode Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        public FileSettings Settings
        {
            get { return this.settings; }
            set { this.settings = value; }
        }

        public double Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public double WidthFactor
        {
            get { return this.widthFactor; }
            set { this.widthFactor = value; }
        }

        public double Rotation
        {
            get { return this.rotation; }
            set { this.rotation = Geometry2.NormalizeAngle(value); }
        }

        public override object Clone()
        {
            BlockInstance copy = this.CopyCommon(new BlockInstance());
            copy.Definition = this.definition;
            copy.DefinitionName = this.definitionName;
            copy.Value = this.value;
            copy.Position = this.position;
            copy.Alignment = this.alignment;
            copy.Mode = this.mode;
            copy.Settings = this.settings;
            copy.Height = this.height;
            copy.WidthFactor = this.widthFactor;
            copy.Rotation = this.rotation;
            return copy;
        }
    }
}
