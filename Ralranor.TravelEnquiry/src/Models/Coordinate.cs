/*
 * Geographic point with an optional radius and an AddInfo tag, serialized with Newtonsoft.Json.
 * Value equality covers all four properties, and GetHashCode mixes the same four, so equal
 * coordinates hash alike. IsNullOrEmpty lets callers treat an origin point as absent.
 */
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Definitions;
// ReSharper disable MemberCanBePrivate.Global
#pragma warning disable 1591

namespace Ralranor.TravelEnquiry.Models
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Coordinate
    {
        public Coordinate()
        {
            AddInfo = LocationAddInfoTypeEnum.None;
        }

        /// <summary>
        /// Radius defaults to 1000 unless the caller passes another value, including null.
        /// </summary>
        public Coordinate(double longitude, double latitude, double? radius = 1000)
        {
            Longitude = longitude;
            Latitude = latitude;
            Radius = radius;
            AddInfo = LocationAddInfoTypeEnum.None;
        }

        ///<summary>
        ///  Additional information
        /// <see cref="AddInfo"/>
        ///</summary>
        public LocationAddInfoTypeEnum AddInfo { get; set; }
        ///<summary>
        ///  Radius
        ///</summary>
        public double? Radius { get; set; }
        ///<summary>
        ///  Longitude
        ///</summary>
        public double Longitude { get; set; }
        ///<summary>
        ///  Latitude
        ///</summary>
        public double Latitude { get; set; }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Each step exits at the first differing field; double.Equals treats two NaN values as
            // equal, unlike ==.
            if (!(obj is Coordinate o)) return false;
            if (!Longitude.Equals(o.Longitude)) return false;
            if (!Latitude.Equals(o.Latitude)) return false;
            if (!Radius.Equals(o.Radius)) return false;
            return AddInfo.Equals(o.AddInfo);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Each field hash is XORed in after a multiply; unchecked lets the products wrap
            // instead of throwing when checked arithmetic is on.
            unchecked
            {
                return (((-2128831035 * 16777619 ^ Longitude.GetHashCode()) * 16777619
                                         ^ Latitude.GetHashCode()) * 16777619 ^ Radius.GetHashCode()) * 16777619
                                                                              ^ AddInfo.GetHashCode();
            }
        }


        /// <summary>
        /// Null, or latitude and longitude both exactly 0, counts as empty; Radius and AddInfo are
        /// ignored, so (0, 0, 500) is empty.
        /// </summary>
        public static bool IsNullOrEmpty(Coordinate c)
        {
            return c == null || c.Latitude.Equals(0) && c.Longitude.Equals(0);
        }
    }
}
