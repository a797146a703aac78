/*
 * Immutable latitude and longitude rectangle in degrees, set once through the constructor;
 * GeoHelper.GetGeoBounds builds it and CommonTariffPointsStrategy tests coordinates against its
 * inclusive edges.
 */
namespace Ralranor.App.Module.Ticketing.Stations
{
    public class GeoBounds
    {
        public GeoBounds(double minLatitude, double minLongitude, double maxLatitude, double maxLongitude)
        {
            MinLatitude = minLatitude;
            MinLongitude = minLongitude;
            MaxLatidude = maxLatitude;
            MaxLongitude = maxLongitude;
        }

        public double MaxLatidude { get; }

        public double MaxLongitude { get; }

        public double MinLatitude { get; }

        public double MinLongitude { get; }
    }
}
