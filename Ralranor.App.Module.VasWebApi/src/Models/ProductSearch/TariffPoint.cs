/*
 * Gives TariffPoint value equality over its identifier, its five TariffPointElement parts, Pv and
 * Type, and each part uses TariffPointElement's own equality. The typed Equals compares the
 * fields. The object override and both operators delegate to it through
 * EqualityComparer<TariffPoint>.Default, and GetHashCode mixes the same eight fields so equal
 * points hash alike.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class TariffPoint : IEquatable<TariffPoint>
    {
        public string TariffPointIdent { get; set; }
        public TariffPointElement Station { get; set; }
        public TariffPointElement Tariffzone { get; set; }
        public TariffPointElement City { get; set; }
        public TariffPointElement District { get; set; }
        public TariffPointElement Nation { get; set; }
        public string Pv { get; set; }

        /// <summary>
        /// AdditionalTariffzones takes no part in Equals or GetHashCode, so two points that differ
        /// only in this list compare equal.
        /// </summary>
        public IEnumerable<TariffPointElement> AdditionalTariffzones { get; set; }

        [JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
        public TariffPointTypes Type { get; set; }

        public bool Equals(TariffPoint other)
        {
            if (other == null)
            {
                return false;
            }

            // Each element is compared with TariffPointElement's ==, so two null elements match
            // and a null element against a set one does not.
            return this.City == other.City
                && this.District == other.District
                && this.Nation == other.Nation
                && this.Pv == other.Pv
                && this.Station == other.Station
                && this.TariffPointIdent == other.TariffPointIdent
                && this.Tariffzone == other.Tariffzone
                && this.Type == other.Type;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as TariffPoint);
        }

        public override int GetHashCode()
        {
            // Starts from a seed, then for each field multiplies by the constant and adds that
            // field's hash, with null elements adding 0; the order of the fields changes the
            // result.
            var hashCode = 1117751946;
            hashCode = hashCode * -1521134295 + (this.City?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (this.District?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (this.Nation?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Pv);
            hashCode = hashCode * -1521134295 + (this.Station?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.TariffPointIdent);
            hashCode = hashCode * -1521134295 + (this.Tariffzone?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + this.Type.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(TariffPoint left, TariffPoint right)
        {
            return EqualityComparer<TariffPoint>.Default.Equals(left, right);
        }

        public static bool operator !=(TariffPoint left, TariffPoint right)
        {
            return !(left == right);
        }
    }
}
