/*
 * Wraps a remote shop API for order, invoice and ticket-entitlement operations, translating
 * between this module's models and the API's request and response models. Each public method runs
 * the same gate in order: a connectivity check, conversion of the caller's authentication, and the
 * API's CheckAuthentication. Only then does it build a request, await the API, and convert the
 * content or map the failure onto a typed result. The methods share the connectivity checker,
 * product service, time service, customer-data strategy and the VasWebApi client.
 * CreateOnlineTicketRequest is a separate virtual helper that assembles traveller and control data
 * from customer details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
using IAddress = Ralranor.App.Module.Ticketing.Contracts.User.IAddress;
using OnlineTicketRequest = Ralranor.App.Module.VasWebApi.Models.Shop.OnlineTicketRequest;
using OrderStates = Ralranor.App.Module.VasWebApi.Models.Shop.OrderStates;
using TicketControlModel = Ralranor.App.Module.VasWebApi.Models.Shop.TicketControlModel;
using TravellerDataModel = Ralranor.App.Module.VasWebApi.Models.Shop.TravellerDataModel;
using Genders = Ralranor.App.Module.VasWebApi.Models.Shop.Genders;
using TicketControlTypes = Ralranor.App.Module.VasWebApi.Models.Shop.TicketControlTypes;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public partial class TicketingService : ITicketingService
    {
        /// <summary>
        /// Returns the orders that still hold active tickets, optionally only those after
        /// lastKnownOrderNumber. Results are converted into IOrder instances bound to this service
        /// and the converted authentication.
        /// </summary>
        public async Task<IResult<IEnumerable<IOrder>, RetrievalError>> OrdersWithActiveTickets(
            long? lastKnownOrderNumber = null, IAuthentication auth = null)
        {
            // The connectivity check runs before any authentication work, so an offline device
            // gets NetworkFailure even with bad credentials.
            ConnectivityError connectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (connectionResult == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateCommonError(CommonError.NetworkFailure);
            }

            VasWebApi.WebApi.IAuthentication authWebApi =
                TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            // The converted authentication is what the API validates; a rejection here ends the
            // call with NotAuthorized before any request is built.
            if (!VasWebApi.CheckAuthentication(authWebApi))
            {
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateCommonError(CommonError.NotAuthorized);
            }

            // This branch is only reached when CheckAuthentication accepted the converted value; a
            // null auth that gets past the check falls through to GeneralError at the end.
            if (auth != null)
            {
                // The bundle ticket identifiers from the product service go with every request, so
                // the server can treat multitrip tickets specially.
                var request = new OrderWithActiveTicketsRequest
                {
                    MultitripTicketsExternalProductIdents = _productService.GetBundleTicketGattungIds()
                };
                // The order number is only assigned when supplied, so a null argument leaves the
                // request's default value in place.
                if (lastKnownOrderNumber != null)
                    request.LastKnownOrderNumber = (long)lastKnownOrderNumber;

                VasWebApi.WebApi.WebApiResponse<System.Collections.Generic.IEnumerable<VasWebApi.Models.ProductSearch.Order>,
                    VasWebApi.VasWebApiError> orderWithActiveTicketsResponse =
                    await VasWebApi.OrdersWithActiveTickets(request, authWebApi);

                // Any unsuccessful response is reported as InternalServerError; the API's error
                // code is not examined here.
                if (!orderWithActiveTicketsResponse.Success)
                {
                    return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                        .CreateCommonError(CommonError.InternalServerError);
                }

                IEnumerable<IOrder> orders = WebApiModelsToTicketingServiceModelsConverter.ConvertOrders(_timeService,
                    _productService, null, this, orderWithActiveTicketsResponse.Content, authWebApi);
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateSuccess(orders);
            }

            // Reached only when auth is null but passed the authentication check.
            return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                .CreateCommonError(CommonError.GeneralError);
        }

        /// <summary>
        /// Returns null here; being virtual, a derived service can supply a real address.
        /// </summary>
        public virtual IAddress GetAddress()
        {
            return null;
        }

        /// <summary>
        /// Fetches a rendered image of one order at the requested width. Every API failure is
        /// reported as the specific error LogPayUnavailable, whatever its code.
        /// </summary>
        public async Task<IResult<OrderImageModel, OrderImageErrors>> GetOrderImage(IAuthentication auth, long orderNumber, int imageWidth)
        {
            ConnectivityError connectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (connectionResult == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<OrderImageModel, OrderImageErrors>
                    .CreateCommonError(CommonError.NetworkFailure);
            }

            VasWebApi.WebApi.IAuthentication webApiAuth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(webApiAuth))
            {
                return TicketingServiceResult<OrderImageModel, OrderImageErrors>
                    .CreateCommonError(CommonError.NotAuthorized);
            }

            if (auth != null)
            {
                VasWebApi.WebApi.WebApiResponse<VasWebApi.Models.Shop.TicketImage.OrderImageResponseDomainModel,
                    VasWebApi.VasWebApiError>
                    imageResponse = await VasWebApi.GetOrderImage(webApiAuth, orderNumber, imageWidth);

                // On success the API content is converted by ConvertImageOrder into the module's
                // image model.
                if (imageResponse.Success)
                {
                    OrderImageModel imageModel = imageResponse.Content.ConvertImageOrder();
                    return TicketingServiceResult<OrderImageModel, OrderImageErrors>
                        .CreateSuccess(imageModel);
                }
                return TicketingServiceResult<OrderImageModel, OrderImageErrors>
                    .CreateSpecificError(OrderImageErrors.LogPayUnavailable);
            }
            // A null auth that passes the check yields NoAuthentication rather than the
            // GeneralError used by the order queries.
            return TicketingServiceResult<OrderImageModel, OrderImageErrors>
                .CreateCommonError(CommonError.NoAuthentication);
        }

        /// <summary>
        /// Queries the order history between orderParameter.From and Until. The bundle ticket
        /// identifiers are sent just as for active orders.
        /// </summary>
        public async Task<IResult<IEnumerable<OrderHistoryTs>, RetrievalError>> OrdersHistory(OrderHistoryParameter orderParameter, IAuthentication auth = null)
        {
            ConnectivityError connectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (connectionResult == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IEnumerable<OrderHistoryTs>, RetrievalError>.CreateCommonError(CommonError.NetworkFailure);
            }

            VasWebApi.WebApi.IAuthentication webApiAuth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(webApiAuth))
            {
                return TicketingServiceResult<IEnumerable<OrderHistoryTs>, RetrievalError>.CreateCommonError(CommonError.NotAuthorized);
            }

            if (auth != null)
            {
                var request = new OrderHistoryRequest
                {
                    MultitripTicketsExternalProductIdents = _productService.GetBundleTicketGattungIds(),
                    From = orderParameter.From,
                    Until = orderParameter.Until
                };
                VasWebApi.WebApi.WebApiResponse<System.Collections.Generic.IEnumerable<VasWebApi.Models.ProductSearch.OrderHistory>, VasWebApi.VasWebApiError> orderWithActiveTicketsResponse = await VasWebApi.OrdersHistory(request, webApiAuth);

                if (orderWithActiveTicketsResponse.Success)
                {
                    // Select is deferred, so ConvertOrderHistory runs only when the caller
                    // enumerates the result, and again on each enumeration.
                    IEnumerable<OrderHistoryTs> ordersHistory = orderWithActiveTicketsResponse.Content.Select(orderHistory => orderHistory.ConvertOrderHistory());
                    return TicketingServiceResult<IEnumerable<OrderHistoryTs>, RetrievalError>
                        .CreateSuccess(ordersHistory);
                }
                // Failures are not differentiated by API error code; every failure becomes
                // InternalServerError.
                return TicketingServiceResult<IEnumerable<OrderHistoryTs>, RetrievalError>.CreateCommonError(CommonError.InternalServerError);
            }
            return TicketingServiceResult<IEnumerable<OrderHistoryTs>, RetrievalError>.CreateCommonError(CommonError.GeneralError);
        }

        /// <summary>
        /// Asks the server to e-mail the invoice for one order and returns EmptyContent on success.
        /// Known API error codes are mapped to RequestInvoiceError values.
        /// </summary>
        public async Task<IResult<EmptyContent, RequestInvoiceError>> SendInvoiceMail(long orderId, IAuthentication auth = null)
        {
            ConnectivityError connectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (connectionResult == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<EmptyContent, RequestInvoiceError>
                    .CreateCommonError(CommonError.NetworkFailure);
            }

            VasWebApi.WebApi.IAuthentication authWebApi =
                TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.
                    CheckAuthentication(
                        TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth)))
            {
                return TicketingServiceResult<EmptyContent, RequestInvoiceError>
                    .CreateCommonError(CommonError.NotAuthorized);
            }

            long orderIdLong;
            try
            {
                orderIdLong = orderId;
            }
            catch (FormatException)
            {
                return TicketingServiceResult<EmptyContent, RequestInvoiceError>
                    .CreateSpecificError(RequestInvoiceError.NotFound);
            }

            // The request always declares the order as Confirmed, regardless of the order's actual
            // state. The server reports a mismatch as VP_SO_ORDER_NOT_CURRENT_STATE, which
            // surfaces as InvalidState.
            InvoiceRequestModel invoiceRequestModel = new InvoiceRequestModel
            {
                OrderNumber = orderIdLong,
                OrderState = OrderStates.Confirmed
            };

            VasWebApi.WebApi.WebApiResponse<VasWebApi.NoContent, VasWebApi.VasWebApiError> requestInvoiceResponse =
                await VasWebApi.SendInvoice(invoiceRequestModel, authWebApi);

            if (requestInvoiceResponse.Success)
            {
                return TicketingServiceResult<EmptyContent, RequestInvoiceError>
                    .CreateSuccess(new EmptyContent());
            }

            // The lambda passed to HandleError maps the failed response's error code to a result.
            // For example, VP_SO_ORDER_NO_INVOICE_RECIPIENT becomes the specific error
            // InvalidCustomerMail.
            return HandleError<EmptyContent, RequestInvoiceError, VasWebApi.NoContent>(
                requestInvoiceResponse, () =>
                {
                    switch (requestInvoiceResponse.Error.Code)
                    {
                        case Ticketing.Common.ApiResultCode.VP_SO_ORDER_NOT_FOUND:
                            return TicketingServiceResult<EmptyContent, RequestInvoiceError>
                                .CreateSpecificError(RequestInvoiceError.NotFound);
                        case Ticketing.Common.ApiResultCode.VP_SO_ORDER_NOT_CURRENT_STATE:
                            return TicketingServiceResult<EmptyContent, RequestInvoiceError>
                                .CreateSpecificError(RequestInvoiceError.InvalidState);
                        case Ticketing.Common.ApiResultCode.VP_SO_ORDER_NO_INVOICE_RECIPIENT:
                            return TicketingServiceResult<EmptyContent, RequestInvoiceError>
                                .CreateSpecificError(RequestInvoiceError.InvalidCustomerMail);
                        // A non-printable invoice is grouped with unrecognised codes and reported
                        // as the common UnknownError.
                        case Ticketing.Common.ApiResultCode.VP_SO_ORDER_NO_INVOICE_PRINTABLE:
                        default:
                            return TicketingServiceResult<EmptyContent, RequestInvoiceError>
                                .CreateCommonError(CommonError.UnknownError);
                    }
                });
        }

        /// <summary>
        /// Downloads the invoices for the given order numbers as one stream. The stream is returned
        /// to the caller without being disposed here, so the caller owns it.
        /// </summary>
        public async Task<IResult<System.IO.Stream, RequestInvoiceError>> DownloadInvoice(IEnumerable<long> orderIds, IAuthentication auth = null)
        {
            ConnectivityError connectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (connectionResult == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<System.IO.Stream, RequestInvoiceError>
                    .CreateCommonError(CommonError.NetworkFailure);
            }

            VasWebApi.WebApi.IAuthentication authWebApi =
                TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(authWebApi))
            {
                return TicketingServiceResult<System.IO.Stream, RequestInvoiceError>
                    .CreateCommonError(CommonError.NotAuthorized);
            }

            // The order number sequence is handed over as is, with no null, empty or duplicate
            // filtering.
            VasWebApi.Models.Shop.DownloadInvoiceRequestModel downloadInvoiceRequestModel =
                new VasWebApi.Models.Shop.DownloadInvoiceRequestModel
                {
                    OrderNumbers = orderIds
                };

            WebApiResponse<System.IO.Stream, VasWebApi.VasWebApiError> requestInvoiceResponse =
                await VasWebApi.DownloadInvoice(downloadInvoiceRequestModel, authWebApi);

            if (requestInvoiceResponse.Success)
            {
                return TicketingServiceResult<System.IO.Stream, RequestInvoiceError>
                    .CreateSuccess(requestInvoiceResponse.Content);
            }

            // Uses the same code-to-error mapping as SendInvoiceMail, only with a Stream result
            // type.
            return HandleError<System.IO.Stream, RequestInvoiceError, System.IO.Stream>(
                requestInvoiceResponse, () =>
                {
                    switch (requestInvoiceResponse.Error.Code)
                    {
                        case Ticketing.Common.ApiResultCode.VP_SO_ORDER_NOT_FOUND:
                            return TicketingServiceResult<System.IO.Stream, RequestInvoiceError>
                                .CreateSpecificError(RequestInvoiceError.NotFound);
                        case Ticketing.Common.ApiResultCode.VP_SO_ORDER_NOT_CURRENT_STATE:
                            return TicketingServiceResult<System.IO.Stream, RequestInvoiceError>
                                .CreateSpecificError(RequestInvoiceError.InvalidState);
                        case Ticketing.Common.ApiResultCode.VP_SO_ORDER_NO_INVOICE_RECIPIENT:
                            return TicketingServiceResult<System.IO.Stream, RequestInvoiceError>
                                .CreateSpecificError(RequestInvoiceError.InvalidCustomerMail);
                        case Ticketing.Common.ApiResultCode.VP_SO_ORDER_NO_INVOICE_PRINTABLE:
                        default:
                            return TicketingServiceResult<System.IO.Stream, RequestInvoiceError>
                                .CreateCommonError(CommonError.UnknownError);
                    }
                });
        }

        /// <summary>
        /// Builds the online ticket request for an order from the signed-in customer's data. The
        /// ticket control text is the customer's full name, and the traveller data carries the
        /// names, the birth date and a gender.
        /// </summary>
        protected virtual async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IOrder order, VasWebApi.WebApi.IAuthentication authWebApi)
        {
            var control = new TicketControlModel();
            var traveller = new TravellerDataModel();

            // Reference data is read from the first sale of the order, cast to IProduct.
            var referenceData = ((IProduct)order.Sales.FirstOrDefault()).ReferenceData;

            var customerResult =
                await _customerDataStrategy.GetCustomerData(authWebApi);
            // A failed fetch has no content and leaves the names and the birth date null.
            var customer = customerResult.Content;
            var firstname = customer?.Firstname;
            var lastname = customer?.Lastname;
            var dateOfBirth = customer?.BirthDate;

            // Gender starts at the enum default and keeps that value when there is no reference
            // data and the session salutation is empty or whitespace.
            Genders gender = default(Genders);
            if (referenceData != null)
                gender = TicketingServiceModelsToWebApiModelsConverter.ConvertGenders(referenceData?.Gender).GetValueOrDefault();
            else
            {
                // Without reference data, the session's login salutation decides the gender. Only
                // an exact, case-sensitive "Sir" gives Male; any other non-blank salutation, such
                // as "sir" or "Madam", gives Female.
                if (!string.IsNullOrWhiteSpace(VasWebApi.Session.LoginData.Customer.Salutation))
                    if (VasWebApi.Session.LoginData.Customer.Salutation.Equals("Sir", StringComparison.Ordinal))
                        gender = Genders.Male;
                    else
                        gender = Genders.Female;
            }
            // With firstname "Ann" and lastname "Lee" the value is "Ann Lee". If the customer
            // fetch failed, both names are null and the value becomes a single space.
            control.Value = firstname + " " + lastname;
            control.Type = TicketControlTypes.Text;

            traveller.FamilyName = lastname;
            traveller.GivenName = firstname;
            traveller.Gender = gender;
            traveller.BirthDate = dateOfBirth;

            var ticket = new OnlineTicketRequest
            {
                TicketControl = control,
                TravellerData = traveller
            };
            return ticket;
        }

        /// <summary>
        /// Creates an entitlement for one sale within an order and returns the resulting order.
        /// Both the request model and the success and error handling are delegated to helpers on
        /// this class.
        /// </summary>
        public async Task<IResult<IOrder, IActivateTicketSegmentErrorModel>> CreateEntitlement(IOrder order, ISale sale, IAuthentication auth = null)
        {
            ConnectivityError connectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (connectionResult == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>
                    .CreateCommonError(CommonError.NetworkFailure);
            }

            // The authentication is converted separately here and again for the API call below.
            // The check and the request each receive a freshly converted value.
            if (!VasWebApi.CheckAuthentication(
                    TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth)))
            {
                return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>
                    .CreateCommonError(CommonError.NotAuthorized);
            }

            // The request model is built only after the connectivity and authentication checks
            // have passed.
            CreateEntitlementRequestModel createEntitlementRequest =
                await CreateEntitlementModel(order, sale, auth);

            VasWebApi.WebApi.WebApiResponse<VasWebApi.Models.Shop.EntitlementResponse, VasWebApi.VasWebApiError>
                entitlementResponse = await VasWebApi.CreateEntitlement(
                    createEntitlementRequest,
                    TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));

            if (entitlementResponse.Success)
            {
                // The success handler receives the original order and sale together with the order
                // object returned in the entitlement response.
                return HandleCreateEntitlementSuccess(order, sale, entitlementResponse.Content.Order, auth);
            }
            // The failure is mapped by HandleCreateEntitlementError using only the API error code.
            return HandleError<IOrder, IActivateTicketSegmentErrorModel,
                VasWebApi.Models.Shop.EntitlementResponse>(
                entitlementResponse, () =>
                {
                    return HandleCreateEntitlementError(entitlementResponse.Error.Code);
                });
        }
    }
}
