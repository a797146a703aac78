/*
 * One shopping cart entry, holding the product to buy.
 */
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.Contracts.Purchase
{
    public interface IShoppingCartItem
    {
        IProduct Product { get; }
    }
}
