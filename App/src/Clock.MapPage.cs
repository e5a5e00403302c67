using System;

namespace App
{
    /// <summary>The clock as the map page sets it: when the user's session started, and how long
    /// it has run.</summary>
    internal partial class Clock
    {
        public DateTime StartTime { get; set; }
        public TimeSpan Elapsed { get; set; }
    }
}
