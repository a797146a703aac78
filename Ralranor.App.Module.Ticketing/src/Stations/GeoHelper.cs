/*
 * Turns a centre point and a distance in metres into a degree-based bounding box. It works in
 * radians and divides the distance by a latitude-dependent ellipsoid radius for the latitude span,
 * and by that radius times cos(latitude) for the longitude span.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Stations
{
    public static class GeoHelper
    {
        /// <summary>
        /// WGS-84 semi-major (equatorial) and semi-minor (polar) axes in metres.
        /// </summary>
        private const double Wgs84A = 6378137.0;
        private const double Wgs84B = 6356752.3;

        public static GeoBounds GetGeoBounds(double latitude, double longitude, double radiusInMeter)
        {
            var lat = Deg2rad(latitude);
            var lon = Deg2rad(longitude);
            // The radius becomes half the side of a square, so the box encloses the circle and its
            // corners reach beyond the radius.
            var halfSideInMeter = radiusInMeter;

            var wgs84EarthRadius = Wgs84EarthRadius(lat);
            // Radius of the circle of latitude; it shrinks toward zero near the poles, so the
            // longitude span widens sharply there.
            var parallelRadius = wgs84EarthRadius * Math.Cos(lat);

            // Example: 1000 m at the equator, where the radius is 6378137 m, gives 1000/6378137 ≈
            // 0.000157 rad ≈ 0.009° either side.
            var lat_min = lat - halfSideInMeter / wgs84EarthRadius;
            var lat_max = lat + halfSideInMeter / wgs84EarthRadius;
            var lon_min = lon - halfSideInMeter / parallelRadius;
            var lon_max = lon + halfSideInMeter / parallelRadius;

            return new GeoBounds(Rad2deg(lat_min), Rad2deg(lon_min), Rad2deg(lat_max), Rad2deg(lon_max));
        }

        private static double Deg2rad(double degrees)
        {
            return Math.PI * degrees / 180.0;
        }

        private static double Rad2deg(double radians)
        {
            return 180.0 * radians / Math.PI;
        }

        private static double Wgs84EarthRadius(double lat)
        {
            // Semi-axes of WGS-84 geoidal reference
            var An = Wgs84A * Wgs84A * Math.Cos(lat);
            var Bn = Wgs84B * Wgs84B * Math.Sin(lat);
            var Ad = Wgs84A * Math.Cos(lat);
            var Bd = Wgs84B * Math.Sin(lat);
            // Geocentric radius of the ellipsoid at this latitude: it yields the A axis at the
            // equator and the B axis at the poles.
            return Math.Sqrt((An * An + Bn * Bn) / (Ad * Ad + Bd * Bd));
        }
    }
}
