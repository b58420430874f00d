using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using log4net;

namespace Tormera.Common.Converters
{
    [ValueConversion(typeof(int), typeof(string))]
    [ValueConversion(typeof(int), typeof(int))]
    [ValueConversion(typeof(int), typeof(decimal))]
    [ValueConversion(typeof(int?), typeof(string))]
    [ValueConversion(typeof(int?), typeof(int))]
    [ValueConversion(typeof(int?), typeof(decimal))]
    public abstract class ParameterizedConverterBase<TParameter> : DependencyObject, IValueConverter where TParameter : ConverterParameterBase
    {
        protected abstract TParameter GetDefaultConverterParameters();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Boxed int? values arrive as int or null, and null gives null.
            if (!(value is int)) return null;

            var converterParameter = parameter as TParameter ?? GetDefaultConverterParameters();

            // So the value being converted is always in whatever mechanism the file was serialized in natively.
            // To get to the selected unit, we first have to normalize by multiplying by the numerator and dividing
            // by the denominator (effectively just multiplying by 1 where the numbers come from a table of equivalents).

            var convertedValue = System.Convert.ToDecimal(value, CultureInfo.CurrentCulture)*converterParameter.Numerator/converterParameter.Denominator;

            // The int target rounds half away from zero, so 2.5 becomes 3. Other targets keep the
            // decimal.
            if (targetType==typeof(int)) return System.Convert.ToInt32(Math.Round(convertedValue, 0, MidpointRounding.AwayFromZero));

            if (targetType == typeof(string)) return string.Format(CultureInfo.CurrentCulture, converterParameter.Format, convertedValue);

            return convertedValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only int or int? targets convert back. Anything else gives null, which sets the
            // source to null.
            if (!(targetType == typeof(int) || targetType == typeof(int?))) return null;

            var converterParameter = parameter as TParameter ?? GetDefaultConverterParameters();

            decimal valueToBeParsed = 0M;
            try
            {
                // Only FormatException becomes 0. A value that cannot be cast still throws.
                valueToBeParsed = System.Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            }
            catch(FormatException)
            {
                LogManager.GetLogger(typeof(ParameterizedConverterBase<TParameter>)).Debug("The value entered could not be converted. Returning zero instead.");
            }

            // Dividing reverses the scaling. For example, with 3/10, 30 shown gives 100 stored.
            var convertedValue = valueToBeParsed * converterParameter.Denominator / converterParameter.Numerator;
            // Values above 65535 are capped, and negative values become 0.
            if (convertedValue > new decimal(ushort.MaxValue))
            {
                LogManager.GetLogger(typeof (ParameterizedConverterBase<TParameter>)).DebugFormat("The value being converted exceeds the maximum possible ({0}). The maximum permitted value will be used instead.", Convert(ushort.MaxValue, typeof(string), parameter, culture));

                convertedValue = ushort.MaxValue;
            }
            if (convertedValue < 0) convertedValue = 0;

            // Returns a ushort even though the target is int. ToUInt16 rounds 1.5 to 2.
            return System.Convert.ToUInt16(convertedValue);
        }

        public string ConvertToString(object value, TParameter converterParameter = null)
        {
            return (string) Convert(value, typeof(string), converterParameter, CultureInfo.CurrentCulture);
        }
    }

    public static class ParameterizedConverterExtensions
    {
        public static string GetConvertedValueField<TConverter, TConverterParameter>(this TConverter converter, int? value, TConverterParameter converterParameter, int width = 3)
            where TConverter : ParameterizedConverterBase<TConverterParameter>
            where TConverterParameter : ConverterParameterBase
        {
            // The result is the converted integer, right-aligned in the field width.
            var valueForDisplay = value.HasValue ? (int?) converter.Convert(value.Value, typeof(int), converterParameter, CultureInfo.CurrentCulture) : null ;
            return valueForDisplay.AsSimpleFieldOfWidth(width);
        }


        public static string AsSimpleFieldOfWidth(this int? value, int width)
        {
            // HACK: Alas, format specifiers do not seem to be able to display a miniumum width _and_
            // force truncation of a string which is longer than the width... so I have to construct a format string
            // dynamically.
            // http://stackoverflow.com/questions/4040907/is-there-a-way-to-force-the-width-of-a-format-specifier-to-be-no-greater-than-tw
            string text = null;
            if (value.HasValue)
            {
                // Builds "{0,3}" and then formats the value into it. For example, 42 gives " 42".
                text = "{{0,{0}}}".FormatWith(width).FormatWith(value);
                // Text wider than the field is replaced with '?' marks instead of being cut. Null
                // shows as dashes.
                if (text.Length > width)
                    text = new string('?', width);
            }
            return text ?? new string('-', width);
        }
    }
}
