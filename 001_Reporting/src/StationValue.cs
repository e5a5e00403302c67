namespace Reporting
{
    /// <summary>
    /// A value that may be missing: IsSet tells whether Value holds one. Used for heights and for
    /// the optional start station of an alignment segment.
    /// </summary>
    public struct StationValue
    {
        public double Value;
        public bool IsSet;

        public StationValue(double value, bool isSet)
        {
            Value = value;
            IsSet = isSet;
        }
    }
}
