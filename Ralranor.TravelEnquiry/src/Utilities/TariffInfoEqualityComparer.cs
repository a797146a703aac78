/*
 * Defines equality for TariffInfo over its four list fields and four string fields. GetHashCode
 * combines the same fields, so objects that are equal get the same hash.
 */
using System;
using System.Collections.Generic;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Utilities
{
    public class TariffInfoEqualityComparer : IEqualityComparer<TariffInfo>
    {
        public bool Equals(TariffInfo x, TariffInfo y)
        {
            // The default comparer for List<T> uses reference equality, because List<T> does not
            // override Equals. Two TariffInfo objects whose lists are separate but have the same
            // contents are therefore unequal. Two null arguments are also unequal. The string
            // fields are compared by ordinal value.
            return x != null && y != null
                             && EqualityComparer<List<TypedLocation>>.Default.Equals(x.Stations, y.Stations)
                             && EqualityComparer<List<TypedLocation>>.Default.Equals(x.TariffUnits, y.TariffUnits)
                             && EqualityComparer<List<MoTTypeEnum>>.Default.Equals(x.InvolvedMoT, y.InvolvedMoT)
                             && EqualityComparer<List<PriceLevel>>.Default.Equals(x.PriceLevels, y.PriceLevels)
                             && x.TariffOwnerId == y.TariffOwnerId
                             && x.TariffOwnerName == y.TariffOwnerName
                             && x.TarifVersion == y.TarifVersion
                             && x.Context == y.Context;
        }

        public int GetHashCode(TariffInfo obj)
        {
            var comparer = EqualityComparer<string>.Default;

            var stationsComparer = EqualityComparer<List<TypedLocation>>.Default;
            var typeUnitsComparer = EqualityComparer<List<TypedLocation>>.Default;
            var motComparer = EqualityComparer<List<MoTTypeEnum>>.Default;
            var pricesComparer = EqualityComparer<List<PriceLevel>>.Default;

            // Each step multiplies the running hash by a constant and adds a field's hash.
            // Overflow wraps around in the default unchecked context. A null field adds 0, and the
            // list hashes are reference-based, which keeps them consistent with Equals.
            int hashCode = 260978205;
            hashCode = (hashCode * -1521134295) + stationsComparer.GetHashCode(obj.Stations);
            hashCode = (hashCode * -1521134295) + typeUnitsComparer.GetHashCode(obj.TariffUnits);
            hashCode = (hashCode * -1521134295) + motComparer.GetHashCode(obj.InvolvedMoT);
            hashCode = (hashCode * -1521134295) + pricesComparer.GetHashCode(obj.PriceLevels);
            hashCode = (hashCode * -1521134295) + comparer.GetHashCode(obj.TariffOwnerId);
            hashCode = (hashCode * -1521134295) + comparer.GetHashCode(obj.TariffOwnerName);
            hashCode = (hashCode * -1521134295) + comparer.GetHashCode(obj.TarifVersion);
            hashCode = (hashCode * -1521134295) + comparer.GetHashCode(obj.Context);
            return hashCode;
        }
    }
}
