/*
 * A sold item inside an Order: refund and cancellation markers, receipt and VAT data, and issued
 * entitlements, followed by every property of Product, then a redemption deadline, refund links
 * and a reservation number. Sale does not derive from Product, so moving data between the two
 * means copying each property by hand.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.App.Module.Ticketing.Contracts.Orders;

namespace TicketingApiWrapper
{
    public class Sale
    {
        /// <summary>
        /// IsRefunded and IsRefund are independent flags; nothing here keeps them consistent with
        /// each other or with the RefundFor, RefundForSaleId and RefundForOrderId strings.
        /// </summary>
        public bool IsRefunded { get; set; }
        public string RefundFor { get; set; }
        public string SaleId { get; set; }
        public string ReceiptReferenceNumber { get; set; }
        public bool IsRefund { get; set; }
        /// <summary>
        /// VAT is kept as text, not as a number.
        /// </summary>
        public string VAT { get; set; }
        public CancellationState CancellationState { get; set; }
        public IEnumerable<Entitlement> Entitlements { get; set; }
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
        public string TarifId { get; set; }
        public string TarifInfo { get; set; }
        public ValidityDefinitionConstraint ValidityRules { get; set; }
        public int MaxEntitlementCount { get; set; }
        public bool BuyingWithoutEntitlementActivationPossible { get; set; }
        public bool DoNotCreateTicketOnPurchase { get; set; }
        public EntitlementReferenceType RequestedCredentials { get; set; }
        public EntitlementReference ReferenceData { get; set; }
        public TariffRelation Relation { get; set; }
        public IEnumerable<ProductParameterSet> ProductParameterSets { get; set; }
        /// <summary>
        /// Array here, whereas Product exposes RequiredParameters as IEnumerable, so copying from a
        /// Product needs a conversion such as ToArray.
        /// </summary>
        public ProductParameterType[] RequiredParameters { get; set; }
        public string Pv { get; set; }
        public string ProductRequest { get; set; }
        /// <summary>
        /// Same converter attribute as in Product, so this dictionary is serialized the same way in
        /// both types.
        /// </summary>
        [JsonConverter(typeof(CaseSensitiveNewtonsoftConverter<IDictionary<string, string>>))]
        public IDictionary<string, string> AdditionalInfo { get; set; }
        public TicketHolder TicketHolder { get; set; }
        /// <summary>
        /// Nullable, so it stays null when no redemption deadline is set.
        /// </summary>
        public DateTime? RedeemUntil { get; set; }
        public string RefundForSaleId { get; set; }
        public string RefundForOrderId { get; set; }
        public string ReservationNumber { get; set; }
    }
}
