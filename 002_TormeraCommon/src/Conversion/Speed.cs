/*
 * Converts speeds between internal millimeters per second and external miles per hour using the
 * SpeedText resources. Parse brings input into the internal unit. ToString converts to the
 * external unit and rounds to the requested decimals or to DefaultDecimals. This class does not
 * override the decimals hook, so that default stays at the 2 set by the UnitsBase constructor.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Tormera.Common.Conversion
{
    [Obsolete("Using the SpeedConverter with appropriate parameters is preferred.")]
    public class Speed : UnitsBase<SpeedUnit>
    {
        #region Constructors

        public Speed()
        {
            DefaultInternalUnit = SpeedUnit.MillimetersPerSecond;
            DefaultExternalUnit = SpeedUnit.MilesPerHour;
            MinUnitsValue = 0;
            MaxUnitsValue = 2;
        }

        #endregion
        
        #region Implementation of IUnitConversion

        protected override ResourceManager Resources
        {
            get { return SpeedText.ResourceManager; }
        }

        public override decimal Parse(string input)
        {
            // A bare number counts as miles per hour and is multiplied by the
            // ConvertFromMilesPerHourToMillimetersPerSecond factor.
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
            // With decimals -1 the default of 2 applies, so 26.8224 becomes 26.82.
            converted = RoundToSpecifiedDecimalPlacesOrDefault(converted, decimals);

            return includeUnits
                ? ToString(converted, DefaultExternalUnit.ToString())
                : converted.ToString(CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
