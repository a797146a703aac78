/*
 * Describes a purchasable product: identifiers and resource ids for display text, price with
 * currency, tariff data, validity rules, entitlement settings, parameter sets and a ticket holder.
 * A ShoppingCartItem holds one Product, and Sale repeats all of these properties for a sold item.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Newtonsoft.Json;

namespace TicketingApiWrapper
{
    public class Product
    {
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
        /// <summary>
        /// RequiredParameters names parameter kinds only, while the parameter values themselves sit
        /// in the ProductParameters of these sets.
        /// </summary>
        public IEnumerable<ProductParameterSet> ProductParameterSets { get; set; }
        public IEnumerable<ProductParameterType> RequiredParameters { get; set; }
        public string Pv { get; set; }
        public string ProductRequest { get; set; }
        /// <summary>
        /// The attribute makes Newtonsoft read and write AdditionalInfo through the named converter
        /// instead of its default dictionary handling.
        /// </summary>
        [JsonConverter(typeof(CaseSensitiveNewtonsoftConverter<IDictionary<string, string>>))]
        public IDictionary<string, string> AdditionalInfo { get; set; }
        public TicketHolder TicketHolder { get; set; }
    }
}
