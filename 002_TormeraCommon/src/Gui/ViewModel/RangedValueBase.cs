/*
 * Holds a value of a struct type together with minimum, maximum and step settings, and each setter
 * raises a change notice through SetField.
 */
using System.Windows.Input;

namespace Tormera.Common.Gui.ViewModel
{
    public abstract class RangedValueBase<TRangeType> : UpDownViewModel where TRangeType : struct
    {
        private TRangeType _value;
        private TRangeType _minimum;
        private TRangeType _maximum;
        private TRangeType _changeValueBy;

        public TRangeType Value
        {
            get => _value;
            set
            {
                if (SetField(ref _value, value))
                {
                    // Only a real change to Value asks WPF to query CanExecute again, so commands
                    // that depend on this value can refresh their enabled state.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        public TRangeType Minimum
        {
            get => _minimum;
            set => SetField(ref _minimum, value);
        }

        public TRangeType Maximum
        {
            get => _maximum;
            set => SetField(ref _maximum, value);
        }

        public TRangeType ChangeValueBy
        {
            get => _changeValueBy;
            set => SetField(ref _changeValueBy, value);
        }
    }
}
