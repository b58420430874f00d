using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using log4net;

namespace Tormera.Common.Converters
{
    /// <summary>
    /// This length converter uses feet when no parameter is given.
    /// </summary>
    [Obsolete("Use version from Tormera.Core")]
    public class LengthConverter : ParameterizedConverterBase<LengthConverterParameter>
    {
        public static readonly DependencyProperty DefaultConverterParameterProperty =
                DependencyProperty.Register("DefaultConverterParameter", typeof(LengthConverterParameter), typeof(LengthConverter), new PropertyMetadata(null));

        public LengthConverter()
        {
            // This is set in the constructor, so XAML can still override it before the first
            // conversion.
            DefaultConverterParameter = LengthConverterParameter.Feet;
        }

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
                    SetValue(DefaultConverterParameterProperty, value);
                }
                catch (Exception e)
                {
                    // A failure to set the value is logged and swallowed, so the previous default
                    // stays in effect.
                    LogManager.GetLogger(typeof(LengthConverter)).Warn("Exception encountered while modifying length converter parameter.", e);
                }
                // This asks WPF to re-evaluate command CanExecute states, because the displayed
                // units changed.
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
    [Obsolete("Use version from Tormera.Core")]
    public class LengthConverterParameter : ConverterParameterBase
    {
        /// <summary>
        /// These fields and LengthOptions are never assigned here, so they stay null.
        /// </summary>
        public static readonly LengthConverterParameter Feet;
        public static readonly LengthConverterParameter TenthsOfFeet;
        public static readonly LengthConverterParameter Millimeters;
        public static readonly LengthConverterParameter Meters;
        public static readonly LengthConverterParameter TenthsOfMeters;
        public static readonly LengthConverterParameter FeetWithUnits;
        public static readonly LengthConverterParameter MetersWithUnits;

        /// <summary>
        /// This is the list of unit choices, kept separately from the static length scales.
        /// </summary>
        public static readonly List<ApplicationUnitConverterParameter> LengthOptions;

        public static ApplicationUnitConverterParameter ApplicationDefaults { get; set; }

        internal LengthConverterParameter(int numerator, int denominator, string name, int decimalPlacesInConvertedString) : base(numerator, denominator, name, decimalPlacesInConvertedString)
        {
        }

        internal LengthConverterParameter(int numerator, int denominator, string name, Func<string> func) : base(numerator, denominator, name, func)
        {
        }
    }
}
