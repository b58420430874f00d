/*
 * Formats a latitude as six-decimal text with an N or S hemisphere letter, and parses such text
 * back into signed degrees. Values outside ±90 are shown as the Unknown resource. ConvertBack
 * clamps its result to ±90 and returns DependencyProperty.UnsetValue for empty or unparsable text,
 * so the binding leaves the source unchanged.
 */
using System;
using Tormera.Common.Properties;
using System.Windows.Data;

namespace Tormera.Common.Converters
{
    [ValueConversion(typeof (decimal), typeof (string))]
    public class LatitudeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // The value may be a boxed decimal, as declared, or a boxed double.
            double val = ((IConvertible) value).ToDouble(culture);

            // Zero counts as north; for example, 45.5 gives "45.500000 N" under an English
            // culture.
            if (val <= 90d && val >= 0)
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:N6} N", val);
            }
            else if (val >= -90d && val < 0)
            {
                // South is written as a positive magnitude, so -33.25 gives "33.250000 S".
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:N6} S", Math.Abs(val));
            }

            // NaN fails both range tests and also ends up here.
            return Resources.Unknown;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            var text = (string)value;
            var isNegative = false;
            if (!string.IsNullOrEmpty(text))
            {
                // Only an upper-case N or S at the very end is removed; "12.5 n" keeps its letter,
                // fails to parse and gives UnsetValue.
                switch (text[text.Length - 1])
                {
                    case 'N':
                        // This drops the letter and any space before it, so "12.5 N" and "12.5N"
                        // become "12.5".
                        text = text.Substring(0, text.Length - 1).Trim();
                        break;
                    case 'S':
                        text = text.Substring(0, text.Length - 1).Trim();
                        isNegative = true;
                        break;
                }
                // This parses with CurrentCulture, the culture Convert formats with.
                if (double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out double result))
                {
                    // NumberStyles.Any also allows a leading sign, so "-12 S" parses to -12 and is
                    // then negated to 12.
                    if (isNegative)
                    {
                        result = -result;
                    }

                    // Text beyond the range is clamped rather than rejected; for example, "95 N"
                    // gives 90.
                    if (result > 90d) result = 90d;
                    if (result < -90d) result = -90d;

                    return result;
                }
            }
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
