// Stands in for Infragistics.Controls.Editors.Primitives.CalendarDateRangeCollection (commercial
// Infragistics WPF, not served here): the observable list of date ranges a XamCalendar disables.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Infragistics.Controls.Editors.Primitives
{
    public class CalendarDateRangeCollection : ObservableCollection<DateRange>
    {
        /// <summary>
        /// Replaces the whole content with the given ranges, raising one Reset notification.
        /// </summary>
        public void ReInitialize(IEnumerable<DateRange> ranges)
        {
            var copy = new List<DateRange>(ranges);
            Items.Clear();
            foreach (var range in copy)
            {
                Items.Add(range);
            }

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
