using System;
using Tormera.Core;

namespace Tormera.Common.Converters
{
    /// <summary>
    /// Defines named time parameters as numerator and denominator ratios on ConverterParameterBase,
    /// each with a decimal count or a format supplier. Public constructors let callers add other
    /// ratios.
    /// </summary>
    public class TimeConverterParameter : ConverterParameterBase
    {
        public static readonly TimeConverterParameter Millisecond = new(1, 1, "Millisecond", 0);
        public static readonly TimeConverterParameter HundredthsOfSeconds = new TimeConverterParameter(1, 10, "HundredthsOfSeconds", 0);
        /// <summary>
        /// Second uses a ratio 1000 times smaller than Millisecond with 3 decimals. SecondWithUnits
        /// keeps that ratio but formats as "{0:F2} s".
        /// </summary>
        public static readonly TimeConverterParameter Second = new(1, 1000, "Second", 3);
        public static readonly TimeConverterParameter SecondWithUnits = new(1, 1000, "Second", () => "{0:F2} s");
        
        public TimeConverterParameter(int numerator, int denominator, string name, int decimalPlacesInConvertedString) : base(numerator, denominator, name, decimalPlacesInConvertedString)
        {
        }

        public TimeConverterParameter(int numerator, int denominator, string name, Func<string> func) : base(numerator, denominator, name, func)
        {
        }
    }
}
