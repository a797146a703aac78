/*
 * Holds the settable maximum number of items for a shopping cart.
 */
namespace Ralranor.App.Common.ShoppingCart
{
    public interface IShoppingCartConfig
    {
        int MaxItemCount { get; set; }
    }
}
