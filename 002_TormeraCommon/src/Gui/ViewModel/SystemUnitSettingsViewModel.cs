/*
 * Loads the length, speed and weight unit choices from the property service. On each change it
 * writes the new value back and points the matching converter parameter's application-wide
 * defaults at the option whose key names that unit. The constructor goes through the property
 * setters, so loaded values also run that write-back and default update whenever SetField reports
 * a change. It also builds a folder browser starting at the application data folder.
 */
using System;
using System.Linq;
using Tormera.Common.Conversion;
using Tormera.Common.Converters;
using Tormera.Common.Services;

namespace Tormera.Common.Gui.ViewModel
{
    public class SystemUnitSettingsViewModel : NotifyPropertyChangedBase
    {
        private LengthUnit _length;
        private SpeedUnit _speed;
        private WeightUnit _weight;
        private readonly IPropertyService _propertyService;

        public SystemUnitSettingsViewModel(IPropertyService propertyService,
            IStandardFolderLookup folderLookup)
        {
            _propertyService = propertyService;
            // The keys "Length", "Speed" and "Weight" must match the ones used in the setters,
            // since the same names store the values back.
            Length = propertyService.GetValue<LengthUnit>("Length");
            Speed = propertyService.GetValue<SpeedUnit>("Speed");
            Weight = propertyService.GetValue<WeightUnit>("Weight");

            FolderLookup = folderLookup;
            RootPath = new BrowsableFolderViewModel(new FileUtility(folderLookup))
            {
                RelativePathBaseFolder = StandardFolder.None,
                FullPath = folderLookup.GetStandardFolderPath(StandardFolder.ApplicationDataPath)
            };
        }

        public LengthUnit Length
        {
            get { return _length; }
            set
            {
                if (SetField(ref _length, value))
                {
                    _propertyService.SetValue("Length", value);
                    
                    // The converter key is matched against the enum name, case-sensitively here;
                    // with no match the first option is used.
                    LengthConverterParameter.ApplicationDefaults = LengthConverterParameter.LengthOptions
                        .FirstOrDefault(p => p.Key == _length.ToString()) ?? LengthConverterParameter.LengthOptions.First();
                }
            }
        }

        public SpeedUnit Speed
        {
            get { return _speed; }
            set
            {
                if (SetField(ref _speed, value))
                {
                    _propertyService.SetValue("Speed", value);
                    
                    // Same lookup as Length: an exact, case-sensitive key match, otherwise the
                    // first speed option; First throws InvalidOperationException if the option
                    // list is empty.
                    SpeedConverterParameter.ApplicationDefaults = SpeedConverterParameter.SpeedOptions
                        .FirstOrDefault(p => p.Key == _speed.ToString()) ?? SpeedConverterParameter.SpeedOptions.First();
                }
            }
        }

        public WeightUnit Weight
        {
            get { return _weight; }
            set
            {
                if (SetField(ref _weight, value))
                {
                    _propertyService.SetValue("Weight", value);
                    var weightUnitString = _weight.ToString();

                    // Weight keys match ignoring case, unlike Length and Speed.
                    WeightConverterParameter.ApplicationDefaults =
                        WeightConverterParameter.WeightOptions.FirstOrDefault(p =>
                            string.Equals(p.Key, weightUnitString, StringComparison.OrdinalIgnoreCase)) ??
                        WeightConverterParameter.WeightOptions.First();

                    // The gross defaults look up the same unit name in their own list, so a unit
                    // with a net option but no gross option falls back to the first gross option.
                    WeightConverterParameter.ApplicationGrossDefaults =
                        WeightConverterParameter.GrossWeightOptions.FirstOrDefault(p =>
                            string.Equals(p.Key, weightUnitString, StringComparison.OrdinalIgnoreCase)) ??
                        WeightConverterParameter.GrossWeightOptions.First();
                }
            }
        }

        public IStandardFolderLookup FolderLookup { get; }

        public BrowsableFolderViewModel RootPath { get; }

    }
}
