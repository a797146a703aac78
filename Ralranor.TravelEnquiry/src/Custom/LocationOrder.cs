/*
 * Sorts locations by type with LocationTypeOrderEqualityComparer, then by weight descending, and
 * returns a new list. The second method first raises the weight of stops whose IFOPT is on a
 * preferred list.
 */
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.TravelEnquiry.Custom
{
    public class LocationOrder
    {
        public static List<TypedLocation> OrderedByTypeAndWeight(List<TypedLocation> list)
        {
            var myComparer = new LocationTypeOrderEqualityComparer(null);
            return list.OrderBy(loc => loc.Type, myComparer).ThenByDescending(loc => loc.Weight).ToList();
        }

        public static List<TypedLocation> OrderedByTypeAndWeightWithPreferredIfopts(List<TypedLocation> list, List<string> preferredIfopts, List<TypedLocationTypeEnum> order = null)
        {
            var myComparer = new LocationTypeOrderEqualityComparer(order);
            // Weight = Count + 1 − index + 1000. With three preferred IFOPTs, index 0 gets 1004
            // and index 2 gets 1002, so earlier entries rank higher. Type is sorted first, so the
            // boost only reorders within stops.
            list.NormalizedWeight().Where(loc => loc.Type == TypedLocationTypeEnum.Stop && preferredIfopts.Contains(loc.Ifopt)).ToList().ForEach(p => p.Weight = preferredIfopts.Count + 1 - preferredIfopts.IndexOf(p.Ifopt) + 1000);
            return list.OrderBy(loc => loc.Type, myComparer).ThenByDescending(loc => loc.Weight).ToList();
        }
    }
}
