/*
 * Builds the list of values a user can choose for one on-screen parameter of a product group, such
 * as price level, validity, start or destination, passengers or birth date. It first resolves a
 * tariff and gathers the product ids assigned to the group, either directly or by expanding a
 * gattung. When no web products are passed and the cache database is in use, it drops products
 * without a price. It then runs every remaining product through the branch for the parameter's
 * type, building values with a per-product ParameterFactory or with constructors. Web products,
 * when given, decide price level order, supply via texts and gate tariff lookups. Afterwards,
 * start and destination values are merged, birth date and ticket holder values are produced, and
 * some types are reordered by the tariff's Pos values.
 */
using Microsoft.Extensions.DependencyInjection;
using Plugin.LatestVersion;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Xamarin.Essentials;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.ProductPresentation;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Returns the values for productParameter within productGroupType. A priceLevelId that
        /// names a price level of the resolved tariff narrows each product lookup to that level,
        /// while an empty id or one the tariff doesn't know leaves lookups unrestricted. A null
        /// webApiProducts turns on the price filter and makes branches read the product's own
        /// tariff values. A non-null one makes them depend on what the web products offer.
        /// </summary>
        public async Task<IEnumerable<ParameterValueApp>> CreateParameterValuesList(ProductGroupType productGroupType, ProductParameterApp productParameter,
            string tariffId, DateTime tariffVersion, string priceLevelId = null, IEnumerable<PricedProduct> webApiProducts = null)
        {
            var parameterValuesList = new List<ParameterValueApp>();
            var productRefs = new List<string>();
            // The requested version is first passed through GetPossibleTariffVersion. If no tariff
            // has both the id and that version, the first tariff in ProductPresentation is used,
            // and First throws when there are none.
            var possibleTariffVersion = GetPossibleTariffVersion(tariffId, tariffVersion);
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == possibleTariffVersion)
                ?? ProductPresentation.Tariffs.First();

            // Collects product ids in assignment order. A ref with a new pricedProductId adds that
            // id. Otherwise, including when its pricedProductId was already collected, a gattungId
            // expands into product ids.
            foreach (var assignedProductRef in productGroupType.AssignedProductRefs)
            {
                if (assignedProductRef.pricedProductId != null && !productRefs.Contains(assignedProductRef.pricedProductId))
                {
                    productRefs.Add(assignedProductRef.pricedProductId);
                }
                else if (assignedProductRef.gattungId != null && !productRefs.Contains(assignedProductRef.gattungId))
                {
                    // Example: gattung G1 with tariff products P1 and P2 appends both P1 and P2
                    // here, after whatever ids are already collected.
                    var gattungProductIds = tariff?.Products.Where(p => p.GattungId == assignedProductRef.gattungId).Select(p => p.Id).ToList();
                    productRefs.AddRange(gattungProductIds);
                }
            }

            // Price filter, run only when no web products are passed. Rejected refs are gathered
            // here and removed after the loop, because productRefs is being enumerated.
            var productRefsWithoutPrice = new List<string>();
            if (webApiProducts == null)
            {
                foreach (var productRef in productRefs)
                {
                    // The ref is tried as a product id first, then as a gattung id, so a gattung
                    // ref resolves to the first tariff product of that gattung.
                    var product = tariff?.Products.FirstOrDefault(p => p.Id == productRef)
                        ?? tariff?.Products.FirstOrDefault(p => p.GattungId == productRef);
                    if (!string.IsNullOrWhiteSpace(priceLevelId))
                    {
                        // True when priceLevelId is not one of the tariff's price levels. The
                        // level condition below then always passes, and the lookup equals the
                        // unrestricted one.
                        var priceLevelIdFromWebApi = tariff?.Parameters.PriceLevels.FirstOrDefault(p => p.Id == priceLevelId) == null;
                        product = tariff?.Products.FirstOrDefault(p => p.Id == productRef && (priceLevelIdFromWebApi || p.PriceLevelId == priceLevelId))
                            ?? tariff?.Products.FirstOrDefault(p => p.GattungId == productRef && (priceLevelIdFromWebApi || p.PriceLevelId == priceLevelId));
                    }
                    // Without the cache database no price check runs, so every ref stays, even one
                    // whose product wasn't found.
                    if (!_productServiceConfig.UseCacheDatabase)
                    {
                        continue;
                    }
                    // A ref with no matching product, for example none at the requested price
                    // level, is dropped.
                    if (product == null)
                    {
                        productRefsWithoutPrice.Add(productRef);
                        continue;
                    }
                    // The price is calculated from the product's gattung and price level in the
                    // resolved tariff version.
                    var price = await CalculatePrice(product.GattungId, product.PriceLevelId, tariffId, possibleTariffVersion, null, null);
                    // A zero price drops the product unless its price level has MatchType Free.
                    // Free products therefore stay selectable, while other zero-priced ones are
                    // removed.
                    if (price == 0.0m)
                    {
                        var priceLevel = GetPriceLevel(product.PriceLevelId, tariffId, possibleTariffVersion);
                        var isFreePriceLevel = priceLevel != null && priceLevel.MatchTypeSpecified && priceLevel.MatchType == PriceLevelValueTypeMatchType.Free;
                        if (!isFreePriceLevel)
                        {
                            productRefsWithoutPrice.Add(productRef);
                        }
                    }
                }
                // Each collected ref removes its first matching entry from productRefs.
                foreach (var productRef in productRefsWithoutPrice)
                {
                    productRefs.Remove(productRef);
                }
            }

            // The standard icon is shared by every value built below. It stays null when the group
            // has no on-screen entry of this type, that entry has no StandardIcon resource, or
            // GetImageEnum cannot map the name.
            IImage? standardIcon = null;
            var paramOnScreen = productGroupType.ParametersOnScreen.FirstOrDefault(p => p.Type == productParameter.Type);
            var iconName = paramOnScreen?.Images?.NamedRessource?.FirstOrDefault(r => r.Name == NamedRessourceName.StandardIcon)?.Res?.Value;
            if (_commonProductPresentationUtil.GetImageEnum(iconName, out var icon))
            {
                standardIcon = icon;
            }

            // Main pass. Each remaining ref is resolved again and sent to the branch for
            // productParameter.Type. That type is the same for every product in one call, so a
            // single branch handles all of them.
            foreach (var productRef in productRefs)
            {
                var product = tariff?.Products.FirstOrDefault(p => p.Id == productRef)
                    ?? tariff?.Products.FirstOrDefault(p => p.GattungId == productRef);
                // A known priceLevelId requires an exact PriceLevelId match, and a ref without
                // such a product is skipped below. An empty or unknown id keeps the unrestricted
                // lookup.
                var priceLevelUnknown = tariff?.Parameters.PriceLevels.FirstOrDefault(p => p.Id == priceLevelId) == null;
                if (!string.IsNullOrWhiteSpace(priceLevelId) && !priceLevelUnknown)
                {
                    product = tariff?.Products.FirstOrDefault(p => p.Id == productRef && p.PriceLevelId == priceLevelId)
                        ?? tariff?.Products.FirstOrDefault(p => p.GattungId == productRef && p.PriceLevelId == priceLevelId);
                }
                if (product == null)
                {
                    continue;
                }

                // A fresh factory per product carries the tariff id, version, tariff and product
                // that the Create calls below build from.
                var parameterFactory = new ParameterFactory { tariffId = tariffId, tariffVersion = possibleTariffVersion, service = this, ppTariff = tariff, product = product };

                if (productParameter.Type == ParamOnScreenTypeType.Begin)
                {
                    // Begin uses only the first resolved product. Its validity yields the begin
                    // value, and the break ends the loop even when the call returns null, so the
                    // list holds at most one value.
                    var beginParameter = CreateBeginParameterWithValidity(product.ValidityId, tariffId, possibleTariffVersion);
                    if (beginParameter != null)
                    {
                        parameterValuesList.Add(beginParameter);
                    }
                    break;
                }

                // Return dates go into productParameter itself, as selected value and possible
                // value, not into the returned list. Each product whose validity allows purchase
                // in advance adds another entry, and the last one stays selected.
                if (productParameter.Type == ParamOnScreenTypeType.ReturnDate)
                {
                    var validity = tariff.Parameters.Validities.FirstOrDefault(v => v.Id == product.ValidityId);
                    if (validity?.PurchaseInAdvance == null)
                    {
                        continue;
                    }
                    // The advance-purchase count and time unit of the product's validity configure
                    // the parameter.
                    var returnDateParameter = new ReturnDateParameter(validity.PurchaseInAdvance.MaxCount, validity.PurchaseInAdvance.TimeUnit);
                    // The range starts at the server's current date. PrepareMaxDate derives the
                    // upper bound from that same date.
                    returnDateParameter.MinDate = _timeService.CurrentServerTime.Date;
                    var today = _timeService.CurrentServerTime.Date;
                    returnDateParameter.MaxDate = returnDateParameter.PrepareMaxDate(today).Date;
                    productParameter.SelectedValue = returnDateParameter;
                    productParameter.PossibleValues.Add(returnDateParameter);
                    continue;
                }

                // No values are produced for Zone.
                if (productParameter.Type == ParamOnScreenTypeType.Zone)
                {
                    continue;
                }

                if (productParameter.Type == ParamOnScreenTypeType.Dest)
                {
                    var destStations = CreateStationsList(product, tariffId, possibleTariffVersion);
                    // One DestParameter per product, holding that product's stations. All of them
                    // are merged into one after the loop.
                    var destParameter = new DestParameter(_coreApp, destStations.ToList(), null, false);
                    parameterValuesList.Add(destParameter);
                    continue;
                }

                // && binds tighter than ||, so Via always enters this branch, while PriceLevel
                // also needs a non-empty PriceLevelId on the product.
                if (productParameter.Type == ParamOnScreenTypeType.PriceLevel && !string.IsNullOrWhiteSpace(product.PriceLevelId)
                    || productParameter.Type == ParamOnScreenTypeType.Via)
                {
                    var sortedPriceLevels = new List<string>();
                    // Tariff Pos order is used when every level has a Pos or when there are no web
                    // products. Otherwise levels are ordered by web price, cheapest first.
                    if (tariff.Parameters.PriceLevels.All(p => p.PosSpecified) || webApiProducts == null)
                    {
                        sortedPriceLevels.AddRange(tariff.Parameters.PriceLevels.OrderBy(p => p.Pos).Select(p => p.Id).ToList());
                    }
                    else if (webApiProducts != null)
                    {
                        var priceLevelPrices = new List<(string, decimal)>();
                        foreach (var currentPriceLevel in tariff.Parameters.PriceLevels)
                        {
                            // Pairs each tariff level with the amount of the first web product
                            // carrying its id. Tariff levels that no web product carries are left
                            // out.
                            var webApiProduct = webApiProducts.FirstOrDefault(w => w.Price.PriceLevelIdent == currentPriceLevel.Id);
                            if (webApiProduct != null)
                            {
                                priceLevelPrices.Add((currentPriceLevel.Id, webApiProduct.Price.Amount.Value));
                            }
                        }
                        // sortedPriceLevels is still empty here, so every web product is also
                        // added under its own level ident. A ticket without an ident takes the
                        // tariff level whose MatchType is Default.
                        if (sortedPriceLevels.Count == 0)
                        {
                            foreach (var webApiProduct in webApiProducts)
                            {
                                var priceLevelIdent = webApiProduct.Price.PriceLevelIdent;
                                if (string.IsNullOrWhiteSpace(priceLevelIdent) && webApiProduct.ProductType == ProductType.Ticket)
                                {
                                    priceLevelIdent = tariff.Parameters.PriceLevels.FirstOrDefault(pl => pl.MatchTypeSpecified && pl.MatchType == PriceLevelValueTypeMatchType.Default)?.Id;
                                }
                                priceLevelPrices.Add((priceLevelIdent, webApiProduct.Price.Amount.Value));
                            }
                        }
                        // Sorting by amount and then Distinct keeps each id at its cheapest
                        // position. Example: A at 5 and B at 3 give pairs (A,5),(B,3),(A,5),(B,3),
                        // sorted B,B,A,A, so the result is [B, A].
                        sortedPriceLevels = priceLevelPrices.OrderBy(p => p.Item2).Select(p => p.Item1).Distinct().ToList();
                    }

                    foreach (var currentPriceLevel in sortedPriceLevels)
                    {
                        // For each level, resolve a tariff price level and collect via texts. Each
                        // text is paired with the flag that is later passed to
                        // CreatePriceLevelParameter.
                        PriceLevelValueType? priceLevel = null;
                        var viaTexts = new List<(string, bool)>();
                        var priceLevelName = "";
                        if (webApiProducts == null)
                        {
                            // Without web products the level comes from the product, not from
                            // currentPriceLevel. Every pass resolves the same level, and the Id
                            // check further down keeps a single value.
                            priceLevel = tariff.Parameters?.PriceLevels?.Where(p => p.Id == product.PriceLevelId).FirstOrDefault();
                        }
                        else
                        {
                            var priceLevelProducts = webApiProducts.Where(w => w.Price.PriceLevelIdent == currentPriceLevel);
                            var relations = new List<(string, string, bool)>();
                            // Each web product of this level contributes one text, chosen by
                            // priority: spatial validity text with flag false, then via display
                            // text, via text and via tariff zone description. The last three carry
                            // CombineViaAndPriceLevelName. Products with none of these add
                            // nothing.
                            foreach (var priceLevelProduct in priceLevelProducts)
                            {
                                if (!string.IsNullOrWhiteSpace(priceLevelProduct.SpatialValidityText))
                                {
                                    relations.Add((priceLevelProduct.Relation.TxIdent, priceLevelProduct.SpatialValidityText, false));
                                }
                                else if (!string.IsNullOrWhiteSpace(priceLevelProduct.Relation?.ViaText?.DisplayText))
                                {
                                    relations.Add((priceLevelProduct.Relation.TxIdent, priceLevelProduct.Relation.ViaText.DisplayText, _productServiceConfig.CombineViaAndPriceLevelName));
                                }
                                else if (!string.IsNullOrWhiteSpace(priceLevelProduct.Relation?.ViaText?.ViaText))
                                {
                                    relations.Add((priceLevelProduct.Relation.TxIdent, priceLevelProduct.Relation.ViaText.ViaText, _productServiceConfig.CombineViaAndPriceLevelName));
                                }
                                else if (!string.IsNullOrWhiteSpace(priceLevelProduct.Relation?.Via?.Tariffzone?.Description))
                                {
                                    relations.Add((priceLevelProduct.Relation.TxIdent, priceLevelProduct.Relation.Via.Tariffzone.Description, _productServiceConfig.CombineViaAndPriceLevelName));
                                }
                            }

                            var addedRelations = new Dictionary<string, string>();
                            foreach (var relation in relations)
                            {
                                // Keys join relation ident and text. For example, ident R1 with
                                // text X gives R1X, so the same text under another relation is
                                // kept as a separate entry.
                                var relationKey = string.Concat(relation.Item1, relation.Item2);
                                if (!addedRelations.ContainsKey(relationKey))
                                {
                                    addedRelations.Add(relationKey, relation.Item2);
                                    viaTexts.Add((relation.Item2, relation.Item3));
                                }
                            }

                            // The tariff level is resolved only if some web product carries this
                            // ident. When the Pos-sorted list holds a tariff level no web product
                            // offers, priceLevel stays null and nothing is added.
                            var matchingProduct = webApiProducts.FirstOrDefault(w => w.Price.PriceLevelIdent == currentPriceLevel);
                            if (matchingProduct != null)
                            {
                                priceLevel = tariff.Parameters?.PriceLevels?.FirstOrDefault(p => p.Id == currentPriceLevel);
                                if (priceLevel == null)
                                {
                                    var matchingPriceLevels = MatchingPriceLevels(currentPriceLevel, tariffId, possibleTariffVersion);
                                    // An ident the tariff doesn't list falls back to the tariff
                                    // level whose id equals the first one MatchingPriceLevels
                                    // returns.
                                    priceLevel = tariff.Parameters.PriceLevels.FirstOrDefault(t => t.Id == matchingPriceLevels.FirstOrDefault());
                                }
                            }
                        }

                        // With via texts, and Via among the displayable types, one value per text
                        // replaces the plain price level value. continue skips that plain value
                        // for this level.
                        if (viaTexts.Count > 0 && ProductServiceExtension.DisplayableProductParameterTypes.Contains(ParamOnScreenTypeType.Via))
                        {
                            foreach (var viaText in viaTexts)
                            {
                                // A null level yields no value. New values are compared with
                                // existing ones by ViaParameter title before being added.
                                var viaPriceLevelParameter = priceLevel == null ? null : parameterFactory.CreatePriceLevelParameter(priceLevel.Id, viaText.Item1, viaText.Item2, standardIcon, productParameter);
                                if (viaPriceLevelParameter != null
                                    && parameterValuesList.FirstOrDefault(p => (p as ViaParameter)?.Title == (viaPriceLevelParameter as ViaParameter)?.Title) == null)
                                {
                                    parameterValuesList.Add(viaPriceLevelParameter);
                                }
                            }
                            continue;
                        }

                        // Plain case: one value per resolved level, added only if no entry has the
                        // same Id. A null level adds nothing.
                        var priceLevelParameter = priceLevel == null ? null : parameterFactory.CreatePriceLevelParameter(priceLevel.Id, null, false, standardIcon, productParameter);
                        if (priceLevelParameter != null
                            && parameterValuesList.FirstOrDefault(p => ((PriceLevelParameter)p).Id == priceLevelParameter.Id) == null)
                        {
                            parameterValuesList.Add(priceLevelParameter);
                        }
                    }
                    // Handling of this product ends here; none of the branches below runs for it.
                    continue;
                }

                if (productParameter.Type == ParamOnScreenTypeType.Start)
                {
                    var startStations = CreateStationsList(product, tariffId, possibleTariffVersion);
                    // Built like Dest: one StartParameter per product, merged after the loop.
                    var startParameter = new StartParameter(_coreApp, startStations.ToList(), null, false);
                    parameterValuesList.Add(startParameter);
                    continue;
                }

                if (productParameter.Type == ParamOnScreenTypeType.Passenger)
                {
                    // Only the first product reaching this branch builds the passenger value, and
                    // later products are skipped.
                    if (parameterValuesList.FirstOrDefault(p => p is PassengerParameter) != null)
                    {
                        continue;
                    }
                    var passengerConfig = new PassengerConfig
                    {
                        PassengerFormatString = _resourcesCacheService.GetResString(Text.PASSENGER_FORMAT),
                        FirstNameHint = _resourcesCacheService.GetResString(Text.FIRST_NAME),
                        LastNameHint = _resourcesCacheService.GetResString(Text.LAST_NAME)
                    };
                    var passengerParameter = new PassengerParameter(_coreApp, passengerConfig);
                    // The number of passenger entries comes from the product's NamedPassengers,
                    // which must have a value here.
                    passengerParameter.SetPassengerCount(product.NamedPassengers.Value);
                    // The stored user is preferred, and the session user is used when storage
                    // yields none.
                    var user = await _userStorage?.GetUserAsync() ?? TicketingService?.Session?.User;
                    // A missing session or IsPseudonymous value counts as not pseudonymous, so
                    // names are filled in that case.
                    if (user != null && passengerParameter.Passengers.Count > 0)
                    {
                        // Names are prefilled from the found user only when the session is not
                        // pseudonymous.
                        if (!(TicketingService?.Session?.IsPseudonymous).GetValueOrDefault())
                        {
                            // Only the first passenger is prefilled, setting both the input text
                            // and the name property for first and last name.
                            passengerParameter.Passengers[0].FirstNameInput.Text = user.FirstName;
                            passengerParameter.Passengers[0].FirstName = user.FirstName;
                            passengerParameter.Passengers[0].LastNameInput.Text = user.LastName;
                            passengerParameter.Passengers[0].LastName = user.LastName;
                        }
                    }
                    parameterValuesList.Add(passengerParameter);
                    continue;
                }

                // Gattung, ServiceClass, ReductionType, TariffClass and Validity share one shape.
                // Without web products, the value is looked up by the product's id in the tariff.
                // With web products, the lookup happens only if some web product's level ident is
                // among MatchingPriceLevels for the product's level. The factory result is added
                // once per Id.
                if (productParameter.Type == ParamOnScreenTypeType.Gattung && !string.IsNullOrWhiteSpace(product.GattungId))
                {
                    ParamValueType? gattung = null;
                    if (webApiProducts == null)
                    {
                        gattung = tariff.Parameters?.Gattungen?.Where(g => g.Id == product.GattungId).FirstOrDefault();
                    }
                    else
                    {
                        // The product's level must match one a web product carries; otherwise
                        // gattung stays null and nothing is added.
                        var matchingPriceLevels = MatchingPriceLevels(product?.PriceLevelId, tariffId, possibleTariffVersion);
                        if (webApiProducts.FirstOrDefault(w => matchingPriceLevels.Contains(w.Price.PriceLevelIdent)) != null)
                        {
                            gattung = tariff.Parameters?.Gattungen?.Where(g => g.Id == product.GattungId).FirstOrDefault();
                        }
                    }
                    var gattungsParam = gattung == null ? null : parameterFactory.CreateGattungsParameter(gattung.Id, standardIcon);
                    if (gattungsParam != null && parameterValuesList.FirstOrDefault(p => (p as GattungsParameter)?.Id == gattungsParam.Id) == null)
                    {
                        parameterValuesList.Add(gattungsParam);
                    }
                }
                else if (productParameter.Type == ParamOnScreenTypeType.ServiceClass && !string.IsNullOrWhiteSpace(product.ServiceClassId))
                {
                    ParamValueType? serviceClass = null;
                    if (webApiProducts == null)
                    {
                        serviceClass = tariff.Parameters?.ServiceClasses?.Where(s => s.Id == product.ServiceClassId).FirstOrDefault();
                    }
                    else
                    {
                        var matchingPriceLevels = MatchingPriceLevels(product?.PriceLevelId, tariffId, possibleTariffVersion);
                        if (webApiProducts.FirstOrDefault(w => matchingPriceLevels.Contains(w.Price.PriceLevelIdent)) != null)
                        {
                            serviceClass = tariff?.Parameters?.ServiceClasses?.Where(s => s.Id == product.ServiceClassId).FirstOrDefault();
                        }
                    }
                    var serviceClassParam = serviceClass == null ? null : parameterFactory.CreateServiceClassParameter(serviceClass.Id, standardIcon);
                    if (serviceClassParam != null && parameterValuesList.FirstOrDefault(p => (p as ServiceClassParameter)?.Id == serviceClassParam.Id) == null)
                    {
                        parameterValuesList.Add(serviceClassParam);
                    }
                }
                else if (productParameter.Type == ParamOnScreenTypeType.ReductionType)
                {
                    ParamValueType? reductionType = null;
                    if (webApiProducts == null)
                    {
                        // Unlike the neighbouring branches, there is no non-empty id condition
                        // here.
                        reductionType = tariff.Parameters?.ReductionTypes?.Where(r => r.Id == product.ReductionTypeId).FirstOrDefault();
                    }
                    else
                    {
                        var matchingPriceLevels = MatchingPriceLevels(product?.PriceLevelId, tariffId, possibleTariffVersion);
                        if (webApiProducts.FirstOrDefault(w => matchingPriceLevels.Contains(w.Price.PriceLevelIdent)) != null)
                        {
                            // Only this branch has a fallback. With web products and no
                            // ReductionTypeId, the tariff's reduction type marked Default is used.
                            if (string.IsNullOrWhiteSpace(product.ReductionTypeId))
                            {
                                reductionType = tariff?.Parameters?.ReductionTypes?.FirstOrDefault(red => red.DefaultSpecified && red.Default);
                            }
                            else
                            {
                                reductionType = tariff?.Parameters?.ReductionTypes?.Where(r => r.Id == product.ReductionTypeId).FirstOrDefault();
                            }
                        }
                    }
                    var reductionParam = reductionType == null ? null : parameterFactory.CreateReductionParameter(reductionType.Id, standardIcon);
                    if (reductionParam != null && parameterValuesList.FirstOrDefault(p => (p as ReductionParameter)?.Id == reductionParam.Id) == null)
                    {
                        parameterValuesList.Add(reductionParam);
                    }
                }
                else if (productParameter.Type == ParamOnScreenTypeType.TariffClass && !string.IsNullOrWhiteSpace(product.TariffClassId))
                {
                    TariffClassValueType? tariffClass = null;
                    if (webApiProducts == null)
                    {
                        tariffClass = tariff.Parameters?.TariffClasses?.Where(t => t.Id == product.TariffClassId).FirstOrDefault();
                    }
                    else
                    {
                        var matchingPriceLevels = MatchingPriceLevels(product?.PriceLevelId, tariffId, possibleTariffVersion);
                        if (webApiProducts.FirstOrDefault(w => matchingPriceLevels.Contains(w.Price.PriceLevelIdent)) != null)
                        {
                            tariffClass = tariff?.Parameters?.TariffClasses?.Where(t => t.Id == product.TariffClassId).FirstOrDefault();
                        }
                    }
                    // Tariff class values also receive the product's gattung and price level ids.
                    var tcParam = tariffClass == null ? null : parameterFactory.CreateTariffClassParameter(tariffClass.Id, product.GattungId, product.PriceLevelId, standardIcon);
                    if (tcParam != null && parameterValuesList.FirstOrDefault(p => (p as TariffClassParameter)?.Id == tcParam.Id) == null)
                    {
                        parameterValuesList.Add(tcParam);
                    }
                }
                else if (productParameter.Type == ParamOnScreenTypeType.Validity && !string.IsNullOrWhiteSpace(product.ValidityId)
                    && parameterValuesList.FirstOrDefault(p => (p as ValidityParameter)?.Id == product.ValidityId) == null)
                {
                    // The branch condition already skips a validity id that was added, so each
                    // validity is looked up once.
                    ValidityValueType? validity = null;
                    if (webApiProducts == null)
                    {
                        validity = tariff.Parameters?.Validities?.Where(v => v.Id == product.ValidityId).FirstOrDefault();
                    }
                    else
                    {
                        var matchingPriceLevels = MatchingPriceLevels(product?.PriceLevelId, tariffId, possibleTariffVersion);
                        if (webApiProducts.FirstOrDefault(w => matchingPriceLevels.Contains(w.Price.PriceLevelIdent)) != null)
                        {
                            validity = tariff.Parameters?.Validities?.Where(v => v.Id == product.ValidityId).FirstOrDefault();
                        }
                    }
                    // Like tariff classes, validity values also receive the product's gattung and
                    // price level ids.
                    var valParam = validity == null ? null : parameterFactory.CreateValidityParameter(validity.Id, product.GattungId, product.PriceLevelId, standardIcon);
                    if (valParam != null && parameterValuesList.FirstOrDefault(p => (p as ValidityParameter)?.Id == valParam.Id) == null)
                    {
                        parameterValuesList.Add(valParam);
                    }
                }
                else if (productParameter.Type == ParamOnScreenTypeType.Identification)
                {
                    // The required entitlement decides the identification type. The matching
                    // number from the session user, social pass or apprentice card, is prefilled
                    // when present.
                    var identificationParameter = new IdentificationParameter(_coreApp, product.OffEntitlementRequired);
                    if (identificationParameter.Type == PricedProductRefTypeOffEntitlementRequired.SocialPass
                        && TicketingService.Session?.User?.SocialPassNumber != null)
                    {
                        identificationParameter.IdentificationNumber = TicketingService.Session?.User?.SocialPassNumber;
                    }
                    else if (identificationParameter.Type == PricedProductRefTypeOffEntitlementRequired.ApprenticeCard
                        && TicketingService.Session?.User?.ApprenticeCardNumber != null)
                    {
                        identificationParameter.IdentificationNumber = TicketingService.Session?.User?.ApprenticeCardNumber;
                    }
                    // Clearing first leaves only the last product's identification value in the
                    // list.
                    parameterValuesList.Clear();
                    parameterValuesList.Add(identificationParameter);
                }
            }

            // The per-product Start or Dest values are merged into one parameter. Its station list
            // holds each station once, as decided by Contains.
            if (productParameter.Type == ParamOnScreenTypeType.Start)
            {
                var mergedStartParameter = new StartParameter(_coreApp, null, null, false);
                foreach (var parameterValue in parameterValuesList)
                {
                    var startParameter = parameterValue as StartParameter;
                    foreach (var station in startParameter.StationsByZoneIdListRef)
                    {
                        if (!mergedStartParameter.StationsByZoneIdListRef.Contains(station))
                        {
                            mergedStartParameter.StationsByZoneIdListRef.Add(station);
                        }
                    }
                }
                parameterValuesList.Clear();
                parameterValuesList.Add(mergedStartParameter);
            }
            else if (productParameter.Type == ParamOnScreenTypeType.Dest)
            {
                var mergedDestParameter = new DestParameter(_coreApp, null, null, false);
                foreach (var parameterValue in parameterValuesList)
                {
                    var destParameter = parameterValue as DestParameter;
                    foreach (var station in destParameter.StationsByZoneIdListRef)
                    {
                        if (!mergedDestParameter.StationsByZoneIdListRef.Contains(station))
                        {
                            mergedDestParameter.StationsByZoneIdListRef.Add(station);
                        }
                    }
                }
                parameterValuesList.Clear();
                parameterValuesList.Add(mergedDestParameter);
            }
            else if (productParameter.Type == ParamOnScreenTypeType.BirthDate)
            {
                // BirthDate has no branch in the loop, so the result is always a single
                // BirthDateParameter, prefilled from the session user when a birth date exists.
                var birthDateParameter = new BirthDateParameter(_coreApp);
                if (TicketingService.Session?.User?.BirthDate != null)
                {
                    // Age is the plain difference of calendar years, ignoring month and day. A
                    // difference of 150 or more leaves the field empty.
                    var age = _timeService.CurrentServerTime.Year - TicketingService.Session?.User?.BirthDate?.Year;
                    if (age < 150)
                    {
                        birthDateParameter.BirthDate = TicketingService.Session?.User?.BirthDate;
                    }
                }
                parameterValuesList.Clear();
                parameterValuesList.Add(birthDateParameter);
            }

            // When every tariff entry of the type has a Pos, values are reordered to Pos order.
            // Example: Pos order [T2, T1] and list [T1, T2] give indexes 1 and 0, so the result is
            // [T2, T1]. An id not in the tariff gets -1 and sorts first, and OrderBy keeps ties in
            // list order.
            if (productParameter.Type == ParamOnScreenTypeType.TariffClass
                && tariff.Parameters.TariffClasses.All(p => p.PosSpecified))
            {
                var sortedTariffClasses = tariff.Parameters.TariffClasses.OrderBy(t => t.Pos).Select(t => t.Id).ToList();
                parameterValuesList = parameterValuesList.OrderBy(p => sortedTariffClasses.IndexOf(((TariffClassParameter)p).Id)).ToList();
            }
            else if (productParameter.Type == ParamOnScreenTypeType.Validity
                && tariff.Parameters.Validities.All(p => p.PosSpecified))
            {
                var sortedValidities = tariff.Parameters.Validities.OrderBy(t => t.Pos).Select(t => t.Id).ToList();
                parameterValuesList = parameterValuesList.OrderBy(p => sortedValidities.IndexOf(((ValidityParameter)p).Id)).ToList();
            }
            else if (productParameter.Type == ParamOnScreenTypeType.ServiceClass
                && tariff.Parameters.ServiceClasses.All(p => p.PosSpecified))
            {
                var sortedServiceClasses = tariff.Parameters.ServiceClasses.OrderBy(t => t.Pos).Select(t => t.Id).ToList();
                parameterValuesList = parameterValuesList.OrderBy(p => sortedServiceClasses.IndexOf(((ServiceClassParameter)p).Id)).ToList();
            }
            else if (productParameter.Type == ParamOnScreenTypeType.ReductionType
                && tariff.Parameters.ReductionTypes.All(p => p.PosSpecified))
            {
                var sortedReductionTypes = tariff.Parameters.ReductionTypes.OrderBy(t => t.Pos).Select(t => t.Id).ToList();
                parameterValuesList = parameterValuesList.OrderBy(p => sortedReductionTypes.IndexOf(((ReductionParameter)p).Id)).ToList();
            }
            else if (productParameter.Type == ParamOnScreenTypeType.Gattung
                && tariff.Parameters.Gattungen.All(p => p.PosSpecified))
            {
                var sortedGattungen = tariff.Parameters.Gattungen.OrderBy(t => t.Pos).Select(t => t.Id).ToList();
                parameterValuesList = parameterValuesList.OrderBy(p => sortedGattungen.IndexOf(((GattungsParameter)p).Id)).ToList();
            }

            // TicketHolder has no branch in the loop, so when configured the default ticket holder
            // is the only value.
            if (productParameter.Type == ParamOnScreenTypeType.TicketHolder
                && _productServiceConfig.HasTicketHolderParameter && _productServiceConfig.GetTicketHolderConfig != null)
            {
                var thConfig = _productServiceConfig.GetTicketHolderConfig() as TicketHolderConfig;
                var th = await thConfig?.GetDefaultTicketHolder(TicketingService, _userStorage);
                // Without a default ticket holder the list stays empty.
                if (thConfig != null && th != null)
                {
                    var thParam = new TicketHolderParameter(_coreApp, th, thConfig);
                    parameterValuesList.Add(thParam);
                }
            }
            // ReturnDate, Zone and an unconfigured TicketHolder return an empty list; ReturnDate's
            // values live in productParameter instead.
            return parameterValuesList;
        }
    }
}
