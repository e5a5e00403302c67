using System;

namespace App
{
    public partial class PageRecord
    {
        /// <summary>The reading a collector keeps: the latitude.</summary>
        public double Value { get { return this.Latitude; } set { this.Latitude = value; } }

        /// <summary>When the observation was made (its place in the file is RecordId).</summary>
        public DateTime Timestamp { get { return this.CreatedAt; } set { this.CreatedAt = value; } }
    }
}
