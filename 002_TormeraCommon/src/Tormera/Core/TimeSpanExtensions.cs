using System;
using System.Collections.Generic;

namespace Tormera.Core
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Spells out the days, hours and minutes of a time span, e.g. "3 days, 1 hour, 5 minutes".
        /// Zero parts are left out; a span under a minute gives its seconds.
        /// </summary>
        public static string ToVerboseString(this TimeSpan span)
        {
            var parts = new List<string>();
            AddPart(parts, span.Days, "day");
            AddPart(parts, span.Hours, "hour");
            AddPart(parts, span.Minutes, "minute");
            if (parts.Count == 0)
            {
                AddPart(parts, Math.Max(span.Seconds, 0), "second");
            }
            return parts.Count == 0 ? "0 seconds" : string.Join(", ", parts);
        }

        private static void AddPart(List<string> parts, int value, string unit)
        {
            if (value != 0)
            {
                parts.Add(value + " " + unit + (Math.Abs(value) == 1 ? string.Empty : "s"));
            }
        }
    }
}
