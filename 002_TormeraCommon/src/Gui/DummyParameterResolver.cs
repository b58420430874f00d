/*
 * Resolves parameter names to a fixed set of sample values. Any name not in the set comes back as
 * the name itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Tormera.Common.Gui
{
    public class DummyParameterResolver : IParameterResolver
    {
        /// <summary>
        /// The table is static and shared by all instances. DateStarted is formatted with the
        /// invariant culture, so the sample text does not change with the machine's locale.
        /// </summary>
        private static readonly Dictionary<string, object> Parameters = new Dictionary<string, object>
                                                     {
                                                         { "DeviceId1", CommonResources.SiteId },
                                                         { "DeviceId2", CommonResources.StationId },
                                                         { "DateStarted", new DateTime(2007, 3, 1, 10, 20, 30).ToString(CultureInfo.InvariantCulture) },
                                                         { "File", @"[Original Path]\[OriginalName].[Extension]" },
                                                         { "StationType", StationType.Permanent },
                                                         { "FileType", DataFileType.Binned },
                                                         { "StudyIndex", 2 }
                                                     };
        public object GetValue(string parameterName)
        {
            object value;
            // For example, GetValue("StudyIndex") returns the boxed int 2, and GetValue("Unknown")
            // returns the string "Unknown".
            return Parameters.TryGetValue(parameterName, out value) ? value : parameterName;
        }

        public TType GetValue<TType>(string parameterName)
        {
            // The cast unboxes or converts by reference only. GetValue<int>("StudyIndex") gives 2,
            // while GetValue<long> on the same name, or a non-string type for an unknown name,
            // throws InvalidCastException.
            return (TType)GetValue(parameterName);
        }
    }
}
