/*
 * Adds a decimal offset to a numeric value on the way to the target and subtracts it on the way
 * back. The offset comes from a NumericOffsetConverterParameter, or from any parameter convertible
 * to decimal, or else from DefaultConverterParameter, which starts at offset 0 with format
 * "{0:F0}". Convert returns a formatted string, an int or a decimal, depending on the target type,
 * and ConvertBack supports only int targets.
 */
using log4net;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Tormera.Common.Converters
{
    [System.Windows.Data.ValueConversion(typeof(int), typeof(string))]
    [System.Windows.Data.ValueConversion(typeof(int), typeof(decimal))]
    [System.Windows.Data.ValueConversion(typeof(int), typeof(int))]
    public class NumericOffsetConverter : IValueConverter
    {
        /// <summary>
        /// Each converter instance fetches its own logger, which is used only for debug messages
        /// about ignored input.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(typeof(NumericOffsetConverter));
        private const string DefaultStringFormat = "{0:F0}";

        public NumericOffsetConverter()
        {
            DefaultConverterParameter = new NumericOffsetConverterParameter(0M, DefaultStringFormat);
        }

        /// <summary>
        /// The default is used whenever the binding supplies no usable parameter.
        /// </summary>
        public NumericOffsetConverterParameter DefaultConverterParameter { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal valueAsDecimal;
            var offset = parameter as NumericOffsetConverterParameter;

            // Only InvalidCastException is caught: a value that is not IConvertible returns null,
            // a null value converts to 0, and non-numeric text raises a FormatException that is
            // not caught here.
            try
            {
                // Returns decimal value of type
                valueAsDecimal = System.Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            }
            catch (InvalidCastException)
            {
                _logger.Debug("Initial value is not of a supported type.");
                return null;
            }

            // A plain number or numeric string, such as "1" from XAML, becomes an offset with the
            // default "{0:F0}" format.
            if (offset == null && parameter != null)
            {
                try
                {
                    var offsetDecimal = System.Convert.ToDecimal(parameter, CultureInfo.CurrentCulture);
                    offset = new NumericOffsetConverterParameter(offsetDecimal, DefaultStringFormat);
                }
                catch (InvalidCastException)
                {
                    _logger.Debug("Parameter is not of a supported type and will be ignored.");
                }
            }

            if (offset == null) offset = DefaultConverterParameter;

            // For example, a value of 3 with an offset of 1 gives 4.
            var resultDecimal = valueAsDecimal + offset.Offset;

            if (targetType == typeof(string))
                return string.Format(CultureInfo.CurrentCulture, offset.Format, resultDecimal);

            if (targetType == typeof(int))
                return System.Convert.ToInt32(resultDecimal);

            // Every other target type, including object, receives the decimal.
            return resultDecimal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only int targets are supported; any other target type throws NotSupportedException.
            if (targetType != typeof(int)) throw new NotSupportedException("Cannot convert back to the requested type");

            var offset = parameter as NumericOffsetConverterParameter;

            if (offset == null && parameter != null)
            {
                try
                {
                    var offsetDecimal = System.Convert.ToDecimal(parameter, CultureInfo.CurrentCulture);
                    offset = new NumericOffsetConverterParameter(offsetDecimal, DefaultStringFormat);
                }
                catch (InvalidCastException)
                {
                    _logger.Debug("Parameter is not of a supported type and will be ignored.");
                }
            }

            if (offset == null) offset = DefaultConverterParameter;

            // The subtraction shares the try block with the cast, so an unconvertible value
            // returns 0 with no offset applied.
            decimal valueAsDecimal = 0M;
            try
            {
                valueAsDecimal = System.Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                valueAsDecimal -= offset.Offset;
            }
            catch (InvalidCastException)
            {
                _logger.Debug("Value being converted is not of a supported type and will be ignored.");
            }

            // For example, "5" with an offset of 1 gives 4; a result beyond the int range throws
            // OverflowException.
            return System.Convert.ToInt32(valueAsDecimal);
        }
    }

    /// <summary>
    /// Immutable pair of the offset and the format string that Convert uses for string targets.
    /// </summary>
    public class NumericOffsetConverterParameter
    {
        public NumericOffsetConverterParameter(decimal offset, string format)
        {
            Offset = offset;
            Format = format;
        }

        public decimal Offset { get; }
        public string Format { get; }
    }
}
