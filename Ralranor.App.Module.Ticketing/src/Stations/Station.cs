/*
 * A station record stored as a key/value database entry holds a Guid key reached through Id() and
 * SetId(), coordinates, a transport-mode value, name and zone text, and tariff identifiers. Two
 * values are derived on demand: the count of bits set in ModeOfTransport and a lazily cached
 * normalised name. Equality and hashing both run over the same members, so two separate instances
 * with matching content compare equal and hash alike.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;

namespace Ralranor.App.Module.Ticketing.Stations
{
    public class Station : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Filled on the first LowerCaseTrimName call and never reset, so a later change to Name is
        /// not reflected; set Name before that first call.
        /// </summary>
        private string _lowerCaseTrimName;
        private Guid _guid;

        public Guid Id()
        {
            return _guid;
        }

        public void SetId(Guid guid)
        {
            _guid = guid;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public ModeOfTransport ModeOfTransport { get; set; }

        public int ModeOfTransportCount()
        {
            var value = 0;
            var v = (uint) ModeOfTransport;

            while (v != 0)
            {
                // Clearing the lowest set bit each pass makes the loop run once per set bit; for
                // example 0b1010 becomes 0b1000, then 0, giving 2.
                v &= v - 1;
                value++;
            }

            return value;
        }

        public string Name { get; set; }

        public string LowerCaseTrimName()
        {
            // Only space characters are removed, and lower-casing is culture-invariant. A null
            // Name yields null, which ??= does not cache, so the value is recomputed on the next
            // call.
            return _lowerCaseTrimName ??= Name?.Replace(" ", "").ToLowerInvariant();
        }

        public string SerializedTariffPoint { get; set; }

        public string Zone { get; set; }

        public string ZoneDescription { get; set; }

        public string ZoneShortDescription { get; set; }

        public DateTime UpdateDate { get; set; }

        public string Ident { get; set; }

        public string TariffPointIdent { get; set; }

        public string Ifopt { get; set; }

        public int? Rank { get; set; }

        public override bool Equals(object obj)
        {
            return obj is Station s && Equals(s);
        }

        /// <summary>
        /// Coordinates are compared with ==, so they must match exactly, and a NaN coordinate makes
        /// a station unequal even to a copy of itself. When reached from the override above, other
        /// is never null.
        /// </summary>
        protected bool Equals(Station other)
        {
            // Two separate instances are equal when every compared member matches.
            return Id() == other.Id()
                   && Latitude == other.Latitude
                   && Longitude == other.Longitude
                   && ModeOfTransport == other.ModeOfTransport
                   && ModeOfTransportCount() == other.ModeOfTransportCount()
                   && string.Equals(Name, other.Name)
                   && string.Equals(SerializedTariffPoint, other.SerializedTariffPoint)
                   && string.Equals(Zone, other.Zone)
                   && string.Equals(ZoneDescription, other.ZoneDescription)
                   && string.Equals(ZoneShortDescription, other.ZoneShortDescription)
                   && UpdateDate.Equals(other.UpdateDate)
                   && string.Equals(Ident, other.Ident)
                   && string.Equals(TariffPointIdent, other.TariffPointIdent)
                   && string.Equals(Ifopt, other.Ifopt)
                   && Nullable.Equals(Rank, other.Rank);
        }

        public override int GetHashCode()
        {
            // Lets the repeated multiply by 397 wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                // The hash is built from the same members as the member-based Equals above.
                var hashCode = 0;
                hashCode = (hashCode * 397) ^ Id().GetHashCode();
                hashCode = (hashCode * 397) ^ Latitude.GetHashCode();
                hashCode = (hashCode * 397) ^ Longitude.GetHashCode();
                hashCode = (hashCode * 397) ^ ModeOfTransport.GetHashCode();
                hashCode = (hashCode * 397) ^ ModeOfTransportCount().GetHashCode();
                // A null text field contributes zero to the hash.
                hashCode = (hashCode * 397) ^ (Name?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (SerializedTariffPoint?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Zone?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ZoneDescription?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ZoneShortDescription?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ UpdateDate.GetHashCode();
                hashCode = (hashCode * 397) ^ (Ident?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (TariffPointIdent?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Ifopt?.GetHashCode() ?? 0);

                // A null Rank skips this step instead of mixing in 0; two stations that Equals
                // treats as equal both skip it and still hash alike.
                if (Rank is not null)
                    hashCode = (hashCode * 397) ^ Rank.GetHashCode();

                return hashCode;
            }
        }
    }
}
