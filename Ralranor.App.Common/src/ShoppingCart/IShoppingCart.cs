using System;
using System.Collections.Generic;

namespace Ralranor.App.Common.ShoppingCart
{
    /// <summary>
    /// Interface for representing the ShoppingCart.
    /// </summary>
    public interface IShoppingCart
    {
        /// <summary>
        /// The current amount of items.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Indicates whether more items of any type can be added.
        /// </summary>
        bool IsAddingEnabled { get; }

        /// <summary>
        /// Callback, which is invoked, when items are changed.
        /// </summary>
        Action ItemsChanged { get; set; }

        /// <summary>
        /// Gets the full collection of items.
        /// </summary>
        IEnumerable<IShoppingCartItem> GetItems();

        /// <summary>
        /// Try adding an item to the shopping cart.
        /// </summary>
        void AddItem(IShoppingCartItem item);

        /// <summary>
        /// Replaces items in the shopping cart.
        /// </summary>
        void ReplaceItems<T>(IEnumerable<IShoppingCartItem> items) where T : new();

        /// <summary>
        /// Removes the given <see cref="IShoppingCartItem"/> from the shopping cart.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        void RemoveItem(IShoppingCartItem item);

        /// <summary>
        /// Empties the cart completely, as opposed to RemoveItem, which removes a single item.
        /// </summary>
        void RemoveAllItems();
    }
}
