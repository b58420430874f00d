/*
 * Converts gross weights between the internal unit ADRInternal and the displayed unit KIPS. It
 * uses the conversion factors, parse patterns and display formats read from GrossWeightText
 * through UnitsBase. Parse brings any accepted input into the internal unit. ToString converts an
 * internal value to the external unit, rounds it only when a decimal count is given, and can add
 * the unit text.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion { [Obsolete("Using the WeightConverter with appropriate parameters is preferred.")] public class GrossWeight : UnitsBase<GrossWeightUnit>
    {
        #region Constructors

        public GrossWeight()
        {
            DefaultInternalUnit = GrossWeightUnit.ADRInternal;
            DefaultExternalUnit = GrossWeightUnit.KIPS;
            MinUnitsValue = 0;
            MaxUnitsValue = 2;
        }

        #endregion

        #region Implementation of IUnitConversion

        protected override ResourceManager Resources
        {
            get { return GrossWeightText.ResourceManager; }
        }

        public override decimal Parse(string input)
        {
            // base.Parse records the unit it recognised, and a bare number counts as the external
            // unit. For example, "5" is taken as KIPS and multiplied by the
            // ConvertFromKIPSToADRInternal factor.
            decimal toReturn = base.Parse(input);
            if (LastParsedUnits != DefaultInternalUnit)
            {
                toReturn = Convert(toReturn, LastParsedUnits, DefaultInternalUnit);
            }
            return toReturn;
        }

        public string ToString(Decimal output, bool includeUnits)
        {
            // Passing -1 means no rounding in this class.
            return ToString(output, includeUnits, -1);
        }

        public override string ToString(decimal output, bool includeUnits = false, int decimals = -1)
        {
            decimal converted = output;

            if (DefaultInternalUnit != DefaultExternalUnit)
            {
                converted = Convert(converted, DefaultInternalUnit, DefaultExternalUnit);
            }

            // Unlike the other converters, a negative count here skips rounding rather than
            // falling back to DefaultDecimals. decimal.Round rounds midpoints to even, so 12.25
            // with one decimal gives 12.2.
            if (decimals >= 0)
            {
                converted = decimal.Round(converted, decimals);
            }

            string returnString;

            if (includeUnits)
            {
                // The format string is the resource named after the external unit, for example
                // "KIPS".
                returnString = ToString(converted, DefaultExternalUnit.ToString());               
            }
            else
            {
                returnString = converted.ToString(CultureInfo.CurrentCulture);
            }

            return returnString;
        }

        #endregion
    }
}
