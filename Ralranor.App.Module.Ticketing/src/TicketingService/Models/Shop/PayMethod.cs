/*
 * Stored pay method: its id, display info, holder, expiry, type and mode. For prepaid methods it
 * also holds an amount and a currency.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class PayMethod : IPayMethod
	{
		public string Id { get; set; }
		public string Info { get; set; }
		public string Holder { get; set; }
		public DateTime ValidTo { get; set; }
		public PayMethodType Type { get; set; }
		public PayMethodMode Mode { get; set; }
		public decimal PrepaidAmount { get; set; }
		public string PrepaidCurrency { get; set; }
	}
}
