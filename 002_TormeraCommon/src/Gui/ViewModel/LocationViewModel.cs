namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// Encapsulates a geographic location.
    /// </summary>
    public class LocationViewModel : NotifyPropertyChangedBase, ILocation
    {
        private string _city;
        private string _county;
        private string _state;
        private double _latitude;
        private double _longitude;

        /// <summary>
        /// Coordinates are stored without raising notifications. City, County and State start null
        /// and Id starts at 0.
        /// </summary>
        public LocationViewModel(double latitude, double longitude)
        {
            _latitude = latitude;
            _longitude = longitude;
        }

        /// <summary>
        /// Gets or sets the identifier of the location.  This is useful for cities that may
        /// have more than one physical location.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the city.
        /// </summary>
        public string City
        {
            get => _city;
            set => SetField(ref _city, value);
        }

        /// <summary>
        /// Gets or sets the name of the county.
        /// </summary>
        public string County
        {
            get => _county;
            set => SetField(ref _county, value);
        }

        /// <summary>
        /// Gets or sets the state that the city resides in.
        /// </summary>
        public string State
        {
            get => _state;
            set => SetField(ref _state, value);
        }

        /// <summary>
        /// Gets or sets the latitude position.
        /// </summary>
        public double Latitude
        {
            get => _latitude;
            set
            {
                // The dependent names are raised only when the value really changed.
                if (SetField(ref _latitude, value))
                {
                    OnPropertyChanged("MapUri");
                    // IsValid needs latitude within [-90, 90] and longitude within [-180, 180],
                    // and it rejects exactly (0, 0). For example, (0, 10) is valid and (0, 0) is
                    // not. MapUri also depends on both coordinates.
                    OnPropertyChanged("IsValid");
                }
            }
        }

        /// <summary>
        /// Gets or sets the longitude position.
        /// </summary>
        public double Longitude
        {
            get => _longitude;
            set
            {
                if (SetField(ref _longitude, value))
                {
                    OnPropertyChanged("MapUri");
                    OnPropertyChanged("IsValid");
                }
            }
        }

        /// <summary>
        /// Gets the URL representing the location on an online map.
        /// </summary>
        public string MapUri => Mapping.GetMapUrl(Latitude, Longitude);

        /// <summary>
        /// Gets whether the current location contains a valid latitude and longitude pair.
        /// </summary>
        public bool IsValid => Latitude >= -90.0 && Latitude <= 90.0 && Longitude >= -180 && Longitude <= 180.0
            && (Latitude != 0.0 || Longitude != 0.0);
    }
}
