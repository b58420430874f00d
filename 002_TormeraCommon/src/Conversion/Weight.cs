/*
 * Converts weights between the internal unit ADRInternal and the external unit KIPS using the
 * WeightText resources. Parse brings input into the internal unit. ToString converts to the
 * external unit and, unlike GrossWeight, falls back to DefaultDecimals when no decimal count is
 * given.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion
{
    [Obsolete("Using the WeightConverter with appropriate parameters is preferred.")]
    public class Weight : UnitsBase<WeightUnit>
    {
        #region Constructors

        public Weight()
        {
            DefaultInternalUnit = WeightUnit.ADRInternal;
            DefaultExternalUnit = WeightUnit.KIPS;
            MinUnitsValue = 0;
            MaxUnitsValue = 2;
        }

        #endregion

        #region Implementation of IUnitConversion

        protected override ResourceManager Resources
        {
            get { return WeightText.ResourceManager; }
        }

        public override decimal Parse(string input)
        {
            // A bare number counts as KIPS, so "5" is multiplied by the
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
            // Passing -1 selects DefaultDecimals, which is 2 here because this class does not
            // override the decimals hook.
            return ToString(output, includeUnits, -1);
        }

        public override string ToString(decimal output, bool includeUnits = false, int decimals = -1)
        {
            decimal converted = output;

            if (DefaultInternalUnit != DefaultExternalUnit)
            {
                converted = Convert(converted, DefaultInternalUnit, DefaultExternalUnit);
            }
            // With the default of 2, 12.345 rounds to even and gives 12.34.
            converted = RoundToSpecifiedDecimalPlacesOrDefault(converted, decimals);

            return includeUnits 
                ? ToString(converted, DefaultExternalUnit.ToString()) 
                : converted.ToString(CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
