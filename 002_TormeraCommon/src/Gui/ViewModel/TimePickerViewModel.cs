/*
 * Holds a time of day as a TimeSpan and edits it one field at a time. CurrentState picks hours,
 * minutes or seconds, and the two commands step that field within 0–23 or 0–59 with no carry into
 * the next field. Hours, Minutes and Seconds are views over SelectedValue; setting any of them
 * builds a new TimeSpan, and any change notifies all three plus SelectedAsText.
 */
using System;
using System.Windows.Input;
using Tormera.Common.Commands;

namespace Tormera.Common.Gui.ViewModel
{
    public class TimePickerViewModel : NotifyPropertyChangedBase
    {
        public TimePickerViewModel()
        {
            // Assigned to the field, so no change is raised during construction; the value keeps
            // the fraction of a second from the clock.
            _selectedValue = DateTime.Now.TimeOfDay;

            IncrementCurrentField = new RelayCommand(o =>
            {
                // At a limit the step does nothing: minutes at 59 stay 59 and the hour is not
                // touched.
                if (CurrentState == TimePickerEditState.EditHours && Hours < 23)
                    Hours++;
                if (CurrentState == TimePickerEditState.EditMinutes && Minutes < 59)
                    Minutes++;
                if (CurrentState == TimePickerEditState.EditSeconds && Seconds < 59)
                    Seconds++;
            }, null);
            OnPropertyChanged(nameof(IncrementCurrentField));

            DecrementCurrentField = new RelayCommand(o =>
            {
                if (CurrentState == TimePickerEditState.EditHours && Hours > 0)
                    Hours--;
                if (CurrentState == TimePickerEditState.EditMinutes && Minutes > 0)
                    Minutes--;
                if (CurrentState == TimePickerEditState.EditSeconds && Seconds > 0)
                    Seconds--;
            }, null);
            OnPropertyChanged(nameof(DecrementCurrentField));
        }

        private TimeSpan _selectedValue;
        public TimeSpan SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                if (!SetField(ref _selectedValue, value)) return;

                OnPropertyChanged(nameof(Hours));
                OnPropertyChanged(nameof(Minutes));
                OnPropertyChanged(nameof(Seconds));
                OnPropertyChanged("SelectedAsText");
            }
        }

        public int Hours
        {
            get { return _selectedValue.Hours; }
            // The rebuilt TimeSpan has whole seconds only, so the first edit drops any fraction;
            // for example, 10:15:30.250 becomes 10:16:30 when minutes go up.
            set { SelectedValue = new TimeSpan(value, _selectedValue.Minutes, _selectedValue.Seconds); }
        }

        public int Minutes
        {
            get { return _selectedValue.Minutes; }
            set { SelectedValue = new TimeSpan(_selectedValue.Hours, value, _selectedValue.Seconds); }
        }

        public int Seconds
        {
            get { return _selectedValue.Seconds; }
            set { SelectedValue = new TimeSpan(_selectedValue.Hours, _selectedValue.Minutes, value); }
        }

        private TimePickerEditState _currentState;
        public TimePickerEditState CurrentState
        {
            get { return _currentState; }
            set {SetField(ref _currentState, value);}
        }

        public ICommand IncrementCurrentField { get; private set; }

        public ICommand DecrementCurrentField { get; private set; }
    }
}
