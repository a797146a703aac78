/*
 * Wraps the account and order calls of the VAS web API in TicketingServiceResult values: it
 * refreshes user data, changes or resets a password, and fetches orders by date range or by
 * number. Most public methods run the same guarded sequence. They ask _connectivityChecker first
 * and stop with NoInternet, then convert the auth and check it with VasWebApi.CheckAuthentication,
 * stopping with CredentialsError. Only then do they call the web API, convert a successful
 * payload, and map failures either to a fixed common error or through HandleError with a fallback
 * factory. ForgotPassword and CheckConnectivty skip the auth check, and GetSpecificOrders
 * delegates every guard to GetOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Exceptions;
using Address = Ralranor.App.Module.VasWebApi.Models.Account.Address;
using IAuthentication = Ralranor.App.Module.VasWebApi.WebApi.IAuthentication;
using System.Collections;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public partial class TicketingService : ITicketingService
    {
        /// <summary>
        /// Builds the current user from customer data plus billing addresses. The addresses come
        /// from the customer payload when it already holds any. Otherwise they come from two extra
        /// address requests, which run only when the customer request succeeded.
        /// </summary>
        protected virtual async Task<IResult<Contracts.User.IUser, Contracts.AccountError>>
            UpdateUserDataInternal(Contracts.Common.IAuthentication auth = null, bool isForceUpdate = false)
        {
            // Only NoInternet stops the call here. Any other ConnectivityError value falls through
            // to the authentication check and the web request.
            ConnectivityError checkConnectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (checkConnectionResult == ConnectivityError.NoInternet)
            {
                return TicketingServiceResult<Contracts.User.IUser, AccountError>
                    .CreateCommonError(CommonError.NoInternet);
            }

            // The converted auth is kept in authWebApi and reused for the validity check and every
            // following web request, so it is converted only once per call.
            IAuthentication authWebApi = auth.ConvertAuthentication();

            if (!VasWebApi.CheckAuthentication(authWebApi))
                return TicketingServiceResult<Contracts.User.IUser, AccountError>
                    .CreateCommonError(CommonError.CredentialsError);
            // Customer data is fetched through _customerDataStrategy, not VasWebApi directly, so
            // the strategy decides how the customer record is obtained.
            WebApiResponse<Customer, VasWebApiError> customerData = await _customerDataStrategy.GetCustomerData(
                authWebApi);

            // A successful response with null Content is treated as a failure too, because every
            // later step dereferences customerData.Content.
            if (!customerData.Success || customerData.Content == null)
            {
                // A null Error makes the switch value null, which matches no case and falls to the
                // generic handler below. Code 3 is the only one mapped to AuthenticationError.
                // Codes 0–2 and 4–14 all become a specific GeneralError. For example, code 7 gives
                // AccountError.GeneralError, while code 15 or a null error is passed on to
                // HandleUpdateUserDataInternalError.
                switch (customerData.Error?.Code)
                {
                    case 3:
                        return TicketingServiceResult<Contracts.User.IUser, AccountError>
                            .CreateSpecificError(AccountError.AuthenticationError);
                    case 0:
                    case 1:
                    case 2:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                        return TicketingServiceResult<Contracts.User.IUser, AccountError>
                            .CreateSpecificError(AccountError.GeneralError);
                }

                // Reached only for error codes outside 0–14 or when Error is null. The response
                // then goes through HandleError, with a common GeneralError factory as fallback.
                return HandleUpdateUserDataInternalError(customerData);
            }

            // we have at least 1 ticket address stored
            if (customerData.Content.Adresses?.Any() == true)
                return HandleUpdateUserDataInternalSuccess(customerData.Content,
                    customerData.Content.Adresses.Where(x => x.Type == AddressTypes.BillingAddress),
                    customerData.Content.Adresses.Where(x => x.Type == AddressTypes.RalranorTicketAddress),
                    auth);

            // they dont exist b/c we never needed/had to store them, so we need to query them now
            WebApiResponse<IEnumerable<Address>, VasWebApiError> billingAddress =
                await VasWebApi.Addresses(AddressTypes.BillingAddress, authWebApi);
            // If the billing request fails, the method returns before the second address request,
            // so no All-addresses call is made.
            if (!billingAddress.Success)
                return HandleUpdateUserDataInternalError(billingAddress);

            // Both address responses must succeed. A failure here discards the billing addresses
            // that were already fetched and returns the mapped error.
            var accountAddresses =
                await VasWebApi.Addresses(AddressTypes.All, authWebApi);

            if (!accountAddresses.Success)
                return HandleUpdateUserDataInternalError(accountAddresses);

            return HandleUpdateUserDataInternalSuccess(customerData.Content, billingAddress.Content,
                accountAddresses.Content, auth);
        }

        /// <summary>
        /// Converts the customer with ConvertCustomerData(billingAddresses) and wraps the result as
        /// a success. It is virtual, so derived classes can build the user differently from the
        /// same inputs.
        /// </summary>
        protected virtual IResult<Contracts.User.IUser, AccountError> HandleUpdateUserDataInternalSuccess(
            Customer customer,
            IEnumerable<Address> billingAddresses,
            IEnumerable<Address> accountAddresses, Contracts.Common.IAuthentication auth)
        {
            var account = customer.ConvertCustomerData(billingAddresses);
            return TicketingServiceResult<Contracts.User.IUser, AccountError>.CreateSuccess(account);
        }

        /// <summary>
        /// Generic over the response payload T, so the customer response and both address responses
        /// share one error path into an AccountError result. The lambda hands HandleError a factory
        /// for a common GeneralError result.
        /// </summary>
        private IResult<Contracts.User.IUser, AccountError> HandleUpdateUserDataInternalError<T>(
            WebApiResponse<T, VasWebApiError> response) where T : class
            => HandleError<Contracts.User.IUser, AccountError, T>(response,
                () => TicketingServiceResult<Contracts.User.IUser, AccountError>.CreateCommonError(
                    CommonError.GeneralError));

        /// <summary>
        /// Yields only two outcomes. It returns a NoInternet common error, or success with true for
        /// any other connectivity result, so the success value is never false.
        /// </summary>
        public async Task<IResult<bool, Contracts.User.ChangeCredentialsError>> CheckConnectivty()
        {
            ConnectivityError checkConnectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (checkConnectionResult == ConnectivityError.NoInternet)
            {
                return TicketingServiceResult<bool, Contracts.User.ChangeCredentialsError>
                    .CreateCommonError(CommonError.NoInternet);
            }

            return TicketingServiceResult<bool, Contracts.User.ChangeCredentialsError>.CreateSuccess(true);
        }

        /// <summary>
        /// The checks run in a fixed order: connectivity, then credentials, then the new password.
        /// An invalid login therefore reports CredentialsError even when the new password is also
        /// empty. The old password is not checked locally; the server rejects a wrong one, which is
        /// mapped below.
        /// </summary>
        public virtual async Task<IResult<Contracts.Common.EmptyContent, Contracts.User.ChangeCredentialsError>>
            ChangePassword(string oldPassword, string newPassword, Contracts.Common.IAuthentication auth = null)
        {
            ConnectivityError checkConnectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (checkConnectionResult == ConnectivityError.NoInternet)
            {
                return TicketingServiceResult<Contracts.Common.EmptyContent, Contracts.User.ChangeCredentialsError>
                    .CreateCommonError(CommonError.NoInternet);
            }

            if (!VasWebApi.CheckAuthentication(auth.ConvertAuthentication()))
                return TicketingServiceResult<Contracts.Common.EmptyContent, Contracts.User.ChangeCredentialsError>
                    .CreateCommonError(CommonError.CredentialsError);

            // A null, empty or whitespace-only new password is rejected before any request is
            // sent.
            if (string.IsNullOrWhiteSpace(newPassword))
                return TicketingServiceResult<Contracts.Common.EmptyContent, Contracts.User.ChangeCredentialsError>
                    .CreateSpecificError(Contracts.User.ChangeCredentialsError.EmptyPasswordNotAllowed);

            ChangePasswordData changePasswordData = new ChangePasswordData(oldPassword, newPassword);
            // The auth is converted a second time here instead of reusing the value checked above.
            var changePasswordResponse = await VasWebApi.ChangePassword(changePasswordData, auth.ConvertAuthentication());

            if (changePasswordResponse.Success)
            {
                return TicketingServiceResult<Contracts.Common.EmptyContent, Contracts.User.ChangeCredentialsError>
                    .CreateSuccess(new Contracts.Common.EmptyContent());
            }

            // A successful response returned earlier, so this handles only failures. The factory
            // maps server code 2 to NoMatchingEntry and code 4 to NoMatchingCredentials. Any other
            // code becomes a common GeneralError.
            return HandleError<Contracts.Common.EmptyContent, Contracts.User.ChangeCredentialsError, NoContent>(
                changePasswordResponse,
                () =>
                {
                    switch (changePasswordResponse.Error.Code)
                    {
                        case 2: // invalid email
                            return TicketingServiceResult<Contracts.Common.EmptyContent,
                                    Contracts.User.ChangeCredentialsError>
                                .CreateSpecificError(Contracts.User.ChangeCredentialsError.NoMatchingEntry);
                        case 4: // wrong old password
                            return TicketingServiceResult<Contracts.Common.EmptyContent,
                                    Contracts.User.ChangeCredentialsError>
                                .CreateSpecificError(Contracts.User.ChangeCredentialsError.NoMatchingCredentials);
                        default:
                            return TicketingServiceResult<Contracts.Common.EmptyContent,
                                    Contracts.User.ChangeCredentialsError>
                                .CreateCommonError(CommonError.GeneralError);
                    }
                });
        }

        /// <summary>
        /// Needs no authentication, since a user resetting a password cannot log in. The only local
        /// check is that the e-mail is not blank.
        /// </summary>
        public virtual async Task<IResult<Contracts.Common.EmptyContent, Contracts.User.ForgotPasswordError>>
            ForgotPassword(string eMail)
        {
            ConnectivityError checkConnectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (checkConnectionResult == ConnectivityError.NoInternet)
            {
                return TicketingServiceResult<Contracts.Common.EmptyContent, Contracts.User.ForgotPasswordError>
                    .CreateCommonError(CommonError.NoInternet);
            }

            if (string.IsNullOrWhiteSpace(eMail))
                return
                    TicketingServiceResult<Contracts.Common.EmptyContent, Contracts.User.ForgotPasswordError>
                        .CreateSpecificError(Contracts.User.ForgotPasswordError.EmptyMailNotAllowed);

            // The e-mail is sent as given; its format is not validated before the request.
            var forgotPasswordResponse = await VasWebApi.ForgotPassword(new ForgotPasswordData(eMail));

            if (forgotPasswordResponse.Success)
                return TicketingServiceResult<Contracts.Common.EmptyContent, Contracts.User.ForgotPasswordError>
                    .CreateSuccess(new Contracts.Common.EmptyContent());

            return HandleError<Contracts.Common.EmptyContent, Contracts.User.ForgotPasswordError, NoContent>(
                forgotPasswordResponse,
                () =>
                {
                    // The switch has only a default branch. Every failure the factory handles,
                    // including one with a null Error, becomes
                    // ForgotPasswordError.NoMatchingEntry.
                    switch (forgotPasswordResponse.Error?.Code)
                    {
                        default:
                            return TicketingServiceResult<Contracts.Common.EmptyContent,
                                    Contracts.User.ForgotPasswordError>
                                .CreateSpecificError(Contracts.User.ForgotPasswordError.NoMatchingEntry);
                    }
                });
        }

        /// <summary>
        /// Fetches the orders one at a time through GetOrder, in the order of orderNumbersList, and
        /// gathers those that succeed. A non-successful result is dropped without logging. For
        /// example, for numbers [10, 11, 12] where 11 is not found, the result is a success holding
        /// the orders for 10 and 12. An empty input list gives a successful empty list.
        /// </summary>
        public virtual async Task<IResult<IEnumerable<IOrder>, GetOrdersErrors>>
            GetSpecificOrders(IEnumerable<long> orderNumbersList, Contracts.Common.IAuthentication auth = null)
        {

            List<IOrder> orders = new List<IOrder>();
            foreach (var orderNumber in orderNumbersList)
            {
                try
                {
                    var orderResult = await this.GetOrder(orderNumber, auth);
                    if (orderResult.Success)
                    {
                        orders.Add(orderResult.Content);
                    }
                }
                catch (VasWebApiException e)
                {
                    if (e.ErrorCode == ALVasErrorCodes.OrderNotFoundCode)
                    {
                        // _logger may be null; the null-conditional call then skips logging, and
                        // the loop goes on with the next order number.
                        _logger?.Info($"[TicketingService.GetSpecificOrders] Order not found {orderNumber}");
                    }
                    else
                    {
                        // Any other VasWebApiException is rethrown with its original stack trace.
                        // It ends the loop, so later order numbers are not fetched and the orders
                        // collected so far are lost.
                        throw;
                    }
                }
            }
            
            // Success is returned even when no order could be loaded, so callers must check for an
            // empty list rather than for an error.
            return TicketingServiceResult<IEnumerable<IOrder>, GetOrdersErrors>.CreateSuccess(orders);
        }

        /// <summary>
        /// Fetches the orders in the From–To window. A null To means up to DateTime.Now, which is
        /// local time. On failure the server error code is not inspected: every failed response
        /// becomes a common ServerError.
        /// </summary>
        public virtual async Task<IResult<IEnumerable<IOrder>, RetrievalError>> GetOrders(OrderParameter orderParameter,
            Contracts.Common.IAuthentication auth = null)
        {
            ConnectivityError checkConnectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (checkConnectionResult == ConnectivityError.NoInternet)
            {
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateCommonError(CommonError.NoInternet);
            }

            IAuthentication authWebApi = auth.ConvertAuthentication();

            if (!VasWebApi.CheckAuthentication(authWebApi))
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateCommonError(CommonError.CredentialsError);

            WebApiResponse<IEnumerable<Order>, VasWebApiError> orderResponse =
                await VasWebApi.GetOrders(new OrderParameters()
                    { From = orderParameter.From, Until = orderParameter.To ?? DateTime.Now }, authWebApi);
            if (orderResponse.Success)
            {
                // Select is lazy, so ConvertOrder runs only when the caller enumerates the result.
                // It runs again on each enumeration, using the captured authWebApi and the current
                // state of _timeService and _productService.
                IEnumerable<IOrder> ordersTs =
                    orderResponse.Content.Select(orderVas => WebApiModelsToTicketingServiceModelsConverter.ConvertOrder(_timeService, _productService, this, orderVas, authWebApi));
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateSuccess(ordersTs);
            }

            return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateCommonError(
                CommonError.ServerError);
        }

        /// <summary>
        /// Has the same guards, date window and ServerError fallback as GetOrders. The only
        /// difference is that it calls the GetNotCancelledOrders endpoint.
        /// </summary>
        public virtual async Task<IResult<IEnumerable<IOrder>, RetrievalError>> GetNotCancelledOrders(
            OrderParameter orderParameter, Contracts.Common.IAuthentication auth = null)
        {
            ConnectivityError checkConnectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (checkConnectionResult == ConnectivityError.NoInternet)
            {
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateCommonError(CommonError.NoInternet);
            }

            IAuthentication authWebApi = auth.ConvertAuthentication();

            if (!VasWebApi.CheckAuthentication(authWebApi))
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateCommonError(CommonError.CredentialsError);

            // A null To is again replaced with the local DateTime.Now.
            var orderResponse = await VasWebApi.GetNotCancelledOrders(new OrderParameters()
                { From = orderParameter.From, Until = orderParameter.To ?? DateTime.Now }, authWebApi);

            if (orderResponse.Success)
            {
                // The conversion is deferred here as well and repeats on every enumeration of the
                // returned sequence.
                IEnumerable<IOrder> ordersTs =
                    orderResponse.Content.Select(orderVas => WebApiModelsToTicketingServiceModelsConverter.ConvertOrder(_timeService, _productService, this, orderVas, authWebApi));

                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateSuccess(ordersTs);
            }

            return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateCommonError(
                CommonError.ServerError);
        }

        /// <summary>
        /// Fetches orders by explicit order numbers, optionally filtered by state. Unlike
        /// GetOrders, its failures go through HandleError, with a common GeneralError as the
        /// fallback, instead of always becoming ServerError.
        /// </summary>
        public virtual async Task<IResult<IEnumerable<IOrder>, RetrievalError>> GetOrdersByIds(OrdersRequestTs orderParameterTs,
            Contracts.Common.IAuthentication auth = null)
        {
            // 1. check connectivity
            ConnectivityError checkConnectionResult = await _connectivityChecker.CheckConnectionAsync();
            if (checkConnectionResult == ConnectivityError.NoInternet)
            {
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateCommonError(CommonError.NoInternet);
            }

            IAuthentication authWebApi = auth.ConvertAuthentication();

            if (!VasWebApi.CheckAuthentication(authWebApi))
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>
                    .CreateCommonError(CommonError.CredentialsError);
            
            // 2. get response from VAS
            WebApiResponse<IEnumerable<Order>, VasWebApiError> orderResponse =
                await VasWebApi.Orders(new OrdersRequest
                    { OrderNumbers = orderParameterTs.OrderNumbers, OrderState = (Ralranor.App.Module.VasWebApi.Models.Shop.OrderStates?)orderParameterTs.OrderState }, authWebApi);
            
            // 3. convert order into content responses
            if (orderResponse.Success)
            {
                // Deferred like the other order conversions: each enumeration converts every VAS
                // order again.
                IEnumerable<IOrder> ordersTs =
                    orderResponse.Content.Select(orderVas => WebApiModelsToTicketingServiceModelsConverter.ConvertOrder(_timeService, _productService, this, orderVas, authWebApi));
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateSuccess(ordersTs);
            }

            // The payload type IEnumerable<Order> is passed so HandleError can read the failed VAS
            // response. The lambda supplies the GeneralError result used as the fallback.
            return HandleError<IEnumerable<IOrder>, RetrievalError, IEnumerable<Order>>(orderResponse,
                () => TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateCommonError(
                    CommonError.GeneralError));
        }
    }
}
