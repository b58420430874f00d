// Stands in for Infragistics.Controls.Editors.XamCalendar (commercial Infragistics WPF, not served
// here): a calendar control holding its selected days, disabled ranges, selection mode, active
// date and day style. It keeps the state the behaviors drive; it draws no calendar.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Editors.Primitives;

namespace Infragistics.Controls.Editors
{
    public class XamCalendar : Control
    {
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(nameof(SelectionMode),
            typeof(CalendarDateSelectionMode), typeof(XamCalendar), new PropertyMetadata(CalendarDateSelectionMode.Single));

        public static readonly DependencyProperty ActiveDateProperty = DependencyProperty.Register(nameof(ActiveDate),
            typeof(DateTime?), typeof(XamCalendar), new PropertyMetadata(null));

        public static readonly DependencyProperty MaxDateProperty = DependencyProperty.Register(nameof(MaxDate),
            typeof(DateTime), typeof(XamCalendar), new PropertyMetadata(DateTime.MaxValue.Date));

        public static readonly DependencyProperty CalendarDayStyleProperty = DependencyProperty.Register(nameof(CalendarDayStyle),
            typeof(Style), typeof(XamCalendar), new PropertyMetadata(null));

        /// <summary>Gets the selected days.</summary>
        public ObservableCollection<DateTime> SelectedDates { get; } = new ObservableCollection<DateTime>();

        /// <summary>Gets the ranges of days that cannot be selected.</summary>
        public CalendarDateRangeCollection DisabledDates { get; } = new CalendarDateRangeCollection();

        public CalendarDateSelectionMode SelectionMode
        {
            get => (CalendarDateSelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        /// <summary>Gets or sets the day the calendar shows and focuses.</summary>
        public DateTime? ActiveDate
        {
            get => (DateTime?)GetValue(ActiveDateProperty);
            set => SetValue(ActiveDateProperty, value);
        }

        /// <summary>Gets or sets the last day the calendar offers.</summary>
        public DateTime MaxDate
        {
            get => (DateTime)GetValue(MaxDateProperty);
            set => SetValue(MaxDateProperty, value);
        }

        /// <summary>Gets or sets the style of the day items.</summary>
        public Style CalendarDayStyle
        {
            get => (Style)GetValue(CalendarDayStyleProperty);
            set => SetValue(CalendarDayStyleProperty, value);
        }
    }
}
