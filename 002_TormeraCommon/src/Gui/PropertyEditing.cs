using System;
using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Services;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// GUI add-in that adds the system settings (every property of the property service) to the
    /// tool list and shows them for editing when navigated to.
    /// </summary>
    public class PropertyEditing : GuiAddInObserverBase
    {
        private readonly IPropertyService _propertyService;

        public PropertyEditing(IPropertyService propertyService)
        {
            SetName(Properties.Resources.SystemSettings);
            SetVersionFromObject(this);
            _propertyService = propertyService;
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
                // A fresh snapshot, so properties added since the last visit are shown too.
                Manager.FrontEndViewModel.MainAreaDataContext = new PropertyEditingViewModel(_propertyService);
            }
        }

        public override bool IsValidForProduct(string productName)
        {
            return true;
        }
    }
}
