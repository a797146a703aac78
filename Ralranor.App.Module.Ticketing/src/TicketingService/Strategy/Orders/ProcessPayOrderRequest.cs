/*
 * Internal request for processing a payment against the web API. It bundles the web API pay method
 * and order, auth, entitlement reference data, a logger, the chosen pay method, and data for a
 * completion step: the pay id, extra payment data, Cres, and flags for completing or cancelling
 * immediately.
 */
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders
{
	public class ProcessPayOrderRequest
	{
		public VasWebApiPayMethod WebApiPayMethod { get; set; }
		/// <summary>
		/// Order here comes from the VasWebApi shop models, not the local Models.Shop.Order.
		/// </summary>
		public Order PlaceOrder { get; set; }
		public IAuthentication Auth { get; set; }
		public IEntitlementReference ReferenceData { get; set; }
		public bool DoNotCreateTicketOnPurchase { get; set; }
		public IAppLog Logger { get; set; }
		public IPayMethod PayMethod { get; set; }
		/// <summary>
		/// CompletePayorder, PayId and Cres together hold the state of a later completion call.
		/// </summary>
		public bool CompletePayorder { get; set; }
		public string PayId { get; set; }
		public string AdditionalPaymentData { get; set; }
		public string Cres { get; set; }
		public bool CancelImmediately { get; set; }
	}

	/// <summary>
	/// Adds no members, so a reserve request carries exactly the pay request's data, and the
	/// distinct type alone separates the two.
	/// </summary>
	public class ProcessReserveOrderRequest: ProcessPayOrderRequest
	{
	}
}
