using System;
using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// GUI add-in that adds the system log to the tool list and shows it, refreshed, when navigated to.
    /// </summary>
    public class SystemLogAddIn : GuiAddInObserverBase
    {
        private readonly SystemLogViewModel _viewModel;

        public SystemLogAddIn(SystemLogViewModel viewModel)
        {
            SetName(Properties.Resources.SystemLogCaption);
            SetVersionFromObject(this);
            _viewModel = viewModel;
        }

        protected override void PerformSpecificRegistration()
        {
            AddToolHelper(new SystemLogToolDetails(Name, Name, null,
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
                _viewModel.Refresh.Execute(_viewModel);
                Manager.FrontEndViewModel.MainAreaDataContext = _viewModel;
            }
        }

        public override bool IsValidForProduct(string productName)
        {
            return true;
        }
    }
}
