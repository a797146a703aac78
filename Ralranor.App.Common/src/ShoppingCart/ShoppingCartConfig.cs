/*
 * Holds a cart's item-count limit, unlimited by default (int.MaxValue).
 */
using Ralranor.App.Module.Payment;

namespace Ralranor.App.Common.ShoppingCart
{
    public class ShoppingCartConfig : IShoppingCartConfig
    {
        public int MaxItemCount { get; set; } = int.MaxValue;
    }
}
