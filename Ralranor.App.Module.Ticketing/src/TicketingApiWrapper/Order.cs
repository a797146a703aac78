/*
 * Purchased order held as plain data: identity, total price with currency, purchase time, payment
 * method, the sales it contains and a cancellation state.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;

namespace TicketingApiWrapper
{
    public class Order
    {
        public string Id { get; set; }
        public decimal TotalPrice { get; set; }
        public string Currency { get; set; }
        public DateTime TimeOfPurchase { get; set; }
        public PayMethod PayMethod { get; set; }
        public IEnumerable<Sale> Sales { get; set; }
        public CancellationState CancellationState { get; set; }
    }
}
