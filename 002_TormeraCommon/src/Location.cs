/*
 * Holds a place's names, id and coordinates. Its setters reject a latitude outside -90..90 or a
 * longitude outside -180..180 with an exception. An extension method checks any ILocation for
 * coordinates that are in range and not both zero.
 */
using System;
using Tormera.Common.Properties;

namespace Tormera.Common {
    public class Location : ILocation {
        double _latitude;
        double _longitude;

        public string City { get; set; }
        public string County { get; set; }
        public string State { get; set; }

        public double Latitude {
            get { return _latitude; }
            set {
                // Bounds are inclusive: exactly 90 or -90 is accepted.
                if (value > 90 || value < -90) {
                    throw new ArgumentOutOfRangeException(Resources.LatitudeOutOfRange);
                }
                _latitude = value;
            }
        }

        public double Longitude {
            get { return _longitude; }
            set {
                if (value > 180 || value < -180) {
                    throw new ArgumentOutOfRangeException(Resources.LongitudeOutOfRange);
                }
                _longitude = value;
            }
        }

        public int Id { get; set; }
    }

    public static class LocationExtensions {
        public static bool HasValidGpsCoordinates(this ILocation location) {
            // (0,0) counts as never set, so a location exactly at that point reports false; NaN
            // coordinates also fail, since every comparison with NaN is false.
            var coordinatesNeverWereSet = location.Latitude == 0 && location.Longitude == 0;
            var hasValidLatitude = location.Latitude >= -90 && location.Latitude <= 90;
            var hasValidLongitude = location.Longitude >= -180 && location.Longitude <= 180;
            return hasValidLatitude && hasValidLongitude && !coordinatesNeverWereSet;
        }
    }
}
