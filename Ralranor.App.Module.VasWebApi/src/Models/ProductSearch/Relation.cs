/*
 * Gives Relation value equality over all six of its properties. The typed Equals holds the
 * comparison. The object override and both operators route through it, and GetHashCode mixes the
 * same fields, so equal relations hash alike and can act as dictionary keys or set members.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Domain.Models;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public partial class Relation : IEquatable<Relation>
    {
        public TariffPoint Via { get; set; }
        public TariffPoint From { get; set; }
        public TariffPoint To { get; set; }
        public ViaTextResponseDomainModel ViaText { get; set; }
        public string TxIdent { get; set; }
        public bool GetFlatProducts { get; set; }

        /// <summary>
        /// From, To and Via are compared with TariffPoint's == operator, so they match by value,
        /// and TxIdent uses ordinal string equality.
        /// </summary>
        public bool Equals(Relation other)
        {
            // This calls the overloaded ==, which reaches EqualityComparer<Relation>.Default; that
            // comparer checks for null itself before calling Equals, so the check does not
            // recurse.
            if (other == null)
            {
                return false;
            }

            return this.From == other.From
                   && this.To == other.To
                   && this.Via == other.Via
                   && this.ViaText == other.ViaText
                   && this.TxIdent == other.TxIdent
                   && this.GetFlatProducts == other.GetFlatProducts;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Relation);
        }

        public override int GetHashCode()
        {
            var hashCode = 1445053669;

            hashCode = hashCode * -1521134295 + (this.From?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (this.To?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (this.Via?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + (this.ViaText?.GetHashCode() ?? 0);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.TxIdent);
            hashCode = hashCode * -1521134295 + this.GetFlatProducts.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Two nulls are equal and null against non-null is unequal; otherwise the comparer calls
        /// the typed Equals.
        /// </summary>
        public static bool operator ==(Relation left, Relation right)
        {
            return EqualityComparer<Relation>.Default.Equals(left, right);
        }

        public static bool operator !=(Relation left, Relation right)
        {
            return !(left == right);
        }
    }
}
