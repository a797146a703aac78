using Ralranor.App.Common.ProductPresentation.ProductParameter;
using System;

namespace Ralranor.App.Common.ShoppingCart
{
    /// <summary>
    /// Defines a common contract for all items, which can be added to the ShoppingCart.
    /// Derived types can be stored in plattform specific/internal data stores.
    /// </summary>
    /// <remarks>This interface is not hardcoded to a certain product type. We can create OrderItems or SubscriptionItems which will be added to the ShoppingCart.</remarks>
    public interface IShoppingCartItem
    {
        /// <summary>
        /// Identity of the cart entry, used to find the entry again when it is removed or replaced.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Get or set the saved ProductItem.
        /// </summary>
        ProductItem ProductItem { get; set; }
    }
}
