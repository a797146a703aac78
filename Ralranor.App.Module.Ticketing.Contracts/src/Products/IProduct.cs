/*
 * A purchasable ticket product: ids, resource ids for its displayed texts, name, price and
 * currency, tariff data, validity rules and the tariff relation. It also states what a purchase
 * needs: required parameters and parameter sets, requested credentials with reference data, and
 * the ticket holder. ISale extends it for sold products and IShoppingCartItem holds one for
 * buying.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    public interface IProduct
    {
        string ProductId { get; }

        string ProductClassId { get; }

        string GroupNameResourceId { get; }

        string ProductNameResourceId { get; }

        string SpecificProductNameResourceId { get; }

        string ProductDetailResourceId { get; }

        string ProductHintResourceId { get; }

        string Name { get; }

        decimal Price { get; }

        string Currency { get; }

        /// <summary>
        /// NumberOfSegments
        /// </summary>
        string TarifId { get; }

        string TarifInfo { get; }

        IValidityDefinitionConstraint ValidityRules { get; }

        int MaxEntitlementCount { get; }

        bool BuyingWithoutEntitlementActivationPossible { get; }        

        //Gibt an, dass statt eines Ticket-Objectes nur der String "PRODUCT OR OPTION NOT ON TICKET" zurückgegeben wird.
        bool DoNotCreateTicketOnPurchase { get; }

        /// <summary>
        /// Which kind of personal data the product asks for; ReferenceData carries the values,
        /// typed by the same enum.
        /// </summary>
        EntitlementReferenceType RequestedCredentials { get; }

        IEntitlementReference ReferenceData { get; }        

        ITariffRelation Relation { get; }

        IEnumerable<IProductParameterSet> ProductParameterSets { get; }

        IEnumerable<ProductParameterType> RequiredParameters { get; }                

        /// <summary>
        /// Pv and ProductRequest are the only members that can be set.
        /// </summary>
        string Pv { get; set; }

        string ProductRequest { get; set; }

        IDictionary<string, string> AdditionalInfo { get; }

        ITicketHolder TicketHolder { get; }
    }
}
