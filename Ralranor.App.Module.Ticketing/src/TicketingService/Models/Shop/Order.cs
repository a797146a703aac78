/*
 * A placed order: its id, total price and currency, purchase time, the pay method used, the sales
 * it contains and its cancellation state.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class Order : IOrder
	{
		public string Id { get; set; }
		/// <summary>
		/// TotalPrice is a decimal, while Currency is a free string here rather than an enum.
		/// </summary>
		public decimal TotalPrice { get; set; }
		public string Currency { get; set; }
		public DateTime TimeOfPurchase { get; set; }
		public IPayMethod PayMethod { get; set; }
		public IEnumerable<ISale> Sales { get; set; }
		public CancellationState CancellationState { get; set; }
	}
}
