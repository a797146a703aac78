/*
 * A point with a read-only radius; longitude and latitude can be set.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    public interface ILocation
    {
        //WGS84
        double Longitude { get; set; }

        //WGS84
        double Latitude { get; set; }

        double Radius { get; }

    }
}
