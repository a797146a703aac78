/*
 * A purchased order: total price and currency, time of purchase, pay method, the sales it holds
 * and whether it can be cancelled.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public interface IOrder
    {
        string Id { get; }

        decimal TotalPrice { get; }

        string Currency { get; }

        DateTime TimeOfPurchase { get; }

        IPayMethod PayMethod { get; }

        IEnumerable<ISale> Sales { get; }

        CancellationState CancellationState { get; }
    }
}
