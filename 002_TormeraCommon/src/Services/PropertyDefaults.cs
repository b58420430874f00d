/*
 * Seeds defaults for unit names, port scan exclusions, archive settings, the core schema version
 * and the last system log id. It does this through SetDefaultValue, which in SqLitePropertyService
 * writes only keys not yet stored, so saved values are kept.
 */
using System;
using System.Globalization;
using Tormera.Common.Gui;

namespace Tormera.Common.Services
{
    public class PropertyDefaults : IPropertyInitializer
    {
        public void InitializePropertiesIn(IPropertyService container)
        {
            container.SetDefaultValue("Speed", "MilesPerHour");
            container.SetDefaultValue("Length", "Feet");
            container.SetDefaultValue("Weight", "KIPS");
            container.SetDefaultValue("PortScanning.Exclude", string.Empty);
            container.SetDefaultValue("SchemaVersion.Core", 1);
            container.SetDefaultValue("Archive.Naming", CommonResources.DataArchiveNameHandlingDefault);
            // For a current UTC year Y this is January 1 of Y−1 at midnight, in universal sortable
            // format; it is recomputed on each run, but only the first stored value survives.
            container.SetDefaultValue("Archive.FilesOlderThanDate", new DateTime(DateTime.UtcNow.Year - 1, 1, 1).ToString("u", CultureInfo.InvariantCulture));
            container.SetDefaultValue("ArchiveFolder", CommonResources.ConfigurationArchiveFolderDefault);
            container.SetDefaultValue("MostRecentSystemLogId", 0);
        }
    }
}
