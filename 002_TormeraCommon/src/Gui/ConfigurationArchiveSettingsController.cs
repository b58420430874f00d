/*
 * Settings page controller whose base receives the archive tab caption and a new
 * ArchiveAndRestoreModel built from the given property service.
 */
using Tormera.Common.Properties;
using Tormera.Common.Services;

namespace Tormera.Common.Gui
{
    public class ConfigurationArchiveSettingsController : SettingPageControllerBase
    {

        public ConfigurationArchiveSettingsController(IPropertyService properties)
            : base(Resources.ArchiveSettingsTabCaption, new ArchiveAndRestoreModel(properties))
        {
        }
    }
}
