/*
 * View model for an integer spin box built on the ranged value base for int. It defaults to the
 * full int range with a step of 1 and uses the increment and decrement commands. IDataErrorInfo
 * checks Value against Minimum and Maximum. PermittedValueRegex limits the digit count by the
 * length of Maximum.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Tormera.Common.Commands;
using Tormera.Common.Gui.Properties;
using RangedNumericViewModel = Tormera.Common.Gui.ViewModel.RangedValueBase<int>;

namespace Tormera.Common.Gui.ViewModel
{
    public class IntegerUpDownViewModel : RangedNumericViewModel, IDataErrorInfo
    {
        public IntegerUpDownViewModel()
        {
            // Defaults to the full int range, so no value is rejected until the bounds are
            // narrowed.
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
            ChangeValueBy = 1;

            IncrementCommand = new IncrementRangedIntegerValueCommand();
            DecrementCommand = new DecrementRangedIntegerValueCommand();
        }

        /// <summary>
        /// Allows 0 up to N digits, where N is the digit count of Maximum. With int.MaxValue, N is
        /// 10. The pattern has no minus sign, so negative input does not match.
        /// </summary>
        public string PermittedValueRegex => @"^[0-9]{0," + Maximum.ToString(CultureInfo.InvariantCulture).Length + @"}$";

        public string Error => string.Empty;

        public string this[string name]
        {
            get
            {
                // An empty result means no error. Property names other than Value also return it.
                string result = string.Empty;

                switch (name)
                {
                    case nameof(Value):
                        // Value is formatted and parsed back in the current culture. A failed
                        // parse gives the message that names both bounds.
                        if (int.TryParse(
                            Convert.ToString(Value, CultureInfo.CurrentCulture),
                            NumberStyles.Integer,
                            CultureInfo.CurrentCulture,
                            out int convertedValue))
                        {
                            // Example: with Minimum 0 and Maximum 10, a Value of 12 gets the
                            // maximum message and -1 gets the minimum message.
                            if (convertedValue < Minimum)
                            {
                                result = string.Format(CultureInfo.CurrentCulture, Resources.MinimumPermittedValue, Minimum);
                            }

                            if (convertedValue > Maximum)
                            {
                                result = string.Format(CultureInfo.CurrentCulture, Resources.MaximumPermittedValue, Maximum);
                            }
                        }
                        else
                        {
                            result = string.Format(CultureInfo.CurrentCulture, Resources.ValueMustBeAnIntegerBetween, Minimum, Maximum);    
                        }
                        break;
                    
                }

                return result;
            }
        }
    }
}
