/*
 * Treats two typed locations as equal when their latitudes and longitudes each differ by strictly
 * less than the tolerance and, by default, their Type values also match.
 */
using System;
using System.Collections.Generic;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Utilities
{
    public class CoordinatesToleranceEqualityComparer : IEqualityComparer<TypedLocation>
    {
        private readonly double _tolerance;
        private readonly bool _typeSpecific;

        public CoordinatesToleranceEqualityComparer(double tolerance, bool typeSpecific = true)
        {
            this._tolerance = tolerance;
            this._typeSpecific = typeSpecific;
        }

        public bool Equals(TypedLocation x, TypedLocation y)
        {
            if (_typeSpecific && x != null && y != null && x.Type != y.Type)
                return false;
            // A null location or a missing Geo is never equal, even when both sides are null. With
            // a tolerance of 0.001, latitudes 47.0000 and 47.0005 match, but 47.0000 and 47.002 do
            // not.
            return x != null && y != null && x.Geo != null && y.Geo != null && Math.Abs(x.Geo.Latitude - y.Geo.Latitude) < _tolerance && Math.Abs(x.Geo.Longitude - y.Geo.Longitude) < _tolerance;
        }

        public int GetHashCode(TypedLocation obj)
        {
            // A constant hash puts every location in one bucket, so hash-based collections fall
            // back to Equals for each pair. Locations within tolerance of each other must not be
            // split into different buckets.
            return 1;
        }
    }
}
