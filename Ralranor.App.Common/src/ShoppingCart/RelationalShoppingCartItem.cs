/*
 * A cart item that also carries a collection of web API priced products, set either through the id
 * constructor or through the property.
 */
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.ShoppingCart
{
    public class RelationalShoppingCartItem : ShoppingCartItem
    {
        public RelationalShoppingCartItem()
        { }

        public RelationalShoppingCartItem(System.Guid id, IEnumerable<PricedProduct> webApiProducts) : base(id)
        {
            WebApiProducts = webApiProducts;
        }

        public IEnumerable<PricedProduct> WebApiProducts { get; set; }
    }
}
