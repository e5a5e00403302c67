namespace App
{
    /// <summary>The value field as the way-to-target screen shows the distance: the profile's
    /// title format it goes with and its decimals (Precision).</summary>
    internal partial class ColorScheme
    {
        public OptionLimit Title { get; set; }
        public int Precision { get { return this.Decimals; } set { this.Decimals = value; } }
    }
}
