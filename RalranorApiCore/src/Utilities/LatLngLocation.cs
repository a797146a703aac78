namespace Ralranor.Api.Core.Utilities
{
    /// <summary>
    /// A point given by latitude and longitude in degrees.
    /// </summary>
    public class LatLngLocation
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
