/*
 * Links three help locations, keyed by localized captions for settings, system settings and the
 * system log, to help topics "1000", "1001" and "1002".
 */
using Tormera.Common.Gui.Properties;
using Tormera.Common.Help;

namespace Tormera.Common.Registration
{
    internal class CommonGuiHelpRegistration : IContextHelpRegistration
    {
        public void RegisterWith(IApplicationHelp help)
        {
            help.ForLocation(Resources.Settings).UseTopic("1000");
            help.ForLocation(Resources.SystemSettings).UseTopic("1001");
            help.ForLocation(Resources.SystemLogCaption).UseTopic("1002");
        }
    }
}
