namespace App
{
    /// <summary>
    /// The grid settings CurrencyOptionsForm shows and ItemStorage.Load/Save keep in the settings
    /// file: the standard (0 to 2), the rotation and the amount of each list (0 for the last entry).
    /// </summary>
    public sealed class CurrencyOptions
    {
        public int Standard;
        public int Rotation;
        public int ScaleAmount;
        public int NorthingAmount;
        public int HorizontalAmount;
        public int HeightAmount;
        public int LengthAmount;
        public int DeformationAmount;
        public int HorizontalScaleAmount;
    }
}
