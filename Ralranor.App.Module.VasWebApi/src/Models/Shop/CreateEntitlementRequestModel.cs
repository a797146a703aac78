/*
 * Describes an entitlement to create from a tariff point relation, optionally tied to an order
 * number or receipt reference, an online ticket and a departure time.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class CreateEntitlementRequestModel
	{
		public TariffPointRelationDomainModel TariffPointRelation { get; set; }
		public long? OrderNumber { get; set; }
		public string ReceiptReferenceNumber { get; set; }
		public OnlineTicketRequest OnlineTicket { get; set; }
		public DateTime? Departure { get; set; }
		/// <summary>
		/// Nullable, but it starts as false rather than null, so it is only null when a caller or
		/// payload sets null explicitly.
		/// </summary>
		public bool? UseExistingSaleTariffPointStart { get; set; } = false;
	}
}
