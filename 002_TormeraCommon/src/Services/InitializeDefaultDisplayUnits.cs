/*
 * Reads the stored length, speed and weight units from the property service and turns each into
 * its name. It then picks the converter option with that key as the application-wide default.
 * Weight sets two defaults, net and gross, from the same unit name.
 */
using System;
using System.Linq;
using Tormera.Common.Conversion;
using Tormera.Common.Converters;

namespace Tormera.Common.Services
{
    /// <summary>
    /// Sets the application-wide display units of the converters from the stored Length, Speed
    /// and Weight properties at startup.
    /// </summary>
    public class InitializeDefaultDisplayUnits : IInitializeFromPropertyService
    {
        public void InitializeFrom(IPropertyService propertyService)
        {
            // Enum values are compared to option keys by their ToString names.
            var length = propertyService.GetValue<LengthUnit>("Length").ToString();
            var speed = propertyService.GetValue<SpeedUnit>("Speed").ToString();
            var weight = propertyService.GetValue<WeightUnit>("Weight").ToString();

            // The same matching as SystemUnitSettingsViewModel: the first option when none matches.
            LengthConverterParameter.ApplicationDefaults = LengthConverterParameter.LengthOptions
                .FirstOrDefault(p => p.Key == length) ?? LengthConverterParameter.LengthOptions.First();
            SpeedConverterParameter.ApplicationDefaults = SpeedConverterParameter.SpeedOptions
                .FirstOrDefault(p => p.Key == speed) ?? SpeedConverterParameter.SpeedOptions.First();
            // Weight keys match ignoring case, while length and speed need an exact ordinal match
            // through ==.
            WeightConverterParameter.ApplicationDefaults = WeightConverterParameter.WeightOptions
                .FirstOrDefault(p => string.Equals(p.Key, weight, StringComparison.OrdinalIgnoreCase)) ?? WeightConverterParameter.WeightOptions.First();
            // Gross options are searched on their own. A weight name missing there falls back to
            // the first gross option, even when the net list matched.
            WeightConverterParameter.ApplicationGrossDefaults = WeightConverterParameter.GrossWeightOptions
                .FirstOrDefault(p => string.Equals(p.Key, weight, StringComparison.OrdinalIgnoreCase)) ?? WeightConverterParameter.GrossWeightOptions.First();
        }
    }
}
