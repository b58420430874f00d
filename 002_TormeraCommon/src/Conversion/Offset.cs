/*
 * Shifts values by a fixed amount. Parse subtracts the offset from the number entered, and
 * ToString adds it back, so the shown value equals the internal value plus the offset.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion { public class Offset : IUnitConversion
    {
        readonly decimal _offsetBy;

        public Offset(decimal offsetBy)
        {
            _offsetBy = offsetBy;
        }

        public decimal Parse(string input)
        {
            decimal unconverted = decimal.Parse(input, CultureInfo.CurrentCulture);
            // With an offset of 10, "25" parses to 15, and ToString(15) shows "25".
            return unconverted - _offsetBy;
        }

        public string ToString(Decimal output, bool includeUnits = false, int decimals = -1)
        {
            decimal converted = output + _offsetBy;
            // A count of zero or less gives F0. A count of 2 builds "{0:F2}", because the doubled
            // braces stay literal. includeUnits is ignored.
            string formatSpec = decimals <= 0 ? "{0:F0}" : string.Format("{{0:F{0}}}", decimals);

            return string.Format(CultureInfo.CurrentCulture, formatSpec, converted);
        }

        public int DefaultExternalUnit { get; set; }

        public int DefaultInternalUnit { get; set; }

        public int DefaultDecimals
        {
            get { return 0; }
        }
    }
}
