/*
 * Builds a ProductItem for one product group of a product presentation tariff and fills it with
 * the on-screen parameters a user picks from. The method finds the tariff, the group and the
 * matching product, and computes a price. It then walks the group's displayable on-screen entries
 * in order and creates one ProductParameterApp per entry, each with its possible values and a
 * preselection. List parameters draw their values from the products assigned to the group. Start,
 * destination, dates, passengers and identification get a single value object. Optional web API
 * products and a tariff point relation supply via texts and preset start and end points, and a
 * ticket holder parameter may be appended last.
 */
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using TicketHolderConfig = Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder.TicketHolderConfig;
using TicketHolderParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder.TicketHolderParameter;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ProductService = Ralranor.App.Module.Ticketing.ProductService.ProductService;
using JetBrains.Annotations;

namespace Ralranor.App.Common.Services;

public partial class CommonProductService : ProductService, ICommonProductService
{
    /// <summary>
    /// Returns an item even when the group or product is not found; in that case it carries only
    /// ids, title, image and price. The web API products and the tariff point relation are
    /// optional. The web API products take precedence over the relation as the source of via texts.
    /// The relation alone presets start and destination.
    /// </summary>
    [NotNull]
    public virtual async Task<ProductItem> GetProductFromPPTariff(string productGroupId, string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion, IEnumerable<PricedProduct> webApiProducts = null, TariffPointRelationDomainModel tariffPointRelation = null)
    {
        // Looks for an exact match on both id and version. If none exists, the first tariff of the
        // presentation is used, so the ids passed in may not belong to ppTariff. First throws
        // InvalidOperationException when the presentation has no tariffs at all.
        ProductPresentationTariff ppTariff = this.ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? this.ProductPresentation.Tariffs.First();

        // May be null when the tariff has no group with this id. Every later use checks for that,
        // and the parameter block is skipped entirely.
        ProductGroupType productGroup = ppTariff.ProductGroups.FirstOrDefault(pG => pG.Id == productGroupId);

        // The image and enum title are resolved from the original tariff id and version, not from
        // ppTariff. They serve as constructor fallbacks.
        var fallbackImage = GetProductSmallImage(productGroupId, tariffId, tariffVersion);
        var fallBackTitle = this.GetProductNameEnum(productGroupId, tariffId, tariffVersion);
        // The group's title resource is resolved here and assigned to Title in the initializer
        // below, after the constructor has received the fallback title.
        var newTitle = this._commonProductPresentationUtil.GetString(productGroup?.Title?.Value, _resourcesCacheService, tariffId);
        var grp = new ProductItem(productGroupId, fallBackTitle, fallbackImage) {
            GattungId = gattungId,
            PriceLevelId = priceLevelId,
            TariffId = tariffId,
            TariffVersion = tariffVersion,
            Title = newTitle
        };

        // The price is computed once, from the ids set in the initializer, before any parameters
        // exist. Parameters added later do not change it here.
        grp.Price = await CalculatePrice(grp);

        // Collects priced product ids that are referenced directly by the group; null references
        // are dropped. The result is a deferred query, so it is re-evaluated on every foreach
        // below.
        var assignedProductsGattung = productGroup?.AssignedProductRefs.Select(ap => ap.pricedProductId).Where(item => item != null) ?? Enumerable.Empty<string>();

        // Collects gattung ids from the same references. These expand below into every tariff
        // product of that gattung, so one gattung reference can stand for several products.
        var specificAssignedProducts = productGroup?.AssignedProductRefs.Select(ap => ap.gattungId).Where(item => item != null) ?? Enumerable.Empty<string>();
        if (specificAssignedProducts.Any())
        {
            // Maps each referenced gattung to the ids of all tariff products carrying it. For
            // example, a reference to gattung G with products P1 and P2 in G adds both P1 and P2.
            var generalPoducts = ppTariff.Products.Where(p => specificAssignedProducts.Contains(p.GattungId)).Select(p => p.Id);

            if (generalPoducts.Count() > 0)
            {
                // Distinct removes ids that were referenced both directly and through their
                // gattung, so each product id is visited once per parameter loop.
                assignedProductsGattung = assignedProductsGattung.Concat(generalPoducts).Distinct();
            }
        }

        // ProductRefId is required to differentiate products of the same gattung, for instance Upgrades. So we have to match these parameters
        var product = ppTariff.Products.FirstOrDefault(p => p.GattungId == gattungId && p.PriceLevelId == priceLevelId);

        // Null when the tariff defines no price level with this id. The Start and Dest cases then
        // skip the zone and station restriction entirely.
        var currentlyAssignedPriceLevel = ppTariff.Parameters.PriceLevels.FirstOrDefault(p => p.Id == priceLevelId);
        // The factory holds the tariff context shared by all Create* and IsCurrent* calls in the
        // loop below. These calls need the found product and price level to build values and
        // choose the preselection.
        var parameterFactory = new ParameterFactory { tariffId = tariffId, tariffVersion = tariffVersion, service = this, ppTariff = ppTariff, product = product, currentlyAssignedPriceLevel = currentlyAssignedPriceLevel };

        if (product != null)
        {
            // Links the item to the concrete tariff product found by gattung and price level. This
            // happens only in this branch, so items without a match keep no product reference.
            grp.ProductRefId = product.Id;

            if (productGroup != null)
            {
                // Keeps the group's own order and drops types not listed as displayable. Each
                // remaining entry becomes one parameter on the item, and any type that reaches the
                // switch without a case throws.
                List<ParamOnScreenType> paramOnScreen = productGroup.ParametersOnScreen.Where(pType => this.ProductServiceExtension.DisplayableProductParameterTypes.Contains(pType.Type)).ToList();
                foreach (ParamOnScreenType ps in paramOnScreen)
                {
                    // Title and image are resolved once per entry. The image is then reused for
                    // every possible value created in this iteration.
                    var title = this._commonProductPresentationUtil.GetTextResource(this._coreApp, ps.Title.Value, tariffId);

                    // Takes the first named resource whose Name is NamedRessourceName0, if the
                    // entry has images at all. A missing resource passes null to GetImageEnum.
                    this._commonProductPresentationUtil.GetImageEnum(ps.Images?.NamedRessource?.FirstOrDefault(ico => ico.Name == NamedRessourceName.NamedRessourceName0)?.Res?.Value, out var image);

                    // Blank defaults are treated as no default. This value survives only in cases
                    // that do not overwrite SelectedValue: ReturnDate without an advance-purchase
                    // validity, BeginDate without a begin parameter, and Vehicle.
                    String? selectedValue = null;
                    if (!string.IsNullOrWhiteSpace(ps.Default))
                    {
                        selectedValue = ps.Default;
                    }

                    var productParameter = new ProductParameterApp(ps.Type, ps.Pos, title, image, selectedValue);

                    switch (ps.Type)
                    {
                        // The assigned ids may be product ids or gattung ids. The lookup below
                        // therefore accepts a match on either field.
                        case ParamOnScreenTypeType.Gattung:
                            foreach (var assignedProductId in assignedProductsGattung)
                            {
                                var assignedProduct = ppTariff.Products.FirstOrDefault(p => p.Id == assignedProductId || p.GattungId == assignedProductId);

                                if (assignedProduct != null)
                                {
                                    // Adds each gattung only once, so two assigned products of the
                                    // same gattung yield one selectable value.
                                    if (productParameter.PossibleValues.FirstOrDefault(p => ((GattungsParameter)p).Id == assignedProduct.GattungId) == null)
                                    {
                                        productParameter.PossibleValues.Add(parameterFactory.CreateGattungsParameter(assignedProduct.GattungId, image));
                                    }
                                }
                            }
                            // Preselection picks, in every list case, the entry that the found
                            // product names. When no entry matches, SelectedValue becomes null.
                            productParameter.SelectedValue = productParameter.PossibleValues.FirstOrDefault(parameterFactory.IsCurrentGattung);
                            break;
                        // Same pattern as the gattung case, keyed by service class id.
                        case ParamOnScreenTypeType.ServiceClass:
                            foreach (var assignedProductId in assignedProductsGattung)
                            {
                                var assignedProduct = ppTariff.Products.FirstOrDefault(p => p.Id == assignedProductId || p.GattungId == assignedProductId);
                                if (assignedProduct != null)
                                {
                                    if (productParameter.PossibleValues.FirstOrDefault(p => ((ServiceClassParameter)p).Id == assignedProduct.ServiceClassId) == null)
                                    {
                                        var param = parameterFactory.CreateServiceClassParameter(assignedProduct.ServiceClassId, image);
                                        // The factory can return null for a service class it
                                        // cannot build. That class is then left out rather than
                                        // added as an empty entry.
                                        if (param is not null)
                                            productParameter.PossibleValues.Add(param);
                                    }
                                }
                            }
                            productParameter.SelectedValue = productParameter.PossibleValues.FirstOrDefault(parameterFactory.IsCurrentServiceClass);
                            break;
                        // Same pattern, keyed by reduction type id.
                        case ParamOnScreenTypeType.Reduction:
                            foreach (var assignedProductId in assignedProductsGattung)
                            {
                                var assignedProduct = ppTariff.Products.FirstOrDefault(p => p.Id == assignedProductId || p.GattungId == assignedProductId);
                                if (assignedProduct != null)
                                {
                                    if (productParameter.PossibleValues.FirstOrDefault(p => ((ReductionParameter)p).Id == assignedProduct.ReductionTypeId) == null)
                                    {
                                        productParameter.PossibleValues.Add(parameterFactory.CreateReductionParameter(assignedProduct.ReductionTypeId, image));
                                    }
                                }
                            }
                            productParameter.SelectedValue = productParameter.PossibleValues.FirstOrDefault(parameterFactory.IsCurrentReduction);
                            break;
                        // Validity values also carry the gattung and price level of the product
                        // they came from. When two products share a validity id, the first product
                        // seen supplies that context.
                        case ParamOnScreenTypeType.Validity:
                            foreach (var assignedProductId in assignedProductsGattung)
                            {
                                var assignedProduct = ppTariff?.Products.FirstOrDefault(p => p.Id == assignedProductId || p.GattungId == assignedProductId);
                                if (assignedProduct != null)
                                {
                                    if (productParameter.PossibleValues.FirstOrDefault(p => ((ValidityParameter)p).Id == assignedProduct.ValidityId) == null)
                                    {
                                        productParameter.PossibleValues.Add(parameterFactory.CreateValidityParameter(assignedProduct.ValidityId, assignedProduct.GattungId, assignedProduct.PriceLevelId, image));
                                    }
                                }
                            }
                            productParameter.SelectedValue = productParameter.PossibleValues.FirstOrDefault(parameterFactory.IsCurrentValidity);
                            break;
                        // Same as the validity case, keyed by tariff class id. The first product
                        // with a given tariff class supplies the gattung and price level.
                        case ParamOnScreenTypeType.TariffClass:
                            foreach (var assignedProductId in assignedProductsGattung)
                            {
                                var assignedProduct = ppTariff?.Products.FirstOrDefault(p => p.Id == assignedProductId || p.GattungId == assignedProductId);
                                if (assignedProduct != null)
                                {
                                    if (productParameter.PossibleValues.FirstOrDefault(p => ((TariffClassParameter)p).Id == assignedProduct.TariffClassId) == null)
                                    {
                                        productParameter.PossibleValues.Add(parameterFactory.CreateTariffClassParameter(assignedProduct.TariffClassId, assignedProduct.GattungId, assignedProduct.PriceLevelId, image));
                                    }
                                }
                            }
                            productParameter.SelectedValue = productParameter.PossibleValues.FirstOrDefault(parameterFactory.IsCurrentTariffClass);
                            break;
                        // Zone and PriceLevel share one code path. Both build price level values
                        // with an optional via text.
                        case ParamOnScreenTypeType.Zone:
                        case ParamOnScreenTypeType.PriceLevel:
                            foreach (var assignedProductId in assignedProductsGattung)
                            {
                                var assignedProduct = ppTariff.Products.FirstOrDefault(p => p.Id == assignedProductId || p.GattungId == assignedProductId);
                                // An assigned id that matches no product yields no web API
                                // product and is skipped below. Matching uses both the external
                                // ident and the price level ident, so a web API price for another
                                // level of the same gattung is not used.
                                var webApiProduct = assignedProduct is null ? null : webApiProducts?.FirstOrDefault(p => p.IdentExternal == assignedProduct.GattungId && p.Price.PriceLevelIdent == assignedProduct.PriceLevelId);
                                if (assignedProduct != null)
                                {
                                    // Via text priority with a matching web API product: spatial
                                    // validity text, then the relation's via display text, then
                                    // its via text, then the via tariff zone description. Without
                                    // a match, the tariff point relation is tried in the same
                                    // order, minus the spatial text.
                                    var via = "";
                                    // The configured combine flag holds for every source except
                                    // the spatial validity text, which turns combining off for
                                    // this value only.
                                    var combineText = _productServiceConfig.CombineViaAndPriceLevelName;
                                    if (webApiProduct is not null)
                                    {
                                        if (!string.IsNullOrWhiteSpace(webApiProduct.SpatialValidityText))
                                        {
                                            via = webApiProduct.SpatialValidityText;
                                            combineText = false;
                                        }
                                        else if (!string.IsNullOrWhiteSpace(webApiProduct.Relation?.ViaText?.DisplayText))
                                        {
                                            via = webApiProduct.Relation.ViaText.DisplayText;
                                        }
                                        else if (!string.IsNullOrWhiteSpace(webApiProduct.Relation?.ViaText?.ViaText))
                                        {
                                            via = webApiProduct.Relation.ViaText.ViaText;
                                        }
                                        else if (!string.IsNullOrWhiteSpace(webApiProduct.Relation?.Via?.Tariffzone?.Description))
                                        {
                                            via = webApiProduct.Relation.Via.Tariffzone.Description;
                                        }
                                    }
                                    else
                                    {
                                        if (tariffPointRelation is not null)
                                        {
                                            if (!string.IsNullOrWhiteSpace(tariffPointRelation.ViaText?.DisplayText))
                                            {
                                                via = tariffPointRelation.ViaText.DisplayText;
                                            }
                                            else if (!string.IsNullOrWhiteSpace(tariffPointRelation.ViaText?.ViaText))
                                            {
                                                via = tariffPointRelation.ViaText.ViaText;
                                            }
                                            else if (!string.IsNullOrWhiteSpace(tariffPointRelation.TariffPointVia?.Tariffzone?.Description))
                                            {
                                                via = tariffPointRelation.TariffPointVia.Tariffzone.Description;
                                            }
                                        }
                                    }
                                    // A null result means no value is added for this assigned
                                    // product.
                                    PriceLevelParameter pl = parameterFactory.CreatePriceLevelParameter(assignedProduct.PriceLevelId, via, combineText, image, productParameter);
                                    if (pl is not null)
                                    {
                                        // With a via text, values count as duplicates only when
                                        // both title and id match. Without one, the id alone
                                        // decides. For example, two products of price level L with
                                        // via texts A and B give two entries, while the same two
                                        // with no via text give one.
                                        if (!string.IsNullOrWhiteSpace(via))
                                        {
                                            if (productParameter.PossibleValues.FirstOrDefault(p => (p as ViaParameter)?.Title == (pl as ViaParameter)?.Title && (p as ViaParameter)?.Id == (pl as ViaParameter)?.Id) == null)
                                            {
                                                productParameter.PossibleValues.Add(pl);
                                            }
                                        }
                                        else
                                        {
                                            if (productParameter.PossibleValues.FirstOrDefault(p => ((PriceLevelParameter)p).Id == pl.Id) == null)
                                            {
                                                productParameter.PossibleValues.Add(pl);
                                            }
                                        }
                                    }
                                }
                            }
                            // The preselection is evaluated over the values that survived
                            // deduplication. If several share the current price level,
                            // FirstOrDefault picks the earliest added.
                            productParameter.SelectedValue = productParameter.PossibleValues.FirstOrDefault(parameterFactory.IsCurrentPriceLevel);
                            break;
                        case ParamOnScreenTypeType.Start:
                            // The station list is limited by the requested price level id, while
                            // the zone lookup below uses the level found in the tariff. Both are
                            // the same id when that level exists.
                            var stations = this.CreateLimitedStationsList(priceLevelId);
                            StartParameter startParameter = new StartParameter(this._coreApp, stations, null);
                            if (currentlyAssignedPriceLevel != null)
                            {
                                // Takes the zones of the first zone list bound to the current
                                // price level. This is null when there are no zone lists, no such
                                // list, or no zones in it.
                                var possibleZones = ppTariff.TariffZones?.List?.FirstOrDefault(tariffZoneList => tariffZoneList.PriceLevelId == currentlyAssignedPriceLevel.Id)?.TariffZone?.ToList();
                                // If the current price level has tariff zones, start is picked
                                // from a zone list and not from stations, each zone with the id and
                                // name the tariff gives it.
                                if (possibleZones?.Count > 0)  // there are tariff zones defined in the product presentation tariff
                                {
                                    startParameter.ZoneInsteadOfStation = true;
                                    startParameter.ZoneList = possibleZones.Select(zone => new TariffZone { Ident = zone.Id, Name = zone.Name, Pv = ppTariff.Id }).ToList();

                                    // Clears a preset zone that is not in the offered list. A zone
                                    // matches only when both ident and name are equal.
                                    if (startParameter.ZoneList.FirstOrDefault(zone => zone.Ident == startParameter.TariffZone?.Ident && zone.Name == startParameter.TariffZone.Name) == null)
                                    {
                                        startParameter.TariffZone = null;
                                    }
                                }
                                else // just a few substets of possible stations are defined
                                {
                                    // Without zones for this price level, the stations assigned to
                                    // the zones of every zone list in the tariff, across all price
                                    // levels, become the allowed start stations.
                                    if (ppTariff.TariffZones?.List != null && ppTariff.TariffZones.List.Any())
                                    {
                                        startParameter.PossibleStationIfopts = ppTariff.TariffZones.List.SelectMany(tariffZoneList => tariffZoneList.TariffZone, (tariffZoneList, possibleZone) => new { tariffZoneList, possibleZone }).SelectMany(a => a.possibleZone.AssignedStations, (a, assignedStation) => assignedStation).ToList();
                                    }
                                    // Resets any zone mode so the parameter falls back to plain
                                    // station picking.
                                    if (startParameter.ZoneInsteadOfStation)
                                    {
                                        startParameter.ZoneInsteadOfStation = false;
                                        startParameter.ZoneList = new List<TariffZone>();
                                        startParameter.TariffZone = null;
                                    }
                                }
                            }
                            if (tariffPointRelation?.TariffPointStart is not null)
                            {
                                if (tariffPointRelation.TariffPointStart.Station is not null)
                                {
                                    // The station is looked up by the ifopt reduced to its country
                                    // and stop group parts. When the ifopt is blank, the station
                                    // ident is used instead.
                                    var ifopt = string.IsNullOrWhiteSpace(tariffPointRelation.TariffPointStart.Station.Ifopt) ? tariffPointRelation.TariffPointStart.Station.Ident : IfoptHelper.GetElements(tariffPointRelation.TariffPointStart.Station.Ifopt, IfoptComponents.Country, IfoptComponents.StopGroup);
                                    startParameter.Station = await this._stationCache.GetStationById(ifopt);
                                }
                                // A start zone is set only when no station was found.
                                // ZoneInsteadOfStation is therefore always true inside this
                                // branch. The zone name falls back to the short description when
                                // the description is blank.
                                if (tariffPointRelation.TariffPointStart.Tariffzone != null && startParameter.Station == null && tariffPointRelation.TariffPointStart.Tariffzone != null)
                                {
                                    startParameter.TariffZone = new TariffZone {
                                        Ident = tariffPointRelation.TariffPointStart.Tariffzone.Ident,
                                        Name = string.IsNullOrWhiteSpace(tariffPointRelation.TariffPointStart.Tariffzone.Description) ? tariffPointRelation.TariffPointStart.Tariffzone.ShortDescription : tariffPointRelation.TariffPointStart.Tariffzone.Description,
                                        Pv = tariffPointRelation.TariffPointStart.Tariffzone.Pv
                                    };
                                    startParameter.ZoneInsteadOfStation = startParameter.Station == null;
                                }
                            }
                            // The single start object is both the only possible value and the
                            // selection.
                            productParameter.SelectedValue = startParameter;
                            productParameter.PossibleValues.Add(startParameter);
                            break;
                        case ParamOnScreenTypeType.Dest:
                            var destStations = this.CreateLimitedStationsList(priceLevelId);
                            // The destination logic mirrors the start case, with two differences
                            // for a preset end point below.
                            DestParameter destParameter = new DestParameter(this._coreApp, destStations, null);
                            if (currentlyAssignedPriceLevel != null)
                            {
                                var possibleZones = ppTariff.TariffZones?.List?.FirstOrDefault(tariffZoneList => tariffZoneList.PriceLevelId == currentlyAssignedPriceLevel.Id)?.TariffZone?.ToList();
                                if (possibleZones?.Count > 0)    // just a few tariff zones defined in the product presentation tariff
                                {
                                    destParameter.ZoneInsteadOfStation = true;
                                    destParameter.ZoneList = possibleZones.Select(zone => new TariffZone() { Ident = zone.Id, Name = zone.Name, Pv = ppTariff.Id }).ToList();

                                    if (destParameter.ZoneList.FirstOrDefault(zone => zone.Ident == destParameter.TariffZone?.Ident && zone.Name == destParameter.TariffZone.Name) == null)
                                    {
                                        destParameter.TariffZone = null;
                                    }
                                }
                                else // just a few subsets of possible stations are defined
                                {
                                    if (ppTariff.TariffZones?.List != null && (ppTariff.TariffZones?.List.Any() ?? false))
                                    {
                                        destParameter.PossibleStationIfopts = ppTariff.TariffZones?.List.SelectMany(tariffZoneList => tariffZoneList.TariffZone, (tariffZoneList, possibleZone) => new { tariffZoneList, possibleZone }).SelectMany(a => a.possibleZone.AssignedStations, (a, assignedStation) => assignedStation).ToList();
                                    }
                                    if (destParameter.ZoneInsteadOfStation)
                                    {
                                        destParameter.ZoneInsteadOfStation = false;
                                        destParameter.ZoneList = new();
                                        destParameter.TariffZone = null;
                                    }
                                }
                            }
                            if (tariffPointRelation?.TariffPointEnd is not null)
                            {
                                if (tariffPointRelation.TariffPointEnd.Station is not null)
                                {
                                    // Unlike the start case, the end station is looked up with the
                                    // full, unreduced ifopt.
                                    destParameter.Station = await this._stationCache.GetStationById(tariffPointRelation.TariffPointEnd.Station.Ifopt);
                                }
                                // Unlike the start case, an end zone is set even when a station
                                // was found. Zone mode is then enabled only if the station lookup
                                // returned null.
                                if (tariffPointRelation.TariffPointEnd.Tariffzone != null)
                                {
                                    destParameter.TariffZone = new TariffZone {
                                        Ident = tariffPointRelation.TariffPointEnd.Tariffzone.Ident,
                                        Name = string.IsNullOrWhiteSpace(tariffPointRelation.TariffPointEnd.Tariffzone.Description) ? tariffPointRelation.TariffPointEnd.Tariffzone.ShortDescription : tariffPointRelation.TariffPointEnd.Tariffzone.Description,
                                        Pv = tariffPointRelation.TariffPointEnd.Tariffzone.Pv
                                    };
                                    destParameter.ZoneInsteadOfStation = destParameter.Station == null;
                                }
                            }
                            productParameter.SelectedValue = destParameter;
                            productParameter.PossibleValues.Add(destParameter);
                            break;
                        case ParamOnScreenTypeType.ReturnDate:
                            // Uses the first validity in the tariff that has an advance purchase
                            // rule, regardless of the product's own validity. Without one, the
                            // parameter is still added to the item, but with no values.
                            var validity = ppTariff.Parameters.Validities.FirstOrDefault(v => v.PurchaseInAdvance != null);
                            if (validity?.PurchaseInAdvance != null)
                            {
                                ReturnDateParameter rp = new ReturnDateParameter(validity.PurchaseInAdvance.MaxCount, validity.PurchaseInAdvance.TimeUnit);
                                // Both bounds use the server's current date, not the device clock.
                                // The maximum is derived from the rule's count and time unit
                                // starting at today.
                                rp.MinDate = _timeService.CurrentServerTime.Date;
                                var now = _timeService.CurrentServerTime.Date;
                                rp.MaxDate = rp.PrepareMaxDate(now).Date;
                                productParameter.SelectedValue = rp;
                                productParameter.PossibleValues.Add(rp);
                            }
                            break;
                        case ParamOnScreenTypeType.BeginDate:
                            // The product is known to be non-null in this branch. Its validity id
                            // decides whether a begin parameter exists; a null result leaves the
                            // parameter without values.
                            var beginParameter = this.CreateBeginParameterWithValidity(product.ValidityId, tariffId, tariffVersion);
                            if (beginParameter != null)
                            {
                                // Receives the item with the parameters added so far. Its outcome
                                // can therefore depend on parameters listed earlier in the group's
                                // order.
                                beginParameter = this.UpdateBeginParameter(beginParameter, grp, null);
                                productParameter.SelectedValue = beginParameter;
                                productParameter.PossibleValues.Add(beginParameter);
                            }
                            break;
                        case ParamOnScreenTypeType.Birthdate:
                            var birthDateParam = new BirthDateParameter(_coreApp);
                            productParameter.SelectedValue = birthDateParam;
                            productParameter.PossibleValues.Add(birthDateParam);
                            break;
                        case ParamOnScreenTypeType.Identification:
                            var idParam = new IdentificationParameter(this._coreApp, product.OffEntitlementRequired);
                            productParameter.SelectedValue = idParam;
                            productParameter.PossibleValues.Add(idParam);
                            break;
                        case ParamOnScreenTypeType.Passenger:
                            PassengerConfig config = new PassengerConfig();
                            // Format string and name hints come from the resource cache, so they
                            // follow the current text resources.
                            config.PassengerFormatString = _resourcesCacheService.GetResString(Module.Ticketing.Text.PASSENGER_FORMAT);
                            config.FirstNameHint = _resourcesCacheService.GetResString(Module.Ticketing.Text.FIRST_NAME);
                            config.LastNameHint = _resourcesCacheService.GetResString(Module.Ticketing.Text.LAST_NAME);
                            PassengerParameter passengerParameter = new PassengerParameter(this._coreApp, config);
                            // The number of passenger entries shown equals the product's named
                            // passenger count.
                            passengerParameter.SetPassengerCount(product.NamedPassengers.Value);
                            productParameter.SelectedValue = passengerParameter;
                            productParameter.PossibleValues.Add(passengerParameter);
                            break;
                        case ParamOnScreenTypeType.Vehicle:
                            //Nothing to do here
                            break;
                        // Reached for any displayable type without a case here, so a new on-screen
                        // type must get a case before it is made displayable.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    // Every entry is added even when it ended up with no possible values, as in
                    // the Vehicle case.
                    grp.AddParameter(productParameter);
                }

                // Workaround for STSTEST-1140: add TicketHolderParameter manually if available
                if (ProductServiceExtension.DisplayableProductParameterTypes.Contains(ParamOnScreenTypeType.TicketHolder)
                    && _productServiceConfig.HasTicketHolderParameter
                    && _productServiceConfig.GetTicketHolderConfig is not null)
                {
                    // The configuration getter is invoked only after it was checked for null. The
                    // result is used only if it is this module's TicketHolderConfig.
                    var tickerHolderConfig = _productServiceConfig.GetTicketHolderConfig() as TicketHolderConfig;
                    TicketHolder? th = await tickerHolderConfig?.GetDefaultTicketHolder(TicketingService, _userStorage);

                    if (tickerHolderConfig != null && th != null)
                    {
                        var newTicketHolderParameter = new TicketHolderParameter(this._coreApp, th, tickerHolderConfig);
                        // The position is one past the current parameter count, so the ticket
                        // holder sorts after every parameter added by the loop.
                        var index = grp.Parameters.Count() + 1;
                        var newTicketHolderParameterApp = new ProductParameterApp(ParamOnScreenTypeType.TicketHolder, index, Module.Ticketing.Text.TICKET_HOLDER_DESCRIPTION, null, null);
                        newTicketHolderParameterApp.SelectedValue = newTicketHolderParameter;
                        // Added only when a default ticket holder was found. Otherwise the item
                        // has no ticket holder parameter.
                        grp.AddParameter(newTicketHolderParameterApp);
                    }
                }
            }
        }
        // The item is returned in whatever state was reached. Callers must handle items with no
        // parameters when the group or product lookup failed.
        return grp;
    }
}
