/*
 * Passes numbers through with no unit conversion: it parses plain decimals in the current culture
 * and formats them as whole numbers.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion { public class NullUnitConverter : IUnitConversion
    {
        #region Implementation of IUnitConversion

        public decimal Parse(string input)
        {
            try
            {
                // Every parse failure, including the ArgumentNullException for null input, is
                // rethrown as InvalidOperationException with the cause attached.
                return decimal.Parse(input, CultureInfo.CurrentCulture);
            }
            catch(Exception e)
            {
                throw new InvalidOperationException("Unable to parse the text as a Decimal value.", e);
            }
        }

        public string ToString(Decimal output, bool includeUnits, int decimals)
        {
            // includeUnits and decimals are ignored. F0 drops the fraction by rounding, so 12.7
            // shows as "13".
            string formatSpec = "{0:F0}";

            return string.Format(CultureInfo.CurrentCulture, formatSpec, output);
        }

        public int DefaultExternalUnit { get; set; }

        public int DefaultInternalUnit { get; set; }

        public int DefaultDecimals
        {
            get { return 0; }
        }

        #endregion
    }
}
