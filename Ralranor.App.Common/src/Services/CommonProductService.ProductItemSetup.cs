/*
 * Turns a tariff, product and price-level selection into a configured ProductItem and decides
 * which of its on-screen parameters the user may change. CreateProductItem and
 * GetRelationOrFilterByProductAsync share the same first steps: pick the tariff, find a product,
 * find the product group that references it, classify the item and optionally add start and
 * destination parameters. After that, CreateProductItem fetches priced products itself, by start
 * and destination relation or by product filter. GetRelationOrFilterByProductAsync only returns a
 * BaseProductRequest describing that lookup. EnableProductParameters reads the item's parameters
 * and ProductRelationContainer and sets IsEnabled on each parameter, and CheckForBundleTicket sets
 * the entitlement-related flags on the item.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Returns null when no product or no product group matches the selection; otherwise
        /// returns the classified item, with ProductRelationContainer set only when the backend
        /// lookup returns products.
        /// </summary>
        public async Task<ProductItem> CreateProductItem(ProductItemInfoModel productItemInfo)
        {
            // If no tariff matches both Id and Version, the first tariff is used instead; LINQ
            // First throws when Tariffs is empty.
            var productPresentationTariff = ProductPresentation.Tariffs
                .FirstOrDefault(t => t.Id == productItemInfo.TariffId && t.Version == productItemInfo.TariffVersion)
                ?? ProductPresentation.Tariffs.First();

            // An empty or whitespace PriceLevelId matches any price level of the GattungId.
            // Otherwise the product's level must equal it or be among the levels
            // MatchingPriceLevels returns for it.
            var productGroup = productPresentationTariff.Products.FirstOrDefault(p =>
                p.GattungId == productItemInfo.GattungId &&
                (string.IsNullOrWhiteSpace(productItemInfo.PriceLevelId) ||
                 productItemInfo.PriceLevelId == p.PriceLevelId ||
                 MatchingPriceLevels(productItemInfo.PriceLevelId, productItemInfo.TariffId, productItemInfo.TariffVersion).Contains(p.PriceLevelId)));

            if (productGroup is null) { return null; }

            // A group qualifies when one of its AssignedProductRefs points at the found product's
            // Id or carries the requested GattungId. Groups with null AssignedProductRefs compare
            // as null and are skipped.
            var productGroupType = productPresentationTariff.ProductGroups.FirstOrDefault(p =>
                p.AssignedProductRefs?.FirstOrDefault(pr =>
                    pr.pricedProductId == productGroup.Id ||
                    pr.gattungId == productItemInfo.GattungId) != null);


            if (productGroupType is null) { return null; }

            // Unlike GetRelationOrFilterByProductAsync, this call passes the WebApiProducts from
            // the input.
            var productItem = await FindProductItemClassification(
                    productGroupType.Id,
                    productItemInfo.GattungId,
                    productItemInfo.PriceLevelId,
                    productItemInfo.TariffId,
                    productItemInfo.TariffVersion,
                    productItemInfo.WebApiProducts);

            // Start and destination parameters are only added when a ticket item helper is
            // configured. Without them, the relation branch below cannot be taken and the filter
            // branch is used.
            if (_ticketItemHelper is not null)
            {
                await AddStartDestParameter(productItem, productItemInfo, productGroupType);
            }

            // The product search runs for the date chosen in the BEGIN parameter, or for the
            // current server time when there is no such parameter or no selected date.
            var productSearchDate = (productItem.GetParameter(ParamOnScreenTypeType.BEGIN) as BeginParameter)?.SelectedDate ?? _timeService.CurrentServerTime;

            if (productItem.GetParameter(ParamOnScreenTypeType.SRC) is StartParameter startParameter &&
                productItem.GetParameter(ParamOnScreenTypeType.DEST) is DestParameter destParameter)
            {
                // The relation lookup needs both a SRC and a DEST parameter on the item.
                var (startTariffPoint, destTariffPoint) = await GetStartDestTariffPoint(startParameter, destParameter);

                // Here a relation is built if at least one tariff point was resolved.
                // GetRelationOrFilterByProductAsync requires both points.
                if (startTariffPoint is not null || destTariffPoint is not null)
                {
                    var relation = new Relation
                    {
                        From = startTariffPoint,
                        To = destTariffPoint,
                        GetFlatProducts = true
                    };

                    var relatedProducts = await GetPricedProductsForRelatedAsync(productSearchDate, relation);

                    // A null lookup result leaves ProductRelationContainer as it was.
                    // EnableProductParameters later treats a missing container as having no priced
                    // products.
                    if (relatedProducts is not null)
                    {
                        productItem.ProductRelationContainer = new ProductRelationContainer()
                        {
                            PricedProducts = relatedProducts
                        };
                    };
                }
            }
            else // dirty hack for product search for CEVT indifferent parameters (WebApi doesnt open class gattungPriceLevel relations)
            {
                // The filter always names the item's GattungId and TariffId. The price-level list
                // starts empty, so products are not narrowed by level.
                var productFilter = new ProductFilter
                {
                    PriceLevelIdentsExternal = new List<string>(),
                    ProductIdentsExternal = new List<string>() { productItem.GattungId },
                    FsvTariffClassificationPvs = new List<string>() { productItem.TariffId },
                    GetFlatProducts = true
                };

                // Looked up with the item's PriceLevelId and TariffId but the version from the
                // input model.
                var priceLevel = GetPriceLevel(productItem.PriceLevelId, productItem.TariffId, productItemInfo.TariffVersion);

                //if price level is special in the right way (level 7 level 3) add search criteria
                if (priceLevel?.MatchTypeSpecified == true && priceLevel.MatchType != PriceLevelValueTypeMatchType.MatchAll)
                {
                    productFilter.PriceLevelIdentsExternal = new List<string>() { productItem.PriceLevelId };
                }

                // As in the relation branch, a null result leaves the container unset.
                var filteredProducts = await GetPricedProductsForFilteredAsync(productSearchDate, productFilter);

                if (filteredProducts is not null)
                {
                    productItem.ProductRelationContainer = new ProductRelationContainer()
                    {
                        PricedProducts = filteredProducts
                    };
                }
            }
            return productItem;
        }

        //Same as CreateProductItem but without backend request. This should support the first milestone of app data interface
        //The methos GetRelationOrFilterByProductAsync creates of either "hills" or filter_by_product requests.
        public async Task<BaseProductRequest> GetRelationOrFilterByProductAsync(ProductItemInfoModel productItemInfo)
        {
            // Same tariff, product and group resolution as CreateProductItem. Any null return here
            // means no request is built.
            var productPresentationTariff = ProductPresentation.Tariffs
                .FirstOrDefault(t => t.Id == productItemInfo.TariffId && t.Version == productItemInfo.TariffVersion)
                ?? ProductPresentation.Tariffs.First();

            var productGroup = productPresentationTariff.Products.FirstOrDefault(p =>
                p.GattungId == productItemInfo.GattungId &&
                (string.IsNullOrWhiteSpace(productItemInfo.PriceLevelId) ||
                 productItemInfo.PriceLevelId == p.PriceLevelId ||
                 MatchingPriceLevels(productItemInfo.PriceLevelId, productItemInfo.TariffId, productItemInfo.TariffVersion).Contains(p.PriceLevelId)));

            if (productGroup is null) { return null; }

            var productGroupType = productPresentationTariff.ProductGroups.FirstOrDefault(p =>
                p.AssignedProductRefs?.FirstOrDefault(pr =>
                    pr.pricedProductId == productGroup.Id ||
                    pr.gattungId == productItemInfo.GattungId) != null);


            if (productGroupType is null) { return null; }

            // WebApiProducts is not passed here, so the classification gets no web API product
            // list.
            var productItem = await FindProductItemClassification(
                    productGroupType.Id,
                    productItemInfo.GattungId,
                    productItemInfo.PriceLevelId,
                    productItemInfo.TariffId,
                    productItemInfo.TariffVersion);

            if (_ticketItemHelper is not null)
            {
                await AddStartDestParameter(productItem, productItemInfo, productGroupType);
            }

            var productSearchDate = (productItem.GetParameter(ParamOnScreenTypeType.BEGIN) as BeginParameter)?.SelectedDate ?? _timeService.CurrentServerTime;

            // Outcomes of the nested checks: SRC and DEST with both tariff points resolved produce
            // a relation request. SRC and DEST with either point missing return null. A missing
            // SRC, or SRC without DEST, falls through to the filter request below.
            if (productItem.GetParameter(ParamOnScreenTypeType.SRC) is StartParameter startParameter)
            {
                if (productItem.GetParameter(ParamOnScreenTypeType.DEST) is DestParameter destParameter)
                {
                    var (startTariffPoint, destTariffPoint) = await GetStartDestTariffPoint(startParameter, destParameter);

                    if (startTariffPoint is not null && destTariffPoint is not null)
                    {
                        var relation = new Relation
                        {
                            From = startTariffPoint,
                            To = destTariffPoint,
                            GetFlatProducts = true
                        };
                        // The caller receives the relation together with the search date and item
                        // and performs the lookup itself.
                        return new BaseProductRequest()
                        {
                            TypedModel = relation,
                            ProductSearchDate = productSearchDate,
                            ProductItem = productItem
                        };
                    }
                    return null;
                }
            }
            // dirty hack for product search for CEVT indifferent parameters (WebApi doesnt open class gattungPriceLevel relations)
            {
                // Reached when no SRC/DEST pair exists on the item. Built the same way as the
                // filter in CreateProductItem.
                var productFilter = new ProductFilter
                {
                    PriceLevelIdentsExternal = new List<string>(),
                    ProductIdentsExternal = new List<string>() { productItem.GattungId },
                    FsvTariffClassificationPvs = new List<string>() { productItem.TariffId },
                    GetFlatProducts = true
                };

                var priceLevel = GetPriceLevel(productItem.PriceLevelId, productItem.TariffId, productItemInfo.TariffVersion);


                //if price level is special in the right way (level 7 level 3) add search criteria
                if (priceLevel?.MatchTypeSpecified == true && priceLevel.MatchType != PriceLevelValueTypeMatchType.MatchAll)
                {
                    productFilter.PriceLevelIdentsExternal = new List<string>() { productItem.PriceLevelId };
                }

                // Besides the filter, the request carries the GattungId and PriceLevelId
                // separately as external idents.
                return new BaseProductRequest()
                {
                    ProductIdentExternal = productItem.GattungId,
                    PriceLevelIdentExternal = productItem.PriceLevelId,
                    TypedModel= productFilter,
                    ProductSearchDate = productSearchDate,
                    ProductItem = productItem
                };

            }
        }

        /// <summary>
        /// Runs synchronously and returns the same item, already completed. Items not yet bought
        /// get rules driven by start, destination, relation results and configuration. Bought items
        /// get a simpler rule set in which enableParameters decides most parameters.
        /// </summary>
        public Task<ProductItem> EnableProductParameters(ProductItem productItem, ProductGroupType groupType, bool enableParameters, IEnumerable<PricedProduct> webApiProducts = null)
        {
            if (!productItem.AlreadyBought)
            {
                // productParameterDestination is true when the item has both SRC and DEST.
                // productParameterRelativeTariffZones is true when the pair is complete and the
                // relation lookup returned products.
                bool productParameterDestination = false;
                bool productParameterRelativeTariffZones = false;

                if (productItem.GetParameter(ParamOnScreenTypeType.SRC) is StartParameter  startParameter)
                {
                    //DestParameter enabled when WebApi request is OK
                    if (productItem.GetParameter(ParamOnScreenTypeType.DEST) is DestParameter destParameter)
                    {
                        productParameterDestination = true;

                        // Both ends must be set at the same level, either both stations or both
                        // tariff zones. A station paired with a zone does not count.
                        if (((startParameter.Station is not null) && (destParameter.Station is not null)) ||
                            ((startParameter.TariffZone is not null) && (destParameter.TariffZone is not null)))
                        {
                            //StartParameter enabled when WebApi request is OK
                            if (productItem.ProductRelationContainer?.PricedProducts.Any() == true)
                            {
                                productParameterRelativeTariffZones = true;
                            }
                        }
                    }
                }

                foreach (var param in productItem.Parameters)
                {
                    if (param.Type == ParamOnScreenTypeType.BEGIN)
                    {
                        // The BEGIN entry is read again through GetParameter to get its typed
                        // fields. The result is applied to the loop's param.
                        var parameter = (BeginParameter)productItem.GetParameter(ParamOnScreenTypeType.BEGIN);

                        // BEGIN is locked when MaxCount is 0. It is also locked for month tickets
                        // starting on the first when MinDate to MaxDate offers fewer than two
                        // months, leaving nothing to choose. For example, a range with a single
                        // available month gives Count 1 and disables the parameter.
                        if ((parameter is not null && parameter.MaxCount == 0) ||
                            (parameter is not null && parameter.RequestUnit == TimeUnitType.MONTH
                            && parameter.RequestStartsOnFirst && Ralranor.Api.Core.Extensions.DateTimeExtensions.ListOfAvailableMonths(parameter.MinDate, parameter.MaxDate).Count < 2))
                        {
                            param.IsEnabled = false;
                        }
                        else
                        {
                            param.IsEnabled = true;
                        }
                    }
                    else if (param.Type == ParamOnScreenTypeType.VIRTUALTARIFFZONES)
                    {
                        param.IsEnabled = true;
                    }
                    else if (param.Type == ParamOnScreenTypeType.RELATEDTARIFFZONES ||
                        param.Type == ParamOnScreenTypeType.TARIFFCHANNEL ||
                        param.Type == ParamOnScreenTypeType.SALESCHANNEL ||
                        param.Type == ParamOnScreenTypeType.ADDITIONALTARIFFCHANNEL ||
                        param.Type == ParamOnScreenTypeType.ADOPTEDTARIFFCHANNEL ||
                        param.Type == ParamOnScreenTypeType.REFERENCETARIFFCHANNEL ||
                        param.Type == ParamOnScreenTypeType.EFFECTIVETARIFFCHANNEL ||
                        param.Type == ParamOnScreenTypeType.TARIFFZONES)
                    {
                        // The same as PossibleValues.Count > 1 && (!productParameterDestination ||
                        // productParameterRelativeTariffZones). For example, three possible values
                        // with SRC and DEST present but no related products give false; with no
                        // DEST parameter they give true.
                        param.IsEnabled = param.PossibleValues.Count > 1 && (!productParameterDestination || (productParameterDestination && productParameterRelativeTariffZones));
                    }
                    else if (param.Type == ParamOnScreenTypeType.SRC || param.Type == ParamOnScreenTypeType.DEST)
                    {
                        // SRC and DEST entries that are not station parameters keep their previous
                        // IsEnabled value.
                        if (productItem.GetParameter(param.Type) is Module.Ticketing.ProductParameter.IStationParameter stationParameter)
                        {
                            if (stationParameter.Station != null || stationParameter.TariffZone != null)
                            {
                                //presentation configuration can allow changing station parameters in situations where it's not allowed
                                param.IsEnabled = enableParameters;
                            }
                            else if (productItem.IsBundleTicket && productItem.Entitlements == 0)
                            {
                                // A bundle ticket with no entitlements cannot pick an unset
                                // station. Entitlements is set to 1 only for bought bundle items
                                // in CheckForBundleTicket.
                                param.IsEnabled = false;
                            }
                            else
                            {
                                // If destination is not limited, it's enabled.
                                param.IsEnabled = true;
                            }
                        }
                    }
                    else
                    {
                        param.IsEnabled = true;
                    }
                }

                // Parameter types listed in HideEmptyParams are removed from the item when they
                // end up disabled. For example, a TARIFFZONES parameter with one possible value is
                // disabled above and then removed if TARIFFZONES is listed.
                var emptyParams = _productServiceConfig.HideEmptyParams;
                if (emptyParams.Count > 0 && emptyParams.Any(p => productItem.Parameters.Any(cp => cp.Type == p)))
                {
                    // Matches are collected first and removed after the loop, so Parameters is not
                    // changed while it is being enumerated.
                    var disabledParams = new List<ProductParameterApp>();
                    foreach (var param in productItem.Parameters)
                    {
                        if (!param.IsEnabled && emptyParams.Contains(param.Type))
                        {
                            disabledParams.Add(param);
                        }
                    }
                    disabledParams.ForEach(productItem.RemoveParameter);
                }
            }
            else
            {
                // For bought items only BEGIN keeps its own rule. SRC and DEST are always enabled,
                // and everything else follows enableParameters.
                foreach (var param in productItem.Parameters)
                {
                    if (param.Type == ParamOnScreenTypeType.BEGIN)
                    {
                        var parameter = (BeginParameter)productItem.GetParameter(ParamOnScreenTypeType.BEGIN);
                        // A BEGIN entry that is not found through GetParameter counts as enabled.
                        // Otherwise it is enabled unless MaxCount is 0.
                        param.IsEnabled = parameter is not null ? parameter.MaxCount != 0 : true;
                    }
                    else if (param.Type == ParamOnScreenTypeType.SRC || param.Type == ParamOnScreenTypeType.DEST)
                    {
                        param.IsEnabled = true;
                    }
                    else
                    {
                        param.IsEnabled = enableParameters;
                    }
                }
            }

            return Task.FromResult(productItem);
        }

        /// <summary>
        /// Sets the bundle-ticket flags from the tariff configuration and returns the same item.
        /// Non-bundle groups only get IsBundleTicket cleared.
        /// </summary>
        public ProductItem CheckForBundleTicket(ProductGroupType productGroupType, ProductItem productItem)
        {
            if (HasNumberOfEntitlements(productGroupType, productItem.TariffId, productItem.TariffVersion))
            {
                productItem.IsBundleTicket = true;
                // A bought item keeps its stored MaxEntitlements. A new item takes the count
                // configured for its GattungId, PriceLevelId and tariff.
                var entitlements = productItem.AlreadyBought ? productItem.MaxEntitlements : GetNumberOfEntitlements(productItem.GattungId, productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
                productItem.MaxEntitlements = entitlements;
                productItem.BuyingWithoutEntitlementActivationPossible = HasBuyingWithoutEntitlementActivationPossible(productItem.GattungId, productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
                productItem.BundleTicketFixedEntity = GetBundleTicketFixedEntity(productItem.GattungId, productItem.TariffId,  productItem.TariffVersion);
                if (!productItem.AlreadyBought)
                {
                    // Activations are reset only for items not yet bought, so an existing purchase
                    // keeps its activation count.
                    productItem.EntitlementsActivated = 0;
                }

                // Needs all parameters set and at least one entitlement. For example, a configured
                // count of 0 leaves the item neither buyable nor activatable.
                productItem.CanBeBoughtOrActivated = productItem.AllParametersSet && entitlements >= 1;

                if (productItem.AlreadyBought)
                {
                    //reset parameters for allready bought tickets
                    foreach (var item in productItem.Parameters)
                    {
                        // Each parameter is looked up by its type; only station parameters are
                        // changed.
                        var param = productItem.GetParameter(item.Type);
                        if (param is not null)
                        {
                            if (param as Module.Ticketing.ProductParameter.IStationParameter is Module.Ticketing.ProductParameter.IStationParameter stationParameter)
                            {
                                // Bought items get their station list rebuilt from their
                                // PriceLevelId.
                                stationParameter.StationsByZoneIdListRef = ProductServiceExtension.CreateLimitedStationsList(productItem.PriceLevelId);
                            }
                        }
                    }
                    // A bought bundle item is marked with one entitlement after its station lists
                    // are rebuilt.
                    productItem.Entitlements = 1;
                }
            }
            else
            {
                productItem.IsBundleTicket = false;
            }
            return productItem;
        }
    }
}
