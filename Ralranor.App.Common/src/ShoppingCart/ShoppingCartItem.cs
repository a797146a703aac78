/*
 * A cart entry identified by a Guid marked as the SQLite primary key, holding the product it
 * refers to.
 */
using System;
using Ralranor.App.Common.ProductPresentation.ProductParameter;

namespace Ralranor.App.Common.ShoppingCart
{
    public class ShoppingCartItem : IShoppingCartItem
    {
        public ShoppingCartItem()
        { }

        public ShoppingCartItem(Guid id)
        {
            Id = id;
        }

        [SQLite.PrimaryKey]
        public Guid Id { get; set; }

        public ProductItem ProductItem { get; set; }
    }
}
