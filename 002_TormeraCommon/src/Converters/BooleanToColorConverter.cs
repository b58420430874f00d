/*
 * Converts a boolean binding value to a Color or a new SolidColorBrush, choosing between the true
 * and false colours of a BooleanToColorConverterParameter. Non-boolean input yields null, and a
 * missing or differently typed parameter falls back to the shared LawnGreen/Black pair.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Tormera.Common.Converters
{
    [ValueConversion(typeof(bool), typeof(Color))]
    [ValueConversion(typeof(bool), typeof(Brush))]
    [Localizability(LocalizationCategory.NeverLocalize)]
    public class BooleanToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is bool)) return null;

            // Any parameter that is not a BooleanToColorConverterParameter, such as a plain string
            // from XAML, is ignored and the default pair applies: true gives LawnGreen, false
            // gives Black.
            var switches = parameter as BooleanToColorConverterParameter ?? BooleanToColorConverterParameter.BlackFalseGreenTrue;
            var color = (bool) value ? switches.TrueColor : switches.FalseColor;
            // Target types are matched by exact equality, so a binding whose target type is
            // SolidColorBrush or object goes to the exception branch rather than the Brush branch.
            if (targetType == typeof (Color))
            {
                return color;
            }
            else if (targetType == typeof (Brush))
            {
                return new SolidColorBrush(color);
            }
            else
            {
                var message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                            "Cannot convert to the requested target type ({0}). Supported types are System.Windows.Media.Color and System.Windows.Media.Brush.", targetType.FullName);
                throw new ArgumentException(message);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class BooleanToColorConverterParameter
    {
        public static readonly BooleanToColorConverterParameter BlackFalseGreenTrue = new BooleanToColorConverterParameter(Colors.LawnGreen, Colors.Black);

        /// <summary>
        /// The constructor is private, so BlackFalseGreenTrue is the only colour pair that can
        /// exist.
        /// </summary>
        private BooleanToColorConverterParameter(Color trueColor, Color falseColor)
        {
            TrueColor = trueColor;
            FalseColor = falseColor;
        }

        /// <summary>
        /// Both colours are internal, so code outside this assembly cannot read them.
        /// </summary>
        internal Color TrueColor { get; private set; }
        internal Color FalseColor { get; private set; }
    }
}
