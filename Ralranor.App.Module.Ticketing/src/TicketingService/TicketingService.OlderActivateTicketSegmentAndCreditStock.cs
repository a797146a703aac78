/*
 * Implements two ticketing operations on top of the VAS web API: activating extra segments of an
 * existing sale, and reading a credit stock. ActivateTicketSegment first checks connectivity,
 * authentication, entitlement limits and parameters. It then resolves start and destination tariff
 * points by search and starts one AddEntitlement call per requested activation, all running at
 * once. If every call succeeds, it reloads the processed order to build the returned order.
 * GetCreditStock runs the same connectivity and authentication checks, maps the request, calls the
 * API, logs both sides and maps the response. Both report failures as common or specific
 * TicketingServiceResult errors, and failed API responses go to HandleError with a fallback
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Ralranor.Api.Core;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Logging.Contracts;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.GenericPaymentProvider.Common;
using Ralranor.App.Module.GenericPaymentProvider.Common.Models;
using Ralranor.App.Module.GenericPaymentProvider.WebApi;
using Ralranor.App.Module.GenericPaymentProvider.WebApi.Impl;
using Ralranor.App.Module.Payment.Common;
using Ralranor.App.Module.Payment.Common.Models;
using Ralranor.App.Module.Payment.EPay;
using Ralranor.App.Module.Payment.EPay.Impl;
using Ralranor.App.Module.Payment.Events;
using Ralranor.App.Module.Payment.Helpers;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Common.Directories;
using Ralranor.App.Module.Ticketing.Contracts.NewProduct;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Payment.EPayPayment;
using Ralranor.App.Module.Ticketing.Contracts.Payment.EPayPaymentEntityPreparer;
using Ralranor.App.Module.Ticketing.Contracts.Payment.LogPayPayment;
using Ralranor.App.Module.Ticketing.Contracts.Payment.LogPayPaymentEntityPreparer;
using Ralranor.App.Module.Ticketing.Contracts.Payment.VasInvoicePayment;
using Ralranor.App.Module.Ticketing.Contracts.Payment.VasInvoicePaymentEntityPreparer;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Products.Common;
using Ralranor.App.Module.Ticketing.Contracts.Shop;
using Ralranor.App.Module.Ticketing.Payment.VasInvoicePaymentEntityPreparer;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Order;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Parameters;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Products.Promo;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Products.Travel;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Models.Common;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

/// <inheritdoc cref="ITicketingService" />
namespace Ralranor.App.Module.Ticketing.TicketingService
{
    /// <inheritdoc />
    public partial class TicketingService : ITicketingService
    {
        /// <inheritdoc />
        public async Task<IResult<IOrder, IActivateTicketSegmentErrorModel>> ActivateTicketSegment(
            IOrder order,
            long activationCount,
            ISale sale,
            IParameters parameters,
            IAuthentication auth,
            string startStationId = null,
            string destinationStationId = null,
            DateTime? departure = null,
            IOnlineTicketRelation relation = null)
        {
            // The connectivity check runs before anything else, so an offline device gets
            // ConnectionFailure without any API call being attempted.
            var connectivityError = await _connectivityChecker.CheckConnectionAsync();

            if (connectivityError == ConnectivityError.NoInternetAccess)
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateCommonError(CommonError
                    .ConnectionFailure);
            }

            // The converted authentication is reused for every later API call in this method,
            // including each parallel AddEntitlement call.
            var authWebApi = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);

            if (!VasWebApi.CheckAuthentication(authWebApi))
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateCommonError(CommonError
                    .MissingPropertyError);
            }

            // Limit checks compare existing entitlements with the sale's maximum, for example a
            // maximum of 5 with 5 existing entitlements fails here with
            // MaxEntitlementCountReached.
            if (sale.MaxEntitlementCount <= sale.Entitlements.Count())
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                    new ActivateTicketSegmentErrorModel
                    {
                        Error = ActivateTicketSegmentError.MaxEntitlementCountReached,
                    });
            }

            // With a maximum of 5 and 3 existing entitlements, an activationCount of 3 gives 6 and
            // fails with NotEnoughActivations, while 2 gives exactly 5 and passes.
            if (sale.MaxEntitlementCount < sale.Entitlements.Count() + activationCount)
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                    new ActivateTicketSegmentErrorModel
                    {
                        Error = ActivateTicketSegmentError.NotEnoughActivations
                    });
            }

            // The check is made against what the sale requires, not what the caller supplied. Any
            // required parameter other than start station, destination station or route selection
            // rejects the activation, even if a value for it is present in parameters.
            if (sale.RequiredParameters.Any(x =>
                x != ProductParameterType.StartStation && x != ProductParameterType.DestinationStation &&
                x != ProductParameterType.RouteSelection))
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                    new ActivateTicketSegmentErrorModel
                    {
                        Error = ActivateTicketSegmentError.MissingParameter
                    });
            }

            // Every supplied product parameter must be in the Ok state. An empty parameter list
            // passes this check.
            if (parameters.ProductParameters.Any(x => x.State != ProductParameterState.Ok))
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                    new ActivateTicketSegmentErrorModel
                    {
                        Error = ActivateTicketSegmentError.MissingParameter
                    });
            }


            // These direct casts assume that a parameter of a given Type is the matching subclass,
            // and an unexpected subclass would throw InvalidCastException. An absent parameter
            // yields null, which the later steps treat as not supplied.
            var startStationParameter = (NewProductParameter.StartStationParameter)parameters
                .ProductParameters
                .FirstOrDefault(p => p.Type == ProductParameterType.StartStation);

            var destStationParameter = (NewProductParameter.DestinationStationParameter)parameters
                .ProductParameters
                .FirstOrDefault(p => p.Type == ProductParameterType.DestinationStation);

            var tripDateParameter = (NewProductParameter.TripDateParameter)parameters
                .ProductParameters
                .FirstOrDefault(p => p.Type == ProductParameterType.TripDate);

            // The selected trip date, or else the current server time, is used as the reference
            // time for both tariff point searches.
            var timeOfSearch = tripDateParameter?.SelectedDate ?? _timeService.CurrentServerTime;

            WebApiResponse<IEnumerable<Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPoint>, Ralranor.App.Module.VasWebApi.VasWebApiError>
                tariffPointsResult = null;
            WebApiResponse<IEnumerable<Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPoint>, Ralranor.App.Module.VasWebApi.VasWebApiError>
                destinationTariffPointsResult = null;
            // A start lookup is made when a start parameter exists or a start id comes from the
            // argument or from the relation.
            if (startStationParameter != null || (!string.IsNullOrEmpty(startStationId) ||
                                                  !string.IsNullOrEmpty(
                                                      relation
                                                          ?.Start
                                                          ?.Id)))
            {
                // Start id precedence is the parameter's tariff point, then startStationId, then
                // the relation's start. The search list always holds exactly this one term, even
                // when it is null.
                var searchModel = new TariffPointSearch
                {
                    SearchTerms = new List<string>
                    {
                        startStationParameter
                            ?.TariffPoint
                            ?.Id ??
                        startStationId ??
                        relation
                            ?.Start
                            ?.Id
                    }
                };
                if (searchModel.SearchTerms.Any())
                {
                    tariffPointsResult = await VasWebApi.ProductSearchApi
                        .TariffPoints(timeOfSearch, searchModel);
                }
                else
                {
                    tariffPointsResult = null;
                }
            }

            // The destination lookup is gated like the start lookup, using the destination
            // parameter, destinationStationId or the relation's destination.
            if (destStationParameter != null || (!string.IsNullOrEmpty(destinationStationId) ||
                                                 !string.IsNullOrEmpty(relation?.Destination?.Id)))
            {
                // Unlike the start search, destinationStationId takes precedence over the
                // destination parameter here, and the relation's destination comes last.
                var searchModel = new TariffPointSearch
                {
                    SearchTerms = new List<string>
                    {
                        destinationStationId ??
                        destStationParameter
                            ?.TariffPoint
                            ?.Id ??
                        relation
                            ?.Destination?.Id
                    }
                };
                if (searchModel.SearchTerms.Any())
                {
                    destinationTariffPointsResult = await VasWebApi.ProductSearchApi
                        .TariffPoints(timeOfSearch, searchModel);
                }
                else
                {
                    destinationTariffPointsResult = null;
                }
            }

            // Activation proceeds when no start parameter was supplied, or when the start lookup
            // succeeded with at least one result. Otherwise control falls through to the error
            // mapping at the end of the method.
            if (startStationParameter == null ||
                (tariffPointsResult != null &&
                 tariffPointsResult.Success &&
                 tariffPointsResult.Content.Any()))
            {
                // The resolved ids ignore the relation's ids. They are only used to pick the
                // matching entry out of the search results.
                var startStationIdResolve =
                    startStationParameter
                        ?.TariffPoint
                        ?.Id ??
                    startStationId;

                var destStationIdResolve =
                    destStationParameter
                        ?.TariffPoint
                        ?.Id ??
                    destinationStationId;

                Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPoint originTariff = null;

                // An origin tariff point is only taken when a start parameter was supplied. If no
                // search result has the exact resolved id, originTariff stays null.
                if (startStationParameter != null)
                {
                    originTariff = tariffPointsResult
                        .Content
                        .FirstOrDefault(t => t.Id == startStationIdResolve);
                }

                Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPoint destinationTariff = null;

                // The destination stays null unless its lookup returned content containing an
                // entry with the resolved destination id.
                if (destinationTariffPointsResult?.Content != null &&
                    destinationTariffPointsResult.Content.Any())
                {
                    destinationTariff =
                        destinationTariffPointsResult
                            .Content
                            .FirstOrDefault(t => t.Id == destStationIdResolve);
                }

                // Without an origin tariff point no relation is sent at all, and
                // UseExistingSaleTariffPointStart below is set instead. In that case the
                // destination is dropped too.
                TariffPointRelationDomainModel tariffPointRelation = originTariff == null
                    ? null
                    : new TariffPointRelationDomainModel
                    {
                        TariffPointStart = originTariff,
                        TariffPointEnd = destinationTariff,
                        TxIdent = relation?.TxIdent
                    };

                // The online ticket request is built once and shared by every activation call
                // through the same request model.
                var onlineTicketRequest = await CreateOnlineTicketRequest(order, authWebApi);
                // Departure defaults to the later of purchase time and current server time. A
                // purchase at 10:00 with server time 10:05 gives 10:05, while a purchase at 11:00
                // gives 11:00. Order.Id must parse as a long, or long.Parse throws.
                var createEntitlementModel = new CreateEntitlementRequestModel
                {
                    Departure = departure ?? (order.TimeOfPurchase < _timeService.CurrentServerTime
                        ? _timeService.CurrentServerTime
                        : order.TimeOfPurchase),
                    OrderNumber = long.Parse(order.Id),
                    TariffPointRelation = tariffPointRelation,
                    ReceiptReferenceNumber = sale.ReceiptReferenceNumber,
                    UseExistingSaleTariffPointStart = originTariff == null,
                    OnlineTicket = onlineTicketRequest
                };
                // Shared state for the concurrent calls: the error flag is only ever set to one
                // value, so concurrent writes cannot disagree, and the counter is incremented with
                // Interlocked.
                ActivateTicketSegmentError? activateTicketError = null;
                var tasks = new List<Func<Task>>();
                var countSuccessActivation = 0;
                // One delegate is created per requested activation. The delegates are not started
                // until Task.WhenAll below invokes them.
                for (var i = 0; i < activationCount; i++)
                {
                    tasks.Add(async () =>
                    {
                        // Every call sends the same request model and parses the order's
                        // AccessToken as a long, which throws if the token is not numeric.
                        var resultEntitlements = await VasWebApi.AddEntitlement(
                            long.Parse(
                                order.AccessToken),
                            createEntitlementModel,
                            authWebApi);

                        if (resultEntitlements.Success)
                        {
                            Interlocked.Increment(
                                ref
                                countSuccessActivation);
                        }
                        else
                        {
                            activateTicketError = ActivateTicketSegmentError.Error;
                        }
                    });
                }

                // All AddEntitlement calls run concurrently, and the method waits until every one
                // has finished before looking at the shared counter and flag.
                await Task.WhenAll(
                    tasks.Select(t => t
                        .Invoke()));

                // Reports the success count against the requested count, for example "2 of 3
                // tickets activated successfully".
                var activationStatus = string.Format(
                    "{0} of {1} tickets activated successfully",
                    countSuccessActivation,
                    activationCount);

                // The order is only reloaded when no activation call failed. A single failure
                // skips the reload and falls to the ActivationCountNotMatched error below.
                if (activateTicketError == null)
                {
                    // The processed order is fetched from the API so that the returned order
                    // contains every online ticket, including the ones just created.
                    var resultEntitlementsTicktes = await VasWebApi.GetOrder(
                        long.Parse(order.Id),
                        OrderStates.Processed,
                        authWebApi);

                    if (resultEntitlementsTicktes.Success)
                    {
                        // The caller's sale is located in the order by SubSystemId. Its SaleId is
                        // then matched against the API sale's SaleIdentifier to pick the tickets.
                        var foundSale = order.Sales.FirstOrDefault(s => s.SubSystemId == sale.SubSystemId);
                        if (foundSale != null)
                        {
                            var entitlements =
                                WebApiModelsToTicketingServiceModelsConverter.ConvertOnlineTickets(
                                    resultEntitlementsTicktes.Content.Sales.FirstOrDefault(s => s.SaleIdentifier == foundSale.SaleId)
                                        .OnlineTickets);

                            // The converted tickets of the matched sale are passed with the
                            // original order and sale to CreateOrderCopy, and its result becomes
                            // the success value.
                            var orderWExtraActivatedTickets = CreateOrderCopy(
                                order,
                                sale,
                                entitlements);

                            return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSuccess(
                                orderWExtraActivatedTickets);
                        }

                        // Reached when the order reload succeeded but the order has no sale with
                        // the given SubSystemId. The activation count text is attached to the
                        // error.
                        return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                            new ActivateTicketSegmentErrorModel
                            {
                                Error = ActivateTicketSegmentError.NoTicketsActivated,
                                SuccesfulActivations = activationStatus
                            });
                    }

                    // A failed order reload is passed to HandleError, with a ConnectionFailure
                    // specific error supplied as the fallback result.
                    return HandleError<IOrder, IActivateTicketSegmentErrorModel, Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order>(
                        resultEntitlementsTicktes,
                        () => TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                            new ActivateTicketSegmentErrorModel
                            {
                                Error = ActivateTicketSegmentError.ConnectionFailure
                            }),
                        true);
                }

                // When any activation failed, the count text is replaced by a generic message, so
                // the error does not report how many activations succeeded.
                activationStatus = "A unknown error occured.";
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                    new ActivateTicketSegmentErrorModel
                    {
                        Error = ActivateTicketSegmentError.ActivationCountNotMatched,
                        SuccesfulActivations = activationStatus
                    });
            }

            // The remaining cases all come from a supplied start parameter whose lookup failed or
            // returned no results. A timeout maps to ApplicationInternalFailure.
            if (tariffPointsResult != null &&
                Ralranor.App.Module.Payment.HttpUrlTools.IsTimeoutError(tariffPointsResult))
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateCommonError(
                    CommonError
                        .ApplicationInternalFailure);
            }

            // The exact type is compared, so only a plain HttpRequestException maps to
            // ConnectionFailure, not a subclass of it.
            if (tariffPointsResult?.Exception?.GetType() ==
                typeof(HttpRequestException))
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>
                    .CreateCommonError(
                        CommonError
                            .ConnectionFailure);
            }

            // Any other unusable start lookup, including a successful search with no results, ends
            // as StartStationNotFound.
            return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(
                new ActivateTicketSegmentErrorModel
                {
                    Error = ActivateTicketSegmentError.StartStationNotFound
                });
        }

        /// <inheritdoc />
        public async Task<IResult<ICreditStock, EmptyError>> GetCreditStock(
            IGetCreditStock request,
            IAuthentication auth)
        {
            // Same connectivity gate as segment activation: with no internet access,
            // ConnectionFailure is returned before any request is made.
            var connectivityError = await _connectivityChecker.CheckConnectionAsync();
            if(connectivityError == ConnectivityError.NoInternetAccess) {
                return TicketingServiceResult<ICreditStock, EmptyError>
                    .CreateCommonError(
                        CommonError
                            .ConnectionFailure);
            }

            // Authentication is converted and checked before building the request, and missing
            // data gives MissingPropertyError.
            var authWebApi = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);

            if (!VasWebApi.CheckAuthentication(authWebApi))
            {
                return TicketingServiceResult<ICreditStock, EmptyError>.CreateCommonError(
                    CommonError.MissingPropertyError);
            }

            // Each request sequence is copied into a list with ToList, so each must be non-null,
            // because ToList throws ArgumentNullException on a null source.
            var searchModel = new GetCreditStockRequestModel
            {
                StartTime = request.StartTime,
                ServiceTypes = request.ProductTypes.ToList(),
                TariffPoints = request.StationIds.ToList(),
                LineNumbers = request.LineIds.ToList()
            };

            //Validate
            searchModel.Validate();

            // The request is sent before any logging, so both log entries are written after the
            // response has arrived.
            var response = await VasWebApi.GetCreditStock(searchModel, authWebApi);

            // Logs the request values, joining each sequence with commas, for example
            // ProductTypes=[1,2].
            await
                LoggingService.LogAsync(
                    LoggingContext.Ticketing,
                    $@"GetCreditStock Request StartTime={request.StartTime} ProductTypes=[{string.Join(
                        ",",
                        request.ProductTypes)}] StationIds=[{string.Join(
                        ",",
                        request.StationIds)}] LineIds=[{string.Join(
                        ",",
                        request.LineIds)}]");

            // The whole response object, including any error details, is serialized to JSON for
            // the log.
            await
                LoggingService.LogAsync(
                    LoggingContext.Ticketing,
                    $"GetCreditStock Response {JsonConvert.SerializeObject(response)}");
            // On success only StockId, IsActive and ValidThrough are copied into the result. On
            // failure HandleError receives a fallback that creates a specific error with a null
            // model.
            return response.Success
                ? TicketingServiceResult<ICreditStock, EmptyError>.CreateSuccess(
                    new CreditStock
                    {
                        StockId = response.Content.StockId,
                        IsActive = response.Content.IsActive,
                        ValidThrough = response.Content.ValidThrough
                    })
                : HandleError<ICreditStock, EmptyError, CreditStockResponseModel>(
                    response,
                    () => TicketingServiceResult<ICreditStock, EmptyError>.CreateSpecificError(
                        null));
        }
    }
}
