namespace Reporting
{
    /// <summary>
    /// A value that may be missing, such as a height or the start station of an alignment segment.
    /// Reading Value while IsSet is false throws, as a missing height should end an export.
    /// </summary>
    public struct StationValue
    {
        private double value;

        public bool IsSet;

        public StationValue(double value, bool isSet)
        {
            this.value = value;
            IsSet = isSet;
        }

        public double Value
        {
            get
            {
                if (!IsSet)
                {
                    throw new System.InvalidOperationException();
                }
                return value;
            }
            set { this.value = value; }
        }
    }
}
