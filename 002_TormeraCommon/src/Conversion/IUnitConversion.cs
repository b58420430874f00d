/*
 * Declares an obsolete contract that parses text into a decimal, formats a decimal back to text
 * with optional units, and reports a default number of decimals.
 */
using System;

namespace Tormera.Common.Conversion
{
    [Obsolete("Using the equivalent IValueConverter with appropriate parameters is preferred.")]
    public interface IUnitConversion
    {
        decimal Parse(string input);
        string ToString(decimal output, bool includeUnits = false, int decimals = -1);
        int DefaultDecimals { get; }
    }
}
