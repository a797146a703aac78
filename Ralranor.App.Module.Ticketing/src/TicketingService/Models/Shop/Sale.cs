/*
 * A purchased line within an order. It repeats every IProduct member so a sale can be treated as a
 * product, and adds VAT, refund links, receipt and reservation numbers, cancellation state, issued
 * entitlements and a redeem-until date.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	/// <summary>
	/// Implementing both ISale and IProduct lets a sale be handed wherever a product is expected.
	/// The IProduct members must stay aligned with Product by hand.
	/// </summary>
	public class Sale: ISale, IProduct
	{
		// IProduct
		public string ProductId { get; set; }
		public string ProductClassId { get; set; }
		public string GroupNameResourceId { get; set; }
		public string ProductNameResourceId { get; set; }
		public string SpecificProductNameResourceId { get; set; }
		public string ProductDetailResourceId { get; set; }
		public string ProductHintResourceId { get; set; }
		public string Name { get; set; }
		public decimal Price { get; set; }
		public string Currency { get; set; }
		/// <summary>
		/// VAT is kept as a string, not a number.
		/// </summary>
		public string VAT { get; set; }
		public string TarifId { get; set; }
		public string TarifInfo { get; set; }
		public IValidityDefinitionConstraint ValidityRules { get; set; }
		public int MaxEntitlementCount { get; set; }
		public bool BuyingWithoutEntitlementActivationPossible { get; set; }
		public bool DoNotCreateTicketOnPurchase { get; set; }
		public EntitlementReferenceType RequestedCredentials { get; set; }
		public IEntitlementReference ReferenceData { get; set; }
		public ITariffRelation Relation { get; set; }
		public IEnumerable<IProductParameterSet> ProductParameterSets { get; set; }
		public IEnumerable<ProductParameterType> RequiredParameters { get; set; }
		/// <summary>
		/// IsRefunded marks a sale that was refunded. IsRefund marks a sale that is itself a
		/// refund, whose target is given by RefundFor, RefundForSaleId and RefundForOrderId.
		/// </summary>
		public bool IsRefunded { get; set; }
		public string RefundFor { get; set; }
		public string SaleId { get; set; }
		public string ReceiptReferenceNumber { get; set; }
		public bool IsRefund { get; set; }
		public CancellationState CancellationState { get; set; }
		/// <summary>
		/// Entitlements issued for this sale; it may be null or empty, for instance when the ticket
		/// is not created at purchase.
		/// </summary>
		public IEnumerable<IEntitlement> Entitlements { get; set; }
		public string Pv { get; set; }
		public string ProductRequest { get; set; }

		/// <summary>
		/// Unlike Product, this dictionary carries no JsonConverter attribute, so its key casing
		/// follows the serializer's default settings.
		/// </summary>
		public IDictionary<string, string> AdditionalInfo { get; set; }

		public ITicketHolder TicketHolder { get; set; }
		/// <summary>
		/// Nullable, so a sale may have no redeem-until date.
		/// </summary>
		public DateTime? RedeemUntil { get; set; }
		public string RefundForSaleId { get; set; }
		public string RefundForOrderId { get; set; }
		public string ReservationNumber { get; set; }
	}
}
