/*
 * Holds a selected date and time kept between EarliestTime and LatestTime, shown as separate hour,
 * minute, second and AM/PM strings. Commands step it by an hour, a minute or a second, or flip
 * AM/PM. Each change to the selected time or to either bound reruns Evaluate, which stores six
 * flags saying which steps would stay in range and representable. The step commands are created on
 * first read and reused; their enabling delegates only read those stored flags, and each step goes
 * back through the SelectedTime setter so the flags and strings follow.
 */
using System;
using System.Globalization;
using Tormera.Common.Commands;

namespace Tormera.Common.Gui.ViewModel
{
    public class SelectTimeViewModel : NotifyPropertyChangedBase
    {
        public SelectTimeViewModel()
        {
            // Both bound fields start as default(DateTime), which equals DateTime.MinValue, so the
            // EarliestTime assignment below changes nothing and skips Evaluate; the LatestTime
            // assignment is the one that reruns Evaluate with both bounds in place, turning the
            // add flags on.
            SelectedTime = DateTime.Now;
            EarliestTime = DateTime.MinValue;
            LatestTime = DateTime.MaxValue;
            
            ShowTime = true;
        }

        private DateTime _selectedTime;
        
        public DateTime SelectedTime
        {
            get { return _selectedTime; }
            set
            {
                // When SetField returns false the setter stops here, so Evaluate and the four
                // strings are not refreshed for an unchanged value.
                if (!SetField(ref _selectedTime, value)) return;
                Evaluate();

                // The "hh" pattern is the 12-hour clock, so 18:05:09 gives "06", "05", "09" and,
                // in an English culture, "PM"; "tt" comes from the current culture and is empty
                // where it has no AM/PM designator.
                SelectedHours = _selectedTime.ToString("hh", CultureInfo.CurrentCulture);
                SelectedMinutes = _selectedTime.ToString("mm", CultureInfo.CurrentCulture);
                SelectedSeconds = _selectedTime.ToString("ss", CultureInfo.CurrentCulture);
                SelectedAmPm = _selectedTime.ToString("tt", CultureInfo.CurrentCulture);
            }
        }

        private DateTime _earliestTime;
        
        public DateTime EarliestTime
        {
            get { return _earliestTime; }
            set
            {
                // Uses a plain equality check instead of SetField, so changing a bound raises no
                // property change but still reruns Evaluate.
                if (_earliestTime == value) return;
                _earliestTime = value;
                Evaluate();
            }
        }

        private DateTime _latestTime;
        
        public DateTime LatestTime
        {
            get { return _latestTime; }
            set
            {
                if (_latestTime == value)
                    return;
                _latestTime = value;
                Evaluate();
            }
        }

        private bool _showTime;
        
        public bool ShowTime
        {
            get { return _showTime; }
            set { SetField(ref _showTime, value); }
        }

        private RelayCommand _subtractSecondCommand;
        private RelayCommand _subtractMinuteCommand;
        private RelayCommand _subtractHourCommand;
        private RelayCommand _addSecondCommand;
        private RelayCommand _addMinuteCommand;
        private RelayCommand _addHourCommand;
        private RelayCommand _toggleAmPmCommand;

        private string _selectedHours;
        public string SelectedHours
        {
            get { return _selectedHours; }
            set { SetField(ref _selectedHours, value); }
        }

        private string _selectedMinutes;
        public string SelectedMinutes
        {
            get { return _selectedMinutes; }
            set { SetField(ref _selectedMinutes, value); }
        }

        private string _selectedSeconds;
        public string SelectedSeconds
        {
            get { return _selectedSeconds; }
            set { SetField(ref _selectedSeconds, value); }
        }

        private string _selectedAmPm;
        public string SelectedAmPm
        {
            get { return _selectedAmPm; }
            set { SetField(ref _selectedAmPm, value); }
        }

        private bool _canAddSecond;
        private bool _canAddMinute;
        private bool _canAddHour;
        private bool _canSubtractSecond;
        private bool _canSubtractMinute;
        private bool _canSubtractHour;

        /// <summary>
        /// Worked case: SelectedTime 10:30:00 and LatestTime 11:00:00 make adding an hour false
        /// (11:30 is past the bound) while adding a minute or a second stays true; the subtract
        /// flags are judged the same way against EarliestTime.
        /// </summary>
        private void Evaluate()
        {
            // Figure out what the UI state should look like based on the current values.
            if (SelectedTime < DateTime.MaxValue)
            {
                // The left test keeps AddHours from throwing ArgumentOutOfRangeException near
                // DateTime.MaxValue, because && skips the right side when the left is false.
                var canAddHour = SelectedTime <= DateTime.MaxValue.AddHours(-1) && LatestTime >= SelectedTime.AddHours(1);
                if (_canAddHour != canAddHour) _canAddHour = canAddHour;

                var canAddMinute = SelectedTime <= DateTime.MaxValue.AddMinutes(-1) && LatestTime >= SelectedTime.AddMinutes(1);
                if (_canAddMinute != canAddMinute) _canAddMinute = canAddMinute;

                var canAddSecond = SelectedTime <= DateTime.MaxValue.AddSeconds(-1) && LatestTime >= SelectedTime.AddSeconds(1);
                if (_canAddSecond != canAddSecond) _canAddSecond = canAddSecond;
            }

            if (SelectedTime > DateTime.MinValue)
            {
                // Same pattern toward DateTime.MinValue: the left test makes sure
                // SelectedTime.AddHours(-1) cannot fall below the representable range before the
                // bound is compared.
                var canSubtractHour = SelectedTime >= DateTime.MinValue.AddHours(1) && EarliestTime <= SelectedTime.AddHours(-1);
                if (_canSubtractHour != canSubtractHour) _canSubtractHour = canSubtractHour;

                var canSubtractMinute = SelectedTime >= DateTime.MinValue.AddMinutes(1) && EarliestTime <= SelectedTime.AddMinutes(-1);
                if (_canSubtractMinute != canSubtractMinute) _canSubtractMinute = canSubtractMinute;

                var canSubtractSecond = SelectedTime >= DateTime.MinValue.AddSeconds(1) && EarliestTime <= SelectedTime.AddSeconds(-1);
                if (_canSubtractSecond != canSubtractSecond) _canSubtractSecond = canSubtractSecond;
            }
        }

        public RelayCommand AddHourCommand
        {
            get
            {
                // Created on first read and cached; the second delegate returns the flag Evaluate
                // last stored, and nothing here recomputes it.
                return _addHourCommand ?? (_addHourCommand = new RelayCommand(
                    o => AddHour(),
                    x => CanAddHour()));
            }
        }

        public RelayCommand AddMinuteCommand
        {
            get
            {
                return _addMinuteCommand ?? (_addMinuteCommand = new RelayCommand(
                    o => AddMinute(),
                    x => CanAddMinute()));
            }
        }

        public RelayCommand AddSecondCommand
        {
            get
            {
                return _addSecondCommand ?? (_addSecondCommand = new RelayCommand(
                    o => AddSecond(),
                    x => CanAddSecond()));
            }
        }

        public RelayCommand SubtractHourCommand
        {
            get
            {
                return _subtractHourCommand ?? (_subtractHourCommand = new RelayCommand(
                    o => SubtractHour(),
                    x => CanSubtractHour()));
            }
        }

        public RelayCommand SubtractMinuteCommand
        {
            get
            {
                return _subtractMinuteCommand ?? (_subtractMinuteCommand = new RelayCommand(
                    o => SubtractMinute(),
                    x => CanSubtractMinute()));
            }
        }

        public RelayCommand SubtractSecondCommand
        {
            get
            {
                return _subtractSecondCommand ?? (_subtractSecondCommand = new RelayCommand(
                    o => SubtractSecond(),
                    x => CanSubtractSecond()));
            }
        }

        public RelayCommand ToggleAmPmCommand
        {
            get
            {
                // The toggle is always enabled; ToggleAmPm checks the limits itself.
                return _toggleAmPmCommand ?? (_toggleAmPmCommand = new RelayCommand(
                    o => ToggleAmPm(),
                    x => true));
            }
        }

        #region Button State

        /// <summary>
        /// These read stored flags only; the flags change when Evaluate runs, which happens after
        /// SelectedTime, EarliestTime or LatestTime changes.
        /// </summary>
        public bool CanAddSecond()
        {
            return _canAddSecond;
        }

        public bool CanAddMinute()
        {
            return _canAddMinute;
        }

        public bool CanAddHour()
        {
            return _canAddHour;
        }

        public bool CanSubtractSecond()
        {
            return _canSubtractSecond;
        }

        public bool CanSubtractMinute()
        {
            return _canSubtractMinute;
        }

        public bool CanSubtractHour()
        {
            return _canSubtractHour;
        }

        #endregion

        /// <summary>
        /// Steps through the SelectedTime setter, so Evaluate and the strings refresh; the range
        /// check is the command's flag, not this method.
        /// </summary>
        public void AddHour()
        {
            SelectedTime = SelectedTime.AddHours(1);
        }

        public void AddMinute()
        {
            SelectedTime = SelectedTime.AddMinutes(1);
        }

        public void AddSecond()
        {
            SelectedTime = SelectedTime.AddSeconds(1);
        }

        public void SubtractHour()
        {
            SelectedTime = SelectedTime.AddHours(-1);
        }

        public void SubtractMinute()
        {
            SelectedTime = SelectedTime.AddMinutes(-1);
        }

        public void SubtractSecond()
        {
            SelectedTime = SelectedTime.AddSeconds(-1);
        }

        /// <summary>
        /// Flips AM and PM within the same day, for example 18:00 on the 3rd becomes 06:00 on the
        /// 3rd. A flip that would fall outside EarliestTime and LatestTime does nothing.
        /// </summary>
        public void ToggleAmPm()
        {
            // Hours below 12 move forward 12 and the rest move back 12, so 12:30 becomes 00:30 on
            // the same day; because the result stays on one calendar day, this addition cannot
            // leave the DateTime range.
            var newTime = SelectedTime.AddHours(SelectedTime.Hour < 12 ? 12 : -12);
            // Both bounds are inclusive, so a flip landing exactly on LatestTime is accepted.
            if (newTime >= EarliestTime && newTime <= LatestTime)
            {
                SelectedTime = newTime;
            }
        }
    }
}
