using System;
using System.Collections.Generic;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing.ProductParameter;

namespace Ralranor.App.Module.Ticketing
{
    /// <summary>
    /// Warenkorbdienst um Tickets zu kaufen.
    /// </summary>
    public interface IShoppingCart
    {
        /// <summary>
        /// Anzahl Objekte im Warenkorb
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Wenn nicht mehr hinzugefügt werden kann dann false.
        /// Das wäre z.B. wenn die maximale Anzahl an Tickets erreicht wurde. 
        /// </summary>
        bool IsAddingEnabled { get; }

        /// <summary>
        /// Liefert die Aufzählung aller Objekte im Warenkorb
        /// </summary>
        IEnumerable<IShoppingCartItem> GetItems();

        /// <summary>
        /// Fügt ein Objekt hinzu.
        /// </summary>
        /// <param name="item">Das hinzuzufügende Objekt</param>
        void AddItem(IShoppingCartItem item);

        /// <summary>
        /// Ersetzt <txt>ProductItems</txt> im <see cref="IShoppingCart"/> mit den angegebenen <txt>items</txt>
        /// </summary>
        /// <typeparam name="T">The type of items that shall be replaced. Other types stay unchanged</typeparam>
        /// <param name="items">New items to fill. All shopping cart items of <typeparamref name="T"/> will be replaced</param>
        void ReplaceItems<T>(IEnumerable<IShoppingCartItem> items) where T : new();

        /// <summary>
        /// Entfernt ein Objekt.
        /// </summary>
        void RemoveItem(IShoppingCartItem item);

        /// <summary>
        /// Entfernt alle Objekte im Warenkorb
        /// </summary>
        void RemoveAllItems();

        /// <summary>
        /// Wird aufgerufen, wenn sich die Objekte im Warenkorb ändern
        /// </summary>
        Action ItemsChanged { get; set; }
    }

    /// <summary>
    /// MaxItemCount of 0 means there is no item limit.
    /// </summary>
    public interface IShoppingCartConfig
    {
        /// <summary>
        /// How many items can be added to the cart
        /// 0 for unlimited items 
        /// </summary>
        int MaxItemCount { get; set; }
    }

    /// <summary>
    /// Id identifies a cart entry; removal depends on each entry having its own Id, which is why
    /// items are copied before being added.
    /// </summary>
    public interface IShoppingCartItem
    {
        Guid Id { get; }
        ProductItem ProductItem { get; set; }
    }
}
