namespace Import
{
    /// <summary>
    /// A station that may be unset: the new start station a DeviationCalculator is given. The record
    /// and sample-file readers set it to the element's start; the dialog's readers leave it unset.
    /// </summary>
    public struct ReadOptions
    {
        public double Value;
        public bool IsSet;

        public ReadOptions(double value, bool isSet)
        {
            Value = value;
            IsSet = isSet;
        }
    }
}
