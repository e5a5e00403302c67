namespace App
{
    public partial class DocumentModel
    {
        public sealed partial class FormatOptions
        {
            /// <summary>The decimals of lengths (Precision).</summary>
            public int DecimalPlaces { get { return this.Precision; } set { this.Precision = value; } }
        }
    }
}
