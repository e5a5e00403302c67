using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Readings taken at the station (StableReadingCollector's): gathered with Add after a Clear,
    /// then committed to the project as observations of this station, newest first.
    /// </summary>
    public sealed partial class FrameDecoder
    {
        private readonly List<PageRecord> readings = new List<PageRecord>();

        public void Clear()
        {
            this.readings.Clear();
        }

        public void Add(double value, Measurement height)
        {
            this.readings.Add(new PageRecord { Value = value, Height = height, StationName = this.StationName });
        }

        public void Commit(Project target)
        {
            foreach (PageRecord reading in this.readings)
            {
                target.Measurements.Insert(0, reading);
            }
            this.readings.Clear();
        }
    }
}
