/*
 * Pairs a priced product reference with a tariff id and version, copying the reference's Id and
 * validity window into settable properties. Equality and hashing look only at the tariff id, the
 * tariff version and eight id fields of the reference. Id, Start and End are left out, so entries
 * for the same product that differ only in their validity window compare equal.
 */
using System;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    public class IdValidity
    {
        private DateTime _end;
        private DateTime _start;

        /// <summary>
        /// pricedProductRef must not be null: its Id is read at once, and Equals and GetHashCode
        /// dereference it later.
        /// </summary>
        public IdValidity(PricedProductRefType pricedProductRef, string tariffId, DateTime tariffVersion)
        {
            PricedProductRef = pricedProductRef;
            Id = pricedProductRef.Id;
            Start = pricedProductRef.ValidFrom;
            End = pricedProductRef.ValidTo;
            TariffId = tariffId;
            TariffVersion = tariffVersion;
        }

        public DateTime End
        {
            get { return _end; }
            // DateTime.MinValue, the default for an unset DateTime, is stored as
            // DateTime.MaxValue. So a missing end date sorts after every real date. Example:
            // assigning default(DateTime) makes End return DateTime.MaxValue.
            set { _end = value == DateTime.MinValue ? DateTime.MaxValue : value; }
        }

        public string Id { get; set; }

        public DateTime Start
        {
            get { return _start; }
            set { _start = value; }
        }

        /// <summary>
        /// Set only in the constructor, so the fields that Equals and GetHashCode read through it
        /// keep the same reference.
        /// </summary>
        public PricedProductRefType PricedProductRef { get; }

        public string TariffId { get; }

        public DateTime TariffVersion { get; }

        public override bool Equals(object obj)
        {
            var item = obj as IdValidity;
            // A null argument, or one of another type, yields false. The field set here matches
            // the one GetHashCode uses, which keeps equal instances hashing alike.
            return item != null &&
                item.TariffId == TariffId &&
                item.TariffVersion == TariffVersion &&
                item.PricedProductRef.GattungId == PricedProductRef.GattungId &&
                item.PricedProductRef.NumEntitlements == PricedProductRef.NumEntitlements &&
                item.PricedProductRef.PriceLevelId == PricedProductRef.PriceLevelId &&
                item.PricedProductRef.ReductionTypeId == PricedProductRef.ReductionTypeId &&
                item.PricedProductRef.ReturnValidityId == PricedProductRef.ReturnValidityId &&
                item.PricedProductRef.ServiceClassId == PricedProductRef.ServiceClassId &&
                item.PricedProductRef.TariffClassId == PricedProductRef.TariffClassId &&
                item.PricedProductRef.ValidityId == PricedProductRef.ValidityId;
        }

        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs in the next field, with null fields
            // contributing 0. Overflow wraps around in the default unchecked context. Id is left
            // out, as Equals does not compare it.
            var hasCode = TariffId?.GetHashCode() ?? 0;
            hasCode = (hasCode*397) ^ TariffVersion.GetHashCode();
            hasCode = (hasCode*397) ^ PricedProductRef.NumEntitlements;
            hasCode = (hasCode*397) ^ (PricedProductRef.GattungId?.GetHashCode() ?? 0);
            hasCode = (hasCode*397) ^ (PricedProductRef.PriceLevelId?.GetHashCode() ?? 0);
            hasCode = (hasCode*397) ^ (PricedProductRef.ReductionTypeId?.GetHashCode() ?? 0);
            hasCode = (hasCode*397) ^ (PricedProductRef.ReturnValidityId?.GetHashCode() ?? 0);
            hasCode = (hasCode*397) ^ (PricedProductRef.ServiceClassId?.GetHashCode() ?? 0);
            hasCode = (hasCode*397) ^ (PricedProductRef.TariffClassId?.GetHashCode() ?? 0);
            hasCode = (hasCode*397) ^ (PricedProductRef.ValidityId?.GetHashCode() ?? 0);
            return hasCode;
        }
    }
}
