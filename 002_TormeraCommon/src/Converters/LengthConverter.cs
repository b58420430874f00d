/*
 * Length converter built on ParameterizedConverterBase, whose default unit is a dependency
 * property that starts at Feet. Values are stored as integer millimetres and scaled by each
 * parameter's numerator and denominator. Convert gives value × numerator ÷ denominator; for
 * example, 3048 with Feet gives 10, shown as "10.0". ConvertBack reverses this and clamps the
 * result to 0–65535 as a ushort.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using log4net;

namespace Tormera.Common.Converters
{
    [Obsolete("Use version from Tormera.Core")]
    public class LengthConverter : ParameterizedConverterBase<LengthConverterParameter>
    {
        /// <summary>
        /// Registering the default unit as a dependency property lets XAML set or bind it on the
        /// converter instance.
        /// </summary>
        public static readonly DependencyProperty DefaultConverterParameterProperty =
                DependencyProperty.Register("DefaultConverterParameter", typeof(LengthConverterParameter), typeof(LengthConverter), new PropertyMetadata(null));

        public LengthConverter()
        {
            DefaultConverterParameter = LengthConverterParameter.Feet;
        }

        /// <summary>
        /// The base class uses this whenever the binding's parameter is not a
        /// LengthConverterParameter.
        /// </summary>
        protected override LengthConverterParameter GetDefaultConverterParameters()
        {
            return DefaultConverterParameter;
        }

        public LengthConverterParameter DefaultConverterParameter
        {
            get { return (LengthConverterParameter) GetValue(DefaultConverterParameterProperty); }
            set
            {
                try
                {
                    // SetValue can throw, for example when it is called from a thread other than
                    // the one that owns this object; the exception is logged as a warning and the
                    // previous unit stays in place.
                    SetValue(DefaultConverterParameterProperty, value);
                }
                catch (Exception e)
                {
                    LogManager.GetLogger(typeof(LengthConverter)).Warn("Exception encountered while modifying length converter parameter.", e);
                }
                // The command requery runs even when SetValue failed, so CanExecute is checked
                // again after every attempt.
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
    [Obsolete("Use version from Tormera.Core")]
    public class LengthConverterParameter : ConverterParameterBase
    {
        /// <summary>
        /// Lengths are stored in millimetres: a foot is 304.8 mm (5/1524 ft per mm), a metre 1000 mm.
        /// </summary>
        public static readonly LengthConverterParameter Feet = new(5, 1524, "Feet", 1);
        /// <summary>
        /// Tenths of feet: 3048 × 50 ÷ 1524 gives 100.
        /// </summary>
        public static readonly LengthConverterParameter TenthsOfFeet = new(50, 1524, "TenthsOfFeet", 0);
        public static readonly LengthConverterParameter Millimeters = new(1, 1, "Millimeters", 0);
        /// <summary>
        /// Meters use two decimals, so 3048 gives 3.048, shown as "3.05".
        /// </summary>
        public static readonly LengthConverterParameter Meters = new(1, 1000, "Meters", 2);
        /// <summary>
        /// Tenths of meters: 3048 ÷ 100 gives 30.48, shown as "30" under "{0:F0}".
        /// </summary>
        public static readonly LengthConverterParameter TenthsOfMeters = new(1, 100, "TenthsOfMeters", 0);
        /// <summary>
        /// This uses the same ratio as Feet but appends the unit, so 3048 gives "10.0 ft"; it also
        /// has the name "Feet".
        /// </summary>
        public static readonly LengthConverterParameter FeetWithUnits = new(5, 1524, "Feet", () => "{0:F1} ft");
        public static readonly LengthConverterParameter MetersWithUnits = new(1, 1000, "Meters", () => "{0:F2} m");

        /// <summary>
        /// Each option pairs a plain parameter with its with-units variant under a name and a key.
        /// </summary>
        public static readonly List<ApplicationUnitConverterParameter> LengthOptions = new()
        {
            new ApplicationUnitConverterParameter(nameof(Feet), "FEET", Feet, FeetWithUnits),
            new ApplicationUnitConverterParameter(nameof(Meters), "METERS", Meters, MetersWithUnits),
        };

        /// <summary>
        /// This static setting is shared by all users of the class and starts at the feet option.
        /// </summary>
        public static ApplicationUnitConverterParameter ApplicationDefaults { get; set; } = LengthOptions[0];

        internal LengthConverterParameter(int numerator, int denominator, string name, int decimalPlacesInConvertedString) : base(numerator, denominator, name, decimalPlacesInConvertedString)
        {
        }

        internal LengthConverterParameter(int numerator, int denominator, string name, Func<string> func) : base(numerator, denominator, name, func)
        {
        }
    }
}
