/*
 * Turns a shopping cart into a placed order and then pays for it or reserves it. PayOrder and
 * ReserveOrder share one path: the cart is validated, each item is turned into a Sale through
 * tariff and price lookups and a product search, the order is placed through the web API, and the
 * server's pay method is then handed to a payment provider whose result becomes an OrderResult.
 * ConfirmReservation builds the sales again and sends them as a replace-order to finish an
 * existing reservation. The return URLs and endpoint statistics are kept in instance fields. They
 * are set when an order is placed and read later when the payment model is built, so an instance
 * carries state between those calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

using Ralranor.App.Core.Contracts;

using IPayMethod = Ralranor.App.Module.Ticketing.Contracts.Payment.IPayMethod;
using Sale = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Sale;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
namespace Ralranor.App.Module.Ticketing.Strategy
{
    using IShoppingCart = Ralranor.App.Module.Ticketing.Contracts.Purchase.IShoppingCart;
    using IShoppingCartItem = Ralranor.App.Module.Ticketing.Contracts.Purchase.IShoppingCartItem;

    /// <summary>
    /// Default order strategy. Subclasses can replace its virtual hooks: the product searches, the
    /// pay and reserve models, the reaction to a product rejected for security reasons, and the
    /// place-order flow itself.
    /// </summary>
    public class CommonOrderStrategy : IOrderStrategy
    {
        /// <summary>
        /// Supplies the pairs of pay method type and mode that are accepted, each with the payment
        /// provider that handles it. It is used both to validate the requested pay method and to
        /// pick the provider.
        /// </summary>
        private readonly IPayMethodsBaseStrategy _payMethodsStrategy;
        /// <summary>
        /// Optional. When it is null, PayOrReserveOrder insists on a mapped pay method. When it is
        /// set and enabled, it handles every payment except the two Braintree types.
        /// </summary>
        private readonly IGenericPaymentProvider _genericPaymentprovider;
        /// <summary>
        /// Passed to the converters when a tariff point found by search is turned into its web API
        /// form.
        /// </summary>
        private readonly IStationCache _stationCache;
        /// <summary>
        /// Current server time is the default departure and the lower bound for departures unless
        /// buying in the past is enabled.
        /// </summary>
        private readonly ITimeService _timeService;
        /// <summary>
        /// Optional. Only SkipDefaultProductRelation is read; a null config behaves as if the flag
        /// were false.
        /// </summary>
        private TicketingServiceConfig _ticketingServiceConfig;

        /// <summary>
        /// Set by PayOrReserveOrder and copied into every payment model, so it holds the value of
        /// the latest place-order call on this instance.
        /// </summary>
        protected EndpointStatistics _endpointStatistic;
        /// <summary>
        /// Return URLs handed to the payment provider by CreatePaymentProviderPayModel; they stay
        /// null until PayOrReserveOrder has run on this instance.
        /// </summary>
        protected string _successUrl;
        protected string _cancelUrl;
        protected string _failUrl;

        /// <summary>
        /// Used for product searches, placing and confirming orders, and reading the session's
        /// login data for a default billing address.
        /// </summary>
        protected readonly VasWebApi.Contracts.IVasWebApi _webApi;
        /// <summary>
        /// Resolves tariff versions and price levels and checks price level matches while sales are
        /// built.
        /// </summary>
        protected readonly IProductService _productService;

        /// <summary>
        /// The generic payment provider and the config may be omitted; both are checked for null
        /// before use.
        /// </summary>
        public CommonOrderStrategy(VasWebApi.Contracts.IVasWebApi webApi, IStationCache stationCache, IProductService productService, IPayMethodsBaseStrategy payMethodsStrategy, ITimeService timeService, IGenericPaymentProvider? genericPaymentProvider = null, TicketingServiceConfig? ticketingServiceConfig = null)
        {
            _webApi = webApi;
            _stationCache = stationCache;
            _productService = productService;
            _payMethodsStrategy = payMethodsStrategy;
            _timeService = timeService;
            _genericPaymentprovider = genericPaymentProvider;
            _ticketingServiceConfig = ticketingServiceConfig;
        }
        /// <summary>
        /// Pay and create order
        /// </summary>
        public async Task<OrderResult> PayOrder(ITicketingService ticketingService, PayOrderRequest payOrderRequest)
        {
            // Pay and reserve take the same path; PayOrReserveOrder tells them apart by the
            // runtime type of the request.
            var result = await PayOrReserveOrder(ticketingService, payOrderRequest);
            return result;
        }
        /// <summary>
        /// Reserve and create order
        /// </summary>
        public async Task<OrderResult> ReserveOrder(ITicketingService ticketingService, ReserveOrderRequest reserveOrderRequest)
        {
            // A ReserveOrderRequest is passed where a PayOrderRequest is expected, and its type
            // later sets the reservation flag handed to HandlePlaceOrderSuccess.
            var result = await PayOrReserveOrder(ticketingService, reserveOrderRequest);

            return result;
        }
        /// <summary>
        /// finish reservation and pay for it
        /// </summary>
        public async Task<bool> ConfirmReservation(ITicketingService ticketingService, IConfirmReservationRequest request)
        {
            // If any cart item is not completely defined, the method returns false without
            // contacting the server.
            OrderingError error = CheckShoppingCartItems(ticketingService, request.ShoppingCart);

            if (error.Error != OrderErrors.None)
            {
                return false;
            }

            var placeOrderSaleList = new List<Sale>();

            var amount = 0.0m;

            // Positions are 1-based: the item at index 0 becomes cart position 1. Buying in the
            // past is off here, so past trip dates are moved up to the current server time.
            for (var i = 0; i < request.ShoppingCart.Items.Count(); i++)
            {
                var total = await ParseCartItemToPlaceOrderSale(ticketingService, request.ShoppingCart!.Items.ElementAt(i), Convert.ToUInt32(i + 1), false, request.Auth);

                // Only the sale is used; the search response and a missing product are not checked
                // on this path, so each sale is added as built.
                Sale? sale = total.Item1;

                // A sale without a total counts as zero. For example, items of 4.50 and 2.00 give
                // an amount of 6.50.
                amount = amount + (sale!.TotalAmount ?? 0.0m);

                placeOrderSaleList.Add(sale);
            }

            // The reservation is finished by replacing its content with the rebuilt sales under
            // the same order number. NumberOfProducts is 1 whatever the item count.
            var replaceOrder = new LogPayConfirmReservationRequest()
            {
                OrderNumber = request.OrderNumber,

                ReplaceOrder = new ReplaceOrderRequestModel()
                {
                    Sales = placeOrderSaleList,
                    NumberOfProducts = 1,
                    TotalAmount = amount,
                    OnlineTicket = TicketingServiceModelsToWebApiModelsConverter.ConvertOnlineTicketRequest(request.OnlineTicket)
                }
            };

            var response = await _webApi.ConfirmLogPayReservation(replaceOrder, TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(request.Auth));

            // Counts as confirmed when the call reports success, or when neither an exception nor
            // an error came back.
            return response.Success || (response.Exception == null && response.Error == null);
        }

        /// <summary>
        /// Hook run before mapping a place-order failure whose error is of the security-reason type
        /// with one of the two codes checked in PayOrReserveOrder. By default it does nothing, and
        /// the failure is still mapped afterwards.
        /// </summary>
        protected virtual Task RequestedProductNotFound()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Validates the cart and pay method, builds one sale per cart item, places the order and,
        /// on success, continues into payment or reservation. Each failure step returns an
        /// OrderResult carrying the matching error.
        /// </summary>
        protected virtual async Task<OrderResult> PayOrReserveOrder(ITicketingService ticketingService, PayOrderRequest payOrderRequest)
        {
            // These values are stored before validation, so they are overwritten even when this
            // call fails early.
            _successUrl = payOrderRequest.ShoppingCart!.SuccessUrl;
            _cancelUrl = payOrderRequest.ShoppingCart.CancelUrl;
            _failUrl = payOrderRequest.ShoppingCart.FailUrl;
            _endpointStatistic = payOrderRequest.EndpointStatistic;

            // The request's billing address is used only when an address and auth are both
            // present. Otherwise the first invoice address from the session's login data is used,
            // or null when there is none.
            var billingAddresId =
                payOrderRequest.BillingAddressId != null && payOrderRequest.Auth != null
                    ? payOrderRequest.BillingAddressId
                    : _webApi.Session?.LoginData?.Addresses?.FirstOrDefault(a => a.Type == AddressTypes.Invoice)
                        ?.Ident;

            OrderingError error = CheckShoppingCartItems(ticketingService, payOrderRequest.ShoppingCart);

            if (error.Error != OrderErrors.None)
            {
                return new OrderResult
                {
                    SpecificError = error
                };
            }

            // When no generic provider exists, the requested pay method must be given and its
            // (Type, Mode) pair must appear among these mappings. With a generic provider, this
            // check is skipped here.
            var payMethodMappings =
                await _payMethodsStrategy.GetAvailablePayMethodTypesAndModesForPayment();

            if (_genericPaymentprovider == null && (payOrderRequest.PayMethod == null || !payMethodMappings.Select(pm => (pm.PayMethodType, pm.PayMethodMode)).Contains((payOrderRequest.PayMethod.Type, payOrderRequest.PayMethod.Mode))))
            {
                return new OrderResult
                {
                    SpecificError = CreateError(OrderErrors.InvalidPayMethod)
                };
            }

            var placeOrderSales = new List<Sale>();
            var amount = 0.0m;

            for (var i = 0; i < payOrderRequest.ShoppingCart.Items.Count(); i++)
            {
                // The request's auth is converted to the ticketing model form for the per-item
                // lookups.
                var result = await ParseCartItemToPlaceOrderSale(ticketingService, payOrderRequest.ShoppingCart!.Items.ElementAt(i),
                    Convert.ToUInt32(i + 1), payOrderRequest.EnableBuyingTicketInThePast, WebApiModelsToTicketingServiceModelsConverter.ConvertAuthentication(payOrderRequest.Auth));

                var sale = result.Item1;
                var skeyResponse = result.Item2;
                // A search response without an HTTP status is treated as the server not being
                // reached. The whole order stops at the first such item.
                if (skeyResponse.HttpStatus == null)
                {
                    return new OrderResult
                    {
                        SpecificError = CreateError(OrderErrors.ServerNotReachable,
                        errorMessage: "Something went wrong.!"
                        )
                    };
                }

                // A null product means none of the search results matched the cart item, so
                // nothing is placed.
                if (sale.Product == null)
                {
                    return new OrderResult
                    {
                        SpecificError = CreateError(OrderErrors.ProductNotFound,
                        errorMessage: $"No matching products found. Please verify product id and start/destination station."
                        )
                    };
                }

                amount = amount + (sale.TotalAmount ?? 0.0m);

                placeOrderSales.Add(sale);
            }

            // The order carries the billing address, the total of all sale amounts and all sales.
            // NumberOfProducts is fixed at 1.
            var placeOrder = new VasWebApi.Models.ProductSearch.Order(billingAddresId, null)
            {
                NumberOfProducts = 1,
                TotalAmount = amount,
                Sales = placeOrderSales
            };

            var placeOrderResult =
                await _webApi.PlaceOrder(placeOrder, payOrderRequest.Auth);
            // An order number is required as well as success. It is written back onto the order
            // because the payment step uses it. The reference data comes from the first cart item
            // only, and no logger is passed.
            if (placeOrderResult.Success && placeOrderResult.Content?.OrderNumber != null)
            {
                placeOrder.OrderNumber = placeOrderResult.Content.OrderNumber;
                return await HandlePlaceOrderSuccess(ticketingService, payOrderRequest.PayMethod, placeOrder,
                    payOrderRequest.ShoppingCart!.Items.FirstOrDefault().Product.ReferenceData,
                    payOrderRequest is ReserveOrderRequest, payOrderRequest.DoNotCreateTicketOnPurchase,
                    WebApiModelsToTicketingServiceModelsConverter.ConvertAuthentication(payOrderRequest.Auth),
                    null,
                    payOrderRequest.AdditionalPaymentData,
                    payOrderRequest.ShoppingCart.CancelImmediately
                    );
            }

            // The error passed along is the validation result from earlier, which at this point is
            // None; the cause is carried by CommonError.
            if (placeOrderResult.IsTimeoutError())
            {
                return new OrderResult
                {
                    SpecificError = error,
                    CommonError = CommonError.Timeout
                };
            }

            // The exception type is compared exactly, so exceptions derived from
            // HttpRequestException fall through to the code mapping below.
            if (placeOrderResult.Exception?.GetType() == typeof(HttpRequestException))
            {
                return new OrderResult
                {
                    SpecificError = error,
                    CommonError = CommonError.NoInternetConnection
                };
            }

            if (placeOrderResult.Error.CodeType == VasWebApiErrorCodeType.SecurityReason &&
                (placeOrderResult.Error.Code == 50
                 || placeOrderResult.Error.Code == 17))
            {
                await RequestedProductNotFound();
            }

            // Code 44 becomes ProductNotFound and code 54 becomes ValidationError, both with the
            // server's message. Every other code, including the security cases above, becomes
            // ServerNotReachable.
            switch (placeOrderResult.Error.Code)
            {
                case 44:
                    return new OrderResult
                    {
                        SpecificError = CreateError(OrderErrors.ProductNotFound,
                            errorMessage: placeOrderResult.Error.Message)
                    };
                case 54:
                    return new OrderResult
                    {
                        SpecificError = CreateError(OrderErrors.ValidationError,
                            errorMessage: placeOrderResult.Error.Message),
                        CommonError = CommonError.None
                    };
                default:
                    return new OrderResult
                    {
                        SpecificError = CreateError(OrderErrors.ServerNotReachable)
                    };
            }
        }

        /// <summary>
        /// Wraps an order error with an optional failing item, PSP code and message. The message
        /// and PSP code default to empty strings rather than null.
        /// </summary>
        private static OrderingError CreateError(OrderErrors orderError, IShoppingCartItem? shoppingCartItem = null,
            string? pspErrorCode = "", string? errorMessage = "", ITextResource? errorMessageCode = null)
        {
            var error = new OrderingError
            {
                Error = orderError,
                FailingItem = shoppingCartItem,
                PspErrorCode = pspErrorCode,
                PaymentErrorMessage = errorMessage
            };
            return error;
        }

        /// <summary>
        /// Overridable price search along a start/destination relation, used when both tariff
        /// points of the product relation were resolved.
        /// </summary>
        protected virtual async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>>
            GetRelationProducts(ITicketingService ticketingService, DateTime departureTime, Relation relation)
        {
            var priceResult = await _webApi.ProductSearchApi.RelationProductsAnonymous(departureTime, relation, 0);
            return priceResult;
        }

        /// <summary>
        /// Overridable price search by product class, price level and Pv, used whenever the
        /// relation search is not.
        /// </summary>
        protected virtual async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>>
            GetFilteredProducts(ITicketingService ticketingService, DateTime departureTime,
                ProductFilter flatProductFilter, IAuthentication? auth)
        {
            var priceResult = await _webApi.ProductSearchApi.FilteredProductsAnonymous(departureTime, flatProductFilter);
            return priceResult;
        }

        /// <summary>
        /// Builds the Sale for one cart item. It derives the tariff version, price level, validity
        /// rules, departure, return date, passengers and tariff points, searches the matching
        /// priced product, and returns the sale together with the raw search response so the caller
        /// can inspect it.
        /// </summary>
        private async Task<Tuple<Sale, WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>>> ParseCartItemToPlaceOrderSale(
            ITicketingService ticketingService, IShoppingCartItem cartItem, uint position, bool enableBuyingTicketInThePast,
            IAuthentication? auth)
        {
            // An empty price level switches the search to flat products and the product match to
            // id and price.
            var priceLevelId = "";
            var departure = _timeService.CurrentServerTime;
            PricedProduct? product = null;
            TariffPointRelationDomainModel? tariffPointRelation = null;
            TariffPointRelationDomainModel? tariffPointRelationFromProduct = null;
            // Only the first parameter set of the product is read; a product without parameter
            // sets yields null parameters, and each parameter lookup below is then skipped.
            var productParams =
                cartItem.Product.ProductParameterSets
                    .FirstOrDefault()?.ProductParameters;
            var relation = cartItem.Product.Relation;
            var sale = new Sale();

            // TarifInfo must be a day.month.four-digit-year string. If it cannot be parsed, the
            // version is derived from the product's Pv and the current server time.
            var success = DateTime.TryParseExact(cartItem.Product.TarifInfo, "dd.MM.yyyy",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var tariffVersion);

            if (!success)
            {
                tariffVersion = _productService.GetPossibleTariffVersion(cartItem.Product.Pv, _timeService.CurrentServerTime);
            }

            // A price level parameter on the product wins. Otherwise the level is looked up from
            // the product class id, tariff id and tariff version.
            var priceLevelParameter = productParams?
                .FirstOrDefault(pp => pp.Type == ProductParameterType.PriceLevel) as PriceLevelParameter;


            if (priceLevelParameter != null)
            {
                priceLevelId = priceLevelParameter.Id;
            }
            else
            {
                priceLevelId = _productService.GetPriceLevelFromGattungsId(cartItem.Product.ProductClassId, cartItem.Product.TarifId, tariffVersion);
            }

            // Without a tariff id, the product's own validity rules are used. With one, the rules
            // are computed from the class, price level, tariff and version.
            var validityRules = string.IsNullOrEmpty(cartItem.Product?.TarifId)
                ? cartItem.Product.ValidityRules
                : WebApiModelsToTicketingServiceModelsConverter.CreateValidityRules(_timeService, _productService, cartItem.Product?.ProductClassId, priceLevelId, cartItem.Product?.TarifId, tariffVersion);

            var tripDateParameter = productParams?
                .FirstOrDefault(pp => pp.Type == ProductParameterType.TripDate) as TripDateParameter;

            if (tripDateParameter != null)
            {
                if (tripDateParameter.SelectedDate != null)
                {
                    // When the trip date is not already marked as now and past purchases are off,
                    // the flag is set exactly when the selected date lies before server time. This
                    // changes the parameter object held by the cart item.
                    if (!tripDateParameter.TripDateNowSelected && !enableBuyingTicketInThePast)
                        tripDateParameter.TripDateNowSelected =
                            tripDateParameter.SelectedDate < _timeService.CurrentServerTime;

                    // With validity rules, the parameter takes the rules' selection unit and the
                    // departure becomes the selected date trimmed to that unit. If trimming yields
                    // no date, the departure stays at server time.
                    if (validityRules != null && !tripDateParameter.TripDateNowSelected)
                    {
                        tripDateParameter.TimeValidityUnit = validityRules.SelectionUnit;

                        if (tripDateParameter.SelectedDate.TrimDate(validityRules.SelectionUnit) is DateTime date)
                        {
                            departure = date;
                        }
                    }
                    else if (validityRules == null && !tripDateParameter.TripDateNowSelected)
                    {
                        // Without validity rules, the selected date is used unchanged as the
                        // departure.
                        departure = tripDateParameter.SelectedDate.Value;
                    }
                }
            }

            // Example: a trimmed departure earlier than server time, with past purchases off, is
            // replaced by server time. With past purchases on, it is kept.
            if (!enableBuyingTicketInThePast && departure < _timeService.CurrentServerTime)
            {
                //if a validity rule calculates a date in the past this date is invalid and must be set to the current server time
                departure = _timeService.CurrentServerTime;
            }

            // The return date is taken as selected, without trimming or clamping to server time.
            DateTime? departureReturnTrip = null;
            var returnDateParameter = productParams?
                .FirstOrDefault(pp => pp.Type == ProductParameterType.ReturnDate) as ReturnDateParameter;
            if (returnDateParameter != null)
            {
                if (returnDateParameter.SelectedDate != null)
                {
                    departureReturnTrip = returnDateParameter.SelectedDate;
                }
            }

            // The product relation is resolved only when the config does not skip it; with no
            // config given it is resolved.
            if (relation != null && !(_ticketingServiceConfig?.SkipDefaultProductRelation ?? false))
            {
                // Null when the start of the product relation could not be resolved; the relation
                // search below is then not used.
                tariffPointRelation = await GetTariffPointRelationUsingProductRelation(ticketingService, relation, cartItem.Product, auth);
            }


            // Always resolved from the start and destination parameters. This relation, not the
            // product relation, is stored on the sale.
            tariffPointRelationFromProduct = await GetTariffPointRelationUsingProductParameters(ticketingService, productParams, auth);

            // Each traveller becomes a passenger without birth date or control medium, and the
            // first one in the list is then marked as the main person.
            var travellerParameter = productParams?.FirstOrDefault(pp => pp.Type == ProductParameterType.Traveller) as TravellerParameter;
            if (travellerParameter != null)
            {
                var travellerList = new List<PassengerModel>();

                foreach (var traveller in travellerParameter.Travellers)
                {
                    var travellerModel = new PassengerModel()
                    {
                        BirthDate = null,
                        ControlMediumType = ControlMediumTypes.None,
                        ControllMediumValue = null,
                        FirstName = traveller.FirstName,
                        LastName = traveller.LastName,
                        PassengerType = PassengerTypeEnum.Person,
                        Salutation = traveller.Salutation
                    };

                    travellerList.Add(travellerModel);
                }

                travellerList.FirstOrDefault()!.PassengerType = PassengerTypeEnum.MainPerson;
                sale.PassengerList = travellerList;
            }


            // A ticket holder with both names set replaces any traveller list built above with a
            // single main passenger. The salutation is cast between the two enums by its
            // underlying value.
            if (cartItem.Product.TicketHolder != null)
            {
                var ticketHolder = cartItem.Product.TicketHolder;

                var travellerList = new List<PassengerModel>();
                if (!string.IsNullOrEmpty(ticketHolder?.FirstName) && !string.IsNullOrEmpty(ticketHolder?.LastName))
                {

                    PassengerModel passengerModel = new PassengerModel
                    {
                        BirthDate = ticketHolder?.BirthDate,
                        ControlMediumType = ControlMediumTypes.None,
                        ControllMediumValue = null,
                        FirstName = ticketHolder?.FirstName,
                        LastName = ticketHolder?.LastName,
                        PassengerType = PassengerTypeEnum.MainPerson,
                        Salutation = (VasWebApi.Models.ProductSearch.Salutations)ticketHolder!.Salutation
                    };

                    travellerList.Add(passengerModel);
                    sale.PassengerList = travellerList;
                }
            }

            // The filter targets the cart product's class id, price level and Pv, and asks for
            // flat products when no price level is known.
            VasWebApi.Models.ProductSearch.ProductFilter productFilter = new()
            {
                ProductIdentsExternal = new List<string?>() { cartItem.Product?.ProductClassId },
                PriceLevelIdentsExternal = new List<string>() { priceLevelId },
                FsvTariffClassificationPvs = new List<string?>() { cartItem.Product?.Pv },
                GetFlatProducts = string.IsNullOrEmpty(priceLevelId)
            };

            WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>? priceResult;
            // A relation search is used only when both tariff points are known and the Pv is not
            // "MELRAVEX"; otherwise the filtered search runs, with the price level list emptied
            // when no level is known.
            if (tariffPointRelation?.TariffPointStart != null
                && tariffPointRelation?.TariffPointEnd != null
                && cartItem.Product.Pv != "MELRAVEX")
            {
                // The relation search uses the resolved start and end points and always requests
                // flat products.
                var melravexRelation = new Relation()
                {
                    From = tariffPointRelation?.TariffPointStart,
                    To = tariffPointRelation?.TariffPointEnd,
                    GetFlatProducts = true
                };
                priceResult = await GetRelationProducts(ticketingService, departure, melravexRelation);
            }
            else
            {
                if (string.IsNullOrEmpty(priceLevelId))
                {
                    productFilter.PriceLevelIdentsExternal = new List<string>();
                }

                priceResult = await GetFilteredProducts(ticketingService, departure, productFilter, auth);
            }

            // A product is picked only from a successful, non-empty result. Otherwise it stays
            // null, which PayOrReserveOrder reports as ProductNotFound.
            if (priceResult.Success && priceResult.Content != null && priceResult.Content.Any())
            {
                // Without a price level, a result must match the product id and have exactly the
                // cart item's price.
                if (string.IsNullOrEmpty(priceLevelId))
                {
                    product = priceResult.Content?.FirstOrDefault(p =>
                        p.Ident == cartItem.Product.ProductId && p.Price.Amount == cartItem.Product.Price);
                }
                else if (!string.IsNullOrEmpty(cartItem?.Product?.Relation?.TxIdent) &&
                         !string.IsNullOrEmpty(priceResult?.Content?.FirstOrDefault(pp =>
                             pp.Ident == cartItem?.Product?.ProductId)?.Relation?.TxIdent))
                {
                    // Besides id and price level, the transaction idents must be equal for a
                    // non-MELRAVEX result and must differ for a MELRAVEX one, since the Pv
                    // comparison is itself compared with the ident equality. For example, a
                    // MELRAVEX result with the same ident evaluates false == true and is skipped.
                    product = priceResult.Content?.FirstOrDefault(p =>
                        p.Ident == cartItem?.Product?.ProductId &&
                        (p.Price.PriceLevelIdent == priceLevelId || _productService.IsMatchingPriceLevel(priceLevelId, cartItem.Product.TarifId, tariffVersion))
                            && p.Pv != "MELRAVEX" == (
                                        cartItem?.Product?.Relation?.TxIdent ==
                                        p.Relation?.TxIdent));
                }
                else
                {
                    // Otherwise a result matches on product id and either the exact price level id
                    // or a level the product service accepts for this tariff and version.
                    product = priceResult.Content?.FirstOrDefault(p =>
                        p.Ident == cartItem?.Product?.ProductId &&
                    (p.Price.PriceLevelIdent == priceLevelId || _productService.IsMatchingPriceLevel(priceLevelId, cartItem.Product.TarifId, tariffVersion)));
                }
            }

            // For MELRAVEX the product's relation is rebuilt: the ident comes from the product
            // relation, the points from the parameters, and the tariff zones from the product
            // relation. This is skipped when no product was found.
            if (tariffPointRelation != null && product != null && cartItem.Product.Pv == "MELRAVEX")
            {
                product!.Relation = new VasWebApi.Models.ProductSearch.Relation()
                {
                    TxIdent = tariffPointRelation.TxIdent,
                    From = tariffPointRelationFromProduct?.TariffPointStart,
                    To = tariffPointRelationFromProduct?.TariffPointEnd
                };


                // Zones are copied only onto points that exist, so a relation without parameter
                // start or destination keeps a null From or To.
                if (product.Relation.From != null)
                {
                    product!.Relation.From.Tariffzone = tariffPointRelation.TariffPointStart?.Tariffzone;
                }

                if (product.Relation.To != null)
                {
                    product!.Relation.To.Tariffzone = tariffPointRelation.TariffPointEnd?.Tariffzone;
                }
            }

            // A currency-for-pay parameter sets the sale amount. Otherwise the cart price is used,
            // and zero when that is missing.
            var currencyForPayParameter = productParams?
                .FirstOrDefault(pp => pp.Type == ProductParameterType.CurrencyForPay) as CurrencyForPayParameter;
            if (currencyForPayParameter != null)
            {
                sale.TotalAmount = currencyForPayParameter.Amount;
            }
            else
            {
                sale.TotalAmount = cartItem?.Product?.Price ?? 0.0m;
            }

            // The sale gets the computed departure, its 1-based cart position, the relation from
            // the parameters, and the matched product, which may be null.
            sale.Departure = departure;
            sale.ShoppingCartPositionNumber = position;
            sale.TariffPointRelation = tariffPointRelationFromProduct;
            sale.Product = product;
            sale.DepartureReturnTrip = departureReturnTrip;
            sale.AdditionalInfo = cartItem?.Product?.AdditionalInfo;

            // The sale is returned even without a product; the decision to abort is left to the
            // caller.
            var result = Tuple.Create(sale, priceResult);

            return result;
        }

        /// <summary>
        /// Resolves the start and destination of a product relation into tariff points. A MELRAVEX
        /// product with a transaction ident takes both zones as given with no lookup. Tariff zones
        /// convert directly; stations are searched by name and matched by id.
        /// </summary>
        private async Task<TariffPointRelationDomainModel> GetTariffPointRelationUsingProductRelation(ITicketingService ticketingService,
            ITariffRelation productRelation, IProduct product, IAuthentication? auth)
        {
            // Stays null if the start cannot be resolved, and null is then returned.
            TariffPointRelationDomainModel tariffPointRelation = null;
            if (productRelation.TxIdent != null)
            {
                // This Pv comparison ignores case, unlike the exact "MELRAVEX" comparisons in
                // ParseCartItemToPlaceOrderSale.
                if(product.Pv?.ToLower() == "melravex")
                {
                    return new TariffPointRelationDomainModel
                    {
                        TxIdent = productRelation.TxIdent,
                        TariffPointStart = productRelation.Start != null
                        ? TicketingServiceModelsToWebApiModelsConverter.ConvertTariffZone(productRelation.Start)
                        : null,
                        TariffPointEnd = productRelation.Destination != null ? TicketingServiceModelsToWebApiModelsConverter.ConvertTariffZone(productRelation.Destination) : null,
                    };
                }
            }
            // A start given as a tariff zone is converted directly, without any search.
            if (productRelation.Start != null && productRelation.Start.Type == TariffPointType.TariffZone)
            {
                tariffPointRelation = new TariffPointRelationDomainModel
                {
                    TariffPointStart = TicketingServiceModelsToWebApiModelsConverter.ConvertTariffZone(productRelation.Start)
                };
            }
            else
            {
                // Otherwise the start is searched by name and the hit with the same id is
                // converted. A failed search leaves the relation null.
                var tariffPointResult = await ticketingService.FindTariffPoints(productRelation.Start.Name);

                if (tariffPointResult.Success)
                {
                    var startStation = tariffPointResult.Content.FirstOrDefault(tp => tp.Id == productRelation.Start.Id);
                    tariffPointRelation = new TariffPointRelationDomainModel
                    {
                        TariffPointStart = await TicketingServiceModelsToWebApiModelsConverter.ConvertITariffPoint(startStation!, _stationCache)
                    };
                }
            }

            // A destination is attached only when a start relation exists, so it is lost whenever
            // the start could not be resolved.
            if (productRelation?.Destination != null && productRelation?.Destination.Type == TariffPointType.TariffZone)
            {
                if (tariffPointRelation != null)
                {
                    tariffPointRelation.TariffPointEnd = TicketingServiceModelsToWebApiModelsConverter.ConvertTariffZone(productRelation.Destination);
                }
            }
            else
            {
                // As with the start, the destination is searched by name and the hit with the same
                // id is converted.
                var tariffPointResult = await ticketingService.FindTariffPoints(productRelation.Destination.Name);

                if (tariffPointResult.Success)
                {
                    var destinationStation = tariffPointResult.Content.FirstOrDefault(tp => tp.Id == productRelation.Destination.Id);

                    if (tariffPointRelation != null)
                    {
                        tariffPointRelation.TariffPointEnd = await TicketingServiceModelsToWebApiModelsConverter.ConvertITariffPoint(destinationStation!, _stationCache);
                    }
                }
            }

            // A failed start lookup leaves the relation null, and null is returned.
            if (tariffPointRelation != null)
            {
                // The transaction ident is copied onto every resolved relation, also for
                // non-MELRAVEX products.
                tariffPointRelation.TxIdent = productRelation.TxIdent;
            }
            return tariffPointRelation;
        }

        /// <summary>
        /// Resolves the start and destination station parameters into tariff points in the same way
        /// as the product relation is resolved. Tariff zones are converted directly, stations are
        /// found by name search and matched by id. Without a resolvable start parameter the result
        /// is null.
        /// </summary>
        public async Task<TariffPointRelationDomainModel> GetTariffPointRelationUsingProductParameters(ITicketingService ticketingService, IEnumerable<IProductParameter>? productParameters, IAuthentication? auth)
        {
            TariffPointRelationDomainModel tariffPointRelation = null;
            var startStationParameter = productParameters?.FirstOrDefault(pp => pp.Type == ProductParameterType.StartStation);

            if (startStationParameter is StartStationParameter startStationParam)
            {
                // A start tariff point that is not a tariff zone, including any other point type,
                // goes through the name search.
                if (startStationParam.TariffPoint?.Type == TariffPointType.TariffZone)
                {
                    tariffPointRelation = new TariffPointRelationDomainModel
                    {
                        TariffPointStart = TicketingServiceModelsToWebApiModelsConverter.ConvertTariffZone(startStationParam.TariffPoint)
                    };
                }
                else
                {
                    // If the search fails, no relation is built, and any destination found below
                    // is then dropped.
                    var tariffPointResult = await ticketingService.FindTariffPoints(startStationParam.TariffPoint.Name);

                    if (tariffPointResult.Success)
                    {
                        var startStation = tariffPointResult.Content.FirstOrDefault(tp => tp.Id == startStationParam.TariffPoint.Id);
                        tariffPointRelation = new TariffPointRelationDomainModel
                        {
                            TariffPointStart = await TicketingServiceModelsToWebApiModelsConverter.ConvertITariffPoint(startStation!, _stationCache)
                        };
                    }
                }
            }

            var destinationStationParameter = productParameters?.FirstOrDefault(pp => pp.Type == ProductParameterType.DestinationStation);

            if (destinationStationParameter is DestinationStationParameter destStationParam)
            {
                // A destination tariff zone is set on the relation built for the start, so it
                // is dropped when no start relation exists.
                if (destStationParam.TariffPoint is { Type: TariffPointType.TariffZone })
                {
                    if (tariffPointRelation != null)
                    {
                        tariffPointRelation.TariffPointEnd = TicketingServiceModelsToWebApiModelsConverter.ConvertTariffZone(destStationParam.TariffPoint);
                    }
                }
                else
                {
                    // Stations are searched by name; the hit whose id equals the parameter's id is
                    // converted using the station cache.
                    var tariffPointResult = await ticketingService.FindTariffPoints(destStationParam.TariffPoint.Name);

                    if (tariffPointResult.Success)
                    {
                        var destinationStation = tariffPointResult.Content.FirstOrDefault(tp => tp.Id == destStationParam.TariffPoint.Id);

                        if (tariffPointRelation != null)
                        {
                            tariffPointRelation.TariffPointEnd = await TicketingServiceModelsToWebApiModelsConverter.ConvertITariffPoint(destinationStation!, _stationCache);
                        }
                    }
                }

                // Both exits return the same relation; this one only ends the method earlier when
                // a destination parameter is present.
                return tariffPointRelation;
            }

            return tariffPointRelation;
        }

        /// <summary>
        /// Runs the ticketing service's completeness check on every cart item with one shared error
        /// object that starts as None. Callers treat any other Error value on it as a failed cart.
        /// </summary>
        private OrderingError CheckShoppingCartItems(ITicketingService ticketingService, IShoppingCart shoppingCart)
        {
            var error = new OrderingError
            {
                Error = OrderErrors.None,
                FailingItem = null,
                PaymentErrorMessage = ""
            };
            foreach (var cartItem in shoppingCart.Items)
            {
                ticketingService.ProductCompletelyDefined(cartItem.Product, error);
            }

            return error;
        }

        /// <summary>
        /// Fetches the server's pay methods, replaces the requested one with the server entry of
        /// the same id, and dispatches to payment or reservation with it. Klarna types take a
        /// separate branch, and other types go through the generic branch below.
        /// </summary>
        private async Task<OrderResult> HandlePlaceOrderSuccess(ITicketingService ticketingService,
            IPayMethod? payMethod, VasWebApi.Models.ProductSearch.Order placeOrder,
            IEntitlementReference? referenceData,
            bool isReservation,
            bool doNotCreateTicketOnPurchase = false,
            IAuthentication? auth = null,
            IAppLog? logger = null,
            string? additionalPaymentData = null,
            bool cancelImmediately = false
        )
        {
            // select the right paymethod from server for e.g. 3DS (we must have the right config (e.g. credentials) from server)
            var paymethodResult = await ticketingService.GetPayMethods(auth);

            // Only the id of the requested pay method is kept; all other data comes from the
            // server entry, so an id the server does not list yields null.
            payMethod = paymethodResult.Content?.ToList().FirstOrDefault(pm => pm.Id == payMethod?.Id);

            // Fails when the list could not be loaded, is empty, has no entry with the requested
            // id, or that entry has an empty id.
            if (!paymethodResult.Success || paymethodResult.Content.Count < 1 || payMethod == null ||
                string.IsNullOrEmpty(payMethod?.Id))
            {
                return new OrderResult
                {
                    SpecificError = CreateError(OrderErrors.InvalidPayMethod, errorMessage: "Invalid paymethod.")
                };
            }

            if (payMethod?.Type == PayMethodType.Klarna || payMethod?.Type == PayMethodType.KlarnaSlice
                                                        || payMethod?.Type == PayMethodType.KlarnaPartPayment)
            {
                // The converter's result is cast to VasWebApiPayMethod, which the request models
                // expect.
                var webApiPaymethod =
                    (VasWebApiPayMethod)TicketingServiceModelsToWebApiModelsConverter.ConvertPayMethod(payMethod);

                // The reservation flag comes from the request type checked in PayOrReserveOrder.
                if (isReservation)
                {
                    var reserverResult = await ProcessReserveOrder(ticketingService, new ProcessReserveOrderRequest() { WebApiPayMethod = webApiPaymethod, PlaceOrder = placeOrder, Auth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth), ReferenceData = referenceData, DoNotCreateTicketOnPurchase = doNotCreateTicketOnPurchase, Logger = logger, PayMethod = payMethod, AdditionalPaymentData = additionalPaymentData, CancelImmediately = cancelImmediately });

                    return reserverResult;
                }
                else
                {
                    var payResult = await ProcessPayOrder(ticketingService, new ProcessPayOrderRequest() { WebApiPayMethod = webApiPaymethod, PlaceOrder = placeOrder, Auth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth), ReferenceData = referenceData, DoNotCreateTicketOnPurchase = doNotCreateTicketOnPurchase, Logger = logger, PayMethod = payMethod, AdditionalPaymentData = additionalPaymentData, CancelImmediately = cancelImmediately });

                    return payResult;
                }
            }

            if (paymethodResult.Success)
            {
                if (paymethodResult.Content?.Count > 0)
                {
                    // The server list is searched again by the id of the already matched pay
                    // method, and the hit is converted for the request models.
                    var availablePayMethod =
                        paymethodResult.Content.FirstOrDefault(pm => pm.Id == payMethod.Id);

                    var webApiPayMethod =
                        (VasWebApiPayMethod)TicketingServiceModelsToWebApiModelsConverter.ConvertPayMethod(
                            availablePayMethod);

                    // Rejects the pay method only when no server entry matches while a converted
                    // pay method exists.
                    if (availablePayMethod == null && webApiPayMethod != null)
                    {
                        return new OrderResult { SpecificError = CreateError(OrderErrors.InvalidPayMethod) };
                    }

                    if (isReservation)
                    {

                        var reserverResult = await ProcessReserveOrder(ticketingService, new ProcessReserveOrderRequest() { WebApiPayMethod = webApiPayMethod, PlaceOrder = placeOrder, Auth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth), ReferenceData = referenceData, DoNotCreateTicketOnPurchase = doNotCreateTicketOnPurchase, Logger = logger, PayMethod = payMethod, AdditionalPaymentData = additionalPaymentData, CancelImmediately = cancelImmediately });

                        return reserverResult;
                    }
                    else
                    {
                        var payResult = await ProcessPayOrder(ticketingService, new ProcessPayOrderRequest() { WebApiPayMethod = webApiPayMethod, PlaceOrder = placeOrder, Auth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth), ReferenceData = referenceData, DoNotCreateTicketOnPurchase = doNotCreateTicketOnPurchase, Logger = logger, PayMethod = payMethod, AdditionalPaymentData = additionalPaymentData, CancelImmediately = cancelImmediately });

                        return payResult;
                    }
                }
            }

            // Reached only when the pay method list was not usable on this second pass.
            return new OrderResult { SpecificError = CreateError(OrderErrors.InvalidPayMethod) };
        }

        public async Task<OrderResult> ProcessPayOrder(ITicketingService ticketingService,
            ProcessPayOrderRequest processPayOrderRequest)
        {
            // Pays, because the request is not a ProcessReserveOrderRequest;
            // ProcessPayOrReserveOrder tells the two apart by type.
            var result = await ProcessPayOrReserveOrder(ticketingService, processPayOrderRequest);
            return result;
        }

        public async Task<OrderResult> ProcessReserveOrder(ITicketingService ticketingService,
            ProcessReserveOrderRequest processReserveOrderRequest)
        {
            // A ProcessReserveOrderRequest sends ProcessPayOrReserveOrder to the provider's
            // Reserve call instead of Pay.
            var result = await ProcessPayOrReserveOrder(ticketingService, processReserveOrderRequest);
            return result;
        }

        /// <summary>
        /// Builds the model for a mapped payment provider. Besides the request data it carries the
        /// return URLs and endpoint statistics stored by the last PayOrReserveOrder call, plus the
        /// completion flag, pay id and Cres for later payment steps.
        /// </summary>
        protected virtual Task<IPaymentProviderPayModel> CreatePaymentProviderPayModel(ProcessPayOrderRequest processPayOrderRequest)
        {
            return Task.FromResult<IPaymentProviderPayModel>(new PaymentProviderPayModel
            {
                PayMethod = (IWebApiPayMethod)processPayOrderRequest.WebApiPayMethod,
                Order = processPayOrderRequest.PlaceOrder,
                DoNotCreateTicketOnPurchase = processPayOrderRequest.DoNotCreateTicketOnPurchase,
                Ct = CancellationToken.None,
                PaymentData = processPayOrderRequest.AdditionalPaymentData,
                ReferenceData = processPayOrderRequest.ReferenceData,
                EndpointStatistic = _endpointStatistic,
                CompletePayOrder = processPayOrderRequest.CompletePayorder,
                PayId = processPayOrderRequest.PayId,
                SuccessUrl = _successUrl,
                CancelUrl = _cancelUrl,
                FailUrl = _failUrl,
                Cres = processPayOrderRequest.Cres,
                Auth = processPayOrderRequest.Auth,
                CancelImmediately = processPayOrderRequest.CancelImmediately
            });
        }

        /// <summary>
        /// Pay model for the generic provider. Unlike CreatePaymentProviderPayModel it carries no
        /// return URLs, pay id or Cres, and it marks the order as not having multiple products.
        /// </summary>
        protected virtual IPaymentProviderPayModel CreatePayRequest(ProcessPayOrderRequest processPayOrderRequest)
        {
            return new PaymentProviderPayModel()
            {
                PayMethod = (IWebApiPayMethod)processPayOrderRequest.WebApiPayMethod,
                Order = processPayOrderRequest.PlaceOrder,
                MultipleProducts = false,
                DoNotCreateTicketOnPurchase = processPayOrderRequest.DoNotCreateTicketOnPurchase,
                Auth = processPayOrderRequest.Auth,
                Ct = CancellationToken.None,
                PaymentData = processPayOrderRequest.AdditionalPaymentData,
                ReferenceData = processPayOrderRequest.ReferenceData,
                EndpointStatistic = _endpointStatistic,
                CancelImmediately = processPayOrderRequest.CancelImmediately
            };
        }

        /// <summary>
        /// Fills the same fields as CreatePayRequest, but as a separate hook, so reservations can
        /// be built differently in subclasses.
        /// </summary>
        protected virtual IPaymentProviderPayModel CreateReserveRequest(ProcessPayOrderRequest processPayOrderRequest)
        {
            return new PaymentProviderPayModel()
            {
                PayMethod = (IWebApiPayMethod)processPayOrderRequest.WebApiPayMethod,
                Order = processPayOrderRequest.PlaceOrder,
                MultipleProducts = false,
                DoNotCreateTicketOnPurchase = processPayOrderRequest.DoNotCreateTicketOnPurchase,
                Auth = processPayOrderRequest.Auth,
                Ct = CancellationToken.None,
                PaymentData = processPayOrderRequest.AdditionalPaymentData,
                ReferenceData = processPayOrderRequest.ReferenceData,
                EndpointStatistic = _endpointStatistic,
                CancelImmediately = processPayOrderRequest.CancelImmediately
            };
        }

        /// <summary>
        /// Sends the order to the generic provider or to the provider mapped for the pay method's
        /// type and mode. The provider result is then turned into an OrderResult: a converted
        /// order, 3DS redirect data, or one error chosen by an ordered chain of checks.
        /// </summary>
        private async Task<OrderResult> ProcessPayOrReserveOrder(ITicketingService ticketingService,
            ProcessPayOrderRequest processPayOrderRequest)
        {

            // The flag survives only when it was requested and the first sale's product has an
            // entitlement quantity above 1. For example, quantity 1 with the flag requested sends
            // false to the provider.
            if (processPayOrderRequest.PlaceOrder.Sales.FirstOrDefault().Product.EntitlementQuantity > 1 && processPayOrderRequest.DoNotCreateTicketOnPurchase)
            {
                processPayOrderRequest.DoNotCreateTicketOnPurchase = true;
            }
            else
            {
                processPayOrderRequest.DoNotCreateTicketOnPurchase = false;
            }


            // This error, always None, is shared by the success results and by the timeout and
            // connection mappings below.
            var error = new OrderingError
            {
                Error = OrderErrors.None
            };

            IPayResult? processPayResult = null;

            var payMethodMappings =
                await _payMethodsStrategy.GetAvailablePayMethodTypesAndModesForPayment();

            // Null when no mapping has the pay method's type and mode. The generic path ignores
            // it, while the mapped path fails on it.
            var payMethodMapping =
                payMethodMappings.FirstOrDefault(
                    pm => pm.PayMethodType == processPayOrderRequest.PayMethod.Type &&
                          pm.PayMethodMode == processPayOrderRequest.PayMethod.Mode);
            //checks if we should use the GenericPaymentProvider
            if (_genericPaymentprovider != null && _genericPaymentprovider.UseGenericPaymentProvider
                && processPayOrderRequest.PayMethod.Type != PayMethodType.BraintreeAmex
                && processPayOrderRequest.PayMethod.Type != PayMethodType.BraintreeCreditCard)
            {
                {
                    // The Braintree types excluded above never use the generic provider, even when
                    // it is enabled.
                    if (processPayOrderRequest is ProcessReserveOrderRequest)
                    {
                        processPayResult = await _genericPaymentprovider.Reserve(CreateReserveRequest(processPayOrderRequest));
                    }
                    else
                    {
                        processPayResult = await _genericPaymentprovider.Pay(CreatePayRequest(processPayOrderRequest));
                    }
                }
            }
            else
            {
                // The mapped path needs a provider for the exact type and mode; without one the
                // order ends in a configuration error.
                if (payMethodMapping == null)
                {
                    return new OrderResult
                    {
                        SpecificError =
                        CreateError(OrderErrors.ConfigurationError, errorMessage: "Payment provider missing.")
                    };
                }

                var paymentModulePayModel =
                    await CreatePaymentProviderPayModel(processPayOrderRequest);

                if (processPayOrderRequest is ProcessReserveOrderRequest)
                {
                    processPayResult = await payMethodMapping.PaymentProvider.Reserve(paymentModulePayModel);
                }
                else
                {
                    processPayResult = await payMethodMapping.PaymentProvider.Pay(paymentModulePayModel);
                }
            }

            // On success, a returned order is converted into the ticketing model. A 3DS result
            // with a PSP URL or data is returned as a redirect with the order number and pay id.
            // Any other success returns no order and no error.
            if (processPayResult.Success)
            {
                if (processPayResult.Order != null)
                {
                    var order = WebApiModelsToTicketingServiceModelsConverter.ConvertOrder(_timeService, _productService, ticketingService, processPayResult.Order, processPayOrderRequest.Auth, processPayOrderRequest.Logger);

                    return new OrderResult { Order = new OrderWrapper { Order = order }, SpecificError = error };
                }

                if (processPayResult is IThreeDSPayResult)
                {
                    var paymentResult = processPayResult as IThreeDSPayResult;
                    if (!string.IsNullOrEmpty(paymentResult.UrlToPsp) || !string.IsNullOrEmpty(paymentResult.PspData))
                    {
                        return new OrderResult
                        {
                            Order = new OrderWrapper
                            {
                                UrlToPsp = paymentResult.UrlToPsp,
                                PspData = paymentResult.PspData,
                                OrderNumber = processPayOrderRequest.PlaceOrder.OrderNumber,
                                PayId = paymentResult.PayId
                            },
                            SpecificError = error
                        };
                    }
                }

                return new OrderResult { SpecificError = error };
            }

            // The error checks run in this order, and the first match wins, so the later branches
            // only see errors not handled here.
            if (processPayResult.Error == PayError.PayIdNotFound)
            {
                return new OrderResult()
                {
                    SpecificError = new OrderingError() { Error = OrderErrors.InvalidPayId },
                };
            }

            if (processPayResult.Error == PayError.InvalidCredentials)
            {
                return new OrderResult
                {
                    SpecificError = new OrderingError()
                    { Error = OrderErrors.PaymentModulNotConfigured }
                };
            }

            if (processPayResult.Error == PayError.SecurityReason)
            {
                return new OrderResult
                {
                    SpecificError = CreateError(OrderErrors.ConfigurationError, pspErrorCode: processPayResult.PspErrorCode,
                        errorMessage: OrderErrors.ConfigurationError.ToString())
                };
            }

            // Invalid payment parameters are reported to the caller as a timeout.
            if (processPayResult.Error == PayError.InvalidPaymentParameters)
            {
                return new OrderResult
                {
                    SpecificError = error,
                    CommonError = CommonError.Timeout
                };
            }

            // An unavailable backend is reported as a missing internet connection.
            if (processPayResult.Error == PayError.BackendNotPossible)
            {
                return new OrderResult
                {
                    SpecificError = error,
                    CommonError = CommonError.NoInternetConnection
                };
            }

            if (processPayResult.Error == PayError.NotImplemented)
            {
                return new OrderResult
                {
                    SpecificError = new OrderingError()
                    { Error = OrderErrors.NotImplemented }
                };
            }

            if (processPayResult.Error == PayError.NotAvailable)
            {
                return new OrderResult
                {
                    SpecificError = new OrderingError()
                    { Error = OrderErrors.NotAvailable }
                };
            }

            if (processPayResult.Error == PayError.ValidationError)
            {
                return new OrderResult
                {
                    SpecificError = CreateError(OrderErrors.ValidationError, pspErrorCode: null,
                        errorMessage: processPayResult.ErrorMessage, errorMessageCode: processPayResult.ErrorMessageCode)
                };
            }

            // For Braintree pay methods, an error not matched above becomes a configuration error.
            // The Braintree code is used as the PSP code and the PSP code as the message.
            if (processPayOrderRequest.PayMethod.Type == PayMethodType.BraintreeAmex
                || processPayOrderRequest.PayMethod.Type == PayMethodType.BraintreeCreditCard)
            {
                return new OrderResult
                {
                    SpecificError = CreateError(OrderErrors.ConfigurationError,
                        pspErrorCode: processPayResult.BrainTreeErrorCode,
                        errorMessage: processPayResult.PspErrorCode)
                };
            }

            // For the ISO payment provider, a remaining error becomes a configuration error
            // carrying the PSP code and message, or PaymentModulNotConfigured for invalid
            // credentials.
            if (payMethodMapping?.PaymentProvider?.Identifier == PaymentProviderIdentifier.PaymentProviderIso)
            {
                if (processPayResult.Error == PayError.ValidationError)
                {
                    return new OrderResult
                    {
                        SpecificError = CreateError(OrderErrors.ValidationError, pspErrorCode: null,
                        errorMessage: processPayResult.ErrorMessage, errorMessageCode: processPayResult.ErrorMessageCode),
                        CommonError = CommonError.None
                    };
                }

                // InvalidCredentials selects PaymentModulNotConfigured, and every other error code
                // selects ConfigurationError.
                var errorCode = processPayResult.Error == PayError.InvalidCredentials ? OrderErrors.PaymentModulNotConfigured : OrderErrors.ConfigurationError;

                return new OrderResult
                {
                    SpecificError = CreateError(errorCode,
                         pspErrorCode: processPayResult.PspErrorCode,
                     errorMessage: processPayResult.ErrorMessage, errorMessageCode: processPayResult.ErrorMessageCode),
                    CommonError = CommonError.None
                };
            }

            // A PSP error code is passed on with its code, message and message code as a
            // configuration error.
            if (processPayResult.Error == PayError.PspErrorCode)
            {
                return new OrderResult
                {
                    SpecificError = CreateError(OrderErrors.ConfigurationError, pspErrorCode: processPayResult.PspErrorCode,
                    errorMessage: processPayResult.ErrorMessage, errorMessageCode: processPayResult.ErrorMessageCode)

                };
            }

            // A delayed payment keeps its own error type, so the caller can tell it apart from a
            // failure.
            if (processPayResult.Error == PayError.PaymentDelayed)
            {
                return new OrderResult
                {
                    SpecificError = CreateError(OrderErrors.PaymentDelayed,
                        errorMessage: processPayResult.ErrorMessage, errorMessageCode: processPayResult.ErrorMessageCode)
                };
            }

            // Any error left after all these checks ends in an exception naming the mapped
            // provider's identifier.
            throw new NotImplementedException(
                $"This payment type ({payMethodMapping.PaymentProvider.Identifier}) is not yet implemented.");
        }
    }
}
