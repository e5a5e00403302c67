/*
 * Formats a DateTime as text using format strings and zone suffixes from StringTable. It chooses
 * between a date-only form, a UTC form and a form carrying the local offset.
 */
using System;

namespace App.Layout
{
    public struct Timestamp
    {
        public DateTime Moment;
        public bool IsUtc;
        public bool DateOnly;

        public string ToXmlString()
        {
            // This initial suffix is kept unchanged for UTC moments and for non-positive local
            // offsets.
            string zone = StringTable.GetString(544);
            if (DateOnly)
            {
                return Moment.ToString(StringTable.GetString(547));
            }
            if (!IsUtc)
            {
                // The offset comes from the machine's current time zone at Moment, so the output
                // depends on where the code runs and on daylight saving at that date.
                TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(Moment);
                if (offset.TotalMinutes > 0d)
                {
                    zone = StringTable.GetString(568);
                }
                // Hours and minutes are formatted separately; for an offset of -5:30, Hours is -5
                // and Minutes is -30, each formatted with the same format string.
                string hours = offset.Hours.ToString(StringTable.GetString(571));
                string separator = StringTable.GetString(576);
                string minutes = offset.Minutes.ToString(StringTable.GetString(571));
                zone = zone + hours + separator + minutes;
            }
            return Moment.ToString(StringTable.GetString(579)) + zone;
        }
    }
}
