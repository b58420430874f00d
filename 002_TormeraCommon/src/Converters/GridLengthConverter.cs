/*
 * Converts a double to a pixel-sized GridLength and back.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Tormera.Common.Converters
{
    [ValueConversion(typeof (double), typeof (GridLength))]
    public class GridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is an unboxing cast, so a boxed int or a null value throws instead of
            // converting.
            var val = (double) value;
            return new GridLength(val);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the number is returned, so a star length of 2* also gives 2.
            return ((GridLength) value).Value;
        }
    }
}
