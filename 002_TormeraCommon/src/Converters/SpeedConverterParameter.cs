/*
 * Defines a fixed set of speed parameters. Each one passes a numerator and denominator ratio and a
 * name to ConverterParameterBase, together with either a count of decimal places or a supplier of
 * a format string. SpeedOptions pairs each user choice with its plain form and its form with
 * units. ApplicationDefaults holds the current choice and starts at the first option.
 */
using System;
using System.Collections.Generic;
using Tormera.Core;

namespace Tormera.Common.Converters
{
    [Obsolete("Use version from Tormera.Core")]
    public class SpeedConverterParameter : ConverterParameterBase
    {
        public static readonly SpeedConverterParameter MillimetersPerSecond = new(1, 1, "MillimeterPerSecond", 1);
        public static readonly SpeedConverterParameter MilesPerHour         = new(2684, 1200, "MilesPerHour", 0);
        /// <summary>
        /// 26840 is ten times the MilesPerHour numerator over the same denominator, with one
        /// decimal place.
        /// </summary>
        public static readonly SpeedConverterParameter TenthsOfMilesPerHour = new(26840, 1200, "TenthsOfMilesPerHour", 1);
        public static readonly SpeedConverterParameter KilometersPerHour    = new(4320, 1200, "KilometersPerHour", 0);
        /// <summary>
        /// The WithUnits variants share the ratio of their plain forms but supply a format string
        /// such as "{0:F0} mph" in place of a decimal count.
        /// </summary>
        public static readonly SpeedConverterParameter MilesPerHourWithUnits      = new(2684, 1200, "MilesPerHour", () => "{0:F0} mph");
        public static readonly SpeedConverterParameter KilometersPerHourWithUnits = new(4320, 1200, "KilometersPerHour", () => "{0:F0} kph");

        /// <summary>
        /// Each user choice pairs a unit without and with its suffix; the key is the SpeedUnit name.
        /// </summary>
        public static readonly List<ApplicationUnitConverterParameter> SpeedOptions = new()
        {
            new ApplicationUnitConverterParameter(nameof(MilesPerHour), "MPH", MilesPerHour, MilesPerHourWithUnits),
            new ApplicationUnitConverterParameter(nameof(KilometersPerHour), "KPH", KilometersPerHour, KilometersPerHourWithUnits),
        };
        
        /// <summary>
        /// The constructors are internal, so outside code gets other decimal counts only through
        /// AdjustDecimalPlacesTo.
        /// </summary>
        internal SpeedConverterParameter(int numerator, int denominator, string name, int decimalPlacesInConvertedString) : base(numerator, denominator, name, decimalPlacesInConvertedString) 
        {
        }

        internal SpeedConverterParameter(int numerator, int denominator, string name, Func<string> func) : base(numerator, denominator, name, func) 
        {
        }

        public SpeedConverterParameter AdjustDecimalPlacesTo(int places)
        {
            // This returns a new instance and leaves the static one unchanged. The result uses the
            // decimal-count constructor, so it carries no format supplier.
            return new SpeedConverterParameter(Numerator, Denominator, Name, places);
        }

        /// <summary>
        /// SpeedOptions is declared above, so its static initializer has already run and index 0,
        /// MilesPerHour, exists.
        /// </summary>
        public static ApplicationUnitConverterParameter ApplicationDefaults { get; set; } = SpeedOptions[0];
    }
}
