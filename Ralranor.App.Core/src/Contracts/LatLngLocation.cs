using Ralranor.App.Core.Contracts;

namespace Ralranor.Api.Core.Utilities
{
    /// <summary>
    /// A point given by latitude and longitude in degrees. It lives with ILocation in App.Core,
    /// which references Api.Core, so that it can be one.
    /// </summary>
    public class LatLngLocation : ILocation
    {
        public LatLngLocation(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
