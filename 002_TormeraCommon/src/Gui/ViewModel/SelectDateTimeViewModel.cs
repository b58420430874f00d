/*
 * Keeps a picked date and a picked time in step with one combined DateTime. It splits that value
 * into year, day, month-name and weekday strings, and offers commands that step the date by a day,
 * month or year. SelectedDate, SelectedTime and SelectedDateTime each write the others, and the
 * loop settles only because each setter returns when SetField reports no change. An inner
 * SelectTimeViewModel receives the bounds and the selection, and its SelectedTime changes flow
 * back in. Evaluate recomputes cached step flags against the bounds, raising CanExecuteChanged
 * only for flags that flipped.
 */
using System;
using Tormera.Common.Commands;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// Encapsulates both Time and Date to pick for a single point in time
    /// </summary>
    public class SelectDateTimeViewModel :NotifyPropertyChangedBase
    {
        private readonly SelectTimeViewModel _selectTimeViewModel;

        public SelectDateTimeViewModel()
        {
            _selectTimeViewModel = new SelectTimeViewModel();

            ShowDate = true;
            ShowTime = true;
            // A new DateTime field already holds DateTime.MinValue, so this assignment fails the
            // setter's inequality check and its body does not run; LatestDateTime does change, so
            // its setter makes the first Evaluate call.
            EarliestDateTime = DateTime.MinValue;
            LatestDateTime = DateTime.MaxValue;

            // Copies the inner view model's time back when it reports SelectedTime; echoing an
            // equal value back is a no-op because the SelectedTime setter returns early.
            _selectTimeViewModel.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(SelectedTime):
                        SelectedTime = _selectTimeViewModel.SelectedTime;
                        break;
                }
            };

            // initialize //
            SelectedDateTime = DateTime.Now;

        }

        public SelectTimeViewModel SelectTimeViewModel => _selectTimeViewModel;

        private DateTime _earliestDateTime;
        public DateTime EarliestDateTime
        {
            get => _earliestDateTime;
            set
            {
                if (_earliestDateTime != value)
                {
                    _earliestDateTime = value;
                    SelectTimeViewModel.EarliestTime = value;
                    Evaluate();
                }
            }
        }

        private DateTime _latestDateTime;
        public DateTime LatestDateTime
        {
            get => _latestDateTime;
            set
            {
                if (_latestDateTime != value)
                {
                    _latestDateTime = value;
                    SelectTimeViewModel.LatestTime = value;
                    Evaluate();
                }
            }
        }

        private bool _showDate;
        public bool ShowDate
        {
            get => _showDate;
            set => SetField(ref _showDate, value);
        }

        /// <summary>
        /// Holds no state here; reads and writes go straight to the inner time view model, and this
        /// class raises no notification for it.
        /// </summary>
        public bool ShowTime
        {
            get => SelectTimeViewModel.ShowTime;
            set => SelectTimeViewModel.ShowTime = value;
        }

        private DateTime _selectedTime;
        private DateTime _selectedDate;
        private DateTime _selectedDateTime;
        private string _selectedMonth;
        private string _selectedYear;
        private string _selectedDay;
        private string _selectedDayOfWeek;

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                if (!SetField(ref _selectedDate, value))
                {
                    return;
                }

                // Combines only the date part of value with SelectedTime's time of day; for
                // example, date D at 09:00 with SelectedTime 14:30 gives D 14:30, which
                // SelectedDateTime then copies back into SelectedDate.
                SelectedDateTime = value.Date.Add(SelectedTime.TimeOfDay);
            }
        }

        public DateTime SelectedTime
        {
            get => _selectedTime;
            set
            {
                if (!SetField(ref _selectedTime, value))
                {
                    return;
                }

                SelectedDateTime = SelectedDate.Date.Add(value.TimeOfDay);
            }
        }

        /// <summary>
        /// Returns a DateTime with date part specified using SelectedDate Property and TimePart specified using SelectedTime Property
        /// </summary>
        public DateTime SelectedDateTime
        {
            get => _selectedDateTime;
            set
            {
                if (!SetField(ref _selectedDateTime, value))
                {
                    return;
                }

                // Setting D 14:30 while both parts hold midnight runs nested passes: SelectedDate
                // first pulls the combined value to D 00:00 using the old time, then SelectedTime
                // restores D 14:30, and each pass stops when SetField sees no change.
                SelectedYear = value.ToString("yyyy");
                SelectedDay = value.ToString("dd");
                // "MMMM" and "dddd" give the full month and weekday names in the current culture.
                SelectedMonth = value.ToString("MMMM");
                SelectedDayOfWeek = value.ToString("dddd");
                SelectedDate = value;
                SelectedTime = value;
                _selectTimeViewModel.SelectedTime = value;
                Evaluate();
            }
        }

        /// <summary>
        /// Gets or sets the year part of the selected date
        /// </summary>
        public string SelectedYear
        {
            get => _selectedYear;
            set => SetField(ref _selectedYear, value);
        }

        /// <summary>
        /// Gets or sets Month part of selected date
        /// </summary>
        public string SelectedMonth
        {
            get => _selectedMonth;
            set => SetField(ref _selectedMonth, value);
        }

        /// <summary>
        /// Gets or sets day part of selected date
        /// </summary>
        public string SelectedDay
        {
            get => _selectedDay;
            set => SetField(ref _selectedDay, value);

        }

        public string SelectedDayOfWeek
        {
            get => _selectedDayOfWeek;
            set => SetField(ref _selectedDayOfWeek, value);
        }

        private void Evaluate()
        {
            // At exactly DateTime.MaxValue, adding would throw, so the add flags keep their
            // previous values. A step that would pass the calendar's last day is disabled.
            if (SelectedDateTime < DateTime.MaxValue)
            {
                // The Date check makes && skip AddDays(1) on the last calendar day, where it would
                // throw. For example, a selection at 12:00 with LatestDateTime at 10:00 the next
                // day gives false, because one day later is 12:00.
                var canAddDay = SelectedDateTime.Date < DateTime.MaxValue.Date && LatestDateTime >= SelectedDateTime.AddDays(1);
                if (canAddDay != _canAddDay)
                {
                    _canAddDay = canAddDay;
                    AddDayCommand.RaiseCanExecuteChanged();
                }

                // AddMonths(1) throws only in December of the last year, which the first clause
                // excludes.
                var canAddMonth = (SelectedDateTime.Year < DateTime.MaxValue.Year || SelectedDateTime.Month < 12) && LatestDateTime >= SelectedDateTime.AddMonths(1);
                if (canAddMonth != _canAddMonth)
                {
                    _canAddMonth = canAddMonth;
                    AddMonthCommand.RaiseCanExecuteChanged();
                }


                var canAddYear = SelectedDateTime.Year < DateTime.MaxValue.Year && LatestDateTime >= SelectedDateTime.AddYears(1);
                if (canAddYear != _canAddYear)
                {
                    _canAddYear = canAddYear;
                    AddYearCommand.RaiseCanExecuteChanged();
                }
            }

            // The same applies to the subtract flags at exactly DateTime.MinValue, and to a step
            // before the calendar's first day.
            if (SelectedDateTime > DateTime.MinValue)
            {

                // The bound is compared with the full value, time included, so an EarliestDateTime
                // of 18:00 exactly a year back blocks a step from 12:00.
                var canSubstractYear = SelectedDateTime.Year > DateTime.MinValue.Year && EarliestDateTime <= SelectedDateTime.AddYears(-1);
                if (canSubstractYear != _canSubstractYear)
                {
                    _canSubstractYear = canSubstractYear;
                    SubtractYearCommand.RaiseCanExecuteChanged();
                }


                var canSubstractMonth = (SelectedDateTime.Year > DateTime.MinValue.Year || SelectedDateTime.Month > 1) && EarliestDateTime <= SelectedDateTime.AddMonths(-1);
                if (canSubstractMonth != _canSubstractMonth)
                {
                    _canSubstractMonth = canSubstractMonth;
                    SubtractMonthCommand.RaiseCanExecuteChanged();
                }

                var canSubstractDay = SelectedDateTime.Date > DateTime.MinValue.Date && EarliestDateTime <= SelectedDateTime.AddDays(-1);
                if (_canSubstractDay != canSubstractDay)
                {
                    _canSubstractDay = canSubstractDay;
                    SubtractDayCommand.RaiseCanExecuteChanged();
                }
            }

        }

        public void AddMonth()
        {
            // AddMonths clamps to the month's last day, so the 31st stepped into a 30-day month
            // lands on the 30th; the SelectedDate setter keeps the current time of day and reaches
            // Evaluate through SelectedDateTime.
            var newDateTime = SelectedDate.AddMonths(1);
            // The bound is checked here as well as in Evaluate, so a direct call past
            // LatestDateTime leaves the date unchanged.
            if (newDateTime <= LatestDateTime)
            {
                SelectedDate = newDateTime;
            }
        }

        public void SubstractMonth()
        {

            var newDateTime = SelectedDate.AddMonths(-1);
            if (newDateTime >= EarliestDateTime)
            {
                SelectedDate = newDateTime;
            }
        }

        public void AddDay()
        {
            var newDateTime = SelectedDate.AddDays(1);
            if (newDateTime <= LatestDateTime)
            {
                SelectedDate = newDateTime;
            }
        }

        public void SubstractDay()
        {


            var newDateTime = SelectedDate.AddDays(-1);
            if (newDateTime >= EarliestDateTime)
            {
                SelectedDate = newDateTime;
            }
        }

        public void AddYear()
        {

            // AddYears moves a leap day to the 28th when the target year has none.
            var newDateTime = SelectedDate.AddYears(1);
            if (newDateTime <= LatestDateTime)
            {
                SelectedDate = newDateTime;
            }
        }


        /// <summary>
        /// These are Evaluate's cached results; they start false, and the Can methods only read
        /// them.
        /// </summary>
        private bool _canAddDay;
        private bool _canAddMonth;
        private bool _canAddYear;
        private bool _canSubstractDay;
        private bool _canSubstractMonth;
        private bool _canSubstractYear;

        public bool CanAddYear()
        {
            return _canAddYear;
        }

        public bool CanAddDay()
        {
            return _canAddDay;
        }

        public bool CanSubstractDay()
        {
            return _canSubstractDay;
        }


        public bool CanAddMonth()
        {
            return _canAddMonth;
        }

        public bool CanSubstractMonth()
        {
            return _canSubstractMonth;
        }

        public bool CanSubstractYear()
        {
            return _canSubstractYear;
        }

        public void SubstractYear()
        {
            var newDateTime = SelectedDate.AddYears(-1);
            if (newDateTime >= EarliestDateTime)
            {
                SelectedDate = newDateTime;
            }
        }



        private BasicCommandHandler _addYearCommand;
        private BasicCommandHandler _addMonthCommand;
        private BasicCommandHandler _addDayCommand;
        private BasicCommandHandler _substractDayCommand;
        private BasicCommandHandler _substractMonthCommand;
        private BasicCommandHandler _substractYearCommand;

        /// <summary>
        /// Created on first access; Evaluate reads these properties, so the command exists before
        /// RaiseCanExecuteChanged is called on it.
        /// </summary>
        public BasicCommandHandler AddYearCommand => _addYearCommand ??=
            new BasicCommandHandler(AddYear, _ => CanAddYear());

        public BasicCommandHandler SubtractYearCommand => _substractYearCommand ??=
            new BasicCommandHandler(SubstractYear, _ => CanSubstractYear());

        public BasicCommandHandler AddMonthCommand => _addMonthCommand ??=
            new BasicCommandHandler(AddMonth, _ => CanAddMonth());

        public BasicCommandHandler SubtractMonthCommand => _substractMonthCommand ??=
            new BasicCommandHandler(SubstractMonth, _ => CanSubstractMonth());

        public BasicCommandHandler AddDayCommand => _addDayCommand ??= new BasicCommandHandler(AddDay,
            _ => CanAddDay());

        public BasicCommandHandler SubtractDayCommand => _substractDayCommand ??=
            new BasicCommandHandler(SubstractDay, _ => CanSubstractDay());
    }
}
