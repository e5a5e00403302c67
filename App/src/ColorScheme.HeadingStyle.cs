namespace App
{
    /// <summary>The value field as the map page makes it: the profile's heading style it shows its
    /// value in.</summary>
    internal partial class ColorScheme
    {
        public OptionLimit HeadingStyle { get; set; }
    }
}
