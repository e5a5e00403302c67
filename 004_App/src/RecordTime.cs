using System;

namespace App
{
    /// <summary>A record's Timestamp read as a time: the ticks of a UTC time.</summary>
    internal static class RecordTime
    {
        public static DateTime ToLocalTime(this long timestamp)
        {
            return new DateTime(timestamp, DateTimeKind.Utc).ToLocalTime();
        }
    }
}
