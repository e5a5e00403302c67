namespace App
{
    public partial class DocumentModel
    {
        private readonly FormatOptions formats = new FormatOptions();

        /// <summary>The kinds of text the screens' fields take.</summary>
        public FormatOptions Formats { get { return this.formats; } }

        public sealed partial class FormatOptions
        {
            /// <summary>What the point editor's name field takes (any text by default).</summary>
            public LabelKind PageHeader { get; set; }

            /// <summary>What the points screen's layer field takes (any text by default).</summary>
            public LabelKind Detail { get; set; }
        }
    }
}
