/*
 * Works out a product item's fare, its purchase limit and whether it can be bought, and rebuilds
 * its selectable parameter values from the products available between its start and destination.
 * UpdateParameters fills ProductRelationContainer, and FindAndUpdateGattungPriceLevel reads it
 * afterwards to pick the item's Relation. Both methods look up the relation with the same rule:
 * same gattung, a compatible price level and, when set, the same TxIdent. Both change the
 * ProductItem passed in rather than working on a copy.
 */
namespace Ralranor.App.Common.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Module.PurchaseConfiguration;
    using Module.VasWebApi;
    using Module.VasWebApi.Models.ProductSearch;
    using ProductPresentation.ProductParameter;
    using Core.Extensions;
    using Module.Ticketing.Stations;
    using Module.Ticketing.ProductService;
    using Module.Ticketing.Models;
    using Module.VasWebApi.Models;
    using ProductItem = ProductPresentation.ProductParameter.ProductItem;
    
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        public async Task<ProductItem> FindAndUpdateGattungPriceLevel(
            ProductItem productItem,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Read before FindGattungPriceLevel runs, so purchasability starts from whether all
            // parameters were set on entry.
            var allParametersSet = productItem.AllParametersSet;

            productItem = FindGattungPriceLevel(productItem, webApiProducts);
            // Uses the gattung, price level and tariff as FindGattungPriceLevel left them, so the
            // limit follows any change it made.
            productItem.MaxNumberPurchase = GetNumberOfMaxPurchases(
                productItem.GattungId,
                productItem.PriceLevelId,
                productItem.TariffId,
                productItem.TariffVersion);

            // A null or empty container leaves Relation as it was instead of clearing it.
            if (productItem.ProductRelationContainer?.PricedProducts?.Any() == true)
            {
                // A product matches on GattungId, then on price level: the item has none, the
                // levels are equal, or the item's level allows matching levels and the product's
                // level is among them. TxIdent must also be blank or equal. For example, with item
                // level A and product level B, B is accepted only through MatchingPriceLevels. If
                // no product matches, Relation becomes null.
                productItem.Relation = productItem.ProductRelationContainer.PricedProducts.FirstOrDefault(
                    p => p.IdentExternal == productItem.GattungId &&
                         (string.IsNullOrWhiteSpace(productItem.PriceLevelId) ||
                          productItem.PriceLevelId == p.Price.PriceLevelIdent ||
                          (IsMatchingPriceLevel(productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion) &&
                          MatchingPriceLevels(
                                  productItem.PriceLevelId,
                                  productItem.TariffId,
                                  productItem.TariffVersion)
                              .Contains(p.Price.PriceLevelIdent))) &&
                         (string.IsNullOrWhiteSpace(productItem.TxIdent) || p.Relation.TxIdent == productItem.TxIdent))
                    ?.Relation;
            }

            // CalculatePrice gets the item with its gattung, price level and relation already
            // resolved.
            var priceTask = CalculatePrice(productItem, webApiProducts);

            var price = await priceTask;

            //Purchasability
            var canByBought = allParametersSet;

            // A price of 0 counts as unpriced, so purchase is blocked unless the item was already
            // bought.
            if (price == 0m && !productItem.AlreadyBought)
            {
                canByBought = false;
            }

            // Stripe tickets also need a valid credit stock and a non-zero stripe count to stay
            // purchasable.
            if (productItem.IsStripesTicket)
            {
                //Purchase stripes ticket only if we have enough credit
                if (productItem.CurrentCreditStock == null ||
                    !productItem.CurrentCreditStock.Validate() ||
                    productItem.AmountOfStripesNeededForPurchase == 0)
                {
                    canByBought = false;
                }

                if (productItem.CurrentCreditStock != null && productItem.AmountOfStripesNeededForPurchase > 0)
                {
                    // Left unchanged when there is no stock or no stripes are needed. With a stock
                    // of 3 and 4 stripes needed, this is false.
                    productItem.EnoughCreditStockAvailable = productItem.CurrentCreditStock.AmountCreditStock >=
                                                             productItem.AmountOfStripesNeededForPurchase;
                }
            }

            // The begin date is checked only while the item is still purchasable, so it can only
            // turn a yes into a no.
            if (canByBought)
            {
                //Purchase only at defined begin dates
                if (productItem.GetParameter(ParamOnScreenTypeType.Begin) is BeginParameter begin)
                {
                    // The outcome depends on the date the user selected, not on today's date.
                    canByBought = begin.PurchaseAllowed(begin.SelectedDate);
                }
            }

            // Price and purchasability are written together at the end, after all checks.
            productItem.Price = price;
            productItem.CanBeBoughtOrActivated = canByBought;

            return productItem;
        }

        /// <summary>
        /// Does nothing unless both the start and the destination parameter are present and each
        /// has a station ident, or a zone ident when it uses a zone instead of a station.
        /// </summary>
        public async Task UpdateParameters(
            ProductItem productItem,
            ProductGroupType productGroupType,
            string tariffId,
            DateTime tariffVersion)
        {
            if (productItem.GetParameter(ParamOnScreenTypeType.Start) is StartParameter startParameter)
            {
                if ((startParameter.Station?.Ident != null ||
                    (startParameter.ZoneInsteadOfStation &&
                     startParameter.TariffZone?.Ident != null)) &&
                    productItem.GetParameter(ParamOnScreenTypeType.Dest) is DestParameter destParameter &&
                    (destParameter.Station?.Ident != null ||
                     (destParameter.ZoneInsteadOfStation && destParameter.TariffZone?.Ident != null)))
                {
                    // Asks only for the given group type, under the given tariff and version.
                    var productGroupTypes = new List<(ProductGroupType type, string tariffId, DateTime tariffVersion)>
                    {
                        (productGroupType, tariffId, tariffVersion)
                    };

                    var availableProductGroups = await GetAllAvailableProductGroups(
                                                     startParameter.Station,
                                                     destParameter.Station,
                                                     startParameter.TariffZone,
                                                     destParameter.TariffZone,
                                                     null,
                                                     productGroupTypes);

                    // Only the first available group is used.
                    var availableProductGroup = availableProductGroups.FirstOrDefault();

                    IEnumerable<PricedProduct> matrixTupelProducts;
                    // A null product list becomes an empty list, so later code can query the
                    // container without null checks.
                    if (availableProductGroup.pricedProducts != null)
                    {
                        matrixTupelProducts = availableProductGroup.pricedProducts;
                    }
                    else
                    {
                        var matrixTupelProductsList = new List<PricedProduct>();
                        matrixTupelProducts = matrixTupelProductsList;
                    }

                    // Replaces any earlier container, so relations from a previous start or
                    // destination do not survive.
                    productItem.ProductRelationContainer = new ProductRelationContainer
                    {
                        PricedProducts = matrixTupelProducts
                    };

                    // Same matching rule as in FindAndUpdateGattungPriceLevel, applied to the
                    // newly loaded products.
                    productItem.Relation = productItem.ProductRelationContainer.PricedProducts.FirstOrDefault(
                        p => p.IdentExternal == productItem.GattungId &&
                             (string.IsNullOrWhiteSpace(productItem.PriceLevelId) ||
                              productItem.PriceLevelId == p.Price.PriceLevelIdent ||
                              (IsMatchingPriceLevel(productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion) &&
                              MatchingPriceLevels(
                                      productItem.PriceLevelId,
                                      productItem.TariffId,
                                      productItem.TariffVersion)
                                  .Contains(p.Price.PriceLevelIdent))) &&
                             (string.IsNullOrWhiteSpace(productItem.TxIdent) ||
                              p.Relation.TxIdent == productItem.TxIdent))?.Relation;

                    // A snapshot taken before the loop, so the previous selection can be looked up
                    // before the line that assigns SelectedValue overwrites it.
                    var parameters = productItem.Parameters.ToList();

                    //Filter parameters to avoid unnecessary loading
                    if (productItem.ProductRelationContainer?.PricedProducts?.Any() == true)
                    {
                        // Start and destination keep their values, since they decided which
                        // products were loaded.
                        var tempParameters = productItem.Parameters
                                                        .Where(
                                                            p => p.Type != ParamOnScreenTypeType.Start &&
                                                                 p.Type != ParamOnScreenTypeType.Dest);

                        foreach (var parameter in tempParameters)
                        {
                            // Possible values are limited to what the loaded priced products offer
                            // for this parameter.
                            var values = await CreateParameterValuesList(
                                                            productGroupType,
                                                            parameter,
                                                            productItem.TariffId,
                                                            productItem.TariffVersion,
                                                            null,
                                                            productItem.ProductRelationContainer.PricedProducts);

                            parameter.PossibleValues = values.ToList();

                            // The first possible value is the default. If there are none, the
                            // parameter keeps its old SelectedValue.
                            var selectedParameter = parameter.PossibleValues.FirstOrDefault();

                            var previousSelectedParameter = parameters
                                                            .FirstOrDefault(p => p.Type == parameter.Type)?.SelectedValue;
                            if (previousSelectedParameter != null)
                            {
                                //Restore the previous selected value if present instead
                                // The new values are no one's choice yet, and equality includes
                                // UserSelection: a value is compared as chosen as the previous
                                // one was, so a user's choice is kept, still as the user's.
                                var possibleParam = parameter.PossibleValues
                                                             .FirstOrDefault(
                                                                 possibleValue =>
                                                                 {
                                                                     // The candidate temporarily takes the previous
                                                                     // value's UserSelection, so Equals compares
                                                                     // everything else.
                                                                     var userSelection = possibleValue.UserSelection;
                                                                     possibleValue.UserSelection = previousSelectedParameter.UserSelection;
                                                                     if (possibleValue.Equals(previousSelectedParameter))
                                                                     {
                                                                         return true;
                                                                     }

                                                                     // A candidate that does not match gets its own flag
                                                                     // back, so only the restored value carries the
                                                                     // previous flag.
                                                                     possibleValue.UserSelection = userSelection;
                                                                     return false;
                                                                 });

                                if (possibleParam != null)
                                {
                                    // The previous choice wins over the default only when it is
                                    // still among the possible values.
                                    selectedParameter = possibleParam;
                                }
                            }

                            if (selectedParameter != null)
                            {
                                switch (parameter.Type)
                                {
                                    case ParamOnScreenTypeType.Validity:

                                        // Validity sets the item's title only when the
                                        // configuration enables this. Otherwise the title stays
                                        // unchanged.
                                        if (selectedParameter is ValidityParameter validity &&
                                            _productServiceConfig.UseValidityParameterAsTitle)
                                        {
                                            productItem.Title = validity.Title;
                                            // The explanation is a resource key, so the subtitle
                                            // is the resolved text, not the key.
                                            productItem.Subtitle = _resourcesCacheService.GetResString(validity.Explanation);
                                        }

                                        break;
                                    case ParamOnScreenTypeType.Begin:

                                        var beginParameter = selectedParameter as BeginParameter;
                                        // The begin value is adjusted against the current server
                                        // time before it is stored.
                                        selectedParameter = UpdateBeginParameter(
                                            beginParameter,
                                            productItem,
                                            _timeService.CurrentServerTime);
                                        break;
                                }

                                // Assigned only when a value exists, so an empty list does not
                                // clear an earlier selection.
                                parameter.SelectedValue = selectedParameter;
                            }
                        }
                    }
                }
            }
        }
    }
}
