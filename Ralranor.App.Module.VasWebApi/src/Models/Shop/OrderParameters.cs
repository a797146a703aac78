/*
 * Defines the request shapes for order queries and ticket creation: time windows, lists of order
 * numbers or external product idents, and an online ticket request with ticket control and
 * traveller data.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class OnlineTicketRequest
	{
		public TicketControlModel TicketControl { get; set; }
		public TravellerDataModel TravellerData { get; set; }
		/// <summary>
		/// A plain bool, so a request that omits it leaves ticket creation on purchase enabled,
		/// i.e. false here.
		/// </summary>
		public bool DoNotCreateTicketOnPurchase { get; set; }
	}

	public class OrderHistoryRequest
	{
		public System.Collections.Generic.IEnumerable<string> MultitripTicketsExternalProductIdents { get; set; }
		public DateTime From { get; set; }
		public DateTime Until { get; set; }
	}


	public class OrderParameters
	{
		public DateTime From { get; set; }
		public DateTime Until { get; set; }
	}

	public class OrdersRequest
	{
		public System.Collections.Generic.IEnumerable<long> OrderNumbers { get; set; }
		/// <summary>
		/// Nullable, so a request can leave the order state unset instead of forcing one value.
		/// </summary>
		public OrderStates? OrderState { get; set; }
	}

	public class OrdersWithAvailableEntitlementsParameter
	{
		public System.Collections.Generic.IEnumerable<string> ProductIdentsExternal { get; set; }
		/// <summary>
		/// Unlike OrderParameters, both ends of this window are nullable and may be left open.
		/// </summary>
		public DateTime? From { get; set; }
		public DateTime? Until { get; set; }
	}

	public class OrderWithActiveTicketsRequest
	{
		public System.Collections.Generic.IEnumerable<string> MultitripTicketsExternalProductIdents { get; set; }
		/// <summary>
		/// A long that defaults to 0 when the request omits it.
		/// </summary>
		public long LastKnownOrderNumber { get; set; }
	}
}
