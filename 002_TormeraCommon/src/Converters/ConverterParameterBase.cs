/*
 * Holds a unit ratio, a name and a composite format string for converters that scale a stored
 * integer and render the result as text. The format is built once, at construction, from either a
 * decimal-place count or a supplied provider function. Both constructors are internal, so only
 * classes in this assembly can derive from it.
 */
using System;

namespace Tormera.Common.Converters
{
    public abstract class ConverterParameterBase
    {
        /// <summary>
        /// The decimal-place count becomes a fixed-point format; for example, 2 gives "{0:F2}".
        /// </summary>
        internal ConverterParameterBase(int numerator, int denominator, string name, int decimalPlacesInConvertedString = 0)
            : this(numerator, denominator, name, () => GetFormatString(decimalPlacesInConvertedString))
        {
        }

        internal ConverterParameterBase(int numerator, int denominator, string name, Func<string> formatStringProvider = null)
        {
            Numerator = numerator;
            Denominator = denominator;
            Name = name;
            // Without a provider the format shows no decimals, as "{0:F0}".
            if (formatStringProvider == null) formatStringProvider = () => GetFormatString(0);
            // The provider runs only here, so Format never changes after construction.
            Format = formatStringProvider();
        }

        protected static string GetFormatString(int decimalPlacesInConvertedString)
        {
            return $"{{0:F{decimalPlacesInConvertedString}}}";
        }

        public string Format { get; private set; }
        public int Denominator { get; private set; }
        public int Numerator { get; private set; }
        public string Name { get; private set; }
    }
}
