/*
 * Gives TariffPointElement value equality. Its six strings and Rank are compared exactly, and its
 * XGeo and YGeo coordinates are compared through EqualityHelper with a tolerance of 1e-07.
 * GetHashCode covers the same strings and Rank but leaves the coordinates out, so elements that
 * count as equal because their coordinates are near still share a hash. The object override and
 * both operators delegate to the typed Equals through
 * EqualityComparer<TariffPointElement>.Default.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class TariffPointElement : IEquatable<TariffPointElement>
    {
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public string Ident { get; set; }
        public string MeansOfTransport { get; set; }
        public string Ifopt { get; set; }
        public string Pv { get; set; }
        public double? XGeo { get; set; }
        public double? YGeo { get; set; }
        public int? Rank { get; set; }

        public bool Equals(TariffPointElement other)
        {
            if (other == null)
            {
                return false;
            }

            // Strings match by ordinal ==, so a null Description and an empty one differ. Rank
            // uses lifted int? equality, where two nulls match and null against a value does not.
            return this.Description == other.Description
                && this.ShortDescription == other.ShortDescription
                && this.Ident == other.Ident
                && this.MeansOfTransport == other.MeansOfTransport
                && this.Ifopt == other.Ifopt
                && this.Pv == other.Pv
                && EqualityHelper.CompareNullableDoubles(this.XGeo, other.XGeo, 1e-07)
                && EqualityHelper.CompareNullableDoubles(this.YGeo, other.YGeo, 1e-07)
                && this.Rank == other.Rank;
        }

        public override int GetHashCode()
        {
            var hashCode = -1909446539;
            // EqualityComparer<string>.Default returns 0 for a null string, so a null field adds
            // nothing beyond the multiplication.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Description);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.ShortDescription);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Ident);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.MeansOfTransport);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Ifopt);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Pv);
            // Coordinates are compared with a tolerance, so their values cannot feed the hash.
            hashCode = hashCode * -1521134295;
            // One bare multiplication stands in for each coordinate, which keeps one mixing step
            // per field as with the other properties.
            hashCode = hashCode * -1521134295;
            hashCode = (hashCode * -1521134295 + this.Rank?.GetHashCode()) ?? 0;
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as TariffPointElement);
        }

        public static bool operator ==(TariffPointElement left, TariffPointElement right)
        {
            return EqualityComparer<TariffPointElement>.Default.Equals(left, right);
        }

        public static bool operator !=(TariffPointElement left, TariffPointElement right)
        {
            return !(left == right);
        }
    }
}
