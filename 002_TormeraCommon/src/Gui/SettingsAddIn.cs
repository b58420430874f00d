using System;
using System.Collections.Generic;
using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// GUI add-in that adds the settings pages (every registered ISettingPageController) to the tool
    /// list and shows them when navigated to.
    /// </summary>
    public class SettingsAddIn : GuiAddInObserverBase
    {
        private readonly IEnumerable<ISettingPageController> _pages;

        public SettingsAddIn(IEnumerable<ISettingPageController> pages)
        {
            SetName(Properties.Resources.Settings);
            SetVersionFromObject(this);
            _pages = pages;
        }

        protected override void PerformSpecificRegistration()
        {
            AddToolHelper(new ToolDetails(Name, Name, null,
                new WpfUiRelayCommand(Name, Name, o => Manager.NavigateTo(Name)), null));
        }

        protected internal override void PerformSpecificDeregistration()
        {
            RemoveAllMyTools();
        }

        protected override void NavigatedTo(object sender, NavigationEventArgs e)
        {
            if (Manager != null && string.Equals(Name, e.Location, StringComparison.OrdinalIgnoreCase))
            {
                Manager.FrontEndViewModel.MainAreaDataContext = new MainSettingsViewModel(_pages);
            }
        }

        public override bool IsValidForProduct(string productName)
        {
            return true;
        }
    }
}
