using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Properties;
using Tormera.Common.Services;

namespace Tormera.Common.Gui.Controller
{
    /// <summary>
    /// Settings page for the display units and the root data folder.
    /// </summary>
    public class SystemUnitSettingsController : SettingPageControllerBase
    {
        public SystemUnitSettingsController(IPropertyService properties, IStandardFolderLookup folderLookup)
            : base(Resources.SystemUnitSettingsTabCaption, new SystemUnitSettingsViewModel(properties, folderLookup))
        {
        }
    }
}
