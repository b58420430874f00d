/*
 * Builds a map URL for coordinates, formatted in invariant culture so decimals keep dots.
 */
namespace Tormera.Common {
    public static class Mapping {
        public static string GetMapUrl(double latitude, double longitude) {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "https://www.google.com/maps?q={0},{1}&t=h&z=19", latitude, longitude);
        }
    }
}
