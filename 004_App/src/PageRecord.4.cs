namespace App
{
    public partial class PageRecord
    {
        /// <summary>The reading a collector keeps: the latitude.</summary>
        public double Value { get { return this.Latitude; } set { this.Latitude = value; } }
    }
}
