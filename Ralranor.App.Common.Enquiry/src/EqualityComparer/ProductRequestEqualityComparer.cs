/*
 * Compares product requests by value: waypoints in order, trip date, waypoint type, device class,
 * relation and Pv must match, while the price level and product ident lists are compared ignoring
 * order. Two null requests are equal, and a null against an object is not. The hash folds the same
 * fields into a running multiply-and-add, using only the waypoint count rather than the waypoints
 * themselves.
 */
namespace Ralranor.App.Common.Enquiry.EqualityComparer
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralranor.Api.Core.Utilities;
    using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;

    public class ProductRequestEqualityComparer : IEqualityComparer<GetRelationalProductsRequestModel>
    {
        public bool Equals(GetRelationalProductsRequestModel x, GetRelationalProductsRequestModel y)
        {
            if (x is null && y is null)
            {
                return true;
            }

            if (x is object && y is object)
            {
                // Both lists are null, or both are present with the same elements in the same
                // order; a null list against an empty one counts as different.
                var waypointsAreEqual = (x.Waypoints is null && y.Waypoints is null) ||
                (x.Waypoints is object && y.Waypoints is object &&
                x.Waypoints.SequenceEqual(y.Waypoints));

                return waypointsAreEqual &&
                       x.TripDate == y.TripDate &&
                       x.WaypointType == y.WaypointType &&
                       x.DeviceClass == y.DeviceClass &&
                       x.PriceLevelIdentsExternal.SequenceEqualsIgnoreOrder(y.PriceLevelIdentsExternal) &&
                       x.ProductIdentsExternal.SequenceEqualsIgnoreOrder(y.ProductIdentsExternal) &&
                       x.Relation == y.Relation &&
                       x.Pv == y.Pv;
            }

            return false;
        }

        public int GetHashCode(GetRelationalProductsRequestModel obj)
        {
            // Each field is added after multiplying the running value by the same constant, so the
            // field order shapes the result; a null request returns this seed unchanged.
            var hashCode = -2022818293;

            if (obj is object)
            {
                hashCode = (hashCode * -1521134295) + obj.TripDate.GetHashCode();
                // Operator precedence makes the ?? apply to the whole sum for Relation below, so a
                // null Relation turns the whole hash into 0 at that step.
                hashCode = (hashCode * -1521134295) + (obj.Waypoints?.Count() ?? 0);
                hashCode = (hashCode * -1521134295) + obj.WaypointType.GetHashCode();
                // The ident lists are hashed by content ignoring order, so requests that are equal
                // by content hash alike.
                hashCode = (hashCode * -1521134295) + (obj.PriceLevelIdentsExternal?.Distinct().Aggregate(0, (h, s) => h ^ EqualityComparer<string>.Default.GetHashCode(s)) ?? 0);
                // Example: idents a, b, a and idents b, a both reduce to hash(a) XOR hash(b),
                // since Distinct drops the repeat before the XOR.
                hashCode = (hashCode * -1521134295) + (obj.ProductIdentsExternal?.Distinct().Aggregate(0, (h, s) => h ^ EqualityComparer<string>.Default.GetHashCode(s)) ?? 0);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(obj.DeviceClass);
                hashCode = (hashCode * -1521134295) + obj.Relation?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(obj.Pv);
            }

            return hashCode;
        }
    }
}
