/*
 * Formats a longitude as six-decimal text with an E or W suffix, and parses such text back into
 * signed degrees. Values outside ±180 are shown as the Unknown resource. ConvertBack clamps its
 * result to ±180 and returns UnsetValue for empty or unparsable text.
 */
using System;
using Tormera.Common.Properties;
using System.Windows;
using System.Windows.Data;

namespace Tormera.Common.Converters
{
    [ValueConversion(typeof (decimal), typeof (string))]
    public class LongitudeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // The value may be a boxed decimal, as declared, or a boxed double.
            var val = ((IConvertible) value).ToDouble(culture);

            // Zero counts as east; for example, 120.25 gives "120.250000 E".
            if (val <= 180d && val >= 0)
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:N6} E", val);
            }
            else if (val >= -180d && val < 0)
            {
                // West text comes from the Longitude_W resource format, which receives the
                // positive magnitude; for example, -75.5 is passed as 75.5.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.Longitude_W, Math.Abs(val));
            }

            return Resources.Unknown;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            var text = (string)value;
            var isNegative = false;
            if (!string.IsNullOrEmpty(text))
            {
                // Only an upper-case E or W at the very end is removed before parsing.
                switch (text[text.Length - 1])
                {
                    case 'E':
                        // This drops the suffix letter and any space before it before parsing.
                        text = text.Substring(0, text.Length - 1).Trim();
                        break;
                    case 'W':
                        text = text.Substring(0, text.Length - 1).Trim();
                        isNegative = true;
                        break;
                }
            // Parsing uses CurrentCulture with NumberStyles.Any, matching the culture that Convert
            // formats with.
            if (double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out double result))
            {
                // A leading minus together with W cancels out, so "-10 W" gives 10.
                if (isNegative)
                {
                    result = -result;
                }

                    // Text beyond the range is clamped; for example, "200 E" gives 180.
                    if (result > 180d) result = 180d;
                    if (result < -180d) result = -180d;

                    return result;
            }
        }
        // Null, empty or unparsable text reaches this point.
        return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
