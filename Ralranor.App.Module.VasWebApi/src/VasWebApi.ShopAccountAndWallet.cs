/*
 * Wraps the shop, payment, account, wallet and service endpoints of a web API as async methods on
 * the client, each returning a WebApiResponse that pairs a typed result with a VasWebApiError.
 * Most methods hand a lambda and the optional IAuthentication to HandleSession. The lambda builds
 * the route with Environment.BuildApiUrl and sends the request through WebApiAccess, forwarding
 * the token that HandleSession passes in. Pseudonymous sign-up, the tariff point search and the
 * performance graph skip HandleSession and call WebApiAccess directly without a token. Every
 * method passes its cancellation token through to the request unchanged.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Wallet;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi.Models.Shop.TicketImage;
using System.IO;
using JetBrains.Annotations;

namespace Ralranor.App.Module.VasWebApi
{
    public partial class VasWebApi : IVasWebApi
    {
        private partial class InformationImpl : IInformationApi
        {
            /// <summary>
            /// Back reference to the client that created this nested implementation, set once in
            /// the constructor so the implementation can reach the client's members.
            /// </summary>
            private VasWebApi Instance { get; set; }
            public InformationImpl(VasWebApi instance)
            {
                Instance = instance;
            }
        }

        #region shop

        /// <summary>
        /// Sends the pay order body to the complete-pay-order route.
        /// PaymentCompleteReservationOrder below takes the same request type and returns the same
        /// response type and differs only in its route, so the caller picks the operation by
        /// picking the method.
        /// </summary>
        public async Task<WebApiResponse<CompletePayOrderResponse, VasWebApiError>> PaymentCompletePayOrder([NotNull] CompletePayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            // The token parameter is supplied by HandleSession for the given auth and is forwarded
            // unchanged to PostWithToken.
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<CompletePayOrderResponse, VasWebApiError>(
                    Environment.BuildApiUrl("Payment/CompletePayOrder"),
                    null,
                    payOrder,
                    token,
                    ct);
            }, auth);
        }

        public async Task<WebApiResponse<CompletePayOrderResponse, VasWebApiError>> PaymentCompleteReservationOrder([NotNull] CompletePayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<CompletePayOrderResponse, VasWebApiError>(
                    Environment.BuildApiUrl("Payment/CompleteReservationOrder"),
                    null,
                    payOrder,
                    token,
                    ct);
            }, auth);
        }

        /// <summary>
        /// Pays an order and returns the resulting Order. CommonReserveOrder has the same request
        /// and result types and differs only in the route it posts to.
        /// </summary>
        public async Task<WebApiResponse<Order, VasWebApiError>> CommonPayOrder([NotNull] PayOrderRequest payOrder,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<Order, VasWebApiError>(
                    Environment.BuildApiUrl("Payment/PayOrder"),
                    null,
                    payOrder,
                    token,
                    ct);
            }, auth);
        }


        public async Task<WebApiResponse<Order, VasWebApiError>> CommonReserveOrder([NotNull] PayOrderRequest payOrder,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<Order, VasWebApiError>(
                    Environment.BuildApiUrl("Payment/ReserveOrder"),
                    null,
                    payOrder,
                    token,
                    ct);
            }, auth);
        }

        /// <summary>
        /// Unlike the other payment calls, auth has no default value here, so callers must pass it
        /// explicitly. The route sits under the Payments/ prefix rather than the Payment/ prefix
        /// the other payment calls use.
        /// </summary>
        public async Task<WebApiResponse<Order, VasWebApiError>> PayOrderBraintree([NotNull] PayOrderBraintree payOrder, IAuthentication auth, CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<Order, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/Braintree/PayOrder"),
                    null,
                    payOrder,
                    token,
                    ct);
            }, auth);
        }

        #endregion

        #region general

        /// <summary>
        /// NotNull is only an annotation and nothing here enforces it, so a null auth reaches the
        /// condition and makes the method return true.
        /// </summary>
        public bool CheckAuthentication([NotNull]IAuthentication auth)
        {
            // Returns false only when all three hold: there are no session credentials, auth is
            // given, and auth carries no authentication. Example: with Session null and an auth
            // whose HasAuthenticationSet is false, the result is false; if either the session has
            // credentials or HasAuthenticationSet is true, the result is true.
            if (Session?.Credentials == null && auth != null && !auth.HasAuthenticationSet)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region account

        /// <summary>
        /// Posted without HandleSession or a token, so it can be called before any session exists.
        /// </summary>
        public async Task<WebApiResponse<SignUpPseudonymousResponse, VasWebApiError>> SignupPseudonymous([NotNull]SignUpPseudonymousRequest request, CancellationToken ct = default(CancellationToken))
        {
            return await WebApiAccess.Post<SignUpPseudonymousResponse, VasWebApiError>(
                Environment.BuildApiUrl("Account/SignUpPseudonymous"),
                request,
                null,
                ct);
        }

        /// <summary>
        /// The auth parameter is accepted but not used: the graph is fetched without
        /// authentication. The route is built with BuildApiWithoutLanguageUrl instead of
        /// BuildApiUrl.
        /// </summary>
        public async Task<WebApiResponse<Stream, VasWebApiError>> WebServicePerformanceGraph(int hourCount = 18, bool dots = true, bool median = false, bool arithmetic = false, string filter = null, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            string url = Environment.BuildApiWithoutLanguageUrl("Service/WebServicePerformanceGraph");
            // With the defaults, the query values are hourCount "18", dots "True", median "False"
            // and arithmetic "False", because bool.ToString capitalises. A null filter is sent as
            // an empty value instead of being left out.
            var parameters = new NameValueCollection()
            {
                {"hourCount", hourCount.ToString() },
                {"dots", dots.ToString() },
                {"median", median.ToString() },
                {"arithmetic", arithmetic.ToString() },
                {"filter", filter?.ToString() ?? "" }
            };

            // The response body is returned as a Stream.
            return await WebApiAccess.GetWithoutAuthentication<Stream, VasWebApiError>(url, parameters, ct);
        }

        /// <summary>
        /// Posts the deletion model with the session token. The result type is NoContent, so the
        /// outcome is carried by the WebApiResponse itself rather than by a body.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> DeleteCustomer([NotNull] DeleteCustomerModel deleteCustomerModel, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<NoContent, VasWebApiError>(
                    Environment.BuildApiUrl("Account/DeleteCustomer"),
                    null,
                    deleteCustomerModel,
                    token,
                    ct);
            }, auth);
        }

        /// <summary>
        /// The request runs inside HandleSession, but GetWithoutAuthentication is not given the
        /// token, so no token is sent. cultureName is always "de-DE", whatever the caller's
        /// culture.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> ResendActivationEmail([NotNull] string email, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.GetWithoutAuthentication<NoContent, VasWebApiError>(
                    Environment.BuildApiUrl("Account/ResendActivationEmail"),
                    new NameValueCollection() { { "email", email }, { "cultureName", "de-DE" }, },
                    ct);
            }, auth);
        }

        #endregion

        #region smart wallet

        /// <summary>
        /// Creates a transit pass for one wallet endpoint. CreateAppleTransitPass takes the same
        /// TransitPassRequestModel and differs only in the route and the response type.
        /// </summary>
        public async Task<WebApiResponse<TransitPassGoogleResponseModel, VasWebApiError>> CreateGoogleTransitPass([NotNull] TransitPassRequestModel transitPassData, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<TransitPassGoogleResponseModel, VasWebApiError>(
                    Environment.BuildApiUrl("GoogleWallet/CreateTransitPass"),
                    null,
                    transitPassData,
                    token,
                    ct);
            }, auth);
        }

        public async Task<WebApiResponse<TransitPassAppleResponseModel, VasWebApiError>> CreateAppleTransitPass([NotNull] TransitPassRequestModel transitPassData, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<TransitPassAppleResponseModel, VasWebApiError>(
                    Environment.BuildApiUrl("AppleWallet/CreateTransitPass"),
                    null,
                    transitPassData,
                    token,
                    ct);
            }, auth);
        }


        #endregion

        /// <summary>
        /// Sends a tokenised GET with no body or query. The NoContent result means the caller
        /// learns the outcome only from the returned WebApiResponse.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> IsAuthorized(
            [NotNull] IAuthentication auth,
            CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.GetWithToken<NoContent, VasWebApiError>(
                    Environment.BuildApiUrl("Account/IsAuthroized"),
                    token,
                    ct);
            }, auth);
        }

        /// <summary>
        /// Requests the access download with the session token and returns the response body as a
        /// Stream.
        /// </summary>
        public async Task<WebApiResponse<Stream, VasWebApiError>> RightOfAccessDownloadZip(
            [NotNull] IAuthentication auth,
            CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.GetWithToken<Stream, VasWebApiError>(
                    Environment.BuildApiUrl("Gdpr/RightOfAccessDownloadZip"),
                    token, ct);
            }, auth);
        }

        #region shop

        /// <summary>
        /// Both numbers go into the query as plain ToString values. For example, orderNumber 4711
        /// and width 300 are sent as orderNumber=4711 and ticketImageWidth=300.
        /// </summary>
        public async Task<WebApiResponse<OrderImageResponseDomainModel, VasWebApiError>> GetOrderImage(
            [NotNull] IAuthentication auth,
            long orderNumber,
            int ticketImageWidth,
            CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.GetWithToken<OrderImageResponseDomainModel, VasWebApiError>(
                    Environment.BuildApiUrl("Shop/GetOrderImage"),
                    new NameValueCollection() { { "orderNumber", orderNumber.ToString() }, { "ticketImageWidth", ticketImageWidth.ToString() } },
                    token,
                    ct);
            }, auth);
        }
        /// <summary>
        /// Fetches the invoice download in a single call. The newer pair below splits this into
        /// polling the progress and then fetching the result.
        /// </summary>
        [Obsolete("Use DownloadInvoicesProgress and then DownloadInvoicesResult if state is Completed")]
        public async Task<WebApiResponse<DownloadInvoicesResponseModel, VasWebApiError>> DownloadInvoices(
            [NotNull] DownloadInvoicesRequestModel requestModel, IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<DownloadInvoicesResponseModel, VasWebApiError>(
                    Environment.BuildApiUrl("Shop/DownloadInvoices"),
                    null,
                    requestModel,
                    token,
                    ct);
            }, auth);
        }

        /// <summary>
        /// Posts the same request model that DownloadInvoicesResult later takes. Callers poll this
        /// method until the returned state is Completed, and only then request the result.
        /// </summary>
        public async Task<WebApiResponse<DownloadInvoicesResponseModel, VasWebApiError>> DownloadInvoicesProgress(
            [NotNull] DownloadInvoicesRequestModel requestModel, IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<DownloadInvoicesResponseModel, VasWebApiError>(
                    Environment.BuildApiUrl("Shop/DownloadInvoicesProgress"),
                    null,
                    requestModel,
                    token,
                    ct);
            }, auth);
        }

        /// <summary>
        /// Returns the invoice download as a Stream. It is meant to follow a
        /// DownloadInvoicesProgress call that reported Completed for the same requestModel.
        /// </summary>
        public async Task<WebApiResponse<Stream, VasWebApiError>> DownloadInvoicesResult(
            [NotNull] DownloadInvoicesRequestModel requestModel, IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<Stream, VasWebApiError>(
                    Environment.BuildApiUrl("Shop/DownloadInvoicesResult"),
                    null,
                    requestModel,
                    token,
                    ct);
            }, auth);
        }

        /// <summary>
        /// Posts the request model with the session token and returns the credit stock model.
        /// </summary>
        public async Task<WebApiResponse<CreditStockResponseModel, VasWebApiError>> GetCreditStock(
            [NotNull] GetCreditStockRequestModel requestModel, IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                return WebApiAccess.PostWithToken<CreditStockResponseModel, VasWebApiError>(
                    Environment.BuildApiUrl("Shop/GetCreditStock"),
                    null,
                    requestModel,
                    token,
                    ct);
            }, auth);
        }

        #endregion

        #region Payment

        /// <summary>
        /// Authenticates with the caller-supplied webApiKey instead of the session token. The call
        /// still runs inside HandleSession, but the token it provides is not forwarded.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> DeleteCustomerToken(
            [NotNull] DeleteCustomerTokenRequestModel requestModel, string webApiKey, IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
        {
            return await this.HandleSession((token) =>
            {
                // The argument order differs from PostWithToken: route, null, the key, then the
                // body and the cancellation token.
                return WebApiAccess.PostWithRalranorApiKey<NoContent, VasWebApiError>(
                    Environment.BuildApiUrl("Account/ServiceDeleteCustomerTokenData"),
                    null,
                    webApiKey,
                    requestModel,
                    ct);
            }, auth);
        }

        #endregion
        /// <summary>
        /// Like SignupPseudonymous, this posts directly without HandleSession or a token, so the
        /// search works without a session.
        /// </summary>
        public async Task<WebApiResponse<StaticSearchTariffPointsResponseModel, VasWebApiError>> StaticSearchTariffPoints([NotNull]StaticSearchTariffPointsRequestModel request, CancellationToken ct = default(CancellationToken))
        {
            return await WebApiAccess.Post<StaticSearchTariffPointsResponseModel, VasWebApiError>(Environment.BuildApiUrl("Information/StaticSearchTariffPoints"), request, null, ct);
        }
    }
}
