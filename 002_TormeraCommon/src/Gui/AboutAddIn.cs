/*
 * Supplies the content of the About screen as a GUI add-in. When navigation reaches a location
 * with exactly one element, and that element matches either the localized About resource or the
 * literal "about" (ignoring case), it puts the injected view model into the front end's main area.
 * It reports itself as valid for every product name.
 */
using System;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// GUI add-in that provides the information used to populate the right-panel of the Help>About screen.
    /// </summary>
    public class AboutAddIn : GuiAddInObserverBase
    {
        private readonly AboutPanelViewModel _viewModel;

        public AboutAddIn(AboutPanelViewModel viewModel)
        {
            SetName(Common.Properties.Resources.About);
            SetVersionFromObject(this);
            _viewModel = viewModel;
        }

        protected override void NavigatedTo(object sender, NavigationEventArgs e)
        {
            // Manager is null until the add-in is attached, so navigation before then changes
            // nothing. The length check keeps deeper locations such as about/x from taking over
            // the main area.
            if (Manager != null
                && ( string.Equals(Common.Properties.Resources.About, e.LocationElements[0], StringComparison.OrdinalIgnoreCase)
                    || string.Equals("about", e.LocationElements[0], StringComparison.OrdinalIgnoreCase) )
                    && e.LocationElements.Length == 1)
            {
                Manager.FrontEndViewModel.MainAreaDataContext = _viewModel;
            }
        }

        public override bool IsValidForProduct(string productName)
        {
            return true;
        }
    }
}
