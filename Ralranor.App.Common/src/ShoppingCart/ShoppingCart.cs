/*
 * Keeps the in-memory sequence of cart items. Whenever the private Items setter replaces that
 * sequence, it recomputes IsAddingEnabled and raises ItemsChanged. Adding, replacing and removing
 * all go through that setter, and each acts only on ShoppingCartItem instances, ignoring other
 * IShoppingCartItem types. When a user tracker is supplied and HasUserTracker is on, additions and
 * removals are also reported as product details built from the item's ProductItem. These tracking
 * calls are started without being awaited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Common.ShoppingCart
{
    public class ShoppingCart : IShoppingCart
    {
        private readonly ICoreApp _coreApp;
        private readonly Core.Contracts.IFeatureFlags _featureFlags;
        private readonly IUserTracker _userTracker;
        private readonly UserTracker.IUserTrackerHelper _userTrackerHelper;
        /// <summary>
        /// Upper bound for IsAddingEnabled; int.MaxValue when no config is given, so adding is
        /// effectively never disabled.
        /// </summary>
        private readonly int _maxCartItems;

        /// <summary>
        /// After AddItem this may be a deferred Concat chain rather than a list; ReplaceItems and
        /// RemoveItem rebuild it as a List.
        /// </summary>
        private IEnumerable<IShoppingCartItem> _items;

        public bool IsAddingEnabled { get; set; } = true;

        public ShoppingCart(ICoreApp coreApp, Core.Contracts.IFeatureFlags featureFlags, IShoppingCartConfig config = null,
            IUserTracker userTracker = null, UserTracker.IUserTrackerHelper userTrackerHelper = null)
        {
            _coreApp = coreApp;
            _featureFlags = featureFlags;
            _maxCartItems = config != null ? config.MaxItemCount : int.MaxValue;
            _userTracker = userTracker;
            _userTrackerHelper = userTrackerHelper;
            Items = new List<IShoppingCartItem>();
        }

        private IEnumerable<IShoppingCartItem> Items
        {
            get => _items;
            set
            {
                _items = value;
                // Example: with a MaxItemCount of 3, the third item gives Count() = 3, and 3 < 3
                // is false, so adding becomes disabled; removing one item re-enables it. AddItem
                // itself does not check this flag.
                IsAddingEnabled = _items.Count() < _maxCartItems;
                // Fires on every assignment, even when the contents did not change. In the
                // constructor no handler has been attached yet.
                ItemsChanged?.Invoke();
            }
        }

        /// <summary>
        /// Copies the sequence into a list to count it, which enumerates any Concat chain.
        /// </summary>
        public int Count => Items?.ToList().Count ?? 0;

        public IEnumerable<IShoppingCartItem> GetItems()
        {
            return Items;
        }

        public void AddItem(IShoppingCartItem item)
        {
            if (item is ShoppingCartItem)
            {
                if (Items == null)
                {
                    Items = new List<ShoppingCartItem>();
                }

                // Concat appends lazily and the new sequence still holds the previous one, so each
                // add lengthens the chain that Count and GetItems enumerate.
                Items = Items.Concat(new[] { item });
                if (_userTracker != null && _featureFlags.HasUserTracker)
                {
                    // ItemId joins GattungId and PriceLevelId with a hyphen, so "12" and "3" give
                    // "12-3". ItemName lowercases the title and replaces spaces with underscores,
                    // so "Day Pass" becomes "day_pass"; it is empty when there is no title.
                    var productInfo = new SingleProductDetails
                    {
                        ItemId = item.ProductItem.GattungId + "-" + item.ProductItem.PriceLevelId,
                        ItemName = item.ProductItem.Title?.Replace(" ", "_").ToLowerInvariant() ?? "",
                        Price = Convert.ToDouble(item.ProductItem.Price),
                    };

                    // The category is looked up only when a helper exists and the price level id
                    // is not blank; otherwise it stays unset.
                    if (_userTrackerHelper != null && !string.IsNullOrWhiteSpace(item.ProductItem.PriceLevelId))
                    {
                        productInfo.ItemCategory = _userTrackerHelper.GetUserTrackerPurchaseProductCategory(item.ProductItem.PriceLevelId);
                    }

                    _userTracker.TrackAddToShoppingCart(productInfo).DoNotWait(_coreApp.AppLog);
                }
            }
        }

        /// <summary>
        /// Does nothing unless T is exactly ShoppingCartItem. Otherwise the cart becomes the
        /// ShoppingCartItem instances in items, and only items whose Id was not already in the cart
        /// are reported as additions. Items dropped by the replacement are not reported as
        /// removals.
        /// </summary>
        public void ReplaceItems<T>(IEnumerable<IShoppingCartItem> items) where T : new()
        {
            if (typeof(T) == typeof(ShoppingCartItem))
            {
                var newItems = items.ToList();
                var addedItems = new List<IShoppingCartItem>();
                if (_userTracker != null && _featureFlags.HasUserTracker)
                {
                    // The old contents must be captured before the Items assignment below, or
                    // every new item would match itself.
                    var oldItems = Items.ToList();
                    foreach (var item in newItems)
                    {
                        if (oldItems.FirstOrDefault(s => s.Id == item.Id) is null)
                        {
                            addedItems.Add(item as IShoppingCartItem);
                        }
                    }
                }

                var shoppingCartItems = items as List<IShoppingCartItem> ?? newItems;
                // OfType keeps subclasses such as RelationalShoppingCartItem and drops any other
                // IShoppingCartItem implementation.
                var list = shoppingCartItems.OfType<ShoppingCartItem>().ToList();
                Items = list;

                if (_userTracker != null && addedItems.Count > 0 && _featureFlags.HasUserTracker) 
                {
                    foreach (var item in addedItems)
                    {
                        var productInfo = new SingleProductDetails
                        {
                            ItemId = item.ProductItem.GattungId + "-" + item.ProductItem.PriceLevelId,
                            ItemName = item.ProductItem.Title?.Replace(" ", "_").ToLowerInvariant() ?? "",
                            Price = Convert.ToDouble(item.ProductItem.Price),
                        };

                        if (_userTrackerHelper != null && !string.IsNullOrWhiteSpace(item.ProductItem.PriceLevelId))
                        {
                            productInfo.ItemCategory = _userTrackerHelper.GetUserTrackerPurchaseProductCategory(item.ProductItem.PriceLevelId);
                        }

                        _userTracker.TrackAddToShoppingCart(productInfo).DoNotWait(_coreApp.AppLog);
                    }
                }
            }
        }


        public void RemoveItem(IShoppingCartItem item)
        {
            if (item is ShoppingCartItem _item)
            {
                var list = Items.OfType<ShoppingCartItem>().ToList();
                // List.Remove deletes only the first element equal to the item, which without an
                // Equals override in ShoppingCartItem means the same instance; a missing item
                // leaves the list unchanged.
                list.Remove(_item);
                Items = list;
                if (_userTracker != null && _featureFlags.HasUserTracker)
                {
                    var productInfo = new SingleProductDetails
                    {
                        ItemId = item.ProductItem.GattungId + "-" + item.ProductItem.PriceLevelId,
                        ItemName = item.ProductItem.Title?.Replace(" ", "_").ToLowerInvariant() ?? "",
                        Price = Convert.ToDouble(item.ProductItem.Price),
                    };

                    if (_userTrackerHelper != null && !string.IsNullOrWhiteSpace(item.ProductItem.PriceLevelId))
                    {
                        productInfo.ItemCategory = _userTrackerHelper.GetUserTrackerPurchaseProductCategory(item.ProductItem.PriceLevelId);
                    }

                    _userTracker.TrackRemoveFromShoppingCart(productInfo).DoNotWait(_coreApp.AppLog);
                }
            }
        }

        public void RemoveAllItems()
        {
            // Clears the cart without sending a tracking event; ItemsChanged still fires.
            Items = new List<IShoppingCartItem>();
        }

        public Action ItemsChanged { get; set; }
    }
}
