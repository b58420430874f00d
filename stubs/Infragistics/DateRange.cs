// Stands in for Infragistics.DateRange (commercial Infragistics WPF, not served here):
// an inclusive range of dates given by its first and last day.
using System;

namespace Infragistics
{
    public struct DateRange
    {
        public DateRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }
    }
}
