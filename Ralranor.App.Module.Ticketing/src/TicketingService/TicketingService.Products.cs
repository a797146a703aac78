/*
 * Extends TicketingService with the session view, product searches, single-order lookup and ticket
 * segment activation. Every product search passes through FindPricedProducts, which checks
 * connectivity, runs a deferred web API call and converts the priced products with
 * ConvertPricedProducts. The protected virtual search and conversion methods are the points a
 * subclass replaces. Order and entitlement members check connectivity and authentication first,
 * build a CreateEntitlementRequestModel through CreateEntitlementModel and send it.
 * HandleCreateEntitlementSuccess or HandleCreateEntitlementError then turns the server's answer
 * into a copy of the caller's order or into an IActivateTicketSegmentErrorModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Exceptions;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
using ProductsResponse = Ralranor.App.Module.VasWebApi.WebApi.WebApiResponse<System.Collections.Generic.IEnumerable<Ralranor.App.Module.VasWebApi.Models.ProductSearch.PricedProduct>, Ralranor.App.Module.VasWebApi.VasWebApiError>;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    /// <summary>
    /// Session, product search, single-order and entitlement members. The protected product calls
    /// are the ones TicketingServiceApp overrides for a signed-in user; the base searches anonymously.
    /// </summary>
    public partial class TicketingService
    {
        /// <summary>
        /// The web API's session in the ticketing service's model; TicketingServiceApp keeps its own.
        /// </summary>
        ISession ITicketingService.Session => WebApiModelsToTicketingServiceModelsConverter.ConvertSession(VasWebApi.Session);

        /// <summary>
        /// Converts web API priced products into IProduct using the time service, product service
        /// and logger. The product requests, the start and destination flag and the tariffication
        /// data are passed through unchanged for the converter to use.
        /// </summary>
        protected virtual IEnumerable<IProduct> ConvertPricedProducts(IEnumerable<PricedProduct> pricedProducts, bool isTicketingApi, IEnumerable<ProductRequest> productRequests = null, bool fillStartAndDestStationParameter = false, IEnumerable<TariffInfo> tarifficationData = null)
            => WebApiModelsToTicketingServiceModelsConverter.ConvertPricedProducts(_timeService, _productService, null, pricedProducts, isTicketingApi, _logger, productRequests, fillStartAndDestStationParameter, tarifficationData);

        /// <summary>
        /// Runs the anonymous filtered search; the auth argument is not sent by this base version
        /// and exists for overrides.
        /// </summary>
        protected virtual Task<ProductsResponse> GetFilteredProducts(DateTime tripDate, ProductFilter productFilter, VasWebApi.WebApi.IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => VasWebApi.ProductSearchApi.FilteredProductsAnonymous(tripDate, productFilter, ct);

        protected virtual Task<ProductsResponse> GetFlatProducts(DateTime tripDate, CancellationToken ct = default(CancellationToken))
            => VasWebApi.ProductSearchApi.FlatProductsAnonymous(tripDate, ct);

        /// <summary>
        /// category defaults to 0 and is passed on unchanged; auth is not sent by this base
        /// version.
        /// </summary>
        protected virtual Task<ProductsResponse> GetRelationProducts(DateTime tripDate, Relation relation, int category = 0, VasWebApi.WebApi.IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => VasWebApi.ProductSearchApi.RelationProductsAnonymous(tripDate, relation, category, ct);

        /// <summary>
        /// The relation is converted inside the lambda, so nothing is converted or sent when
        /// FindPricedProducts finds no connection.
        /// </summary>
        public Task<IResult<IEnumerable<IProduct>, EmptyError>> FindProducts(DateTime tripDate, ITariffRelation relation, bool isTicketingApi = false, bool fillStartDestParameters = false)
            => FindPricedProducts(() => GetRelationProducts(tripDate, TicketingServiceModelsToWebApiModelsConverter.ConvertTariffRelation(relation)), isTicketingApi, null, fillStartDestParameters);

        /// <summary>
        /// The request comes as a product's ProductRequest: UTF-8 JSON in Base64.
        /// </summary>
        public Task<IResult<IEnumerable<IProduct>, EmptyError>> FindProductsWithProductRequest(string encodedProductRequest, bool isTicketingApi)
        {
            // Decoding runs before any connectivity check, so a string that is not valid Base64
            // throws FormatException from Convert.FromBase64String instead of returning a result.
            var request = JsonConvert.DeserializeObject<ProductRequest>(Encoding.UTF8.GetString(Convert.FromBase64String(encodedProductRequest)));
            // The decoded request is also passed to the conversion as the single ProductRequest.
            return FindPricedProducts(() => VasWebApi.GetRelationProductsWithProductRequest(request), isTicketingApi, new[] { request });
        }

        public Task<IResult<IEnumerable<IProduct>, EmptyError>> FindFlatProducts(DateTime tripDate, bool isTicketingApi = false)
            => FindPricedProducts(() => GetFlatProducts(tripDate), isTicketingApi);

        /// <summary>
        /// Sends a newly constructed ProductFilter that this call sets nothing on.
        /// </summary>
        public Task<IResult<IEnumerable<IProduct>, EmptyError>> GetAllProducts(DateTime tripDate, bool isTicketingApi = false)
            => FindPricedProducts(() => GetFilteredProducts(tripDate, new ProductFilter()), isTicketingApi);

        /// <summary>
        /// The request carries the trip date and the zone identifiers exactly as given.
        /// </summary>
        public Task<IResult<IEnumerable<IProduct>, EmptyError>> FindProductsByZoneList(IEnumerable<string> zoneList, DateTime tripDate, bool isTicketingApi)
            => FindPricedProducts(() => VasWebApi.FindProductsByZoneList(new FindProductsByZoneRequest { TripDate = tripDate, Zones = zoneList }), isTicketingApi);

        /// <summary>
        /// search is a factory rather than a task, so no request starts before the connectivity
        /// check passes. On success the content is converted; otherwise HandleError receives
        /// UnknownError as the common-error fallback.
        /// </summary>
        private async Task<IResult<IEnumerable<IProduct>, EmptyError>> FindPricedProducts(Func<Task<ProductsResponse>> search, bool isTicketingApi, IEnumerable<ProductRequest> productRequests = null, bool fillStartDestParameters = false)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IEnumerable<IProduct>, EmptyError>.CreateCommonError(CommonError.NoInternetConnection);
            }

            var response = await search().ConfigureAwait(false);
            return response.Success
                ? TicketingServiceResult<IEnumerable<IProduct>, EmptyError>.CreateSuccess(ConvertPricedProducts(response.Content, isTicketingApi, productRequests, fillStartDestParameters))
                : HandleError<IEnumerable<IProduct>, EmptyError, IEnumerable<PricedProduct>>(response,
                    () => TicketingServiceResult<IEnumerable<IProduct>, EmptyError>.CreateCommonError(CommonError.UnknownError));
        }

        /// <summary>
        /// Keeps each connection's products as the enumerable the converter returns.
        /// </summary>
        public Task<IResult<IDictionary<int, IEnumerable<IProduct>>, ProductsOnExternalInfoError>> FindProductsByInformation(string informationSystemResult, IEnumerable<int> connections = null, bool isTicketingApi = false)
            => FindProductsByInformation(informationSystemResult, connections, isTicketingApi, products => products);

        /// <summary>
        /// Copies each connection's products into a list with ToList, so the dictionary values are
        /// ICollection.
        /// </summary>
        public Task<IResult<IDictionary<int, ICollection<IProduct>>, ProductsOnExternalInfoError>> FindProductsByInformationId(string idResult, IEnumerable<int> connections = null, bool isTicketingApi = false)
            => FindProductsByInformation<ICollection<IProduct>>(idResult, connections, isTicketingApi, products => products.ToList());

        /// <summary>
        /// One entry per connection of the answer, keyed by its connection identifier.
        /// </summary>
        private async Task<IResult<IDictionary<int, T>, ProductsOnExternalInfoError>> FindProductsByInformation<T>(string informationResult, IEnumerable<int> connections, bool isTicketingApi, Func<IEnumerable<IProduct>, T> toValue)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IDictionary<int, T>, ProductsOnExternalInfoError>.CreateCommonError(CommonError.NoInternetConnection);
            }

            // connections selects which connection positions to price; it is passed as given,
            // including null.
            var request = new ConnectionsWithProductsByInfoResultRequest { InformationSystemResult = informationResult, RequestedConnectionPositions = connections };
            var response = await VasWebApi.FindProductsByInformation(request).ConfigureAwait(false);
            if (response.Success)
            {
                // Keys come from int.Parse of each connection's connectionIdentifier. A
                // non-numeric identifier throws FormatException, and two connections with the same
                // identifier make ToDictionary throw ArgumentException. Each connection is
                // converted with its own product requests and tariffication data, and toValue then
                // shapes the value.
                IDictionary<int, T> products = response.Content.ToDictionary(c => int.Parse(c.Connection.connectionIdentifier),
                    c => toValue(ConvertPricedProducts(c.RelationPricedProducts, isTicketingApi, c.ProductRequests, false, c.Connection.TarifficationData)));
                return TicketingServiceResult<IDictionary<int, T>, ProductsOnExternalInfoError>.CreateSuccess(products);
            }

            // A failed response falls back to the specific error InvalidResponse.
            return HandleError<IDictionary<int, T>, ProductsOnExternalInfoError, IEnumerable<ConnectionsWithProductsResponse>>(response,
                () => TicketingServiceResult<IDictionary<int, T>, ProductsOnExternalInfoError>.CreateSpecificError(ProductsOnExternalInfoError.InvalidResponse));
        }

        /// <summary>
        /// One order by number. Offline or unauthenticated calls come back as a common error; a
        /// back-end error answer is thrown as VasWebApiException with its error code.
        /// </summary>
        protected virtual async Task<IResult<IOrder, GetOrdersErrors>> GetOrder(long orderNumber, IAuthentication auth = null)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IOrder, GetOrdersErrors>.CreateCommonError(CommonError.NoInternetConnection);
            }

            var authWebApi = auth.ConvertAuthentication();
            if (!VasWebApi.CheckAuthentication(authWebApi))
            {
                // Failed authentication gives NotAuthorized here, whereas the pay method members
                // return NotAuthenticated.
                return TicketingServiceResult<IOrder, GetOrdersErrors>.CreateCommonError(CommonError.NotAuthorized);
            }

            var response = await VasWebApi.GetOrder(orderNumber, auth: authWebApi).ConfigureAwait(false);
            // Error is checked before Success, so any error body throws. A response with no error
            // that is still not a success becomes RequestFailure.
            if (response.Error != null)
            {
                throw new VasWebApiException(response.Error.Code, response.Error.Message);
            }

            // The converter receives this service and the converted authentication along with the
            // order content.
            return response.Success
                ? TicketingServiceResult<IOrder, GetOrdersErrors>.CreateSuccess(WebApiModelsToTicketingServiceModelsConverter.ConvertOrder(_timeService, _productService, this, response.Content, authWebApi, _logger))
                : TicketingServiceResult<IOrder, GetOrdersErrors>.CreateCommonError(CommonError.RequestFailure);
        }

        /// <summary>
        /// Entitlement for the sale, departing now or at the purchase time if that is later. No
        /// relation is given, so the sale's own start tariff point is used.
        /// </summary>
        protected virtual async Task<CreateEntitlementRequestModel> CreateEntitlementModel(IOrder order, ISale sale, IAuthentication auth)
        {
            // Departure takes the later of purchase time and server time. A purchase at 09:00 with
            // server time 09:30 gives 09:30, and a purchase time of 10:00 with server time 09:30
            // gives 10:00. order.Id must hold a number, because long.Parse throws otherwise.
            return new CreateEntitlementRequestModel
            {
                Departure = order.TimeOfPurchase < _timeService.CurrentServerTime ? _timeService.CurrentServerTime : order.TimeOfPurchase,
                OrderNumber = long.Parse(order.Id),
                ReceiptReferenceNumber = sale.ReceiptReferenceNumber,
                OnlineTicket = await CreateOnlineTicketRequest(order, auth.ConvertAuthentication()),
                UseExistingSaleTariffPointStart = true
            };
        }

        /// <summary>
        /// Returns a copy of the caller's order in which the sale carries the entitlements the
        /// server now holds for it.
        /// </summary>
        protected virtual IResult<IOrder, IActivateTicketSegmentErrorModel> HandleCreateEntitlementSuccess(IOrder order, ISale sale, VasWebApi.Models.ProductSearch.Order serverOrder, IAuthentication auth, string successfulActivations = null)
        {
            // The server order and its sales may both be null. The sale is matched by
            // SaleIdentifier equal to the caller's SaleId, and a missing match becomes the sale id
            // error.
            var serverSale = serverOrder?.Sales?.FirstOrDefault(s => s.SaleIdentifier == sale.SaleId);
            if (serverSale == null)
            {
                return CreateActivateTicketSegmentSaleIdError(successfulActivations);
            }

            // Only the matched server sale's online tickets are converted and placed in the copy.
            return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSuccess(
                CreateOrderCopy(order, sale, WebApiModelsToTicketingServiceModelsConverter.ConvertOnlineTickets(serverSale.OnlineTickets)));
        }

        /// <summary>
        /// Reads the web API code as a ShopError and maps it to an activation error; any other code
        /// becomes BackendTicketCreation. successfulActivations is handed to every error builder so
        /// the caller can see how far a batch got.
        /// </summary>
        protected virtual IResult<IOrder, IActivateTicketSegmentErrorModel> HandleCreateEntitlementError(int code, string successfulActivations = null)
        {
            switch ((ShopError)code)
            {
                case ShopError.NoOrderFound:
                case ShopError.OrderNumberNullOrZero:
                    return CreateActivateTicketSegmentOrderIdError(successfulActivations);
                case ShopError.SaleNotFound:
                    return CreateActivateTicketSegmentSaleIdError(successfulActivations);
                case ShopError.TariffPointStartMissing:
                    return CreateActivateTicketSegmentTPIdError(successfulActivations);
                case ShopError.EntitlementAlreadyCreated:
                    return ActivateTicketSegmentFailed(ActivateTicketSegmentError.AllSegmentsAlreadyActivated, successfulActivations);
                default:
                    return ActivateTicketSegmentFailed(ActivateTicketSegmentError.BackendTicketCreation, successfulActivations);
            }
        }

        /// <summary>
        /// Wraps the activation error and the progress text as a specific error.
        /// </summary>
        private static IResult<IOrder, IActivateTicketSegmentErrorModel> ActivateTicketSegmentFailed(ActivateTicketSegmentError error, string successfulActivations = null)
            => TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                new Models.Order.ActivateTicketSegmentErrorModel { Error = error, SuccesfulActivations = successfulActivations });

        /// <summary>
        /// Being offline yields NetworkFailure here, not NoInternetConnection.
        /// </summary>
        public async Task<IResult<IOrder, IActivateTicketSegmentErrorModel>> CreateReservationEntitlement(IOrder order, ISale sale, IAuthentication auth = null)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateCommonError(CommonError.NetworkFailure);
            }

            if (!VasWebApi.CheckAuthentication(auth.ConvertAuthentication()))
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateCommonError(CommonError.NotAuthorized);
            }

            // The entitlement model, including its online ticket request, is built before the
            // reservation call. On failure, response.Error.Code is read inside the fallback
            // lambda.
            var response = await VasWebApi.CreateReservationEntitlement(await CreateEntitlementModel(order, sale, auth), auth.ConvertAuthentication());
            return response.Success
                ? HandleCreateEntitlementSuccess(order, sale, response.Content.Order, auth)
                : HandleError<IOrder, IActivateTicketSegmentErrorModel, EntitlementResponse>(response, () => HandleCreateEntitlementError(response.Error.Code));
        }

        /// <summary>
        /// Activates count further segments of the sale, one entitlement request each. A sale holds
        /// at most MaxEntitlementCount segments. Stations given by id are looked up as tariff
        /// points; otherwise the relation's points are used, and without either the sale's own
        /// start point.
        /// </summary>
        public async Task<IResult<IOrder, IActivateTicketSegmentErrorModel>> ActivateTicketSegments(IOrder order, ISale sale, IProductParameterSet parameters, int count = 1, string startStationId = null, string destinationStationId = null, ITariffRelation relation = null, IAuthentication auth = null, DateTime? departure = null)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateCommonError(CommonError.NetworkFailure);
            }

            var authWebApi = auth.ConvertAuthentication();
            if (!VasWebApi.CheckAuthentication(authWebApi))
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateCommonError(CommonError.NotAuthorized);
            }

            // A sale with no entitlements counts as zero activated.
            var activated = sale.Entitlements?.Count() ?? 0;
            // With MaxEntitlementCount 3, a sale that has three activated returns
            // AllSegmentsAlreadyActivated whatever count is. A sale with two activated and count 2
            // reaches the next check, where 4 > 3 returns WouldExceedMaximumAllowedSegments.
            if (activated >= sale.MaxEntitlementCount)
            {
                return ActivateTicketSegmentFailed(ActivateTicketSegmentError.AllSegmentsAlreadyActivated);
            }

            if (activated + count > sale.MaxEntitlementCount)
            {
                return ActivateTicketSegmentFailed(ActivateTicketSegmentError.WouldExceedMaximumAllowedSegments);
            }

            var model = await CreateEntitlementModel(order, sale, auth);
            // A departure given by the caller replaces the one chosen by CreateEntitlementModel,
            // and the station lookup below uses the resulting value.
            model.Departure = departure ?? model.Departure;
            var webRelation = relation == null ? null : TicketingServiceModelsToWebApiModelsConverter.ConvertTariffRelation(relation);
            // Only non-empty station ids are searched, all in one tariff point request at the
            // departure time.
            var ids = new[] { startStationId, destinationStationId }.Where(id => !string.IsNullOrEmpty(id)).ToList();
            var points = ids.Any()
                ? (await VasWebApi.ProductSearchApi.TariffPoints(model.Departure.Value, new TariffPointSearch { SearchTerms = ids })).Content
                : null;
            // An id given by the caller takes precedence over the relation, and it must be found
            // in the search results by TariffPointIdent.
            var start = string.IsNullOrEmpty(startStationId) ? webRelation?.From : points?.FirstOrDefault(p => p.TariffPointIdent == startStationId);
            var end = string.IsNullOrEmpty(destinationStationId) ? webRelation?.To : points?.FirstOrDefault(p => p.TariffPointIdent == destinationStationId);
            // A given id with no matching point, including when the search returned no content,
            // yields the tariff point id error before any entitlement is requested.
            if ((!string.IsNullOrEmpty(startStationId) && start == null) || (!string.IsNullOrEmpty(destinationStationId) && end == null))
            {
                return CreateActivateTicketSegmentTPIdError(null);
            }

            // Only a resolved start switches the model from the sale's stored start to an explicit
            // relation; end and via may be null. When start is null,
            // UseExistingSaleTariffPointStart stays true.
            if (start != null)
            {
                model.TariffPointRelation = new TariffPointRelationDomainModel { TariffPointStart = start, TariffPointEnd = end, TariffPointVia = webRelation?.Via, TxIdent = relation?.TxIdent };
                model.UseExistingSaleTariffPointStart = false;
            }

            VasWebApi.Models.ProductSearch.Order serverOrder = null;
            // The same model is sent count times, one entitlement per request, and serverOrder
            // keeps the order from the last successful answer.
            for (var i = 0; i < count; i++)
            {
                var response = await VasWebApi.CreateEntitlement(model, authWebApi);
                // The text reports the requests that succeeded before index i. If the third
                // request fails with count 5, it reads "2 of 5 tickets activated successfully".
                var successfulActivations = $"{i} of {count} tickets activated successfully";
                if (!response.Success)
                {
                    return HandleError<IOrder, IActivateTicketSegmentErrorModel, EntitlementResponse>(response,
                        () => HandleCreateEntitlementError(response.Error.Code, successfulActivations));
                }

                serverOrder = response.Content.Order;
            }

            // The result is built from the last server order. With a count of 0 or less no request
            // is sent, serverOrder stays null and the sale id error is returned.
            return HandleCreateEntitlementSuccess(order, sale, serverOrder, auth);
        }
    }
}
