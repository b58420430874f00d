/*
 * Connects the data-archive settings page to a property store. On construction it reads the saved
 * name handler and files-older-than date into the view model, then writes each back whenever the
 * view model reports that property changed. Values live under "Archive.Naming" and
 * "Archive.FilesOlderThanDate". When no store is passed, a new in-memory store seeded by
 * PropertyDefaults is used.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Services;

namespace Tormera.Common.Gui.Controller
{
    public class DataArchiveSettingsWpfController : SettingPageControllerBase
    {
        private readonly IPropertyService _propertyService;
        private DataArchiveSettingsWpfViewModel _viewModel;

        public DataArchiveSettingsWpfController(IPropertyService properties = null,
            DataArchiveSettingsWpfViewModel context = null) : base(Properties.Resources.DataArchiveTabLabel, context ?? new DataArchiveSettingsWpfViewModel())
        {
            // If DataContext is not a DataArchiveSettingsWpfViewModel, a fresh instance is used
            // instead, and it is not the one held in DataContext.
            _viewModel = DataContext as DataArchiveSettingsWpfViewModel ?? new DataArchiveSettingsWpfViewModel();
            
            _propertyService = properties ??
                               DefaultArchiveProperties();

            var savedNameHandler = NetReflectorSerializationHelper.Deserialize<INameHandler>
                (_propertyService.GetValue<string>("Archive.Naming"));
            _viewModel.NameHander = savedNameHandler;

            // ParseExact with the "u" pattern throws FormatException when the stored text does not
            // match that pattern exactly.
            var savedOlderThan = DateTime.ParseExact(_propertyService.GetValue<string>("Archive.FilesOlderThanDate"),  "u", CultureInfo.InvariantCulture);
            _viewModel.FilesOlderThan = savedOlderThan;

            // Subscribed only after the saved values are loaded, so the initial assignments above
            // are not written straight back to the store.
            _viewModel.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(DataArchiveSettingsWpfViewModel.NameHander):
                        SaveUpdatedNameDetails();
                        break;
                    case nameof(DataArchiveSettingsWpfViewModel.FilesOlderThan):
                        SaveUpdatedDateDetails();
                        break;
                }
            };
        }

        private void SaveUpdatedNameDetails()
        {
            var propertyValue = NetReflectorSerializationHelper.Serialize(_viewModel.NameHander);
            _propertyService.SetValue("Archive.Naming", propertyValue);
        }

        private void SaveUpdatedDateDetails()
        {
            // The "u" pattern keeps whole seconds only, so 12:30:45.678 is saved as 12:30:45 and
            // reloads that way.
            var propertyValue = _viewModel.FilesOlderThan.ToString("u", CultureInfo.InvariantCulture);
            _propertyService.SetValue("Archive.FilesOlderThanDate", propertyValue);
        }


        public static IPropertyService DefaultArchiveProperties()
        {
            // Each call builds a new store, so values saved into one are not seen through another.
            var defaultProperties = new InMemoryPropertyService();
            new PropertyDefaults().InitializePropertiesIn(defaultProperties);
            return defaultProperties;
        }
    }
}
