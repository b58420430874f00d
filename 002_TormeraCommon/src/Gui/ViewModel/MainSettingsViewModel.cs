/*
 * Holds the settings page controllers sorted by caption and tracks which page is current, starting
 * on the first page in that order, or on none when no pages are given.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Tormera.Common.Gui.ViewModel
{
    internal class MainSettingsViewModel : NotifyPropertyChangedBase
    {
        private ISettingPageController _currentPageController;

        public MainSettingsViewModel(IEnumerable<ISettingPageController> pages = null)
        {
            // A null page list becomes an empty collection, so CurrentPageController then starts
            // as null.
            PageControllers = new ObservableCollection<ISettingPageController>(
                pages?.OrderBy(o => o.Caption).ToList() ?? new List<ISettingPageController>());
            CurrentPageController = PageControllers.FirstOrDefault();
        }
        public ObservableCollection<ISettingPageController> PageControllers { get; }

        public ISettingPageController CurrentPageController
        {
            get => _currentPageController;
            set => this.SetField(ref _currentPageController, value);
        }
    }
}
