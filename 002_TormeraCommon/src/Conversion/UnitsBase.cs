/*
 * Base class for enum-keyed unit converters whose subclass supplies one resource set. That set
 * holds the conversion factors, the parse patterns and the display formats. Convert looks up the
 * text "ConvertFrom{from}To{to}", parses it as a factor and multiplies by it. Parse accepts a bare
 * number in the external unit, or tries the regex of each enum value, and records which unit
 * matched in LastParsedUnits for the subclass to convert. Setting DefaultExternalUnit calls a hook
 * so subclasses can re-derive DefaultDecimals.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;

namespace Tormera.Common.Conversion
{
    public abstract class UnitsBase<TEnum> : IUnitConversion
    {
        /// <summary>
        /// This is a backing field, so the property setter can run the decimals hook after each
        /// store.
        /// </summary>
        private TEnum defaultExternalUnit;

        /// <summary>
        /// Gets the resources.
        /// </summary>
        /// <value>
        /// The resources.
        /// </value>
        protected abstract ResourceManager Resources { get; }

        #region IUnitConversion Members

        public abstract string ToString(Decimal output, bool includeUnits = false, int decimals = -1);

        protected UnitsBase()
        {
            // This runs before each subclass constructor body, so 2 holds unless the subclass or
            // its hook changes it.
            DefaultDecimals = 2;
        }

        protected decimal Convert(decimal originalValue, string convertFrom, string convertTo)
        {
            // Enum names form the key, so Convert(x, "Feet", "Meters") reads
            // "ConvertFromFeetToMeters". The subclasses skip the call when both units are equal.
            string conversionFactorKey = "ConvertFrom" + convertFrom + "To" + convertTo;
            string stringConversionFactorOrEmpty =  Resources.GetString(conversionFactorKey, CultureInfo.InvariantCulture);

            decimal conversionFactor;

            if (string.IsNullOrEmpty(stringConversionFactorOrEmpty))
            {
                var message = $"Unable to locate a conversion factor from {convertFrom} to {convertTo} ({conversionFactorKey})";
                throw new ArgumentException(message);
            }

            // The factor is parsed with the invariant culture, so the resource text uses '.'
            // whatever the user's culture. The conversion is a single multiplication with no
            // offset term.
            conversionFactor = decimal.Parse(stringConversionFactorOrEmpty, CultureInfo.InvariantCulture);
            return originalValue * conversionFactor;
        }

        public virtual decimal Parse(string input)
        {
            bool unitMatchFound = false;
            decimal returnValue = default(decimal);

            try
            {
                //First check simple basic parsing of decimal
                returnValue = decimal.Parse(input, CultureInfo.CurrentCulture);
                // A number with no unit text is taken to be in the external unit.
                LastParsedUnits = DefaultExternalUnit;
                unitMatchFound = true;
            }
            catch (FormatException)
            {
                try
                {
                    // The units are tried in Enum.GetValues order, which sorts by underlying
                    // value, and the first matching pattern wins.
                    foreach (TEnum unit in Enum.GetValues(typeof(TEnum)))
                    {
                        try
                        {
                            // The key uses the unit's integer value, so value 1 reads
                            // "ParseRegexp1". A missing key gives null, new Regex(null) throws
                            // ArgumentNullException, and that exception is traced before the next
                            // unit is tried.
                            string regexpText =  Resources.GetString(string.Format(CultureInfo.InvariantCulture, "ParseRegexp{0}", System.Convert.ToInt32(unit, CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

                            var regex = new Regex(regexpText);
                            Match match = regex.Match(input);

                            if (match.Success)
                            {
                                // Each pattern must capture a group named "value". A
                                // FormatException from parsing that text is not caught by the
                                // handlers here and leaves Parse.
                                returnValue = decimal.Parse((match.Groups["value"].Value), CultureInfo.CurrentCulture);
                                LastParsedUnits = unit;
                                unitMatchFound = true;
                                break;
                            }
                        }
                        catch (ArgumentNullException ex)
                        {
                            Trace.WriteLine(ex, "UnitsBase::Parse");
                        }
                    }
                }
                catch (MissingManifestResourceException)
                {
                    // Nop - the original exception handling is more appropriate
                }
            }

            // The error text comes from the Unsupported resource, with the internal and external
            // units filled in as {0} and {1}.
            if (!unitMatchFound)
            {
                String unsupportedFormat = null;
                try
                {
                    unsupportedFormat = UnitsBaseText.Unsupported;
                }
                catch (MissingManifestResourceException)
                {
                    // Nop - the original exception handling is more appropriate
                }
                if (string.IsNullOrEmpty(unsupportedFormat))
                {
                    unsupportedFormat = UnitsBaseText.Unsupported;
                }
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, unsupportedFormat,
                    DefaultInternalUnit, DefaultExternalUnit));
            }

            return returnValue;
        }

        protected string ToString(decimal output, string formatName )
        {
            // The display format is the resource named after the unit, with the value inserted as
            // {0} in the current culture.
            return string.Format( CultureInfo.CurrentCulture , Resources.GetString(formatName, CultureInfo.CurrentCulture), output );
        }

        #endregion

        #region Implementation of IUnitConversion

        public TEnum DefaultExternalUnit
        {
            get => defaultExternalUnit;
            set
            {
                defaultExternalUnit = value;
                // Every assignment, including those in constructors, recomputes DefaultDecimals
                // through the hook.
                UpdateDefaultDecimalsAfterExternalUnitChange();
            }
        }

        protected virtual void UpdateDefaultDecimalsAfterExternalUnitChange()
        {
        }

        public TEnum DefaultInternalUnit { get; set; }

        /// <summary>
        /// Only Parse sets this, and it holds default(TEnum) until the first successful parse.
        /// </summary>
        protected TEnum LastParsedUnits { get; private set; }

        protected int MaxUnitsValue { get; set; }

        protected int MinUnitsValue { get; set; }

        public int DefaultDecimals { get; protected set; }

        /// <summary>
        /// With DefaultDecimals 2 and decimals -1, 1.235 rounds to even and gives 1.24. If the
        /// default is negative too, the value is returned unchanged.
        /// </summary>
        protected decimal RoundToSpecifiedDecimalPlacesOrDefault(decimal value, int decimals = -1)
        {
            if(decimals < 0)
                decimals = DefaultDecimals;
            if (decimals >= 0)
            {
                value = decimal.Round(value, decimals);
            }
            return value;
        }

        #endregion

        public decimal Convert(decimal originalValue, TEnum convertFrom, TEnum convertTo)
        {
            return Convert(originalValue, convertFrom.ToString(), convertTo.ToString());
        }

        /// <summary>
        /// For values that come off the wire or are computed internally 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public decimal ConvertOut(int value)
        {
            // The int is widened to decimal and converted from internal to external with no
            // rounding.
            return Convert(value, DefaultInternalUnit, DefaultExternalUnit);
        }
    }
}
