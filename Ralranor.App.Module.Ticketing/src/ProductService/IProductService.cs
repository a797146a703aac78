using System;
using System.Collections.Generic;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    /// <summary>
    /// Product and tariff lookup keyed by product class id, price level id, tariff id and tariff
    /// version. Almost every query takes all four, so a product is only identified by the full
    /// combination, never by the product class id alone.
    /// </summary>
    public interface IProductService
    {
        /// <summary>
        /// Contains configuration about how to display more information about a product,
        /// how to display the parameters that can be chosen for a product and how to choose the default parameters.
        /// </summary>
        ProductPresentation ProductPresentation { get; }

        /// <summary>
        /// The complete priced product list that the filter and lookup methods select from.
        /// </summary>
        List<PricedProduct> FullProductsList { get; }
        /// <summary>
        /// Update date of the database behind the filtered products cache. It is nullable, so
        /// callers must handle a cache that has no known update date.
        /// </summary>
        DateTime? FilteredProductsCacheDatabaseUpdateDate { get; }

        /// <summary>
        /// Determines the valid <see cref="IProductParameter"/>s for a combination of <paramref name="gattungsId"/>. <paramref name="priceLevelId"/> and <paramref name="tariffId"/>.
        /// </summary>
        /// <param name="gattungsId">the id of the product class (<see cref="PricedProduct.ProductGroupId"/>) for which the valid <see cref="IProductParameter"/> are searched.</param>
        /// <param name="priceLevelId">the id of the price level (<see cref="PriceLevel.PriceLevelValue"/> with the type <see cref="PriceLevelValueTypeType.KundenkategorieId"/>) for which the valid <see cref="IProductParameter"/> are searched.</param>
        /// <param name="tariffId">the four-digit id of the tariff (<see cref="Tariff.TarifIdent"/>) for which the valid <see cref="IProductParameter"/> are searched.</param>
        /// <param name="tariffVersion">The valid-from date of the tariff (<see cref="Tariff.GueltigAb"/>)</param>
        /// <returns>a list of <see cref="IProductParameter"/> that are valid for the product described by the specific combination of <paramref name="gattungsId"/>. <paramref name="priceLevelId"/> and <paramref name="tariffId"/>.
        /// An empty list if the combination is invalid and <see cref="Common.Exceptions.ProductSearchException.GetNoProductAvailableError(string,string,string,System.Nullable{DateTime})"/> can be used to create a possible error response.</returns>        
        IEnumerable<IProductParameter> CreateParameters(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Creates the parameter that is valid for the <paramref name="productGroupType"/> in combination with the <paramref name="tariffId"/>.
        ///
        /// This function should be used when the <see cref="TariffRelationFilterConfiguration{T}.RelationFilter"/> is not <see cref="TarifIdentFilterType.StaticValue"/>
        /// </summary>
        /// <param name="productGroupType">The product group for which the parameter is defined.</param>
        /// <param name="tariffId">The tariff to which the parameter applies to.</param>
        /// <param name="tariffVersion">The version of the tariff in case it is not current anymore.</param>
        /// <returns>The valid parameters for the product group and tariff combination.</returns>
        IEnumerable<IProductParameter> CreateParameters(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Gets all <see cref="PricedProduct"/> of the <paramref name="productGroupType"/>.
        /// This function should be used when the <see cref="TariffRelationFilterConfiguration{T}.RelationFilter"/> is not <see cref="TarifIdentFilterType.StaticValue"/> in which case only a <see cref="ProductGroupType"/>
        /// can be determined by the <see cref="TariffRelationFilterConfiguration{T}.RelationFilter"/>
        /// </summary>
        IEnumerable<PricedProduct> FilterPricedProducts(ProductGroupType productGroupType, String tariffId, DateTime tariffVersion, IEnumerable<PricedProduct> products);

        /// <summary>
        /// Finds the product group corresponding to the <paramref name="productGroupId"/> and <paramref name="tariffId"/>
        /// </summary>
        ProductGroupType FindProductGroupType(string productGroupId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Returns all possible <see cref="PricedProduct.ProductGroupId"/>s for the <paramref name="tariffVersion"/> and optionally by the fact if the <paramref name="onlyPauschalMatchTypeTickets"/> flag is set.
        /// </summary>
        /// <param name="tariffVersion">The date the tariff is valid on.</param>
        /// <param name="onlyPauschalMatchTypeTickets">Whether or not to return only pauschal <see cref="PriceLevelValueTypeMatchType"/> <see cref="PricedProduct.ProductGroupId"/>s.</param>
        /// <param name="onlyStripeTicketsChargingProducts">Whether or not to return only Stripe <see cref="Tariff.TarifIdent"/> <see cref="PricedProduct.ProductGroupId"/>s.</param>
        /// <returns>A list of <see cref="PricedProduct.ProductGroupId"/>s.</returns>
        IEnumerable<string> GetAllGattungIds(DateTime tariffVersion, bool onlyPauschalMatchTypeTickets = false, bool onlyAllMatchTypeTickets = false, bool onlyStripeTicketsChargingProducts = false, string specificTariff = "");

        /// <summary>
        /// Returns all possible <see cref="PriceLevel"/>. <see cref="PriceLevelValueTypeType"/> of type <see cref="PriceLevelValueTypeType.KundenkategorieId"/> for the <paramref name="tariffVersion"/>
        /// </summary>
        /// <param name="tariffVersion">The date the tariff is valid on.</param>
        /// <returns>A list of <see cref="PriceLevel"/>. <see cref="PriceLevelValueTypeType"/> of type <see cref="PriceLevelValueTypeType.KundenkategorieId"/>.</returns>
        /// <remarks>
        ///  NINE-37571 : GetAllPriceLevelIds filtering product based on tariffId
        /// </remarks>
        IEnumerable<string> GetAllPriceLevelIds(DateTime tariffVersion, string specificTariff  = null);

        /// <summary>
        /// For the given <paramref name="priceLevelId"/> the <see cref="PricedProduct.PriceLevelId"/> and <paramref name="tariffVersion"/> this funktion returns all matching 
        /// </summary>
        /// <returns>All price levels that are matching</returns>
        IEnumerable<string> MatchingPriceLevels(string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// For the given <paramref name="priceLevelId"/> and <paramref name="priceLevelIdStored"/> this checks if the <paramref name="priceLevelId"/> is matching
        /// </summary>
        bool IsMatchingPriceLevel(string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// For the <paramref name="gattungId"/>, <paramref name="priceLevelId"/>, <paramref name="tariffId"/> and the tariff version <paramref name="tariffVersion"/> given 
        /// the function returns the number of entitlements (<see cref="ProductParameter.NumberParameter.SelectionMaximum"/> minus <see cref="ProductParameter.NumberParameter.SelectionMinimum"/>) that are contained if the id is a package type 
        /// and 0 otherwise.
        /// </summary>
        /// <returns>The number of entitlements that are contained in the product with at most 1 digit</returns>
        int GetNumberOfEntitlements(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// For the <paramref name="gattungId"/> and <paramref name="priceLevelId"/> given 
        /// the function returns the number passengers that are contained if the id is a package type 
        /// and 0 otherwise.
        /// </summary>
        /// <param name="gattungId">The id of the ticket product (PricedProduct.TicketProduct)</param>
        /// <param name="priceLevelId">The id of the Customer category (PriceLevel)</param>
        /// <param name="tariffId">The Id of the tariff</param>
        /// <param name="tariffVersion">The version of the tariff</param>
        /// <returns>The maximum number of travelers</returns>
        int GetNumberOfMaxPurchases(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// For the <paramref name="productGroupType"/> and tarif <paramref name="tariffId"/> given 
        /// the function returns whether maxima (<see cref="ProductParameter.SingleSelectParameter{TItem}.SelectionMaximum"/>) are possible.
        /// </summary>
        /// <returns>Whether or not maxima are possible</returns>
        bool HasMaxPurchases(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// For the <paramref name="productGroupType"/> and tarif <paramref name="tariffId"/> given 
        /// the function returns whether number of entitlements (<see cref="ProductParameter.NumberParameter.SelectionMaximum"/> minus <see cref="ProductParameter.NumberParameter.SelectionMinimum"/>) is possible.
        /// </summary>
        /// <returns>Whether or not the number of entitlements is possible</returns>
        bool HasNumberOfEntitlements(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Checks whether this product with given <paramref name="gattungId"/> and <paramref name="priceLevelId"/> and <paramref name="tariffId"/> has a possibility
        /// to buy it without activation it.
        /// </summary>
        /// <param name="gattungId">The id of the ticket product (PricedProduct.TicketProduct)</param>
        /// <param name="priceLevelId">The id of the Customer category (PriceLevel)</param>
        /// <param name="tariffId">The id of the tariff</param>
        /// <param name="tariffVersion">The version of the tariff</param>
        bool HasBuyingWithoutEntitlementActivationPossible(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// For the <paramref name="gattungId"/> and <paramref name="priceLevelId"/> and tarif <paramref name="tariffId"/> and the tariff version <paramref name="tariffVersion"/> given 
        /// the function checks the value of the <see cref="Tariff"/>/<see cref="PricedProduct"/>/Taifpunktwertinformationen/Taifpunktwert[Eigenschaft="TruncateExtensionEndTimeOfPurchase"] value and
        /// uses <see cref="PurchaseInAdvanceEndTimeHelper.MapTruncateExtensionType(string)"/> to determine the <see cref="TimeUnitType"/>. This value is somewhat counter-intuitively very 
        /// often combined with <code><see cref="PurchaseInAdvanceTimeWindow"/> = int.MaxValue</code>.
        /// 
        /// If the value is not set the function returns <c>null</c>. 
        /// </summary>
        TimeUnitType? PurchaseInAdvanceMustStartAtBeginningOf(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// For the <paramref name="gattungId"/> and <paramref name="priceLevelId"/> and tarif <paramref name="tariffId"/> and the tariff version <paramref name="tariffVersion"/> given 
        /// combines the effects of <see cref="PurchaseInAdvanceTimeWindow"/> and <see cref="PurchaseInAdvanceMustStartAtBeginningOf"/> into a <see cref="TimeUnitType"/> that
        /// determines the largest unit of time that should be selectable for the selection of a purchase date in advance.
        /// </summary>
        TimeUnitType PurchaseInAdvanceSelectionUnit(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion, bool forReturnDateParameter = false);

        /// <summary>
        /// Returns the maximum <code><see cref="TimeSpan"/> timeSpan</code> for which a purchase can be made for the given gattung.
        /// </summary>
        /// <param name="gattungId">Specific gattung</param>
        /// <param name="priceLevelId">Specific priceLevel</param>
        /// <param name="tariffId">Specific tariff</param>
        /// <param name="tariffVersion">Specific tariff version</param>
        /// <returns>the maximum timespan for which a purchase can be made</returns>
        TimeSpan GetMaximumPurchaseInAdvance(string? gattungId = null, string? priceLevelId = null, string? tariffId = null, DateTime? tariffVersion = null);

        /// <summary>
        /// Returns all gattung ids for bundle tickets. 
        /// </summary>
        /// <remarks>
        /// Filtering gattungIds was deprecated. With this funtion and filtering out unused gattungIds we already filter all our products for bundle tickets.
        /// These will be removed with the EDGE-tariff, because we can not filter this what so ever with a FilterType of 2.
        /// Please see our interface specification for further informations. 
        /// </remarks>
        /// <returns>A list of gattung ids</returns>
        [Obsolete("Please use ProductPresentation explicitly align the tariff for bundle tickets.")]
        IEnumerable<string> GetBundleTicketGattungIds();

        /// <summary>
        /// Return a <param name="date"> recent version of this tariff <param name="tariffId">
        /// </summary>
        DateTime GetPossibleTariffVersion(string tariffId, DateTime date);
        /// <summary>
        /// Resolves the id of the on-screen parameter of the given type for the product identified
        /// by product class, price level, tariff and tariff version.
        /// </summary>
        string GetParameterId(ParamOnScreenTypeType type, string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// The title and description ids below are resolved from the same four-part product key
        /// plus the on-screen parameter type.
        /// </summary>
        string GetParameterTitleId(ParamOnScreenTypeType type, string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);
        /// <summary>
        /// Description counterpart of the title id above, taking the same arguments.
        /// </summary>
        string GetParameterDescriptionId(ParamOnScreenTypeType type, string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);
        /// <summary>
        /// The group, name, detail and hint lookups below use the same four-part product key
        /// without a parameter type.
        /// </summary>
        string GetGroupId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);
        /// <summary>
        /// Returns an id for the product name rather than display text.
        /// </summary>
        string GetProductNameId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);
        /// <summary>
        /// Counterpart of the product name id above, taking the same four-part product key.
        /// </summary>
        string GetSpecificProductNameId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);
        /// <summary>
        /// Returns a traveller count as an integer and takes the same key as the id lookups.
        /// </summary>
        int GetTravellerCount(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion); 
        /// <summary>
        /// Like the other id lookups here, this takes the full four-part product key.
        /// </summary>
        string GetProductDetailId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);        
        /// <summary>
        /// Returns the hint id for the product, keyed the same way as the other lookups.
        /// </summary>
        string GetProductHintId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Takes no price level, so the price level is derived from the product class id for the
        /// given tariff and version.
        /// </summary>
        string GetPriceLevelFromGattungsId(string gattungsId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// The function returns if a product is in advance purchasable base on its <paramref name="gattungsId"/>, <paramref name="priceLevelId"/>, <paramref name="tariffId"/> and <paramref name="tariffVersion"/>
        /// </summary>
        /// <returns>True when "TicketValidFromEffective" is already implemented, otherwise "TicketValidFrom"</returns>
        bool PurchaseInAdvanceAllowed(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Returns an integer window. PurchaseInAdvanceMustStartAtBeginningOf notes that a value of
        /// int.MaxValue is common in combination with it, so callers must not add it to dates
        /// without guarding against overflow.
        /// </summary>
        int PurchaseInAdvanceTimeWindow(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion, bool returnDateParameter = false);

        /// <summary>
        /// Gives back the Restriction for future timeWindows, passenger component has it's purchase in advance restrictions dependant on the selected passenger information.
        /// </summary>
        /// <param name="gattungsId">The id of the ticket product (PricedProduct.TicketProduct)</param>
        /// <param name="priceLevelId">The id of the Customer category (PriceLevel)</param>
        /// <param name="tariffId">The Id of the tariff</param>
        /// <param name="tariffVersion">The version of the tariff</param>
        /// <returns>The multiple purchase in advance restrictions depending on age</returns>
        IEnumerable<PurchaseInAdvanceRestrictions> PurchaseInAdvanceRestrictions(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Returns the numbers of passengers from the <see cref="PassengerTypeTariffLoyaltyCardParameter"/> and a flag that is
        /// true if <see cref="PassengerTypeTariffLoyaltyCardParameter.LoyaltyCardParameter"/> is set to its default value.
        /// </summary>
        /// <param name="gattungsId">The id of the ticket product (PricedProduct.TicketProduct)</param>
        /// <param name="priceLevelId">The id of the Customer category (PriceLevel)</param>
        /// <param name="tariffId">The Id of the tariff</param>
        /// <param name="tariffVersion">The version of the tariff</param>
        /// <returns>A tuple with the number of passengers and whether or not they need to determined via the product search again.</returns>
        (int NumberOfPassengers, bool NeedToDetermineMaximumPassengerCountAgain) NumberOfPassengers(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Returns a list of parameters for the selected product depending on the type.
        /// </summary>
        /// <param name="type">The type of the wanted parameters.</param>
        /// <param name="gattungsId">The id of the ticket product (PricedProduct.TicketProduct)</param>
        /// <param name="priceLevelId">The id of the Customer category (PriceLevel)</param>
        /// <param name="tariffId">The Id of the tariff</param>
        /// <param name="tariffVersion">The version of the tariff</param>
        /// <returns>An IEnumerable/List of the possible parameters. </returns>
        IEnumerable<IProductParameter> GetPossibleParameter(ParamOnScreenTypeType type, string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Validation of TarifId, gattungsId, and PriceLevelId and TariffVersion, Date and PriceLevelValueTypeMatchType
        /// </summary>
        /// <param name="productIds">all IDs relevant for products</param>
        /// <param name="tariffId">Tariff ID from user's selection</param>
        /// <param name="tariffVersion">The version of the tariff</param>
        /// <returns>IsTariffVersionValid</returns>
        bool Validate(ProductIds productIds, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Returns the <see cref="PriceLevelValueTypeMatchType"/> for the requested <paramref name="priceLevelId"/>
        /// </summary>
        /// <param name="priceLevelId">The id of the Customer category (PriceLevel)</param>
        /// <param name="tariffId">The Id of the tariff</param>
        /// <param name="tariffVersion">The version of the tariff</param>
        /// <returns>Matching type</returns>
        PriceLevelValueTypeMatchType? GetMatchTypeForPriceLevelId(string priceLevelId, string tariffId, DateTime tariffVersion);
    }
}
