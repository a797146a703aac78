/*
 * A cart of items to buy, with success, cancel and fail URLs and a CancelImmediately flag.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Purchase
{
    public interface IShoppingCart
    {
        IEnumerable<IShoppingCartItem> Items { get; }

        string SuccessUrl { get; }

        string CancelUrl { get; }

        string FailUrl { get; }

        bool CancelImmediately { get; }
    }
}
