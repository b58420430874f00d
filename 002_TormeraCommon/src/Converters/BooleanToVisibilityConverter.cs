/*
 * Maps a boolean binding value to a Visibility using one of four predefined true/false pairs
 * passed as the binding parameter. Without such a parameter, true shows the element and false
 * collapses it. Non-boolean input returns null before the target type is checked, so an
 * unsupported target type only raises ArgumentException once a real bool arrives.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Tormera.Common.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    [Localizability(LocalizationCategory.NeverLocalize)]
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool state;

            if (value is bool boolValue)
            {
                state = boolValue;
            }
            else
            {
                return null;
            }

            // Both Visibility and Visibility? targets are accepted, so the converter can bind to
            // nullable properties as well.
            if (targetType != typeof(Visibility) && targetType != typeof(Visibility?)) 
            {
                throw new ArgumentException($"The value being converted should have been a boolean, and the desired target type should be Visibility (or nullable visibility). (Was a {targetType})");
            }

            // A parameter of any other type, including a string written in XAML, is silently
            // replaced by CollapsedIfFalse.
            var switches = parameter as BooleanToVisibilityConverterParameter ?? BooleanToVisibilityConverterParameter.CollapsedIfFalse;
            // For example, with CollapsedIfTrue, true gives Collapsed and false gives Visible.
            return state ? switches.TrueVisibility : switches.FalseVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class BooleanToVisibilityConverterParameter
    {
        public static readonly BooleanToVisibilityConverterParameter CollapsedIfFalse = new BooleanToVisibilityConverterParameter(Visibility.Visible, Visibility.Collapsed);
        /// <summary>
        /// Each name states what happens in its named case, and the other case is always Visible.
        /// </summary>
        public static readonly BooleanToVisibilityConverterParameter CollapsedIfTrue = new BooleanToVisibilityConverterParameter(Visibility.Collapsed, Visibility.Visible);
        /// <summary>
        /// Hidden keeps the element's layout space while Collapsed gives it up, which is the only
        /// difference between the Hidden and Collapsed pairs.
        /// </summary>
        public static readonly BooleanToVisibilityConverterParameter HiddenIfFalse = new BooleanToVisibilityConverterParameter(Visibility.Visible, Visibility.Hidden);
        public static readonly BooleanToVisibilityConverterParameter HiddenIfTrue = new BooleanToVisibilityConverterParameter(Visibility.Hidden, Visibility.Visible);

        /// <summary>
        /// The private constructor limits the choices to the four static instances above.
        /// </summary>
        private BooleanToVisibilityConverterParameter(Visibility trueVisibility, Visibility falseVisibility)
        {
            TrueVisibility = trueVisibility;
            FalseVisibility = falseVisibility;
        }

        internal Visibility TrueVisibility { get; private set; }
        internal Visibility FalseVisibility { get; private set; }
    }
}
