/*
 * Builds orders for the purchase flow by turning product items into validated sales, either one
 * per shopping-cart item or several for a charging product. Both public order builders delegate to
 * CreateSale, which does the per-item work. CreateSale reads the product parameters held in the
 * resolved IProductParameterState and resolves the priced product and tariff. It then asks the web
 * API for operative availability and maps that response into a Sale, adds product parameters that
 * depend on article type and application ident, and submits the sale to ValidateSaleAsync. The
 * order builders sum the sale amounts into an Order addressed to the session's email address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.UITest.Shared;
using Xamarin.Essentials;

namespace Ralranor.App.Common.PurchaseLogic
{
    public partial class PurchaseServiceHelper : IPurchaseServiceHelper
    {
        /// <summary>
        /// Creates one sale per cart item in order and wraps them in an Order. The first item whose
        /// sale reports an error stops the loop and discards every sale built so far, so the result
        /// is either a complete order or null with that error. An empty cart also produces no sales
        /// and returns (null, NoError), because purchaseError keeps its initial value.
        /// </summary>
        public async Task<(Order Order, PurchaseError PurchaseError)> CreateAndValidateOrderForShoppingCart(IShoppingCart shoppingCart)
        {
            List<Sale> sales = new List<Sale>();
            // Positions are 1-based and follow the enumeration order of GetItems, so a three-item
            // cart yields positions 1, 2 and 3.
            uint shoppingCartPosition = 1;
            PurchaseError purchaseError = PurchaseError.NoError;
            foreach (IShoppingCartItem shoppingCartItem in shoppingCart.GetItems())
            {
                (Sale sale, PurchaseError PurchaseError) x = await CreateSale(shoppingCartItem.ProductItem, shoppingCartPosition, false);
                // The error is copied before the check below, so after a break it still holds the
                // failing item's error for the final return.
                purchaseError = x.PurchaseError;

                sales.Add(x.sale);
                shoppingCartPosition++;

                if (purchaseError != PurchaseError.NoError)
                {
                    // The failing item's sale was already added above, so clearing here discards
                    // it together with the earlier ones and the order is all-or-nothing.
                    sales.Clear();
                    break;
                }
            }

            if (sales.Count > 0)
            {
                // Sum over decimal? skips null amounts and gives 0 when all are null, so an order
                // whose sales have no amounts totals 0 rather than null.
                decimal? totalAmount = sales.Sum(sale => sale.TotalAmount);

                // The order's address is the Ident of the first login address of type Email. Any
                // missing link in the session chain gives null through the null-conditional
                // operators instead of throwing.
                Order order = new Order(_webApi?.Session?.LoginData?.Addresses?.FirstOrDefault(a => a.Type == AddressTypes.Email)?.Ident, null)
                {
                    NumberOfProducts = sales.Count,
                    Sales = sales,
                    TotalAmount = totalAmount,
                };

                return (order, PurchaseError.NoError);
            }
            else
            {
                // Reached with the first failing item's error, or with NoError when the cart had
                // no items.
                return (null, purchaseError);
            }
        }

        /// <summary>
        /// For a charging product, builds as many sales as are needed to top up the credit stock to
        /// the required stripe count. Otherwise it builds a single sale. Unlike the cart variant it
        /// does not stop at the first error: it keeps the last error seen, and any error means no
        /// order is returned.
        /// </summary>
        public async Task<(Order Order, PurchaseError PurchaseError)> CreateAndValidateOrderForChargingProduct(ProductItem productItem, bool orderForChargingProduct)
        {
            PurchaseError purchaseError = PurchaseError.NoError;
            List<Sale> sales = new List<Sale>();

            if (orderForChargingProduct)
            {
                // Number of purchases needed, rounded up. For example, 10 stripes needed, 3 in
                // stock and 4 earned per purchase give (10 - 3) / 4 = 1.75, so 2 sales. A stock at
                // or above the need gives zero or a negative value, so the loop does not run and
                // an order with no sales is returned. A zero earn rate throws
                // DivideByZeroException on the decimal division, and a null stock or rate throws
                // on .Value.
                decimal stripeDue = Math.Ceiling((decimal)(productItem.AmountOfStripesNeededForPurchase - productItem.CurrentCreditStock.AmountCreditStock.Value)
                    / productItem.CurrentCreditStock.AmountOfStripesEarnedWithPurchase.Value);

                // Every sale in this loop uses shopping-cart position 1.
                for (var i = 0; i < stripeDue; i++)
                {
                    (Sale sale, PurchaseError PurchaseError) x = await CreateSale(productItem, 1, orderForChargingProduct);

                    // Only errors overwrite purchaseError, so a later successful sale cannot reset
                    // an earlier failure. The sale is still added, but the list is dropped at the
                    // end when an error was kept.
                    if (x.PurchaseError != PurchaseError.NoError)
                        purchaseError = x.PurchaseError;

                    sales.Add(x.sale);
                }
            }
            else
            {
                (Sale sale, PurchaseError PurchaseError) x = await CreateSale(productItem, 1, orderForChargingProduct);
                purchaseError = x.PurchaseError;
                sales.Add(x.sale);
            }

            // Same address lookup and summing as the cart variant. The order is built only when no
            // sale reported an error.
            if (purchaseError == PurchaseError.NoError)
            {
                Order order = new Order(_webApi?.Session?.LoginData?.Addresses?.FirstOrDefault(a => a.Type == AddressTypes.Email)?.Ident, null)
                {
                    NumberOfProducts = sales.Count,
                    Sales = sales,
                    TotalAmount = sales.Sum(s => s.TotalAmount)
                };

                return (order, PurchaseError.NoError);
            }
            else
            {
                return (null, purchaseError);
            }
        }

        /// <summary>
        /// Builds a Sale for one product item. It gathers passengers, priced product, tariff,
        /// start, destination and via stations, queries operative availability and maps the result
        /// into the sale. It then adds parameters that depend on article type and application
        /// ident, and sends the sale to ValidateSaleAsync. A missing start or destination station
        /// returns (null, error) before any web availability call. A failed availability call also
        /// returns (null, error). Otherwise the tuple always carries NoError, because the
        /// validation call's result is not inspected here.
        /// </summary>
        private async Task<(Sale, PurchaseError)> CreateSale(ProductItem productItem, uint shoppingCartPosition, bool orderForChargingProduct)
        {
            // Product parameters are read from the shared parameter state, keyed by the item's
            // GattungId. The sale therefore reflects whatever the user selected there at the
            // moment of the call.
            IProductParameterState productParameterState = Mvx.Resolve<IProductParameterState>();

            // Passenger parameters come first from the TL lookup. The city lookup, which also
            // needs the city tariff id, is used only when the TL lookup returns null.
            PassengerParameter passengerParameter = productParameterState.GetPassengerTLProductParameter(productItem.GattungId);
            if (passengerParameter == null)
            {
                passengerParameter = productParameterState.GetPassengerCityProductParameter(productItem.GattungId, productItem.CityTariffId);
            }

            // Values stored on the product item take precedence over the ones held in the
            // parameter state.
            BeginParameter beginParameter = productItem.BeginParameter ?? productParameterState.GetBeginTLProductParameter(productItem.GattungId);
            ValidityParameter validityParameter = productItem.ValidityParameter ?? productParameterState.GetValidityParameter(productItem.GattungId);

            // Charging-product sales override this start with null below, so only ordinary sales
            // send a begin to the availability request.
            DateTime? startDateTime = beginParameter?.Begin;
            DateTime endDateTime;
            List<PassengerModel> passengers;
            // Charging products carry no passengers and no start time. Their end comes from the
            // DateTimeHelper key value instead of the validity parameter.
            if (orderForChargingProduct)
            {
                endDateTime = DateTimeHelper.GetKeyValueForShortDateAndTime();
                passengers = new List<PassengerModel>();
                startDateTime = null;
            }
            else
            {
                // For a normal ticket the end is the last tick of the day following Begin minus
                // one tick. For example, a Begin at midnight yields 23:59:59.9999999 of the same
                // day. Other article types use the validity parameter's End as is.
                endDateTime = productItem.ArticleType == ArticleType.Ticketing_TICKET_NORMAL ? validityParameter.Begin.AddDays(1).AddTicks(-1) : validityParameter.End;

                ProductPresentationBeginParameterRepository beginParameterRepository = new ProductPresentationBeginParameterRepository();

                passengers = new List<PassengerModel>();

                // Builds one PassengerModel per passenger in the current passenger list, keeping
                // list order. The booked-passenger step below depends on that order.
                foreach (PassengerModel passenger in passengerParameter.CurrentPassengerList.GetPassengerList())
                {
                    // Basic is sent as Adult. The assignment sets Type on the enumerated passenger
                    // object itself, not only on the new model.
                    if (passenger.Type == PassengerTypes.Basic)
                        passenger.Type = PassengerTypes.Adult;

                    List<PassengerModel.PassengerAssignment> passengerAssignments = new List<PassengerModel.PassengerAssignment>();

                    // When the parameter has current advantages, every passenger gets all of them
                    // and per-passenger free tariff ids are ignored. Otherwise each passenger's
                    // own AssignedFreeTariffIds are resolved through GetAdvantage. Ids that
                    // resolve to null are skipped in both branches.
                    if (passengerParameter.CurrentAdvantages?.Count > 0)
                    {
                        foreach (Advantage advantage in passengerParameter.CurrentAdvantages)
                        {
                            if (advantage != null)
                            {
                                passengerAssignments.Add(new PassengerModel.PassengerAssignment()
                                {
                                    Ident = advantage.Ident,
                                    CategorySetId = advantage.AdvantageCategorySetId
                                });
                            }
                        }
                    }
                    else if (passenger != null && passenger.AssignedFreeTariffIds?.Any() == true)
                    {
                        foreach (string assignmentIdent in passenger.AssignedFreeTariffIds)
                        {
                            Advantage advantage = passengerParameter.GetAdvantage(assignmentIdent);

                            if (advantage != null)
                            {
                                passengerAssignments.Add(new PassengerModel.PassengerAssignment()
                                {
                                    Ident = advantage.Ident,
                                    CategorySetId = advantage.AdvantageCategorySetId
                                });
                            }
                        }
                    }

                    // The second constructor argument is passed as null. The ages are copied
                    // separately because the constructor does not take them.
                    PassengerModel passengerModel = new PassengerModel(
                        passenger.Type,
                        null,
                        passenger.Multiplier,
                        btwTariffZones: passenger.BtwName,
                        assignedAdvantages: passengerAssignments);
                    passengerModel.AgeFrom = passenger.AgeFrom;
                    passengerModel.AgeTo = passenger.AgeTo;

                    beginParameterRepository.SaveAsync(beginParameter, 0);

                    passengers.Add(passengerModel);
                }

                // When a booked user passenger exists for this product, it replaces the first
                // passenger built above. The first entry is removed and the booked passenger is
                // appended at the end. With passengers A, B this gives B, Booked. RemoveAt(0)
                // requires at least one passenger in the list.
                if (productParameterState.GetPassengerUserProductParameter(productItem.GattungId) is
                    var ppBookedPassenger && ppBookedPassenger.PassengerUserModel != null)
                {
                    passengers.RemoveAt(0);

                    // The booked passenger always has multiplier 1 and exactly one advantage
                    // assignment, built from the user model's advantage ident and category set.
                    PassengerModel passengerModel = new PassengerModel(
                        PassengerTypes.BookedPassenger,
                        null,
                        1,
                        btwTariffZones: ppBookedPassenger.PassengerUserModel.TariffzonesBtw,
                        assignedAdvantages: new List<PassengerModel.PassengerAssignment>()
                        {
                            new PassengerModel.PassengerAssignment()
                            {
                                Ident = ppBookedPassenger.PassengerUserModel.AdvantageIdentGab,
                                CategorySetId =
                                    ppBookedPassenger.PassengerUserModel.AdvantageCategorySetIdentGab
                            }
                        });
                    passengerModel.AgeFrom = ppBookedPassenger.PassengerUserModel.AgeFrom;
                    passengerModel.AgeTo = ppBookedPassenger.PassengerUserModel.AgeTo;

                    passengers.Add(passengerModel);
                }
            }

            // canBeStored is filled by the helper's out parameter and passed through to the
            // availability request. The helper's return value is not used.
            ParameterHelper.TryToGetCanBeStoredState(productItem, out string canBeStored);

            // A priced product already stored on the item is used directly. Only when it is
            // missing is one fetched from the product relations of the item's variant ids.
            PricedProduct pricedProduct = productItem.PricedProduct;
            if (pricedProduct == null)
            {
                // The fetched candidates are matched on GattungId and price level. TxIdent is
                // compared only when the item has one, so a blank TxIdent accepts any relation. No
                // match, or no content, leaves pricedProduct null, which skips the whole
                // sale-building block below.
                pricedProduct = WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>.Create(await _webApi.GetPriceFromProductRelationsAsync(productItem.ProductVariantIds)).Content?.FirstOrDefault(pp => pp.IdentExternal == productItem.GattungId && pp.Price.PriceLevelIdent == productItem.PriceLevelId && (string.IsNullOrWhiteSpace(productItem.TxIdent) || pp.Relation.TxIdent == productItem.TxIdent));
            }

            var pptRepo = new ProductPresentationTariffRepository();
            var ptRepo = new ProductTariffRepository();
            // The tariff relation links the item's tariff to a pool tariff. When a relation
            // exists, the pool tariff is reloaded by id from the repository and replaces the
            // relation's own copy. Without a relation ppTariff stays null.
            PptPoolTariffRelation relation = await pptRepo.GetTariffRelationAsync(productItem.TariffId);
            ProductPresentationTariff ppTariff = relation?.PoolTariff;
            if (relation != null)
            {
                ppTariff = await pptRepo.GetTariffAsync(relation?.PoolTariffId);
            }
            
            // The product-level start parameter is tried first. The fallback also uses the price
            // level id.
            var startParameter = productParameterState.GetStartProductParameter(productItem.GattungId);

            if (startParameter == null)
            {
                startParameter = productParameterState.GetStartParameter(productItem.GattungId, productItem.PriceLevelId);
            }

            var destParameter = productParameterState.GetDestProductParameter(productItem.GattungId);

            // Start is checked before destination, so when both stations are missing the start
            // error is the one reported.
            if (startParameter?.Station == null)
            {
                return (null, PurchaseError.TariffNotValidForStartStation);
            }

            if (destParameter?.Station == null)
            {
                return (null, PurchaseError.TariffNotValidForDestStation);
            }

            // Reads the current user account and derives phone values, with a fixed prefix when no
            // account is loaded and an empty number when the account has none.
            IUserManager userManager = Mvx.Resolve<IUserManager>();
            var currentCustomerAccount = await userManager.GetCurrentUser();
            string phoneNoPrefix = currentCustomerAccount != null ? currentCustomerAccount.PhoneCountryCode : "+49";
            string phoneNo = currentCustomerAccount?.PhoneNo ?? "";

            // Via ids are collected from the via parameters and, for the partial-network tariff,
            // from web tariff points. A normal tariff without via support clears them again later.
            List<ViaStationId> viaIds = new List<ViaStationId>();

            // For each via parameter the priced product's via relation decides the id. Without a
            // tariff zone, a station id is added only when one of the via texts equals the
            // parameter title. With a tariff zone or charging area, their idents are added as zone
            // and point ids.
            foreach (var viaParameter in productParameterState.GetViaParameters(productItem.GattungId))
            {
                // This keeps the item's own priced product when it has one and falls back to the
                // one fetched above.
                var viaPricedProduct = productItem.PricedProduct ?? pricedProduct;
                var tariffZone = viaPricedProduct.Relation.Via.Tariffzone;
                var chargingArea = viaPricedProduct.Relation.ViaChargingArea;

                if (tariffZone == null && (viaPricedProduct.SpatialValidityText == viaParameter.Title ||
                                           viaPricedProduct.Relation.ViaText?.DisplayText == viaParameter.Title ||
                                           viaPricedProduct.Relation.ViaText?.ViaText == viaParameter.Title))
                {
                    viaIds.Add(new ViaStationId()
                    {
                        TariffPointId = viaPricedProduct.Relation.Via.Station.Ident,
                    });
                }
                else if (tariffZone != null || chargingArea != null)
                {
                    viaIds.Add(new ViaStationId()
                    {
                        TariffZoneId = tariffZone?.Ident,
                        TariffPointId = chargingArea?.Ident,
                    });
                }
            }

            // The partial-network lookup runs only when the pool has tariff points loaded.
            var tariffPoints = _pool.TariffPoints?.Contents;

            if (tariffPoints != null)
            {
                // The tariff is identified by its ProductParameterReference string. Only that
                // reference triggers this extra lookup of tariff points along the
                // start-to-destination relation.
                if (ppTariff?.ProductParameterReference != null && ppTariff.ProductParameterReference == "ProductParameter_PartialNetworkSimple")
                {
                    // Direction is the destination IFOPT followed by the numeric direction plus
                    // one, for example direction 0 gives "<ifopt>:1".
                    var apiTariffPoints = await _webApi.GetTariffPointsByTariffRelationAsync(new TariffPointRelationDomainModel()
                    {
                        Station = startParameter?.Station?.Ifopt,
                        Direction = $"{destParameter?.Station?.Ifopt}:{(int)destParameter?.Direction + 1}",
                    });

                    // Only returned tariff points whose station matches an assigned
                    // partial-network station by country, municipality and stop are added as via
                    // ids. Points without a station are skipped.
                    var assignedStationsIfopt = await pptRepo.FetchAssignedPartialNetworkStationsAsync();
                    foreach (var t in apiTariffPoints.Content.Where(tp => IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station?.Ifopt, assignedStationsIfopt)))
                    {
                        if (t.Station != null)
                            viaIds.Add(new ViaStationId
                            {
                                TariffPointId = t.Station.Ident
                            });
                    }
                }
            }

            TariffPoint startTariffPoint = tariffPoints?.FirstOrDefault(tp => tp.Station.Ident == startParameter?.Station?.Ident && tp.Tariffzone?.Ident == startParameter?.Station?.Zone);

            TariffPoint destTariffPoint = tariffPoints?.FirstOrDefault(tp => tp.Station?.Ident == destParameter?.Station?.Ident && tp.Tariffzone?.Ident == destParameter?.Station?.Zone);

            var stationRepository = new ProductPresentationStationRepository();
            // The repository resolves the full station records for the start and destination
            // parameters. Their tariff zones are then searched for the zone the user picked.
            var startStation = startParameter != null ? await stationRepository.FetchTariffPointAsync(startParameter.Station, startParameter.StationWithWildcard) : null;
            var destStation = destParameter != null ? await stationRepository.FetchTariffPointAsync(destParameter.Station, destParameter.StationWithWildcard) : null;

            // A null zone here means the chosen zone is not among the station's zones. For a
            // normal tariff that triggers the previous-tariff-point lookup below.
            var startTariffZone = startStation?.TariffZones?.FirstOrDefault(tz => tz.Ident == startParameter?.Station?.Zone);
            var destTariffZone = destStation?.TariffZones?.FirstOrDefault(tz => tz.Ident == destParameter?.Station?.Zone);

            TariffPoint TariffPointPrevStart = null;
            TariffPoint TariffPointPrevDest = null;

            Sale sale = null;

            // Everything that fills the sale happens only when a priced product was found.
            // Otherwise sale stays null past this block.
            if (pricedProduct != null)
            {
                ProductPresentationTariff matchingTariff = ppTariff;

                // matchingTariff is replaced only by a fetched tariff whose id equals the item's
                // tariff and whose Version equals this timestamp, taken once before the loop.
                DateTime possibleTariffVersion = DateTime.UtcNow;
                var possibleTariffs = await ptRepo.FetchTariffVersionForDateAsync(productItem.TariffId, productItem.ValidityParameter?.Begin ?? DateTime.UtcNow);
                foreach (var tariff in possibleTariffs)
                {
                    if (tariff.Id == productItem.TariffId && tariff.Version == possibleTariffVersion)
                        matchingTariff = tariff;
                }
                
                string startTariffZoneId;
                string destTariffZoneId;
                string startStationId;
                string destStationId;

                // The pattern match uses the relation's pool tariff when a relation exists and
                // ppTariff otherwise. A null value falls to the default case.
                switch (relation != null ? relation.PoolTariff : ppTariff)
                {
                    case ProductPresentationTariffNormal tariffNormal:

                        // A normal tariff without via support sends no via stations, including any
                        // added from the partial-network lookup.
                        if (tariffNormal.HasVia == false)
                        {
                            viaIds.Clear();
                        }

                        // For a normal tariff, station and zone idents come from its strict in/out
                        // rules rather than from the user's parameters. Missing rules give null
                        // idents.
                        startStationId = tariffNormal.StrictInOutRules?.StartOrAreaStation?.Ident;
                        destStationId = tariffNormal.StrictInOutRules?.DestStation?.Ident;
                        startTariffZoneId = tariffNormal.StrictInOutRules?.StartOrAreaTariffZone?.Ident;
                        destTariffZoneId = tariffNormal.StrictInOutRules?.DestTariffZone?.Ident;

                        // When the user's start zone is not one of the start station's zones, the
                        // web tariff points of the strict start station are fetched. The first
                        // point matching by station, zone or additional zone is kept as the
                        // previous start point. The repeated condition only re-checks that match,
                        // so a null result leaves TariffPointPrevStart null.
                        if (startTariffZone == null)
                        {
                            var prevStartTariffPoints = await _webApi.GetTariffPointsAsync(startStationId);
                            var prevStartTariffPoint = prevStartTariffPoints.Content.FirstOrDefault(tp => tp.Station?.Ident == startStationId || tp.Tariffzone?.Ident == startTariffZoneId || (tp.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == startTariffZoneId) != null));
                            if (prevStartTariffPoint?.Station?.Ident == startStationId || prevStartTariffPoint?.Tariffzone?.Ident == startTariffZoneId || (prevStartTariffPoint?.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == startTariffZoneId) != null))
                            {
                                TariffPointPrevStart = prevStartTariffPoint;
                            }
                        }

                        // The same lookup as for the start, applied to the destination's strict
                        // station and zone.
                        if (destTariffZone == null)
                        {
                            var prevDestTariffPoints = await _webApi.GetTariffPointsAsync(destStationId);
                            var prevDestTariffPoint = prevDestTariffPoints.Content.FirstOrDefault(tp => tp.Station?.Ident == destStationId || tp.Tariffzone?.Ident == destTariffZoneId || (tp.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == destTariffZoneId) != null));
                            if (prevDestTariffPoint?.Station?.Ident == destStationId || prevDestTariffPoint?.Tariffzone?.Ident == destTariffZoneId || (prevDestTariffPoint?.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == destTariffZoneId) != null))
                            {
                                TariffPointPrevDest = prevDestTariffPoint;
                            }
                        }

                        break;
                    default:
                        {
                            // Other tariffs take station and zone idents straight from the user's
                            // start and destination parameters.
                            startStationId = startParameter?.Station?.Ident;
                            destStationId = destParameter?.Station?.Ident;
                            startTariffZoneId = startParameter?.Station?.Zone;
                            destTariffZoneId = destParameter?.Station?.Zone;
                            break;
                        }
                }

                // Requests operative availability for this one product variant with the collected
                // stations, zones, vias and period. Both the customer and the representative
                // customer are the selected user. Normal tickets are marked as purchasable
                // anytime. When no previous destination point was found, a normal ticket sends the
                // resolved destination station instead.
                var response = await _webApi.GetOperativeAvailabilityIdentsAsync(
                   ascendingFilter: beginParameter?.AscendingFilter,
                   begin: startDateTime,
                   calculationDescription: productItem.CalculationDescription,
                   customerIdent: userManager.SelectedUserIdent,
                   destStationIdent: destStationId,
                   end: endDateTime,
                   isLongestValidityPermitted: false,
                   isPurchasableAnytime: productItem.ArticleType == ArticleType.Ticketing_TICKET_NORMAL,
                   isPurchasableDateTimeWithOldTariffsLimited: productItem.IsPurchasableDateTimeWithOldTariffsLimited,
                   passengerRestrictionOption: null,
                   productVariantIdents: new List<string>() { pricedProduct.Variant.Ident },
                   representativeCustomerIdent: userManager.SelectedUserIdent,
                   ruleLevel: productItem.RuleLevel,
                   startStationIdent: startStationId,
                   viaStations: viaIds,
                   validationType: ParameterHelper.TryToGetKeyValueForValidationType(out string validationType) ? validationType : null,
                   canBeStored: canBeStored,
                   startTariffZoneIdent: startTariffZoneId,
                   destTariffZoneIdent: destTariffZoneId,
                   tariffPointPrevStart: TariffPointPrevStart,
                   tariffPointPrevDest: TariffPointPrevDest != null ? TariffPointPrevDest : productItem.ArticleType == ArticleType.Ticketing_TICKET_NORMAL ? destStation : null);

                // Any error ends the sale with OperativeAvailabilityIdentsFailed, except an
                // invalid mobile phone number when the validation type is "NetworkStateBased".
                // That combination falls through with whatever content the response has.
                if (response.ErrorCode != VasWebApiError.NoError)
                {
                    if (response.ErrorCode == VasWebApiError.InvalidMobilePhoneNo && validationType == "NetworkStateBased") { }
                    else

                        return (null, PurchaseError.OperativeAvailabilityIdentsFailed);
                }

                // Only the first availability item is used. A null item leaves all validity-area
                // values on the sale null.
                OperativeAvailabilityItem oai = response.Content?.FirstOrDefault();

                // Cached pre-selling rules are narrowed to those whose relation names this item's
                // tariff at the timestamp version taken above. No cache entry gives null, which
                // the loop below treats as an empty list.
                List<PreSellingRules> preSellingRules = MemoryCacheHandler.Get<List<PreSellingRules>>(MemoryConstants.CURRENT_PRE_SELLING_RULES_CACHE_KEY)?
                                        .Where(t => t.Relation.TariffDesignators?.FirstOrDefault(t => t.Id == productItem.TariffId && t.Version == possibleTariffVersion) != null).ToList();

                // The earliest NotAllowedFrom among the filtered rules becomes the one test date
                // checked against every rule's window.
                DateTime? lastPreSellingRuleMatchingDate = GetSmallestDateWithinRuleApplies(preSellingRules);

                bool matchingPreSellingRuleFound = false;

                foreach (PreSellingRules rule in preSellingRules ?? new List<PreSellingRules>())
                {
                    DateTime preSellingRuleDate = DateTime.Now;

                    if (lastPreSellingRuleMatchingDate != null)
                    {
                        // The nullable minimum date is formatted and parsed back through
                        // DateTimeHelper into the non-nullable local. Without any rules the local
                        // keeps the current time.
                        DateTimeHelper.TryParse(lastPreSellingRuleMatchingDate.ToString(), out preSellingRuleDate);
                    }

                    // A rule matches when the test date lies within its inclusive NotAllowedFrom
                    // to NotAllowedTo window. The first match ends the loop.
                    if (preSellingRuleDate >= rule.NotAllowedFrom && preSellingRuleDate <= rule.NotAllowedTo)
                    {
                        matchingPreSellingRuleFound = true;
                        break;
                    }
                }

                bool isGSigmaBtw = false;

                // The general validity area is preferred. The BTW variant is used only when the
                // general one is null.
                ValidityArea va = oai?.ValidityArea ?? oai?.ValidityAreaBTW;

                if (ppTariff is ProductPresentationTariffNormal ppNormal)
                {
                    // Both GSigma flags on the sale take this one value. It is true only for a
                    // normal tariff whose supported relation constellation is GSigmaMulticity.
                    isGSigmaBtw = ppNormal.SupportedProductRelationConstellation == SupportedProductRelationConstellations.GSigmaMulticity;
                }

                // useFirstTariffzone is set when the relation's tariff short ident is one of these
                // entries.
                string[] useFirstTariffzoneTariffs = { "ULO", "TLO" };

                // Zone lists take the strict or user zone when the station parameter carries a
                // zone, and otherwise GetStationZones derives them. Station names come from the
                // resolved station when a station id was set, else from the parameter. A zero
                // maximum distance or train-change count is sent as null, as is a value not
                // flagged as specified. TravelDirection "Way" gives passengerTrainSelection
                // "Disabled" and a null travelDirection, while any other direction gives
                // "Undefined" for both.
                sale = new Sale(productItemIdent: productItem.Ident,
                                     amountModeSeatRestriction: AmountModeSeatRestriction.Ignore,
                                     amountModeStatus: AmountModeStatus.DisplayedAmount,
                                     begin: va?.ValidityPeriod?.Begin,
                                     destinationStationIdent: destStationId ?? destParameter?.Station?.Ident,
                                     destinationStationName: destStationId != null ? destStation?.StationName : destParameter?.Station?.Name,
                                     destinationZoneIds: destParameter?.Station?.Zone != null ? new List<string>() { destTariffZoneId ?? destParameter?.Station?.Zone } : GetStationZones(destStationId, destParameter),
                                     end: va?.ValidityPeriod?.End,
                                     isFeeTariff: oai?.IsFeeTariff,
                                     isGSigmaMulticity: isGSigmaBtw,
                                     isGSigmaBtw: isGSigmaBtw,
                                     isReturnAllowed: va?.IsReturnAllowed,
                                     isSeasonTicketPrintoutDisabled: pricedProduct.Variant.IsSeasonTicketPrintoutDisabled,
                                     maxOrigDestDistance: oai?.ValidityArea.MaxOrigDestDistance == 0 ? null : oai?.ValidityArea.MaxOrigDestDistanceSpecified == true ? oai.ValidityArea.MaxOrigDestDistance : null,
                                     maxTrainChanges: oai?.ValidityArea.MaxTrainChanges == 0 ? null : oai?.ValidityArea.MaxTrainChangesSpecified == true ? oai.ValidityArea.MaxTrainChanges : null,
                                     passengerTrainSelection: ppTariff.TravelDirection != "Way" ? "Undefined" : "Disabled",
                                     primaryArticleRestrictionValue: va?.PrimaryArticleRestrictionValue,
                                     primaryArticleRestrictionType: va?.PrimaryArticleRestrictionType,
                                     relation: productItem.Relation,
                                     shoppingCartPosition: shoppingCartPosition,
                                     source: productItem.Source,
                                     startStationIdent: startStationId ?? startParameter?.Station?.Ident,
                                     startStationName: startStationId != null ? startStation?.StationName : startParameter?.Station?.Name,
                                     startTariffZoneIds: startParameter?.Station?.Zone != null ? new List<string>() { startTariffZoneId ?? startParameter?.Station?.Zone } : GetStationZones(startStationId, startParameter),
                                     stationPeriodType: va?.StationPeriodType,
                                     stationValidityType: va?.StationValidityType,
                                     travelDirection: ppTariff.TravelDirection != "Way" ? "Undefined" : null,
                                     underageType: pricedProduct.Variant.UnderageType.ToString(),
                                     useFirstTariffzone: useFirstTariffzoneTariffs.Any(tariff => tariff == productItem.Relation.Tariff.ShortIdent),
                                     validationType: ParameterHelper.TryToGetKeyValueForValidationType(out string validationTypeValue) ? validationTypeValue : null,
                                     version: productItem.Version,
                                     viaStationIdents: viaIds)
                {
                    // The initializer runs after the constructor, so the passengers and mapped
                    // product parameters set here are the lists the later steps append to.
                    AdditionalArticleRestrictionValue = va?.AdditionalArticleRestrictionValue,
                    AdditionalArticleRestrictionType = va?.AdditionalArticleRestrictionType,
                    AreaDesignation = va?.AreaDesignation,
                    AmountSeatRestrictionId = response?.Content.FirstOrDefault()?.ValidityArea.AmountSeatRestrictionId,
                    IsFirstClassRestrictionLifted = va?.IsFirstClassRestrictionLifted,
                    Passengers = passengers,
                    ProductParameters = MapProductParameters(productItem),
                    SecondaryArticleRestrictionValue = va?.SecondaryArticleRestrictionValue,
                    SecondaryArticleRestrictionType = va?.SecondaryArticleRestrictionType,
                    TotalAmount = pricedProduct.Price.Amount
                };

                // Via begin and end stations are copied only when the priced relation has a via,
                // and each one only when its relation end is present.
                if (pricedProduct.Relation.Via != null)
                {
                    if (pricedProduct.Relation.Begin != null)
                        sale.ViaBegin = pricedProduct.Relation.Begin.Station;

                    if (pricedProduct.Relation.End != null)
                        sale.ViaEnd = pricedProduct.Relation.End.Station;
                }

                // The season parameter is added only when it has a title. Its relabel text is the
                // display text of the variant season whose id equals the parameter's IdentString,
                // or null when none matches.
                if (productParameterState.GetTariffSeasonParameter(productItem.GattungId) is var tfp && tfp?.Title != null)
                {
                    var relableTfp = pricedProduct.Variant.Seasons?.Seasons?.FirstOrDefault(s => s.Id == tfp.IdentString);
                    sale.ProductParameters.Add(new ProductParameter
                    {
                        ReferencedParameter = tfp.ID,
                        Value = tfp.InternalValue,
                        RelableText = relableTfp?.DisplayText ?? null,
                        DisplayText = tfp.Title
                    });
                }

                // The year parameter repeats its title as relabel text and carries a fixed
                // priority value.
                if (productParameterState.GetTariffYearParameter(productItem.GattungId) is var tfy && tfy?.Title != null)
                {
                    sale.ProductParameters.Add(new ProductParameter
                    {
                        ReferencedParameter = tfy.ID,
                        Value = tfy.InternalValue,
                        DisplayText = tfy.Title,
                        RelableText = tfy.Title,
                        DisplayursePriority = 10000
                    });
                }

                if (productParameterState.GetTariffTariffParameter(productItem.GattungId) is var tft && tft?.Title != null)
                {
                    sale.ProductParameters.Add(new ProductParameter
                    {
                        ReferencedParameter = tft.ID,
                        Value = tft.InternalValue,
                        DisplayText = tft.Title,
                        RelableText = tft.Title
                    });
                }

                if (productParameterState.GetSelectionListParameter(productItem.GattungId, 0) is var slp && slp?.Title != null)
                {
                    sale.ProductParameters.Add(new ProductParameter
                    {
                        ReferencedParameter = slp.ID,
                        Value = slp.InternalValue,
                        DisplayText = slp.Title,
                        RelableText = slp.Title
                    });
                }

                // The format and its key value are derived from the item and the passenger count.
                // The format parameter is added only when the format is non-blank, with the key
                // value as its reference.
                ParameterHelper.TryToGetProductFormat(productItem, passengers.Count, out string productFormat);
                ParameterHelper.TryToGetProductFormatKeyValue(productItem, passengers.Count, out string productFormatKeyValue);

                if (!string.IsNullOrWhiteSpace(productFormat))
                {
                    sale.ProductParameters.Add(new ProductParameter
                    {
                        ReferencedParameter = productFormatKeyValue,
                        Value = productFormat,
                        DisplayText = "",
                        RelableText = productFormat,
                        Type = "SelectionListParameter"
                    });
                }

                // Every sale built here gets the reservation validity parameter with value
                // "Undefined".
                sale.ProductParameters.Add(new ProductParameter
                {
                    ReferencedParameter = KeyValuesConstants.RESERVATION_TYPE_VALIDITY,
                    Value = "Undefined",
                    DisplayText = "",
                    RelableText = "Undefined"
                });

                // When a reference via parameter exists, each via parameter is added under the
                // reference's id. NameShort and Title are changed in place on the parameters from
                // the state. The title gains the via zone's display text unless the via is flagged
                // useless or has no zone text.
                if (productParameterState.GetReferenceViaParameter(productItem.GattungId) is var refVia && refVia != null)
                {
                    foreach (ViaParameter viaParameter in productParameterState.GetViaParameters(productItem.GattungId))
                    {
                        viaParameter.NameShort = pricedProduct.Relation.Via.Tariffzone?.Ident;
                        viaParameter.Title += (viaParameter.IsUselessVia == true || pricedProduct.Relation.Via.Tariffzone?.DisplayText == null) ? "" : " " + pricedProduct.Relation.Via.Tariffzone?.DisplayText;

                        sale.ProductParameters.Add(new ProductParameter
                        {
                            ReferencedParameter = refVia.ID,
                            Value = viaParameter.InternalValue,
                            DisplayText = viaParameter.Title,
                            RelableText = viaParameter.Title,
                            Type = "ReferenceViaParameter"
                        });
                    }
                }

                // The validity parameter is attached as an id/value pair, not as a product
                // parameter.
                if (productParameterState.GetValidityParameter(productItem.GattungId) is var tp && tp != null)
                {
                    sale.ValidityParameter = new KeyValuePair<string, string>(tp.ID, tp.InternalValue);
                }

                // The fare is looked up only for items that carry their own priced product.
                if (productItem.PricedProduct != null)
                {
                    var matchingPriceLevels = ppTariff?.GetListOfMatchingPriceLevels(productItem.PriceLevelId);

                    // With a via tariff zone the item's own priced product is used. Otherwise the
                    // first pool product with the same GattungId and a price whose level is blank,
                    // equal to the item's, or shares the item's matching price levels is picked.
                    // The item's own product and then pricedProduct are the fallbacks.
                    var product = pricedProduct.Relation?.Via?.Tariffzone != null ? productItem.PricedProduct :
                            _pool.PricedProducts?.Contents?.FirstOrDefault(p => p.IdentExternal == productItem.GattungId && p.Price != null && (string.IsNullOrWhiteSpace(p.Price.PriceLevelIdent) || p.Price.PriceLevelIdent == productItem.PriceLevelId || (matchingPriceLevels.Contains(productItem.PriceLevelId) && matchingPriceLevels.Contains(p.Price.PriceLevelIdent))))
                            ?? productItem.PricedProduct ?? pricedProduct;

                    if (product?.Price?.PriceLevelIdent != null)
                    {
                        PriceLevel priceLevel = null;
                        ProductPresentationPriceLevelRepository productPresentationPriceLevelRepository = new ProductPresentationPriceLevelRepository();
                        // The price level is fetched by the item's own priced product's level id,
                        // not by the chosen product's. The first result supplies the fare.
                        if (productPresentationPriceLevelRepository.FetchPriceLevelByIdAsync(productItem.PricedProduct.Price.PriceLevelIdent) is var task && task != null)
                        {
                            var result = await task;
                            priceLevel = result.FirstOrDefault();
                        }

                        // The fare is set only when the chosen product belongs to the same
                        // GattungId as the item.
                        if (priceLevel?.Fare != null && product.IdentExternal == productItem.GattungId)
                        {
                            sale.Fare = priceLevel.Fare;
                        }
                    }
                }

                // A reservation option ident on the item is added as a reservation option sale.
                if (productItem.OptionIdent != null)
                    sale.ReservationOptionSales.Add(productItem.OptionIdent);

                // A main product ident links this sale to a main item through a quotation ident.
                // When the ident points at the item itself, its article type decides the main
                // item: main ticket types are their own main item, and a compulsory reservation
                // uses the first main-type item in the first shopping cart. Other types get no
                // link.
                if (productItem.MainProductIdent != null)
                {
                    ProductItem mainProductItem = null;

                    if (productItem.MainProductIdent == productItem.Ident)
                    {
                        switch (productItem.ArticleType)
                        {
                            case ArticleType.Ticketing_SEATRESERVATION_FREE:
                            case ArticleType.Ticketing_TICKET_SEASON:
                            case ArticleType.Ticketing_TICKET_NORMAL:
                            case ArticleType.Ticketing_AGENDA:
                                mainProductItem = productItem;
                                break;

                            case ArticleType.Ticketing_SEATRESERVATION_COMPULSORY:

                                var shopping = Mvx.Resolve<IShoppingCartManager>();

                                mainProductItem = shopping.ShoppingCarts[0].ShoppingCartItems.Where(i => i.ProductItem.ArticleType == ArticleType.Ticketing_SEATRESERVATION_FREE || i.ProductItem.ArticleType == ArticleType.Ticketing_TICKET_SEASON || i.ProductItem.ArticleType == ArticleType.Ticketing_TICKET_NORMAL || i.ProductItem.ArticleType == ArticleType.Ticketing_AGENDA)
                                                                .Select(s => s.ProductItem)
                                                                .FirstOrDefault();
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        // A main ident that differs from the item's own ident is resolved through
                        // the product item factory.
                        mainProductItem = Mvx.Resolve<IProductItemFactory>().GetProductItem(productItem.MainProductIdent);
                    }

                    // The quotation ident pairs the main item's Ident with this item's GattungId.
                    // No link is added when no main item was found.
                    if (mainProductItem != null)
                    {
                        QuotationIdent quotationIdent = new QuotationIdent()
                        {
                            Ident = mainProductItem.Ident,
                            ParameterIdent = productItem.GattungId,
                        };

                        sale.QuotationIdents.Add(quotationIdent);
                    }
                }
            }

            // Free seat reservations copy every tariff key/value of the item's own priced product
            // into the sale. The supplement value is parsed with German number formatting and
            // added to the total. For example, a total of 10 plus a supplement of "2,50" gives
            // 12.50. A value that does not parse leaves the total unchanged, and a null total
            // starts from 0.
            if (productItem.ArticleType == ArticleType.Ticketing_SEATRESERVATION_FREE)
            {
                decimal totalAmount = sale.TotalAmount ?? 0;

                if (productItem.PricedProduct?.Price?.TariffKeyValue?.Any() == true)
                {
                    foreach (var keyValue in productItem.PricedProduct.Price.TariffKeyValue)
                    {
                        sale.ProductParameters.Add(new ProductParameter()
                        {
                            ReferencedParameter = keyValue.Key,
                            Value = keyValue.Value,
                        });

                        if (keyValue.Key == KeyValuesConstants.SUPPLEMENT && decimal.TryParse(keyValue.Value, NumberStyles.Currency, CultureInfo.CreateSpecificCulture("de-DE"), out decimal supplement))
                        {
                            totalAmount += supplement;
                        }
                    }
                }

                sale.TotalAmount = totalAmount;
            }

            // Compulsory seat reservations apply the same key/value copy and supplement addition
            // as free ones.
            if (productItem.ArticleType == ArticleType.Ticketing_SEATRESERVATION_COMPULSORY)
            {
                decimal totalAmount = sale.TotalAmount ?? 0;

                if (productItem.PricedProduct?.Price?.TariffKeyValue?.Any() == true)
                {
                    foreach (var keyValue in productItem.PricedProduct.Price.TariffKeyValue)
                    {
                        sale.ProductParameters.Add(new ProductParameter()
                        {
                            ReferencedParameter = keyValue.Key,
                            Value = keyValue.Value,
                        });

                        if (keyValue.Key == KeyValuesConstants.SUPPLEMENT && decimal.TryParse(keyValue.Value, NumberStyles.Currency, CultureInfo.CreateSpecificCulture("de-DE"), out decimal supplement))
                        {
                            totalAmount += supplement;
                        }
                    }
                }
                sale.TotalAmount = totalAmount;
            }

            // Agenda sales clear the age range of the first passenger and the underage type, so
            // this step needs at least one passenger.
            if (productItem.ArticleType == ArticleType.Ticketing_AGENDA)
            {
                sale.Passengers[0].AgeFrom = null;
                sale.Passengers[0].AgeTo = null;
                sale.UnderageType = null;
            }

            // Saving options are priced at zero here and later get the "UNDEFINED" relabel label.
            if (productItem.ArticleType == ArticleType.Ticketing_SAVING_OPTION)
            {
                sale.TotalAmount = 0;
            }

            // Application-specific parameters depend on process data held by the product options
            // service for each application ident.
            psd.BL.IProductOptionsService productOptionsService = Mvx.Resolve<psd.BL.IProductOptionsService>();

            // Each listed application ident adds its own marker and process data. Any other ident
            // adds OPTION_ORDER1 once.
            switch (productItem.ApplicationIdent)
            {
                case ApplicationIdents.ALIBI:

                    sale.ProductParameters.Add(new ProductParameter()
                    {
                        ReferencedParameter = KeyValuesConstants.ALIBI_ORDER1,
                        Value = KeyValuesConstants.ALIBI_ORDER1
                    });

                    // Each entry of the stored process data becomes one product parameter. Without
                    // process data only the marker parameter is added.
                    if (productOptionsService.HasProcessData(ApplicationIdents.ALIBI) is var alibiModel && alibiModel != null)
                    {
                        foreach (var pair in alibiModel)
                        {
                            sale.ProductParameters.Add(new ProductParameter()
                            {
                                ReferencedParameter = pair.Key,
                                Value = pair.Value
                            });
                        }
                    }

                    break;

                case ApplicationIdents.SUPER6:

                    sale.ProductParameters.Add(new ProductParameter()
                    {
                        ReferencedParameter = KeyValuesConstants.SUPER6_ORDER1,
                        Value = KeyValuesConstants.SUPER6_ORDER1
                    });

                    if (productOptionsService.HasProcessData(ApplicationIdents.SUPER6) is var super6Model && super6Model != null)
                    {
                        foreach (var pair in super6Model)
                        {
                            sale.ProductParameters.Add(new ProductParameter()
                            {
                                ReferencedParameter = pair.Key,
                                Value = pair.Value
                            });
                        }
                    }

                    break;

                // This applies only to items with a main product and only to the BISTUNDTWO
                // module. Each option adds three parameters: the exclusion with its option and
                // yes/no choice joined by a comma, the option's order flag, and the main sale
                // ident. Options not listed add nothing.
                case ApplicationIdents.REDUCING_CAPTAIN:

                    if (productItem.MainProductIdent != null)
                    {
                        switch (productItem.ModuleName)
                        {
                            case ModuleNames.BISTUNDTWO:

                                if (productOptionsService.HasProcessData(ApplicationIdents.REDUCING_CAPTAIN) is var b2Model && b2Model != null)
                                {
                                    // The yes/no constant follows the SelectedWithCase flag. The
                                    // same flag also picks the value of each option's order
                                    // parameter below.
                                    string selectedWithCase = b2Model.SelectedWithCase ? KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_SELECTED_YES : KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_SELECTED_NO;

                                    switch (b2Model.ProcessReducingCaptainOptionEnum)
                                    {
                                        case ProcessReducingCaptainOption.BieferViaLeipzig:

                                            sale.ProductParameters.Add(new ProductParameter()
                                            {
                                                ReferencedParameter = KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN,
                                                Value = KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_BIEFELD_LEIPZIG_POSSIBLE + "," + selectedWithCase
                                            });

                                            sale.ProductParameters.Add(new ProductParameter
                                            {
                                                ReferencedParameter = KeyValuesConstants.VALIDITY_FOR_REDUCING_CAPTAIN_BIEFELD_LEIPZIG_ORDER,
                                                Value = b2Model.SelectedWithCase ? KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_SELECTED_YES : KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_SELECTED_NO
                                            });

                                            sale.ProductParameters.Add(new ProductParameter
                                            {
                                                ReferencedParameter = KeyValuesConstants.VALIDITY_FOR_REDUCING_CAPTAIN_MAIN_SALE,
                                                Value = productItem.MainProductIdent
                                            });

                                            break;

                                        case ProcessReducingCaptainOption.BieferViaErfurt:

                                            sale.ProductParameters.Add(new ProductParameter()
                                            {
                                                ReferencedParameter = KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN,
                                                Value = KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_BIEFELD_ERFURT_POSSIBLE + "," + selectedWithCase
                                            });

                                            sale.ProductParameters.Add(new ProductParameter
                                            {
                                                ReferencedParameter = KeyValuesConstants.VALIDITY_FOR_REDUCING_CAPTAIN_BIEFELD_ERFURT_ORDER,
                                                Value = b2Model.SelectedWithCase ? KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_SELECTED_YES : KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_SELECTED_NO
                                            });

                                            sale.ProductParameters.Add(new ProductParameter
                                            {
                                                ReferencedParameter = KeyValuesConstants.VALIDITY_FOR_REDUCING_CAPTAIN_MAIN_SALE,
                                                Value = productItem.MainProductIdent
                                            });

                                            break;

                                        case ProcessReducingCaptainOption.Gera:

                                            sale.ProductParameters.Add(new ProductParameter()
                                            {
                                                ReferencedParameter = KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN,
                                                Value = KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_GERA + "," + selectedWithCase
                                            });

                                            sale.ProductParameters.Add(new ProductParameter
                                            {
                                                ReferencedParameter = KeyValuesConstants.VALIDITY_FOR_REDUCING_CAPTAIN_GERA_ORDER,
                                                Value = b2Model.SelectedWithCase ? KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_SELECTED_YES : KeyValuesConstants.EXCLUSION_FOR_REDUCING_CAPTAIN_SELECTED_NO
                                            });

                                            sale.ProductParameters.Add(new ProductParameter
                                            {
                                                ReferencedParameter = KeyValuesConstants.VALIDITY_FOR_REDUCING_CAPTAIN_MAIN_SALE,
                                                Value = productItem.MainProductIdent
                                            });

                                            break;
                                    }
                                }

                                break;

                            case ModuleNames.SKEDUO:

                                break;

                            default:
                                break;
                        }
                    }

                    break;

                // The sale's begin is formatted with the default date-time format. A null begin
                // gives a null value.
                case ApplicationIdents.ANYTIME:

                    sale.ProductParameters.Add(new ProductParameter()
                    {
                        ReferencedParameter = KeyValuesConstants.ANY_TIME_VALID_FROM,
                        Value = sale.Begin?.ToString(DateTimeHelper.GetDefaultDateTimeFormat())
                    });

                    break;

                // Without process data nothing is added. Target-only exclusion moves the sale's
                // total into a parameter formatted by decimal ToString and then zeroes the total,
                // for example 12.50 becomes a parameter "12.50" and a total of 0 under a culture
                // with a dot separator. Any other exclusion adds only the validity value instead.
                case ApplicationIdents.TREATWELL:

                    if (productOptionsService.HasProcessData(ApplicationIdents.TREATWELL) is var treatWellModel && treatWellModel != null)
                    {
                        if (treatWellModel.TreatWellExclusion == TreatWellExclusion.ExclusionOfTargetOnly)
                        {
                            sale.ProductParameters.Add(new ProductParameter()
                            {
                                ReferencedParameter = KeyValuesConstants.SPEZIAL_SUPPLY_SSID,
                                Value = sale.TotalAmount.ToString()
                            });

                            sale.TotalAmount = 0;
                        }
                        else
                        {
                            KeyValuePair<string, string> newValidity = new KeyValuePair<string, string>(
                                KeyValuesConstants.SPEZIAL_SUPPLY_VALIDITY,
                                treatWellModel.TreatWellValidity.ToString());

                            sale.ProductParameters.Add(new ProductParameter()
                            {
                                ReferencedParameter = newValidity.Key,
                                Value = newValidity.Value
                            });
                        }
                    }

                    break;

                case ApplicationIdents.SMARTPASS_MODULE:

                    sale.ProductParameters.Add(new ProductParameter()
                    {
                        ReferencedParameter = KeyValuesConstants.SMARTPASS_SELECTED,
                        Value = KeyValuesConstants.SMARTPASS_SELECTED
                    });

                    if (productOptionsService.HasProcessData(ApplicationIdents.SMARTPASS_MODULE) is var smartPassModel && smartPassModel != null)
                    {
                        foreach (var pair in smartPassModel)
                        {
                            sale.ProductParameters.Add(new ProductParameter()
                            {
                                ReferencedParameter = pair.Key,
                                Value = pair.Value
                            });
                        }
                    }

                    break;

                // The group profile marker is always added. The process data, when present, adds
                // one more parameter from its first and second items.
                case ApplicationIdents.GROUPTICKET:

                    sale.ProductParameters.Add(new ProductParameter()
                    {
                        ReferencedParameter = KeyValuesConstants.GROUP_PROFILE,
                        Value = KeyValuesConstants.GROUP_PROFILE_MAIN_SALE
                    });

                    if (productOptionsService.HasProcessData(ApplicationIdents.GROUPTICKET) is var groupTicketModel && groupTicketModel != null)
                    {
                        sale.ProductParameters.Add(new ProductParameter()
                        {
                            ReferencedParameter = groupTicketModel.Item1,
                            Value = groupTicketModel.Item2
                        });
                    }

                    break;

                // OPTION_ORDER1 is added only if no earlier step already added it, so the sale
                // holds it at most once.
                default:

                    if (sale.ProductParameters.Any(pp => pp.ReferencedParameter == KeyValuesConstants.OPTION_ORDER1) == false)
                    {
                        sale.ProductParameters.Add(new ProductParameter()
                        {
                            ReferencedParameter = KeyValuesConstants.OPTION_ORDER1,
                            Value = KeyValuesConstants.OPTION_ORDER1
                        });
                    }

                    break;
            }

            if (productItem.ArticleType == ArticleType.Ticketing_SAVING_OPTION)
            {
                sale.RelableLabel = "UNDEFINED";
            }

            // The sale is sent for validation, but the awaited result is not checked. The method
            // reports NoError whenever it gets this far.
            await _webApi.ValidateSaleAsync(sale);
            return (sale, PurchaseError.NoError);
        }

        /// <summary>
        /// Builds product parameters by pairing each parameter of the item's priced product with
        /// the item's own tariff parameter sets. Missing sources count as empty lists. Parameter
        /// types other than key/value, slider and product name contribute nothing.
        /// </summary>
        private List<ProductParameter> MapProductParameters(ProductItem productItem)
        {
            var productParameterSets = productItem.PricedProduct?.ParameterSet ?? new List<Module.VasWebApi.Models.ProductSearch.Parameter>();
            var tariffParameterSets = productItem.ParameterSets ?? new List<Module.Ticketing.ProductParameter.ProductParameterSet>();

            var productParameters = new List<ProductParameter>();

            foreach (var product in productParameterSets)
            {
                switch (product)
                {
                    // For a key/value parameter, one entry is added per tariff key/value for each
                    // value of each selection-list set. For example, 2 key/values and one
                    // selection list with 3 values give 6 entries, all repeating the key/value
                    // pairs. Without a selection list none are added.
                    case KeyValueParameter kvp:

                        foreach (var p in productItem.PricedProduct.Price.TariffKeyValue)
                        {
                            foreach (var tp in tariffParameterSets)
                            {
                                if (tp is ProductParameterSelectionListParameter plp)
                                {
                                    foreach (var value in plp.Selection)
                                    {
                                        productParameters.Add(new ProductParameter()
                                        {
                                            ReferencedParameter = p.Key,
                                            Value = p.Value,
                                            Type = kvp.GetType().ToString(),
                                        });
                                    }
                                }
                            }
                        }

                        break;

                    // Each slider set adds its sale key/value pair once per slider parameter of
                    // the priced product.
                    case SliderParameter sp:
                        foreach (var tp in tariffParameterSets.OfType<ProductParameterSlider>())
                        {
                            productParameters.Add(new ProductParameter()
                            {
                                ReferencedParameter = tp.SaleParameterKeyValue.Key,
                                Value = tp.SaleParameterKeyValue.Value,
                                Type = sp.GetType().ToString()
                            });
                        }
                        break;

                    // Each reference set adds its id, internal value and title once per product
                    // name parameter.
                    case ProductNameParameter pnp:
                        foreach (var tp in tariffParameterSets.OfType<ProductParameterReference>())
                        {
                            productParameters.Add(new ProductParameter()
                            {
                                ReferencedParameter = tp.ID,
                                Value = tp.InternalValue,
                                DisplayText = tp.Title,
                                Type = pnp.GetType().ToString()
                            });
                        }

                        break;

                    default:

                        break;
                }
            }

            return productParameters;
        }

        /// <summary>
        /// Sums the total price amount of every cart item. A null or empty item list gives 0.
        /// </summary>
        public decimal GetCurrentTotalPriceOfCart(IShoppingCart shoppingCart)
        {
            var cart = shoppingCart.ShoppingCartItems;

            if (cart?.Count > 0)
            {
                return cart.Sum(i => i.ProductItem.TotalPrice.Amount);
            }

            return 0m;
        }

        #region Helper

        /// <summary>
        /// Returns the earliest NotAllowedFrom among the rules, or null for a null or empty list.
        /// For example, rules starting on day 5 and day 2 return day 2's date.
        /// </summary>
        private DateTime? GetSmallestDateWithinRuleApplies(List<PreSellingRules> preSellingRules)
        {
            DateTime? minDate = null;

            if (preSellingRules?.Count > 0)
            {
                foreach (PreSellingRules rule in preSellingRules)
                {
                    // Strict less-than keeps the first rule among equal start dates.
                    if (minDate == null || rule.NotAllowedFrom < minDate)
                    {
                        minDate = rule.NotAllowedFrom;
                    }
                }
            }

            return minDate;
        }

        /// <summary>
        /// Returns the station's zone as a list of at most one entry. It first parses the station
        /// id, from the given ident or else the parameter's station, and uses its Balise. Without a
        /// Balise, it takes the first pool tariff point that matches the parameter's station. A
        /// point whose IFOPT matches by country, municipality and stop is compared by BtwName,
        /// otherwise by Name, and its zone ident is used. Blank or null results are filtered out,
        /// giving an empty list.
        /// </summary>
        private List<string> GetStationZones(string stationIdent, StationParameter stationParameter)
        {
            return new List<string>() {
                    psd.Tariff.Calculation.ITariffPoint.StationId.Parse(stationIdent ?? stationParameter?.Station?.Ident)?.Balise?.ToString()
                    ?? _pool.TariffPoints
                            .Contents.Where(tp => IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station?.Ifopt, stationParameter?.Station?.Ifopt)
                                ? tp.Station?.BtwName == stationParameter?.Station?.BtwName
                                : tp.Station?.Name == stationParameter?.Station?.Name)
                            .Select(stationTariff => stationTariff.Tariffzone?.Ident).FirstOrDefault()
                    }.Where(z => !string.IsNullOrWhiteSpace(z)).ToList()
                       ?? new List<string>();
        }
        #endregion
    }
}
