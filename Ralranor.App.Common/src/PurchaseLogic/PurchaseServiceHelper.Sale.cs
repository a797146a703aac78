/*
 * Builds a Sale for one product item: it works out a departure time, looks up the priced product
 * that matches the item, and, where the item has a start or destination, attaches the tariff point
 * relation for that trip. The departure comes from the begin parameter, which is built from the
 * spatial validity parameter when the item has none. Products come from the charging product, the
 * item's relation container, relation or filtered web API searches (a different endpoint is used
 * for a signed-in user and for an anonymous one), or the product service's cached full list.
 * Exactly one product must remain after narrowing and deduplication. Otherwise the result is a
 * null sale with an error value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using Ralranor.App.Module.Ticketing.Models;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Xamarin.Essentials;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Utilities;

namespace Ralranor.App.Common.PurchaseLogic
{
    public partial class PurchaseServiceHelper : IPurchaseServiceHelper
    {
        /// <summary>
        /// Returns a sale together with an error value. Where no sale can be built it returns null
        /// with the error, but a StationNotFound result from the relation check still carries the
        /// sale. shoppingCartPosition is copied into the sale, and orderForChargingProduct selects
        /// the charging product and its EUR price.
        /// </summary>
        public async Task<(Sale sale, PurchaseError error)> CreateSaleAsync(
            ProductItem productItem,
            uint shoppingCartPosition = 0,
            bool orderForChargingProduct = false)
        {
            // Both parameters are read from the item's selected parameter values by type. A
            // missing list, a missing entry or a value of another type each leave the variable
            // null.
            var beginParameter = productItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.DepartureOffsetClass)?.SelectedValue as BeginParameter;
            var validityParameter = productItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.SpatialValidityArea)?.SelectedValue as ValidityParameter;
            DateTime? beginSelectedDate = null;
            // One server-time reading is kept so that the date and time-of-day adjustments below
            // all use the same instant. Some other checks read the clock again.
            var timeOfCall = _timeService.CurrentServerTime;
            var user = await _userStorage.GetUserAsync();
            // Passengers are built before any product lookup, because every sale built below takes
            // this list.
            var passengers = CreatePassengers(productItem, user);
            DateTime? returnDateTicket = null;
            // A selected return date is copied into the sale as DepartureReturnTrip. Without that
            // parameter it stays null.
            if (productItem.GetParameter(ParamOnScreenTypeType.RegressDate) is ReturnDateParameter returnDateParameter)
                returnDateTicket = returnDateParameter.SelectedDate;
            // An item that has a validity area but no begin parameter gets one built from the area
            // and the tariff. Its selected date is set before UpdateBeginParameter, so the update
            // starts from a date that the pre-selling rules allow.
            if (beginParameter == null && validityParameter != null)
            {
                var possibleTariffVersion = _productService.GetPossibleTariffVersion(productItem.TariffId, productItem.TariffVersion);
                var productPresentationTariff = _productService.ProductPresentation.Tariffs.FirstOrDefault(t => 
                    t.Id == productItem.TariffId && t.Version == possibleTariffVersion) ?? _productService.ProductPresentation.Tariffs.First();
                var validityAreaId = validityParameter.Id;
                beginParameter = _productService.CreateBeginParameterWithValidity(validityAreaId, productItem.TariffId, productItem.TariffVersion);
                var preSellingRuleDate = _timeService.CurrentServerTime;
                if (beginParameter.PreSellingRules != null)
                {
                    // Only the first rule whose time contains the current instant is applied.
                    var currentPreSellingRule = beginParameter.PreSellingRules.FirstOrDefault(r => r.IsDateInRuleTime(preSellingRuleDate));

                    if (currentPreSellingRule != null)
                    {
                        // Moves the date to the day after the rule's NotAllowedTo and keeps the
                        // current time of day. Example: now is 10 March 14:00 and NotAllowedTo is
                        // 12 March 09:00; the gap is 1 day 19 hours, so Days is 1, 1 + 1 = 2 days
                        // are added, and the result is 12 March 14:00.
                        preSellingRuleDate = preSellingRuleDate.AddDays(1 + (currentPreSellingRule.NotAllowedTo.Subtract(preSellingRuleDate)).Days);
                    }
                }

                beginParameter.SelectedDate = preSellingRuleDate;

                // The returned parameter replaces the local one, and the rest of the method reads
                // MaxCount, DateTimeNowSelected and the request unit from it.
                beginParameter = _productService.UpdateBeginParameter(beginParameter, productItem, beginParameter.SelectedDate);
            }

            // An item with neither parameter cannot get a departure time, so no product search is
            // tried.
            if (beginParameter == null && validityParameter == null)
                return (null, PurchaseError.UnknownError);

            // A MaxCount of zero or less leaves beginSelectedDate null, and the departure then
            // falls back to the time of call.
            if (beginParameter.MaxCount > 0)
            {
                // When "now" is selected and the earliest date is already past, the departure is
                // the current server time rather than the stored selection.
                if (beginParameter.DateTimeNowSelected && beginParameter.MinDate < _timeService.CurrentServerTime)
                    beginSelectedDate = _timeService.CurrentServerTime;
                else 
                {
                    beginSelectedDate = beginParameter.SelectedDate;
                    // A selection of exactly midnight today counts as a date without a time and
                    // gets the time of call added. Example: selected 5 May 00:00:00 and called at
                    // 5 May 13:20:45 gives 5 May 13:20:45. Midnight on any other day is kept.
                    if (beginParameter.SelectedDate.Date == timeOfCall.Date
                        && beginParameter.SelectedDate.Hour == 0
                        && beginParameter.SelectedDate.Minute == 0
                        && beginParameter.SelectedDate.Second == 0)
                        beginSelectedDate += timeOfCall.TimeOfDay;
                    // Each case builds its value from SelectedDate and the time of call, not from
                    // beginSelectedDate, so it replaces the midnight adjustment above. Parts finer
                    // than the request unit come from the time of call. Units that are not listed
                    // keep the value set above.
                    if (!beginParameter.RequestStartsOnFirst)
                    {
                        switch (beginParameter.RequestUnit)
                        {
                            case TimeUnitType.Minute:
                                // Minute unit: the selected date, hour and minute are kept and
                                // only the seconds come from the time of call, e.g. 08:15 selected
                                // and called at xx:xx:37 gives 08:15:37.
                                beginSelectedDate = new DateTime(
                                    beginParameter.SelectedDate.Year,
                                    beginParameter.SelectedDate.Month,
                                    beginParameter.SelectedDate.Day,
                                    beginParameter.SelectedDate.Hour,
                                    beginParameter.SelectedDate.Minute,
                                    timeOfCall.Second);
                                break;
                            case TimeUnitType.Hour:
                                // Hour unit: the selected hour is kept, and the minutes and
                                // seconds come from the time of call.
                                beginSelectedDate = new DateTime(
                                    beginParameter.SelectedDate.Year,
                                    beginParameter.SelectedDate.Month,
                                    beginParameter.SelectedDate.Day,
                                    beginParameter.SelectedDate.Hour,
                                    timeOfCall.Minute,
                                    timeOfCall.Second);
                                break;
                            case TimeUnitType.Day:
                                // Day unit: the selected day is kept with the whole time of day of
                                // the call.
                                beginSelectedDate = new DateTime(
                                    beginParameter.SelectedDate.Year,
                                    beginParameter.SelectedDate.Month,
                                    beginParameter.SelectedDate.Day,
                                    timeOfCall.Hour,
                                    timeOfCall.Minute,
                                    timeOfCall.Second);
                                break;
                        }
                    }
                }
            }

            // end is the departure used for every product and tariff point query below, and it is
            // stored as the sale's Departure.
            var end = timeOfCall;
            if (beginSelectedDate.HasValue)
            {
                end = beginSelectedDate.Value;
            }

            // A missing ticket item helper counts as an offset of zero. The offset moves the
            // departure only for "now" sales and only when it is positive.
            int secondOffset = _ticketItemHelper?.GetTimeOffsetInSeconds() ?? 0;
            if (beginParameter.DateTimeNowSelected && secondOffset > 0)
            {
                end = end.AddSeconds(secondOffset);
            }

            // The filter names the item's product ident and tariff classification. It serves the
            // filtered web API searches, and the cache branch below reproduces its match.
            var filter = new ProductFilter
            {
                PriceLevelIdentsExternal = new List<string>(),
                ProductIdentsExternal = new List<string> { productItem.GattungId },
                FsvTariffClassificationPvs = new List<string> { productItem.TariffId },

            };

            IEnumerable<PricedProduct> usefullPricedProducts = null;

            // The item's charging product is used only for a charging order on a stripes ticket.
            // All searches are then skipped, and the sale takes its EUR price.
            var chargingProduct = orderForChargingProduct && productItem.IsStripesTicket
                ? productItem.CurrentCreditStock?.ChargingProduct
                : null;
            if (chargingProduct != null)
            {
                // The charging product becomes the only candidate, so it passes the single-product
                // check below.
                usefullPricedProducts = new List<PricedProduct> { chargingProduct };
            }
            else if ((productItem.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.DepartureTime)?.SelectedValue is StartParameter
                      && productItem.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.ArrivalTime)?.SelectedValue is DestParameter)
                     || productItem.ProductRelationContainer?.PricedProducts?.Any() == true)
            {
                // Start and destination are read again here because the branch can be entered
                // through the container test alone, with either value still null.
                var beginParameterStart = productItem.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.DepartureTime)?.SelectedValue as StartParameter;
                var destParameterEnd = productItem.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.ArrivalTime)?.SelectedValue as DestParameter;

                // Starts empty, so a failed or empty search leaves it empty and the method ends
                // with ProductNotAvailable.
                IEnumerable<PricedProduct> pricedProducts = new List<PricedProduct>();

                // The container's products are reused without a web call when "now" is selected or
                // when every one of them has waypoints. Otherwise a fresh search runs for the
                // chosen departure.
                if (productItem.ProductRelationContainer != null && productItem.ProductRelationContainer.PricedProducts.Any() &&
                    (beginParameter.DateTimeNowSelected ||
                        productItem.ProductRelationContainer.PricedProducts.All(p => p.Waypoints?.Any() == true)))
                {
                    pricedProducts = productItem.ProductRelationContainer.PricedProducts;
                }
                else if (beginParameterStart != null && destParameterEnd != null)
                {
                    // The tuple holds a tariff point search request and the station and tariff
                    // zone idents of the start and the destination.
                    var (tprSearchStart, stationIdStart, tariffZoneStart, stationIdEnd, tariffZontEnd) = CreateTariffPointSearch(beginParameterStart, destParameterEnd);

                    // find valid waypoints
                    TariffPoint fromPointStart = null;
                    TariffPoint fromPointEnd = null;
                    if (productItem.ProductRelationContainer != null)
                    {
                        // Looks for a container product whose Via matches the start, by a
                        // non-empty station ident or by tariff zone ident, and also matches the
                        // destination the same way. Its From and To are then reused as the search
                        // relation.
                        var pricedProduct = productItem.ProductRelationContainer.PricedProducts.FirstOrDefault(p => p?.Relation?.Via != null &&
                            ((!string.IsNullOrEmpty(p.Relation.Via.Station?.Ident) && p.Relation.Via.Station?.Ident == stationIdStart)
                            || p.Relation.Via.Tariffzone?.Ident == tariffZoneStart) &&
                            ((!string.IsNullOrEmpty(p.Relation.Via.Station?.Ident) && p.Relation.Via.Station?.Ident == stationIdEnd)
                            || p.Relation.Via.Tariffzone?.Ident == tariffZontEnd));
                        fromPointStart = pricedProduct?.Relation?.From;
                        fromPointEnd = pricedProduct?.Relation?.To;
                    }

                    // The tariff point API is asked only when no container product gave both ends
                    // and the search request has terms.
                    if (fromPointStart == null || fromPointEnd == null)
                    {
                        if (tprSearchStart.SearchTerms.Any())
                        {
                            var tariffPoints = await _webApi.ProductSearchApi.TariffPoints(_timeService.CurrentServerTime, tprSearchStart, default);
                            // A failed or empty-bodied response leaves both points null, and the
                            // relation search below still runs with them. Only a successful but
                            // empty list stops the sale with StationNotFound.
                            if (tariffPoints != null && tariffPoints.Success && tariffPoints.Content != null)
                            {
                                if (tariffPoints.Content.Any())
                                {
                                    var (pointStart, pointEnd) = GetTariffPointsFromWebApiResult(beginParameterStart, destParameterEnd, tariffPoints.Content, stationIdStart, tariffZoneStart, stationIdEnd, tariffZontEnd);
                                    fromPointStart = pointStart;
                                    fromPointEnd = pointEnd;
                                }
                                else return (null, PurchaseError.StationNotFound);
                            }
                        }
                    }
                    // GetFlatProducts is set on every relation built here, and the relation is
                    // priced for the departure in end.
                    var relation = new Relation
                    {
                        From = fromPointStart,
                        To = fromPointEnd,
                        GetFlatProducts = true
                    };
                    WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError> webApiProducts;
                    // A signed-in session user gets the authenticated endpoint. Without a session
                    // or user the anonymous endpoint is used. The same choice repeats for each
                    // search below.
                    if (_ticketingService.Session?.User != null)
                    {
                        webApiProducts = await _webApi.ProductSearchApi.RelationProducts(end, relation);
                    }
                    else
                    {
                        webApiProducts = await _webApi.ProductSearchApi.RelationProductsAnonymous(end, relation);
                    }

                    // Only a successful, non-empty response replaces the empty list. Errors are
                    // not reported separately and end as ProductNotAvailable.
                    if (webApiProducts.Success && webApiProducts.Content != null && webApiProducts.Content.Any())
                    {
                        pricedProducts = webApiProducts.Content;
                    }
                }
                else if (beginParameterStart != null)
                {
                    // With only a start given, the ends come from the first container product that
                    // has any relation, with no matching against the start. Without such a product
                    // both ends stay null.
                    TariffPoint fromPointStart = null;
                    TariffPoint fromPointEnd = null;
                    if (productItem.ProductRelationContainer != null)
                    {
                        var pricedProduct = productItem.ProductRelationContainer.PricedProducts.FirstOrDefault(p => p.Relation != null);
                        fromPointStart = pricedProduct?.Relation?.From;
                        fromPointEnd = pricedProduct?.Relation?.To;
                    }
                    var relation = new Relation
                    {
                        From = fromPointStart,
                        To = fromPointEnd,
                        GetFlatProducts = true
                    };

                    WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError> webApiProducts;
                    if (_ticketingService.Session?.User != null)
                    {
                        webApiProducts = await _webApi.ProductSearchApi.RelationProducts(end, relation);
                    }
                    else
                    {
                        webApiProducts = await _webApi.ProductSearchApi.RelationProductsAnonymous(end, relation);
                    }

                    if (webApiProducts.Success && webApiProducts.Content != null && webApiProducts.Content.Any())
                    {
                        pricedProducts = webApiProducts.Content;
                    }
                }
                else
                {
                    // Reached when the container has products but could not be reused and no start
                    // is given. The product is then searched by the filter alone.
                    WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError> webApiProducts;
                    if (_ticketingService.Session?.User != null)
                    {
                        webApiProducts = await _webApi.ProductSearchApi.FilteredProducts(end, filter);
                    }
                    else
                    {
                        webApiProducts = await _webApi.ProductSearchApi.FilteredProductsAnonymous(end, filter);
                    }
                    if (webApiProducts.Success && webApiProducts.Content != null && webApiProducts.Content.Any())
                    {
                        pricedProducts = webApiProducts.Content;
                    }
                }

                // Narrowing is tried in this order: a product at the item's price level, then the
                // cached product with the item's ident and price level, then any found product
                // with the item's ident.
                if (pricedProducts?.Any() == true)
                {
                    usefullPricedProducts = pricedProducts.Where(p => p.Prices.Any(price => price.PriceLevelIdent == productItem.PriceLevelId));
                    if (!usefullPricedProducts.Any())
                    {
                        // The cache fallback needs a non-empty full product list. Otherwise the
                        // empty match above stays, and the ident fallback decides.
                        if (_productService.FullProductsList?.Count > 0)
                        {
                            usefullPricedProducts = _productService.FullProductsList.Where(p => p.Ident == productItem.GattungId &&
                                p.Prices.Any(price => price.PriceLevelIdent == productItem.PriceLevelId));
                        }
                        if (!usefullPricedProducts.Any())
                        {
                            usefullPricedProducts = pricedProducts.Where(p => p.Ident == productItem.GattungId);
                        }
                    }
                    else if (usefullPricedProducts.Count() > 1)
                    {
                        // Several products at the item's price level are narrowed by the selected
                        // via title, compared with the validity text, both via texts and the via
                        // zone description. No match leaves an empty set and ends as
                        // ProductNotAvailable.
                        var viaParameter = productItem.Parameters
                            ?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Via)?.SelectedValue as ViaParameter;
                        if (viaParameter != null)
                        {
                            usefullPricedProducts = usefullPricedProducts.Where(p => p.SpatialValidityText == viaParameter.Title || 
                                                        p.Relation?.ViaText?.DisplayText == viaParameter.Title ||
                                                        p.Relation?.ViaText?.ViaText == viaParameter.Title ||
                                                        p.Relation?.Via?.Tariffzone?.Description == viaParameter.Title);
                        }
                    }
                }
            }
            else
            {
                // set PriceLevel
                if (!string.IsNullOrEmpty(productItem.PriceLevelId) &&
                    !_productService.IsMatchingPriceLevel(productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion))
                {
                    // A price level that the product service does not count as matching for the
                    // tariff is named in the filter, so the search also returns prices at that
                    // level.
                    filter.PriceLevelIdentsExternal = filter.PriceLevelIdentsExternal.Append(productItem.PriceLevelId);
                }

                // The cache is used only when it was filled today, the departure is today and
                // "now" is selected. In every other case the web API is asked for the exact
                // departure.
                if (_productService.FilteredProductsCacheDatabaseUpdateDate != null &&
                    _productService.FilteredProductsCacheDatabaseUpdateDate.Value.Date == _timeService.CurrentServerTime.Date &&
                    end.Date == _timeService.CurrentServerTime.Date &&
                    beginParameter.DateTimeNowSelected)
                {
                    // use cached data
                    var matchingPriceLevels = _productService.MatchingPriceLevels(productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
                    // Several cached entries can share an ident. Grouping keeps the first one per
                    // ident, so one product does not count twice. The cache answers as the web API
                    // search below would for the filter: the item's product, at a matching price
                    // level or at the one the filter names.
                    usefullPricedProducts = _productService.FullProductsList
                        .Where(p => filter.ProductIdentsExternal.Contains(p.IdentExternal) && p.Prices.Any(price =>
                            matchingPriceLevels.Contains(price.PriceLevelIdent) || filter.PriceLevelIdentsExternal.Contains(price.PriceLevelIdent)))
                        .GroupBy(p => p.Ident)
                        .Select(p => p.FirstOrDefault());
                }
                else
                {
                    // use WebApi
                    var matchType = _productService.GetMatchTypeForPriceLevelId(productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
                    // Flat products are requested only when the price level matches by tariff
                    // zone. Those results are then kept only if they carry the item's exact price
                    // level.
                    var getFlatProducts = matchType == PriceLevelValueTypeMatchType.Tariffzone;
                    filter.GetFlatProducts = getFlatProducts;
                    if (_ticketingService.Session?.User != null)
                    {
                        var filteredProducts = await _webApi.ProductSearchApi.FilteredProducts(end, filter);
                        // Content is taken as it stands. A null content stays null through the
                        // Distinct below and ends as ProductNotAvailable.
                        usefullPricedProducts = filteredProducts.Content;
                    }
                    else
                    {
                        var filteredProducts = await _webApi.ProductSearchApi.FilteredProductsAnonymous(end, filter);
                        usefullPricedProducts = filteredProducts.Content;
                    }

                    if (getFlatProducts && usefullPricedProducts != null)
                    {
                        usefullPricedProducts = usefullPricedProducts.Where(p => p.Prices.Any(price => price.PriceLevelIdent == productItem.PriceLevelId));
                    }
                }
            }
            // Duplicates, as PricedProductDistinctItemComparer defines them, are removed before
            // counting. Two copies of one product therefore still count as one match.
            usefullPricedProducts = usefullPricedProducts?.Distinct(new PricedProductDistinctItemComparer());

            // Exactly one candidate is required. Both zero and several candidates fall through to
            // ProductNotAvailable.
            if (usefullPricedProducts != null && usefullPricedProducts.Any() && usefullPricedProducts.Count() == 1)
            {
                var webApiPricedProduct = usefullPricedProducts.FirstOrDefault();
                var startParameter = productItem.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.DepartureTime)?.SelectedValue as StartParameter;
                var destParameter = productItem.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.ArrivalTime)?.SelectedValue as DestParameter;

                if (webApiPricedProduct != null)
                {
                    // A charging order uses the amount of the first EUR price, while other orders
                    // use the product's own Price. UseFirstTxIdentAtTicketCreation is true only
                    // when a start is given without a destination.
                    var sale = new Sale
                    {
                        Product = webApiPricedProduct,
                        Departure = end,
                        TotalAmount = orderForChargingProduct ? webApiPricedProduct.Prices.FirstOrDefault(p => p.Currency == Currencies.Eur).Amount : webApiPricedProduct.Price.Amount,
                        ShoppingCartPositionNumber = shoppingCartPosition,
                        PassengerList = passengers,
                        DepartureReturnTrip = returnDateTicket,
                        UseFirstTxIdentAtTicketCreation = startParameter != null && destParameter == null
                    };

                    // The tariff point relation is built only when a start or destination is
                    // selected and the item is not a bundle ticket with zero entitlements. In any
                    // other case the sale is returned without a relation.
                    if ((startParameter != null || destParameter != null) && !(productItem.IsBundleTicket && productItem.Entitlements == 0))
                    {
                        var tariffPointRelationDomainModel = new TariffPointRelationDomainModel();
                        var (tprSearch, startStationId, startTariffZoneId, destStationId, destTariffZoneId) = CreateTariffPointSearch(webApiPricedProduct, startParameter, destParameter);
                        // A product with waypoints but no relation carries no station or zone to
                        // check, so the sale is returned as it is.
                        if ((webApiPricedProduct.Relation == null && webApiPricedProduct.Waypoints?.Any() == true)) // no information for Station or TariffZone
                        {
                            return (sale, PurchaseError.NoError);
                        }
                        // From is accepted only when it has a station or zone ident, its station
                        // equals the start station where one is known, and its zone ident equals
                        // the start zone (two nulls also count as equal). When it lists additional
                        // zones, one of them must be the start zone. Example: start zone "A", From
                        // zone "A" and additional zones "B" and "C" fails the last test.
                        var relationFromMatches = webApiPricedProduct?.Relation?.From != null
                            && (!string.IsNullOrWhiteSpace(webApiPricedProduct?.Relation?.From?.Station?.Ident) ||
                                !string.IsNullOrWhiteSpace(webApiPricedProduct?.Relation?.From?.Tariffzone?.Ident))
                            && (string.IsNullOrWhiteSpace(startStationId) || webApiPricedProduct?.Relation?.From?.Station?.Ident == startStationId)
                            && (webApiPricedProduct?.Relation?.From?.Tariffzone?.Ident == startTariffZoneId)
                            && !(webApiPricedProduct?.Relation?.From?.AdditionalTariffzones?.Any() == true
                                && webApiPricedProduct?.Relation?.From?.AdditionalTariffzones?.FirstOrDefault(t => t.Ident == startTariffZoneId) == null);
                        // To is checked against the destination in the same way as From against
                        // the start.
                        var relationToMatches = webApiPricedProduct?.Relation?.To != null
                            && (!string.IsNullOrWhiteSpace(webApiPricedProduct?.Relation?.To?.Station?.Ident) ||
                                !string.IsNullOrWhiteSpace(webApiPricedProduct?.Relation?.To?.Tariffzone?.Ident))
                            && (string.IsNullOrWhiteSpace(destStationId) || webApiPricedProduct?.Relation?.To?.Station?.Ident == destStationId)
                            && (webApiPricedProduct?.Relation?.To?.Tariffzone?.Ident == destTariffZoneId)
                            && !(webApiPricedProduct?.Relation?.To?.AdditionalTariffzones?.Any() == true
                                && webApiPricedProduct?.Relation?.To?.AdditionalTariffzones?.FirstOrDefault(t => t.Ident == destTariffZoneId) == null);
                        // A mismatch at either end sends the whole relation to the tariff point
                        // API. A request without search terms, a failed one or an empty reply
                        // returns the sale with StationNotFound.
                        if (!relationFromMatches || !relationToMatches)
                        {
                            WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError> tariffPointResponse = null;
                            if (tprSearch.SearchTerms.Any())
                            {
                                tariffPointResponse = await _webApi.ProductSearchApi.TariffPoints(end, tprSearch, default);
                            }

                            if (tariffPointResponse != null && tariffPointResponse.Success)
                            {
                                if (tariffPointResponse.Content?.Any() == true)
                                {
                                    // A point is first sought that has the station and zone of the
                                    // start parameter itself. Failing that, one with the start
                                    // idents from the search tuple is used. Without a start
                                    // parameter only the second lookup can match.
                                    var apiTariffPointFrom = tariffPointResponse.Content.FirstOrDefault(tp => startParameter != null && tp.Station?.Ident == startParameter.Station?.Ident
                                    && tp.Tariffzone?.Ident == startParameter.TariffZone?.Ident)
                                    ?? tariffPointResponse.Content.FirstOrDefault(tp => tp.Station?.Ident == startStationId &&
                                    tp.Tariffzone?.Ident == startTariffZoneId);
                                    // When the found point lists the start zone among its
                                    // additional zones, that zone replaces its main zone on the
                                    // response object.
                                    var additionalTariffZoneIdent = apiTariffPointFrom?.AdditionalTariffzones?.FirstOrDefault(rz => rz.Ident == startTariffZoneId);
                                    if (additionalTariffZoneIdent != null)
                                    {
                                        apiTariffPointFrom.Tariffzone = additionalTariffZoneIdent;
                                    }
                                    // The destination point is chosen by the same two lookups and
                                    // the same zone replacement as the start.
                                    var apiTariffPointTo = tariffPointResponse.Content.FirstOrDefault(tp => destParameter != null && tp.Station?.Ident == destParameter.Station?.Ident
                                    && tp.Tariffzone?.Ident == destParameter.TariffZone?.Ident)
                                       ?? tariffPointResponse.Content.FirstOrDefault(tp => tp.Station?.Ident == destStationId &&
                                       tp.Tariffzone?.Ident == destTariffZoneId);
                                    var additionalTzDest = apiTariffPointTo?.AdditionalTariffzones?.FirstOrDefault(rz => rz.Ident == destTariffZoneId);
                                    if (additionalTzDest != null)
                                    {
                                        apiTariffPointTo.Tariffzone = additionalTzDest;
                                    }

                                    // These points are set before the zone-only handling below,
                                    // which may replace them or change them.
                                    tariffPointRelationDomainModel.TariffPointStart = apiTariffPointFrom;
                                    tariffPointRelationDomainModel.TariffPointEnd = apiTariffPointTo;
                                    // For a start given as a zone, a zone with exactly one
                                    // assigned station switches to the response point whose IFOPT
                                    // has the same country, municipality and stop. The point is
                                    // then marked as a zone point and its station removed.
                                    if (startParameter != null && startParameter.ZoneInsteadOfStation && tariffPointRelationDomainModel.TariffPointStart != null)
                                    {
                                        if (startParameter.TariffZone?.AssignedStations?.Count == 1)
                                        {
                                            var assignedStationsIfopt = startParameter.TariffZone.AssignedStations.FirstOrDefault(s => !string.IsNullOrEmpty(s));
                                            if (!string.IsNullOrWhiteSpace(assignedStationsIfopt))
                                            {
                                                tariffPointRelationDomainModel.TariffPointStart = tariffPointResponse.Content.FirstOrDefault(tp =>
                                                IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station?.Ifopt, assignedStationsIfopt)) ?? tariffPointRelationDomainModel.TariffPointStart;
                                            }
                                        }
                                        // If the lookup just above finds nothing, the previous
                                        // point is kept.
                                        tariffPointRelationDomainModel.TariffPointStart.Type = TariffPointTypes.TariffZones;
                                        // The station is cleared after the lookup above, because
                                        // that lookup compares station IFOPTs.
                                        tariffPointRelationDomainModel.TariffPointStart.Station = null;
                                    }

                                    // The destination is checked for null here, as startParameter
                                    // is above.
                                    if (destParameter != null && destParameter.ZoneInsteadOfStation && tariffPointRelationDomainModel.TariffPointEnd != null)
                                    {
                                        // The destination zone needs exactly one assigned station
                                        // for the IFOPT switch, as the start zone does.
                                        if (destParameter.TariffZone?.AssignedStations?.Count == 1)
                                        {
                                            var assignedStationsIfopt = destParameter.TariffZone.AssignedStations.FirstOrDefault(s => !string.IsNullOrEmpty(s));
                                            if (!string.IsNullOrWhiteSpace(assignedStationsIfopt))
                                            {
                                                tariffPointRelationDomainModel.TariffPointEnd = tariffPointResponse.Content.FirstOrDefault(tp =>
                                                IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station?.Ifopt, assignedStationsIfopt)) ?? tariffPointRelationDomainModel.TariffPointEnd;
                                            }
                                        }

                                        // Marked as a zone point with no station, as the start is.
                                        tariffPointRelationDomainModel.TariffPointEnd.Type = TariffPointTypes.TariffZones;
                                        tariffPointRelationDomainModel.TariffPointEnd.Station = null;
                                    }
                                    // The relation is attached only on this successful path. The
                                    // StationNotFound return below leaves the sale without it.
                                    sale.TariffPointRelation = tariffPointRelationDomainModel;
                                    return (sale, PurchaseError.NoError);
                                }
                            }
                            return (sale, PurchaseError.StationNotFound);
                        }
                        // Both ends matched, so the product's own From and To become the sale's
                        // relation.
                        if (webApiPricedProduct?.Relation?.From != null && webApiPricedProduct?.Relation?.To != null)
                        {
                            tariffPointRelationDomainModel.TariffPointStart = webApiPricedProduct.Relation.From;
                            tariffPointRelationDomainModel.TariffPointEnd = webApiPricedProduct.Relation.To;
                            sale.TariffPointRelation = tariffPointRelationDomainModel;
                            return (sale, PurchaseError.NoError);
                        }
                        return (null, PurchaseError.UnknownError);
                    }
                    return (sale, PurchaseError.NoError);
                }
                // The single remaining candidate was itself null.
                return (null, PurchaseError.UnknownError);
            }
            // Reached when no candidate or more than one candidate remains after all narrowing and
            // deduplication.
            return (null, PurchaseError.ProductNotAvailable);
        }
    }
}
