namespace App
{
    /// <summary>The other names the wizards give an angle box's settings.</summary>
    internal partial class AngleIndicator
    {
        /// <summary>The unit (AngleUnit) and decimals (Decimals) under the channel wizard's names.</summary>
        public int Unit { get { return AngleUnit; } set { AngleUnit = value; } }
        public int Precision { get { return Decimals; } set { Decimals = value; } }

        /// <summary>The range the profile's editor settings give angles (EditorOptions.Exponent);
        /// the box keeps it for its screen, which shows the value as Mode wraps it.</summary>
        public ExponentKind Exponent { get; set; }
    }
}
