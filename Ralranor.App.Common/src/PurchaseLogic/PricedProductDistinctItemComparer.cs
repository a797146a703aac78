/*
 * Compares priced products by identity and pricing fields, so duplicates can be filtered.
 */
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.PurchaseLogic
{
    public class PricedProductDistinctItemComparer : IEqualityComparer<PricedProduct>
    {
        /// <summary>
        /// Two products match when Ident, IdentExternal, ProductType, Pv and the price level ident
        /// are equal; a missing Price counts as a null price level ident, so two price-less
        /// products still match.
        /// </summary>
        public bool Equals(PricedProduct x, PricedProduct y)
        {
            return (x.Ident == y.Ident) &&
                   (x.IdentExternal == y.IdentExternal) &&
                   (x.ProductType == y.ProductType) &&
                   (x.Price?.PriceLevelIdent == y.Price?.PriceLevelIdent) &&
                   (x.Pv == y.Pv);
        }

        public int GetHashCode(PricedProduct obj)
        {
            return (obj.Ident.GetHashCode() ^ obj.IdentExternal.GetHashCode() ^ obj.ProductType.GetHashCode() ^ (obj.Price?.PriceLevelIdent?.GetHashCode())) ?? 0 ^ obj.Pv.GetHashCode();
        }
    }
}
