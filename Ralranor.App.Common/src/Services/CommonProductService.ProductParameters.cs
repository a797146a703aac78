/*
 * Builds the on-screen parameter list for one product item and fills the item with defaults,
 * selections and a buyable state. Parameters from CreateParameters are filtered, each one gets its
 * possible values and a default, and each is added to the item. Afterwards the Gattung parameter
 * gets filtered and grouped value lists, and the item is validated. If it still cannot be bought,
 * it is classified again. Finally, the selected start and destination values are switched between
 * zone mode and station mode according to the item's current price level. The productItem is
 * changed in place throughout, and the filtered parameter sequence is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using IProductParameter = Ralranor.App.Module.Ticketing.ProductParameter.IProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using ProductItem = Ralranor.App.Common.ProductPresentation.ProductParameter.ProductItem;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {

        /// <summary>
        /// The webApiProducts argument is optional. It is passed to value creation and validation,
        /// and the first-product reclassification branch runs only when it is non-null and
        /// non-empty.
        /// </summary>
        public async Task<IEnumerable<ProductParameterApp>> CreateProductParameters(ProductGroupType productGroupType, ProductItem productItem, ProductPresentationGroupType productPresentationGroup, IEnumerable<Module.VasWebApi.Models.ProductSearch.PricedProduct> webApiProducts = null)
        {
            IEnumerable<IProductParameter> parameters = CreateParameters(productGroupType, productItem.TariffId, productItem.TariffVersion);

            // These Where filters are deferred. Every later enumeration of parameters (the
            // foreach, the lookups for Gattung, Start and Destination, and the returned sequence)
            // runs the whole filter chain again.
            parameters = parameters.Where(p => !p.OnlyForProductDefaultParams);

            IProductParameter ticketHolderParameter = parameters.FirstOrDefault(pTravellerTest => pTravellerTest.Type == ParamOnScreenTypeType.TicketHolder);

            // The ticket holder parameter is dropped in three cases: ticket holders are not
            // enabled in config, no ticket holder config getter is set, or a TravellerTest
            // parameter exists. When none exists, ticketHolderParameter is null and the filter
            // removes nothing.
            if (!_productServiceConfig.HasTicketHolderParameter || _productServiceConfig.GetTicketHolderConfig == null ||
                parameters.Any(pTravellerTest => pTravellerTest.Type == ParamOnScreenTypeType.TravellerTest))
            {
                parameters = parameters.Where(p => p != ticketHolderParameter);
            }

            // Because Start and Destination are removed for return trips, the start and
            // destination zone handling at the end of this method finds nothing and is skipped for
            // them.
            if (productPresentationGroup == ProductPresentationGroupType.ReturnTrip)
            {
                //Wir bauen private für Hin und Rückfahrt
                parameters = parameters.Where(p => p.Type != ParamOnScreenTypeType.Start &&
                                                   p.Type != ParamOnScreenTypeType.Destination);
            }

            // The as cast yields null for any parameter that is not a ProductParameterApp.
            foreach (ProductParameterApp parameter in parameters.Select(p => p as ProductParameterApp))
            {

                IEnumerable<ParameterValueApp> parameterValues = await CreateParameterValuesList(productGroupType, parameter, productItem.TariffId, productItem.TariffVersion, webApiProducts: webApiProducts);

                parameter.PossibleValues = parameterValues.ToList();

                // The fallback default is the first possible value. It is null when the list is
                // empty, and then SelectedValue is left untouched below.
                ParameterValueApp defaultValue = parameterValues.FirstOrDefault();

                if (!string.IsNullOrWhiteSpace(parameter.DefaultId))
                {
                    // Only the typed cases below replace the fallback, and only when a value of
                    // the matching type has an Id equal to DefaultId. For example, with DefaultId
                    // "2" and values with Ids 1 and 2, value 2 becomes the default. A DefaultId
                    // that matches nothing keeps value 1.
                    switch (parameter.Type)
                    {
                        // These types, and any type not listed here, keep the first possible value
                        // as their default even when a DefaultId is set.
                        case ParamOnScreenTypeType.TariffZone:
                        case ParamOnScreenTypeType.Interzone:
                        case ParamOnScreenTypeType.TravellerTest:

                            break;

                        case ParamOnScreenTypeType.Validity:
                            {
                                ValidityParameter defaultValidity = parameterValues.OfType<ValidityParameter>().FirstOrDefault(v => v.Id == parameter.DefaultId);

                                if (defaultValidity != null)
                                {
                                    defaultValue = defaultValidity;
                                }
                            }
                            break;

                        // PriceLevel and FromPriceLevel share one lookup because both hold
                        // PriceLevelParameter values.
                        case ParamOnScreenTypeType.PriceLevel:
                        case ParamOnScreenTypeType.FromPriceLevel:

                            {
                                PriceLevelParameter defaultPriceLevel = parameterValues.OfType<PriceLevelParameter>().FirstOrDefault(v => v.Id == parameter.DefaultId);

                                if (defaultPriceLevel != null)
                                {
                                    defaultValue = defaultPriceLevel;
                                }
                            }
                            break;

                        case ParamOnScreenTypeType.TariffClass:
                            {
                                TariffClassParameter defaultTariffClass = parameterValues.OfType<TariffClassParameter>().FirstOrDefault(v => v.Id == parameter.DefaultId);

                                if (defaultTariffClass != null)
                                {
                                    defaultValue = defaultTariffClass;
                                }
                            }
                            break;

                        case ParamOnScreenTypeType.Gattung:
                            {
                                GattungsParameter defaultGattung = parameterValues.OfType<GattungsParameter>().FirstOrDefault(v => v.Id == parameter.DefaultId);

                                if (defaultGattung != null)
                                {
                                    defaultValue = defaultGattung;
                                }
                            }
                            break;

                        case ParamOnScreenTypeType.ServiceClass:
                            {
                                ServiceClassParameter defaultServiceClass = parameterValues.OfType<ServiceClassParameter>().FirstOrDefault(v => v.Id == parameter.DefaultId);

                                if (defaultServiceClass != null)
                                {
                                    defaultValue = defaultServiceClass;
                                }
                            }

                            break;

                        case ParamOnScreenTypeType.Reduction:
                            {
                                ReductionParameter defaultReduction = parameterValues.OfType<ReductionParameter>().FirstOrDefault(v => v.Id == parameter.DefaultId);

                                if (defaultReduction != null)
                                {
                                    defaultValue = defaultReduction;
                                }
                            }
                            break;
                    }
                }

                if (defaultValue != null)
                {
                    switch (parameter.Type)
                    {
                        case ParamOnScreenTypeType.Validity:
                            ValidityParameter valParam = defaultValue as ValidityParameter;
                            // Only when the config flag is on does the chosen validity overwrite
                            // the item's title. The subtitle is resolved as a resource string
                            // keyed by the validity's Explanation.
                            if (valParam != null && _productServiceConfig.UseValidityParameterAsTitle)
                            {
                                productItem.Title = valParam.Title;
                                productItem.Subtitle = _resourcesCacheService.GetResString(valParam.Explanation);
                            }

                            break;

                        case ParamOnScreenTypeType.Begin:

                            BeginParameter dateValue = defaultValue as BeginParameter;
                            // The begin default is not used as is. UpdateBeginParameter rebuilds
                            // it against the current server time, and its result becomes the
                            // selected value.
                            defaultValue = UpdateBeginParameter(dateValue, productItem, _timeService.CurrentServerTime);

                            break;
                    }
                    parameter.SelectedValue = defaultValue;
                }

                // Every parameter is added to the item, including those with no possible values
                // and no selection.
                productItem.AddParameter(parameter);
            }


            // This post-processing runs only if a Gattung parameter survived the filters. It also
            // relies on PossibleValues having been set in the loop above.
            if (parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Gattung) is ProductParameterApp gattungsParameter)
            {
                IEnumerable<GattungsParameter> gattungsPossibleValues = gattungsParameter.PossibleValues.OfType<GattungsParameter>();

                // The tariff whose Id matches the item is used, otherwise the first tariff. If
                // there are no tariffs at all, filteredProducts ends up empty.
                ProductPresentationTariff productPresentationTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == productItem.TariffId) ?? ProductPresentation.Tariffs.FirstOrDefault();

                ProductIds productIds = FindProductIds(productItem);

                // A blank id in productIds acts as a wildcard for its field. Products must match
                // every non-blank validity, tariff class, service class and reduction id of the
                // item.
                List<PricedProductRefType> filteredProducts = productPresentationTariff?.Products.Where(p => string.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                                                                                          .Where(p => string.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                                                                                          .Where(p => string.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                                                                                          .Where(p => string.IsNullOrWhiteSpace(productIds.ReductionId) || p.ReductionTypeId == productIds.ReductionId)
                                                                                          .ToList() ?? new List<PricedProductRefType>();

                List<ParameterValueApp> filteredGattungen = new List<ParameterValueApp>();

                // The filtered list keeps the first occurrence of each Gattung in product order
                // and skips Gattung ids that have no possible value. For example, products with
                // GattungIds A, B, A give [A, B].
                foreach (var product in filteredProducts)
                {
                    GattungsParameter filteredGattung = gattungsPossibleValues.FirstOrDefault(v => v.Id == product.GattungId);

                    if (filteredGattung != null && filteredGattungen.FirstOrDefault((fv) => (fv as GattungsParameter)?.Id == filteredGattung.Id) == null)
                    {
                        filteredGattungen.Add(filteredGattung);
                    }
                }

                gattungsParameter.FilteredValues = filteredGattungen;

                // Grouping is by Title, so possible values sharing a title land in one (title,
                // list) tuple in first-seen order.
                var GroupedGattungen = gattungsPossibleValues.GroupBy(p => p.Title).Select(g => (g.Key, g.OfType<ParameterValueApp>().ToList())).ToList();

                gattungsParameter.GroupedValues = GroupedGattungen;
            }


            // Validate returns the item that all later steps use, including its
            // CanBeBoughtOrActivated flag.
            productItem = await Validate(productItem, webApiProducts);

            // This fallback is for an item that is still not buyable, was given web API products,
            // and has neither a Gattung nor a price level. It classifies the item from the first
            // web API product's external ident and price level ident.
            if (!productItem.CanBeBoughtOrActivated && (webApiProducts?.Any() ?? false) && string.IsNullOrWhiteSpace(productItem.GattungId) && string.IsNullOrWhiteSpace(productItem.PriceLevelId))
            {
                var pp = webApiProducts.FirstOrDefault();

                var classification = await FindProductItemClassification(productGroupType.Id, pp.IdentExternal, pp.Price.PriceLevelIdent, productItem.TariffId, productItem.TariffVersion, webApiProducts);

                productItem.GattungId = classification.GattungId;
                productItem.PriceLevelId = classification.PriceLevelId;
                productItem.CanBeBoughtOrActivated = classification.CanBeBoughtOrActivated;

                // The classification's selected values are copied onto the item's parameters with
                // the same type. Types the item does not have are ignored.
                foreach (var param in classification.Parameters)
                {
                    switch (param.Type)
                    {
                        case ParamOnScreenTypeType.FromPriceLevel:
                        case ParamOnScreenTypeType.PriceLevel:
                            // PriceLevel and FromPriceLevel are treated as interchangeable here.
                            // The classified value goes to whichever of the two the item lists
                            // first.
                            productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.FromPriceLevel || p.Type == ParamOnScreenTypeType.PriceLevel).SelectedValue = param.SelectedValue;
                            break;

                        default:

                            var matchingParam = productItem.Parameters.FirstOrDefault(p => p.Type == param.Type);
                            if (matchingParam != null)
                            {
                                matchingParam.SelectedValue = param.SelectedValue;
                            }

                            break;
                    }
                }

            }
            else if (!productItem.CanBeBoughtOrActivated)
            {
                // The first parameter that is neither Start nor Destination is picked, whatever
                // its type, and used to classify the item again. When there is none, the item
                // stays as Validate left it.
                var customerPriceLevel = productItem.Parameters.FirstOrDefault(p => p.Type != ParamOnScreenTypeType.Start && p.Type != ParamOnScreenTypeType.Destination);
                if (customerPriceLevel != null)
                {
                    var classificationResult = await FindProductItemClassification(productGroupType, productItem, customerPriceLevel);
                    // Item1 of the result replaces productItem, so the zone handling below reads
                    // the reclassified TariffId and PriceLevelId.
                    productItem = classificationResult.Item1;
                }

            }


            ProductParameterApp startParameter = parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Start) as ProductParameterApp;
            // Zone handling runs only when a start value is selected. The value object is changed
            // in place, so the change is visible through the parameter.
            if (startParameter?.SelectedValue is StartParameter)
            {
                var startParameterItem = startParameter.SelectedValue as StartParameter;

                // Tariff selection follows the same rule as for Gattung: the matching TariffId
                // first, then the first tariff.
                var productPresentationTariff = ProductPresentation.Tariffs.FirstOrDefault(apt => apt?.Id == productItem.TariffId) ?? ProductPresentation.Tariffs.First();

                // No changes are made when the item's PriceLevelId matches no price level of the
                // tariff.
                var currentlyAssignedPriceLevel = productPresentationTariff.Parameters.PriceLevels.FirstOrDefault(p => p.Id == productItem.PriceLevelId);

                if (currentlyAssignedPriceLevel != null)
                {
                    // The price level names a start zone list. If that list exists and has zones,
                    // the start switches to zone selection.
                    var tariffZones = productPresentationTariff.TariffZones?.List?.FirstOrDefault(zl => zl.Name == currentlyAssignedPriceLevel.StartZoneList)?.TariffZone?.ToList();

                    if (tariffZones?.Count > 0)
                    {
                        startParameterItem.ZoneInsteadOfStation = true;
                        // Only zone names are copied into new TariffZone objects. A previously
                        // chosen TariffZone that is not found in the new list is cleared.
                        startParameterItem.ZoneList = tariffZones.Select(tz => new Module.Ticketing.Stations.TariffZone { Name = tz.Name }).ToList();

                        if (startParameterItem.ZoneList.FirstOrDefault(z => z == startParameterItem.TariffZone) == null)
                        {
                            startParameterItem.TariffZone = null;
                        }
                    }
                    else
                    {
                        if (productPresentationTariff.TariffZones?.List != null && productPresentationTariff.TariffZones.List.Length > 0)
                        {
                            // Without a start zone list, every assigned station of every zone in
                            // every zone list becomes selectable. For example, lists {Z1: s1,s2;
                            // Z2: s3} and {Z3: s4} give [s1, s2, s3, s4].
                            startParameterItem.PossibleStationIfopts = productPresentationTariff.TariffZones?.List.SelectMany(tariffZoneList => tariffZoneList.TariffZone, (tariffZoneList, possibleZone) => new
                            {
                                tariffZoneList,
                                possibleZone
                            })
                                .SelectMany(a => a.possibleZone.AssignedStations, (a, assignedStation) => assignedStation).ToList();
                        }

                        // Zone mode left over from an earlier price level is reset, so the start
                        // goes back to station selection with an empty zone list.
                        if (startParameterItem.ZoneInsteadOfStation)
                        {
                            startParameterItem.ZoneInsteadOfStation = false;
                            startParameterItem.ZoneList = new List<Module.Ticketing.Stations.TariffZone>();
                            startParameterItem.TariffZone = null;
                        }
                    }
                }
            }


            // The destination is handled exactly like the start, except that it reads the price
            // level's DestinationZoneList.
            ProductParameterApp destParameter = parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Destination) as ProductParameterApp;

            if (destParameter?.SelectedValue is DestParameter)
            {
                var destParameterItem = destParameter.SelectedValue as DestParameter;

                var productPresentationTariff = ProductPresentation.Tariffs.FirstOrDefault(apt => apt?.Id == productItem.TariffId) ?? ProductPresentation.Tariffs.First();

                var currentlyAssignedPriceLevel = productPresentationTariff.Parameters.PriceLevels.FirstOrDefault(p => p.Id == productItem.PriceLevelId);

                if (currentlyAssignedPriceLevel != null)
                {
                    var tariffZones = productPresentationTariff.TariffZones?.List?.FirstOrDefault(zl => zl.Name == currentlyAssignedPriceLevel.DestinationZoneList)?.TariffZone?.ToList();

                    if (tariffZones?.Count > 0)
                    {
                        destParameterItem.ZoneInsteadOfStation = true;

                        destParameterItem.ZoneList = tariffZones.Select(tz => new Module.Ticketing.Stations.TariffZone { Name = tz.Name }).ToList();

                        if (destParameterItem.ZoneList.FirstOrDefault(z => z == destParameterItem.TariffZone) == null)
                        {
                            destParameterItem.TariffZone = null;
                        }
                    }
                    else
                    {
                        if (productPresentationTariff.TariffZones?.List != null && productPresentationTariff.TariffZones.List.Length > 0)
                        {
                            // As for the start, the destination's possible stations are the
                            // flattened stations of all zones across all zone lists.
                            destParameterItem.PossibleStationIfopts = productPresentationTariff.TariffZones?.List.SelectMany(tariffZoneList => tariffZoneList.TariffZone, (tariffZoneList, possibleZone) => new
                            {
                                tariffZoneList,
                                possibleZone
                            })
                                .SelectMany(a => a.possibleZone.AssignedStations, (a, assignedStation) => assignedStation).ToList();
                        }

                        // Leftover destination zone mode is cleared when the price level no longer
                        // names a destination zone list.
                        if (destParameterItem.ZoneInsteadOfStation)
                        {
                            destParameterItem.ZoneInsteadOfStation = false;
                            destParameterItem.ZoneList = new List<Module.Ticketing.Stations.TariffZone>();
                            destParameterItem.TariffZone = null;
                        }
                    }
                }
            }


            // The returned sequence is the deferred, filtered parameter chain, cast again to
            // ProductParameterApp.
            return parameters.Select(p => p as ProductParameterApp);
        }
    }
}
