/*
 * Backs a date and time picker that keeps its selection inside a minimum and maximum. The selected
 * value can be edited whole, or as separate date and time-of-day parts that are put back together.
 * Any change to the range swaps inverted bounds and clamps the current selection again.
 */
using System;

namespace Tormera.Common.Gui.ViewModel
{
    public class DateTimePickerViewModel : NotifyPropertyChangedBase
    {
        private DateTime _selectedDateAndTime = DateTime.MinValue;
        private DateTime _minimumDate = DateTime.MinValue;
        private DateTime _maximumDate = DateTime.MaxValue;

        public DateTime SelectedDateAndTime
        {
            get
            {
                return _selectedDateAndTime;
            }
            set
            {
                // The bounds are inclusive. A value at or below the minimum, or at or above the
                // maximum, is replaced by a copy of that bound. Example: with range 1 Jan to 31
                // Dec, setting 5 Mar of the next year stores 31 Dec.
                if (value <= _minimumDate) value = CloneOf(MinimumDate);
                if (value >= _maximumDate) value = CloneOf(MaximumDate);
                if (SetField(ref _selectedDateAndTime, value))
                {
                    // SelectedDate and SelectedTime are derived from the single stored value, so
                    // both are notified on any change.
                    OnPropertyChanged(nameof(SelectedDate));
                    OnPropertyChanged(nameof(SelectedTime));
                }
            }
        }

        public DateTime MinimumDate
        {
            get
            {
                return _minimumDate;
            }
            set
            {
                SetMinimumAndMaximum(value, _maximumDate);
            }
        }

        public DateTime MaximumDate
        {
            get
            {
                return _maximumDate;
            }
            set
            {
                SetMinimumAndMaximum(_minimumDate, value);
            }
        }

        public DateTime SelectedDate
        {
            get
            {
                return _selectedDateAndTime.Date;
            }
            set
            {
                // Keeps the current time of day and replaces only the date. The result is still
                // clamped.
                SelectedDateAndTime = value.Date.Add(_selectedDateAndTime.TimeOfDay);
            }
        }

        public TimeSpan SelectedTime
        {
            get
            {
                return _selectedDateAndTime.TimeOfDay;
            }
            set
            {
                // Adds the span to midnight of the current date, so a span of 25 hours moves the
                // selection to 01:00 on the next day.
                SelectedDateAndTime = SelectedDate.Add(value);
            }
        }

        private void SetMinimumAndMaximum(DateTime newMinimum, DateTime newMaximum)
        {
            // Inverted bounds are swapped and not rejected. Example: min 5th and max 1st become
            // min 1st and max 5th.
            if (newMinimum > newMaximum)
            {
                var newMax = newMinimum;
                newMinimum = newMaximum;
                newMaximum = newMax;
            }

            // The explicit property names are needed because these calls are made from the helper
            // and not from the property setters.
            SetField(ref _minimumDate, newMinimum, nameof(MinimumDate));
            SetField(ref _maximumDate, newMaximum, nameof(MaximumDate));
            // Re-assigning the selection runs it through the clamping in the setter against the
            // new range.
            SelectedDateAndTime = CloneOf(_selectedDateAndTime);
        }

        private static DateTime CloneOf(DateTime source)
        {
            // Rebuilds the value down to milliseconds and keeps Kind, so ticks below a millisecond
            // are dropped. Every clamp and range change therefore truncates the selection.
            return new DateTime(source.Year, source.Month, source.Day,
                source.Hour, source.Minute, source.Second, source.Millisecond, source.Kind);
        }
    }
}
