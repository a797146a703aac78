/*
 * A single entitlement issued for a sale: its id, raw barcode bytes, free-form string metadata and
 * current ticket status.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Products;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class Entitlement : IEntitlement
	{
		public string Id { get; set; }
		/// <summary>
		/// Barcode is kept as a byte array, not as text.
		/// </summary>
		public byte[] Barcode { get; set; }
		public IDictionary<string, string> MetaData { get; set; }
		public TicketStatus TicketStatus { get; set; }
	}
}
