/*
 * Purchasable product as the shop describes it. It combines identifiers, resource ids for display
 * texts, price and tariff, validity rules, entitlement and credential needs, route relation,
 * parameter sets, ticket holder and extra info. It serves as the IProduct carried inside a
 * ShoppingCartItem.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class Product : IProduct
	{
		// IProduct
		public string ProductId { get; set; }
		/// <summary>
		/// The ResourceId properties hold resource keys, not the display strings themselves.
		/// </summary>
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
		public IValidityDefinitionConstraint ValidityRules { get; set; }
		/// <summary>
		/// Caps how many entitlements one purchase may carry.
		/// </summary>
		public int MaxEntitlementCount { get; set; }
		/// <summary>
		/// These two flags shape the purchase: whether buying works without activating an
		/// entitlement, and whether no ticket is created at purchase time.
		/// </summary>
		public bool BuyingWithoutEntitlementActivationPossible { get; set; }
		public bool DoNotCreateTicketOnPurchase { get; set; }
		public EntitlementReferenceType RequestedCredentials { get; set; }
		public IEntitlementReference ReferenceData { get; set; }
		public ITariffRelation Relation { get; set; }

		/// <summary>
		/// ProductParameterSets holds the parameter values offered, and RequiredParameters lists
		/// the parameter types a purchase must supply.
		/// </summary>
		public IEnumerable<IProductParameterSet> ProductParameterSets { get; set; }
		public IEnumerable<ProductParameterType> RequiredParameters { get; set; }
		public string Pv { get; set; }
		public string ProductRequest { get; set; }

		/// <summary>
		/// This converter keeps the dictionary's key casing when it is serialized with
		/// Newtonsoft.Json.
		/// </summary>
		[JsonConverter(typeof(CaseSensitiveNewtonsoftConverter<IDictionary<string, string>>))]
		public IDictionary<string, string> AdditionalInfo { get; set; }

		public ITicketHolder TicketHolder { get; set; }
	}
}
