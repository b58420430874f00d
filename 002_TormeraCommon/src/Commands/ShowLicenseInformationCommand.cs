/*
 * Shows the license view for a module name, using the first license manager that has a condition
 * with that name.
 */
using Tormera.Common.Licensing;

namespace Tormera.Common.Commands
{
    public class ShowLicenseInformationCommand : WpfUiCommandBase<string>
    {
        protected override void ExecuteInternal(string moduleName)
        {
            ILicenseManager manager = LicenseManagement.GetFirstLicenseManagerWithConditionNamed(moduleName);
            // The same module name that selected the manager is passed to its view.
            manager.ShowLicenseView(moduleName);
        }

        public override string Text
        {
            get { return Properties.Resources.ShowLicenseInformationCommand_Text; }
        }

        public override string ToolTip
        {
            get { return Properties.Resources.ShowLicenseInformationCommand_ToolTip; }
        }
    }
}
