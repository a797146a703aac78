/*
 * Builds orders, pays for or reserves them, and prepares the follow-up requests for a purchase. A
 * shopping cart or a single product item becomes a list of sales through CreateSaleAsync, and the
 * sales are wrapped in one Order. That order goes to the pay-method strategy either as a payment
 * or as a reservation. A successful result that still lacks online tickets is refreshed from the
 * web API. The remaining helpers derive an entitlement request from a pay result, a tariff point
 * search from a relation, and the passenger list of a sale from the item's selected parameter
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Common.PurchaseLogic.Models;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;
using Salutations = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Salutations;
using ITicketItemHelper = Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;

namespace Ralranor.App.Common.PurchaseLogic
{
    /// <summary>
    /// The helper's services and the order steps that <see cref="DoPurchase"/> runs: the order for
    /// a shopping cart or a product item (one sale per item through CreateSaleAsync), its payment
    /// or reservation and the entitlement request of a bundle ticket.
    /// </summary>
    public partial class PurchaseServiceHelper : IPurchaseServiceHelper
    {
        /// <summary>
        /// Every dependency arrives through the constructor, and this part never reassigns one. The
        /// web API also supplies the session whose billing address each order carries and the order
        /// that is fetched again after payment.
        /// </summary>
        private readonly ICoreApp _coreApp;
        private readonly IPendingTransactionsHelper _pendingTransactionsHelper;
        private readonly IBundleTicketService _bundleTicketService;
        private readonly IRecentTicketService _recentTicketService;
        private readonly ITimeService _timeService;
        private readonly IWalletService _walletService;
        private readonly IVasWebApi _webApi;
        private readonly ICommonProductService _productService;
        private readonly ITicketingServiceApp _ticketingService;
        private readonly IPayMethodsStrategy _payMethodsStrategy;
        private readonly ITicketItemHelper _ticketItemHelper;
        private readonly DuplexPurchaseHelper _duplexPurchaseHelper;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IUserStorage _userStorage;

        /// <summary>
        /// The constructor only stores its arguments. It validates none of them, and it starts no
        /// work.
        /// </summary>
        public PurchaseServiceHelper(ICoreApp coreApp,
            IResourcesCacheService resourcesCacheService,
            IVasWebApi webApi,
            ITimeService timeService,
            IWalletService walletService,
            IPendingTransactionsHelper pendingTransactionsHelper,
            IBundleTicketService bundleTicketService,
            IRecentTicketService recentTicketService,
            ICommonProductService productService,
            ITicketingServiceApp ticketingService,
            IPayMethodsStrategy payMethodsStrategy,
            DuplexPurchaseHelper duplexPurchaseHelper,
            ITicketItemHelper ticketItemHelper,
            IUserStorage userStorage)
        {
            _coreApp = coreApp;
            _timeService = timeService;
            _webApi = webApi;
            _walletService = walletService;
            _pendingTransactionsHelper = pendingTransactionsHelper;
            _bundleTicketService = bundleTicketService;
            _recentTicketService = recentTicketService;
            _productService = productService;
            _ticketingService = ticketingService;
            _payMethodsStrategy = payMethodsStrategy;
            _duplexPurchaseHelper = duplexPurchaseHelper;
            _ticketItemHelper = ticketItemHelper;
            _resourcesCacheService = resourcesCacheService;
            _userStorage = userStorage;
        }

        /// <summary>
        /// One sale per cart item, numbered from 1 in cart order. The first item whose sale fails
        /// ends the build with that item's error and no order; an empty cart gives no order and
        /// NoError. The order is billed to the session's first billing address.
        /// </summary>
        private async Task<(Order, PurchaseError)> CreateOrder(IShoppingCart shoppingCart)
        {
            var sales = new List<Sale>();
            uint shoppingCartPosition = 1;
            var purchaseError = PurchaseError.NoError;
            foreach (var shoppingCartItem in shoppingCart.GetItems())
            {
                // Sales are awaited one at a time, so they are created strictly in cart order and
                // a failure stops any later item from being processed.
                var (sale, error) = await CreateSaleAsync(shoppingCartItem.ProductItem, shoppingCartPosition);
                // The error is overwritten on every pass. It can only stay NoError at the end if
                // every item succeeded or the cart had no items.
                purchaseError = error;
                if (purchaseError != PurchaseError.NoError)
                {
                    return (null, purchaseError);
                }

                sales.Add(sale);
                shoppingCartPosition++;
            }

            // An empty cart leaves the sales list empty and purchaseError at NoError, which is how
            // the no-order-without-error result arises.
            return sales.Count > 0 ? (CreateOrder(sales), PurchaseError.NoError) : (null, purchaseError);
        }

        /// <summary>
        /// One sale for the product item. A charging order for a stripes ticket holds as many
        /// charging sales as the missing stripes need, rounded up: 10 needed, 3 in stock and 4
        /// earned per charge give two sales. Any failed sale rejects the whole order.
        /// </summary>
        private async Task<(Order, PurchaseError)> CreateOrder(ProductItem productItem, bool orderForChargingProduct = false)
        {
            var sales = new List<Sale>();
            var purchaseError = PurchaseError.NoError;
            // This is decimal so that Math.Ceiling below rounds a fractional quotient. A plain
            // purchase keeps exactly one sale.
            var saleCount = 1m;
            if (orderForChargingProduct)
            {
                // The cast turns the subtraction into a decimal before dividing, so 7 / 4 gives
                // 1.75 and rounds up to 2 rather than truncating to 1. If the stock already covers
                // the need, the quotient is zero or less and the loop creates no sale.
                saleCount = Math.Ceiling((decimal)(productItem.AmountOfStripesNeededForPurchase - productItem.CurrentCreditStock.AmountCreditStock.Value)
                    / productItem.CurrentCreditStock.AmountOfStripesEarnedWithPurchase.Value);
            }

            // The int counter is compared with the decimal count, so the loop runs exactly
            // saleCount times.
            for (var i = 0; i < saleCount; i++)
            {
                // Every sale of this order uses cart position 1, because the sales are copies of
                // the same item rather than cart entries.
                var (sale, error) = await CreateSaleAsync(productItem, 1, orderForChargingProduct);
                if (error != PurchaseError.NoError)
                {
                    // Unlike the cart version, the loop keeps going after a failure, so only the
                    // last failing sale's error is reported.
                    purchaseError = error;
                }

                // A failed sale is still added here, but the list is discarded whenever any error
                // was recorded.
                sales.Add(sale);
            }

            return purchaseError == PurchaseError.NoError ? (CreateOrder(sales), PurchaseError.NoError) : (null, purchaseError);
        }

        private Order CreateOrder(List<Sale> sales)
        {
            // Each null-conditional step means that a missing session, missing login data or
            // missing billing address gives a null address ident instead of throwing.
            return new Order(_webApi?.Session?.LoginData?.Addresses?.FirstOrDefault(a => a.Type == AddressTypes.BillingAddress)?.Ident, null)
            {
                NumberOfProducts = sales.Count,
                Sales = sales,
                TotalAmount = sales.Sum(s => s.TotalAmount)
            };
        }

        private async Task<IPayResult> PayOrder(Order order, PurchaseParameters purchaseParameters)
        {
            // The strategy receives the pay method, the ticket-creation flag and the payment data
            // unchanged from the purchase parameters.
            IPayResult payOrderResult = await _payMethodsStrategy.MakePayment(
                order,
                purchaseParameters.PayMethod,
                purchaseParameters.DoNotCreateTicketOnPurchase,
                paymentData: purchaseParameters.PaymentData);

            // After a successful payment that should create tickets, sales still without online
            // tickets are replaced by those of the order fetched again.
            if (payOrderResult != null && !purchaseParameters.DoNotCreateTicketOnPurchase && payOrderResult.Success)
            {
                if (payOrderResult.Order.Sales.Any(s => s.OnlineTickets == null || !s.OnlineTickets.Any()))
                {
                    // The order number comes from the order the strategy returned, not from the
                    // order passed in, so the fetch gets the order as the server stored it.
                    long orderNumber = payOrderResult.Order.OrderNumber;
                    var webApiResponse =
                        await _webApi.GetOrder(orderNumber);
                    if (webApiResponse.Success && webApiResponse.Content != null)
                    {
                        // All sales are replaced only when the fetch succeeds with content.
                        // Otherwise the result keeps the sales as they came back from the
                        // strategy.
                        payOrderResult.Order.Sales = webApiResponse.Content.Sales;
                    }
                }
            }

            return payOrderResult;
        }

        private async Task<IPayResult> ReserveOrder(Order order, PurchaseParameters purchaseParameters)
        {
            // This mirrors PayOrder and differs only in calling MakeReservation instead of
            // MakePayment.
            IPayResult payOrderResult = await _payMethodsStrategy.MakeReservation(
                order,
                purchaseParameters.PayMethod,
                purchaseParameters.DoNotCreateTicketOnPurchase,
                paymentData: purchaseParameters.PaymentData);

            // Reservations reload missing online tickets under the same conditions as payments.
            if (payOrderResult != null && !purchaseParameters.DoNotCreateTicketOnPurchase && payOrderResult.Success)
            {
                if (payOrderResult.Order.Sales.Any(s => s.OnlineTickets == null || !s.OnlineTickets.Any()))
                {
                    long orderNumber = payOrderResult.Order.OrderNumber;
                    var webApiResponse =
                        await _webApi.GetOrder(orderNumber);
                    if (webApiResponse.Success && webApiResponse.Content != null)
                    {
                        // A failed fetch here also leaves the strategy's sales in place.
                        payOrderResult.Order.Sales = webApiResponse.Content.Sales;
                    }
                }
            }

            return payOrderResult;
        }

        /// <summary>
        /// Builds an entitlement request from the first sale's receipt number and relation,
        /// departing at the current server time.
        /// </summary>
        private CreateEntitlementRequestModel CreateEntitlement(IPayResult payOrderResult, long orderNumber)
        {
            // The order and the first sale are read null-safely, so a result without an order or
            // without sales gives null receipt and relation values rather than an exception.
            var order = payOrderResult.Order;
            // The online ticket comes from the pay result itself, not from the sale.
            var onlineTicket = payOrderResult.OnlineTicket;
            var sale = order?.Sales?.FirstOrDefault();
            var receiptReferenceNumber = sale?.ReceiptReferenceNumber;
            var tariffPointRelation = sale?.TariffPointRelation;
            var entitlement = new CreateEntitlementRequestModel
            {
                Departure = _timeService.CurrentServerTime,
                OrderNumber = orderNumber,
                ReceiptReferenceNumber = receiptReferenceNumber,
                OnlineTicket = onlineTicket,
                TariffPointRelation = tariffPointRelation,
                UseExistingSaleTariffPointStart = false
            };
            return entitlement;
        }

        /// <summary>
        /// For each end, the station ident comes from the priced product's relation first, then
        /// from the parameter. The zone adds a search term as well: if the selected zone has
        /// exactly one assigned station, that station is searched, but the zone's own ident is what
        /// gets returned.
        /// </summary>
        private (TariffPointSearch tariffPointSearch, string startStationIdent, string startZoneIdent, string destStationIdent, string destZoneIdent) CreateTariffPointSearch(PricedProduct pricedProduct, StartParameter startParam, DestParameter destParam)
        {
            var searchTerms = new List<string>();

            // Ends that are never found stay as empty strings, not null, in the returned tuple.
            string startStationIdent = "";
            string startZoneIdent = "";
            string destStationIdent = "";
            string destZoneIdent = "";

            // Search terms are appended in a fixed order: start station, start zone term,
            // destination station, destination zone term. Any missing one is skipped, so the list
            // holds zero to four entries.
            if (!string.IsNullOrWhiteSpace(pricedProduct?.Relation?.From?.Station?.Ident))
            {
                // For stations, the priced product's relation wins over the parameter.
                startStationIdent = pricedProduct?.Relation?.From?.Station?.Ident;
                searchTerms.Add(startStationIdent);
            }
            else if (!string.IsNullOrWhiteSpace(startParam?.Station?.Ident))
            {
                startStationIdent = startParam.Station.Ident;
                searchTerms.Add(startStationIdent);
            }

            // For zones the order is reversed. A parameter zone with exactly one non-blank
            // assigned station comes first. A zone with two assigned stations falls through to the
            // priced product's zone, and then to the parameter zone's own ident.
            if (startParam?.TariffZone?.AssignedStations?.Count == 1 &&
                !string.IsNullOrWhiteSpace(startParam.TariffZone.AssignedStations.FirstOrDefault()))
            {
                startZoneIdent = startParam.TariffZone.Ident;
                // For a zone with one assigned station A, the returned startZoneIdent is the
                // zone's ident, but the search term is A.
                searchTerms.Add(startParam.TariffZone.AssignedStations.FirstOrDefault());
            }
            else if (!string.IsNullOrWhiteSpace(pricedProduct?.Relation?.From?.Tariffzone?.Ident))
            {
                startZoneIdent = pricedProduct?.Relation?.From?.Tariffzone?.Ident;
                searchTerms.Add(startZoneIdent);
            }
            else if (!string.IsNullOrWhiteSpace(startParam?.TariffZone?.Ident))
            {
                startZoneIdent = startParam.TariffZone?.Ident;
                searchTerms.Add(startZoneIdent);
            }

            if (!string.IsNullOrWhiteSpace(pricedProduct?.Relation?.To?.Station?.Ident))
            {
                destStationIdent = pricedProduct?.Relation?.To?.Station?.Ident;
                searchTerms.Add(destStationIdent);
            }
            else if (!string.IsNullOrWhiteSpace(destParam?.Station?.Ident))
            {
                destStationIdent = destParam.Station.Ident;
                searchTerms.Add(destStationIdent);
            }

            // The destination end follows the same precedence as the start end.
            if (destParam?.TariffZone?.AssignedStations?.Count == 1 &&
                !string.IsNullOrWhiteSpace(destParam.TariffZone.AssignedStations.FirstOrDefault()))
            {
                destZoneIdent = destParam.TariffZone?.Ident;
                // Here too, the term added is the single assigned station, while the zone's ident
                // is what gets returned.
                searchTerms.Add(destParam.TariffZone.AssignedStations.FirstOrDefault());
            }
            else if (!string.IsNullOrWhiteSpace(pricedProduct?.Relation?.To?.Tariffzone?.Ident))
            {
                destZoneIdent = pricedProduct?.Relation?.To?.Tariffzone?.Ident;
                searchTerms.Add(destZoneIdent);
            }
            else if (!string.IsNullOrWhiteSpace(destParam?.TariffZone?.Ident))
            {
                destZoneIdent = destParam.TariffZone?.Ident;
                searchTerms.Add(destZoneIdent);
            }


            var tariffPointSearch = new TariffPointSearch
            {
                SearchTerms = searchTerms
            };
            return (tariffPointSearch, startStationIdent, startZoneIdent, destStationIdent, destZoneIdent);
        }

        /// <summary>
        /// The sale's passengers from the item's parameters: each passenger of the passenger
        /// parameter (the first one is the main person, named passengers are sent with their
        /// names), else one main person with the user's name and the chosen birth date or
        /// identification number. A ticket holder gives the main person's name, birth date and
        /// salutation.
        /// </summary>
        private List<PassengerModel> CreatePassengers(ProductItem productItem, IUser user)
        {
            // Each parameter contributes its selected value. A null item or a null parameter list
            // gives an empty list, and OfType below skips null values.
            var values = productItem?.Parameters?.Select(p => p.SelectedValue).ToList() ?? new List<ParameterValueApp>();
            var passengers = new List<PassengerModel>();

            // Only the first passenger parameter is used. Its presence means the birth date and
            // identification parameters are ignored for building passengers.
            if (values.OfType<PassengerParameter>().FirstOrDefault() is { } passengerParameter)
            {
                foreach (var passenger in passengerParameter.Passengers)
                {
                    // A passenger counts as named only when both names are non-blank. One blank
                    // name blanks both and drops the additional data type.
                    var named = !string.IsNullOrWhiteSpace(passenger.FirstName) && !string.IsNullOrWhiteSpace(passenger.LastName);
                    passengers.Add(new PassengerModel
                    {
                        PassengerType = passengers.Count == 0 ? PassengerTypeEnum.MainPerson : PassengerTypeEnum.Person,
                        ControlMediumType = ControlMediumTypes.None,
                        FirstName = named ? passenger.FirstName : "",
                        LastName = named ? passenger.LastName : "",
                        DataCollectionType = named ? DataCollectionTypes.WithAdditionalData : DataCollectionTypes.None,
                        SortOfPassenger = passenger.Type,
                        Quantity = passenger.Quantity
                    });
                }
            }
            else
            {
                var birthDate = values.OfType<BirthDateParameter>().FirstOrDefault()?.BirthDate;
                var identificationNumber = values.OfType<IdentificationParameter>().FirstOrDefault()?.IdentificationNumber;
                // Without a passenger parameter, a main person is created only when a birth date
                // or an identification number was chosen. Otherwise the list stays empty unless a
                // ticket holder follows.
                if (birthDate != null || identificationNumber != null)
                {
                    passengers.Add(new PassengerModel
                    {
                        PassengerType = PassengerTypeEnum.MainPerson,
                        ControlMediumType = ControlMediumTypes.None,
                        ControllMediumValue = identificationNumber,
                        BirthDate = birthDate,
                        FirstName = user?.FirstName,
                        LastName = user?.LastName
                    });
                }
            }

            // The ticket holder is applied after the other passengers are built, so its name and
            // birth date overwrite whatever the first passenger already had.
            var ticketHolder = values.OfType<TicketHolderParameter>().FirstOrDefault()?.CurrentTicketHolder;
            if (ticketHolder != null)
            {
                var mainPerson = passengers.FirstOrDefault();
                if (mainPerson == null)
                {
                    // With a ticket holder but no passengers, a bare main person is created so the
                    // holder's data has somewhere to go.
                    mainPerson = new PassengerModel { PassengerType = PassengerTypeEnum.MainPerson, ControlMediumType = ControlMediumTypes.None };
                    passengers.Add(mainPerson);
                }

                mainPerson.FirstName = ticketHolder.FirstName;
                mainPerson.LastName = ticketHolder.LastName;
                mainPerson.BirthDate = ticketHolder.BirthDate;
                // Any gender other than female or male maps to the unknown salutation.
                mainPerson.Salutation = ticketHolder.TicketHolderGender switch
                {
                    Gender.Female => Salutations.Madam,
                    Gender.Male => Salutations.Sir,
                    _ => Salutations.Unknown
                };
            }

            // The list can be empty when no passenger, birth date, identification or ticket holder
            // parameter was selected.
            return passengers;
        }
    }
}
