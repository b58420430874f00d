/*
 * A place identified by id, with city, county, state and coordinates.
 */
namespace Tormera.Common
{
    public interface ILocation
    {
        int Id { get; set; }

        string City { get; set; }
        string County { get; set; }
        string State { get; set; }

        double Latitude { get; set; }
        double Longitude { get; set; }
    }
}
