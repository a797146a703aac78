/*
 * Orders location type values by their position in a list, by default Stop, StopPlace, POI,
 * Address, UnknownOrAll. Compare is implemented explicitly, so it is reachable only through
 * IComparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Utilities
{
    public class LocationTypeOrderEqualityComparer : IComparer<TypedLocationTypeEnum>
    {
        List<TypedLocationTypeEnum> standardOrder = new List<TypedLocationTypeEnum>() { TypedLocationTypeEnum.Stop, TypedLocationTypeEnum.StopPlace, TypedLocationTypeEnum.POI, TypedLocationTypeEnum.Address, TypedLocationTypeEnum.UnknownOrAll  };
        List<TypedLocationTypeEnum> _order;

        public LocationTypeOrderEqualityComparer(List<TypedLocationTypeEnum> order = null)
        {
            this._order = order == null ? standardOrder : order;
        }

        int IComparer<TypedLocationTypeEnum>.Compare(TypedLocationTypeEnum x, TypedLocationTypeEnum y)
        {
            if (_order.Contains(x) && _order.Contains(y))
                return _order.IndexOf(x) - _order.IndexOf(y);
            // A value that is missing from the list compares equal to everything, so it gets no
            // fixed position in a sort.
            return 0;
        }
    }
}
