/*
 * Converts lengths between internal millimeters and external feet using the LengthText resources.
 * It overrides the UnitsBase hook so that each choice of external unit sets its own
 * DefaultDecimals. Parse brings input into millimeters. ToString converts to the external unit,
 * then rounds to the requested decimals or to that unit's default.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion { [Obsolete("Using the LengthConverter with appropriate parameters is preferred.")] public class Length : UnitsBase<LengthUnit>
    {
        #region Constructors

        public Length()
        {
            DefaultInternalUnit = LengthUnit.Millimeters;
            // This value is overwritten as soon as DefaultExternalUnit is assigned below, because
            // the setter recalculates decimals.
            DefaultDecimals = 2;
            // Assigning the external unit here runs UpdateDefaultDecimalsAfterExternalUnitChange,
            // which sets DefaultDecimals to 1 for Feet.
            DefaultExternalUnit = LengthUnit.Feet;
            MinUnitsValue = 0;
            MaxUnitsValue = 2;
        }

        #endregion

        protected override void UpdateDefaultDecimalsAfterExternalUnitChange()
        {
            switch (DefaultExternalUnit)
            {
                case LengthUnit.Feet:
                    DefaultDecimals = 1;
                    break;
                case LengthUnit.Meters:
                    DefaultDecimals = 2;
                    break;
                default:
                    // The value -1 makes RoundToSpecifiedDecimalPlacesOrDefault leave values
                    // unrounded when no count is passed, for example when the external unit is
                    // Millimeters.
                    DefaultDecimals = -1;
                    break;
            }
        }

        #region Implementation of IUnitConversion

        protected override ResourceManager Resources
        {
            get { return LengthText.ResourceManager; }
        }

        public override decimal Parse(string input)
        {
            // A bare number counts as feet, so "3" is multiplied by the
            // ConvertFromFeetToMillimeters factor.
            decimal toReturn = base.Parse(input);
            if (LastParsedUnits != DefaultInternalUnit)
            {
                toReturn = Convert(toReturn, LastParsedUnits, DefaultInternalUnit);
            }
            return toReturn;
        }

        public override string ToString(Decimal output, bool includeUnits = false, int decimals = -1)
        {
            decimal converted = output;

            if (DefaultInternalUnit != DefaultExternalUnit)
            {
                converted = Convert(converted, DefaultInternalUnit, DefaultExternalUnit);
            }

            // With the Feet default and decimals -1, DefaultDecimals 1 applies, so 3.2808 becomes
            // 3.3.
            converted = RoundToSpecifiedDecimalPlacesOrDefault(converted, decimals);

            return includeUnits
                ? ToString(converted, DefaultExternalUnit.ToString())
                : converted.ToString(CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
