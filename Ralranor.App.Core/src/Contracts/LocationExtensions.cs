/*
 * Computes great-circle distance in kilometres between points given in degrees, using the
 * haversine formula on a sphere of radius 6371. Both DistanceTo overloads funnel into
 * CalculateDistance. That method returns 0 when the extended location is null; otherwise it calls
 * DistanceBetweenPlaces, passing longitude before latitude for each point to match that method's
 * parameter order.
 */
using System;
using Ralranor.App.Core.Definitions;

namespace Ralranor.App.Core.Contracts
{
    public static class LocationExtensions
    {
        public static double DistanceTo(this ILocation firstLocation, double latitude, double longitude)
        {
            return CalculateDistance(firstLocation, latitude, longitude);
        }

        public static double DistanceTo(this ILocation firstLocation, ILocation secondLocation)
        {
            return CalculateDistance(firstLocation, secondLocation.Latitude, secondLocation.Longitude);
        }

        private static double CalculateDistance(ILocation firstLocation, double latitude, double longitude)
        {
            if (firstLocation == null)
            {
                return 0;
            }

            return DistanceAlgorithm.DistanceBetweenPlaces(firstLocation.Longitude, firstLocation.Latitude, longitude, latitude);
        }
    }

    internal static class DistanceAlgorithm
    {
        /// <summary>
        /// Mean Earth radius in kilometres; it fixes the unit of every distance returned.
        /// </summary>
        const double Radius = 6371;

        //radians
        public static double Radians(double x)
        {
            return x * Math.PI / 180.0;
        }

        //calculates the distance between two places
        public static double DistanceBetweenPlaces(double lon1, double lat1, double lon2, double lat2)
        {
            double dlon = Radians(lon2 - lon1);
            double dlat = Radians(lat2 - lat1);

            double a = (Math.Sin(dlat / 2) * Math.Sin(dlat / 2)) + Math.Cos(Radians(lat1)) * Math.Cos(Radians(lat2)) * (Math.Sin(dlon / 2) * Math.Sin(dlon / 2));
            // Atan2 form of 2·asin(√a). For example, two points 1° of latitude apart on one
            // meridian give dlat ≈ 0.017453, a ≈ 7.62e-5 and angle ≈ 0.017453 rad, so the result
            // is about 111.2 km.
            double angle = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return angle * Radius;
        }
    }
}
