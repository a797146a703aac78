/*
 * Wraps shop, account, settings and Gdpr endpoints of the web API as async methods of the partial
 * VasWebApi class, each building its URL with Environment.BuildApiUrl and returning the
 * WebApiResponse with the typed body or VasWebApiError. Authenticated calls pass a callback to
 * HandleSession together with the optional auth, and the callback receives the token that
 * WebApiAccess sends. SignUp and SignUpWithAddress skip HandleSession and post without a token.
 * AcknowledgeTicketDownloadList is the one method with its own logic: it removes duplicate
 * tickets, then posts them in batches and stops at the first failure.
 */
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.App.Module.VasWebApi
{
    public partial class VasWebApi : IVasWebApi
    {
        /// <summary>
        /// Posts the request body with no query parameters and reads the response body as a Stream.
        /// </summary>
        public async Task<WebApiResponse<Stream, VasWebApiError>> DownloadInvoice(DownloadInvoiceRequestModel invoiceRequest,
            IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<Stream, VasWebApiError>(this.Environment.BuildApiUrl("Shop/DownloadInvoice"), null,
                invoiceRequest, token, ct), auth);

        /// <summary>
        /// Same body model and response type as CreateReservationEntitlement; the two differ only
        /// in the endpoint path.
        /// </summary>
        public async Task<WebApiResponse<EntitlementResponse, VasWebApiError>> CreateEntitlement(CreateEntitlementRequestModel createEntitlementRequest,
            IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<EntitlementResponse, VasWebApiError>(this.Environment.BuildApiUrl("Shop/CreateEntitlement"), null,
                createEntitlementRequest, token, ct), auth);

        public async Task<WebApiResponse<EntitlementResponse, VasWebApiError>> CreateReservationEntitlement(CreateEntitlementRequestModel createEntitlementRequest,
                IAuthentication auth = null,
                CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<EntitlementResponse, VasWebApiError>(this.Environment.BuildApiUrl("Shop/CreateReservationEntitlement"), null,
                createEntitlementRequest, token, ct), auth);

        /// <summary>
        /// Runs under HandleSession like the shop calls, and always adds cultureName "de-DE" to the
        /// query, with the user data as the body.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> UpgradeAccount(SignUpUserData user,
            IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<NoContent, VasWebApiError>(this.Environment.BuildApiUrl("Account/Upgrade"), new System.Collections.Specialized.NameValueCollection()
            {
                {"cultureName", "de-DE" }
            },
                user, token, ct), auth);

        /// <summary>
        /// Anonymous call with no token, so it does not go through HandleSession; Post takes the
        /// body before the query here, unlike PostWithToken. skipDoubleOptIn is sent as
        /// bool.ToString(), so "True" or "False".
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> SignUp(SignUpUserData user, bool skipDoubleOptIn = false, CancellationToken ct = default(CancellationToken))
            => await WebApiAccess.Post<NoContent, VasWebApiError>(this.Environment.BuildApiUrl("Account/SignUp"),
                user, new System.Collections.Specialized.NameValueCollection()
                {
                    {"cultureName", "de-DE" },
                    {"skipDoubleOptIn", skipDoubleOptIn.ToString() }
                }, ct);

        /// <summary>
        /// Anonymous like SignUp, always with cultureName "de-DE", but the response body is read as
        /// an Address rather than NoContent.
        /// </summary>
        public async Task<WebApiResponse<Address, VasWebApiError>> SignUpWithAddress(SignUpWithAddressModel model, CancellationToken ct = default(CancellationToken))
            => await WebApiAccess.Post<Address, VasWebApiError>(this.Environment.BuildApiUrl("Account/SignUpWithAddress"),
                model, new System.Collections.Specialized.NameValueCollection()
                {
                    {"cultureName", "de-DE" }
                }, ct);

        /// <summary>
        /// GET with no query parameters, using the GetWithToken overload that takes only the URL,
        /// token and token.
        /// </summary>
        public async Task<WebApiResponse<PasswordSecurityRules, VasWebApiError>> GetPasswordSecurityRules(IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.GetWithToken<PasswordSecurityRules, VasWebApiError>(this.Environment.BuildApiUrl("Settings/Password"), token, ct), auth);

        public async Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> OrdersWithAvailableEntitlements(OrdersWithAvailableEntitlementsParameter ordersWithAvailableEntitlementsParameter,
            IAuthentication auth = null,
            CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<IEnumerable<Order>, VasWebApiError>(this.Environment.BuildApiUrl("Shop/OrdersWithAvailableEntitlements"), null,
                 ordersWithAvailableEntitlementsParameter, token, ct), auth);

        /// <summary>
        /// Both values go in the query string; orderState.ToString() sends the enum member name, so
        /// the default sends "NotCanceled".
        /// </summary>
        public async Task<WebApiResponse<Order, VasWebApiError>> GetOrder(long orderNumber, OrderStates orderState = OrderStates.NotCanceled,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.GetWithToken<Order, VasWebApiError>(this.Environment.BuildApiUrl("Shop/GetOrder"), new System.Collections.Specialized.NameValueCollection()
            {
                {"orderNumber", orderNumber.ToString() },
                {"orderState", orderState.ToString() },
            }, token, ct), auth);

        /// <summary>
        /// Filtering is carried entirely by the posted OrdersRequest body; the same pattern serves
        /// the two methods that follow.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> Orders(OrdersRequest request,
        IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<IEnumerable<Order>, VasWebApiError>(this.Environment.BuildApiUrl("Shop/Orders"), null, request, token, ct), auth);

        public async Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> OrdersWithActiveTickets(OrderWithActiveTicketsRequest request,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<IEnumerable<Order>, VasWebApiError>(this.Environment.BuildApiUrl("Shop/OrdersWithActiveTickets"), null, request, token, ct), auth);

        public async Task<WebApiResponse<IEnumerable<OrderHistory>, VasWebApiError>> OrdersHistory(OrderHistoryRequest request,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<IEnumerable<OrderHistory>, VasWebApiError>(this.Environment.BuildApiUrl("Shop/OrderHistory"), null, request, token, ct), auth);

        /// <summary>
        /// The date range travels as query values "from" and "until" built inside the callback, so
        /// they are formatted each time HandleSession runs the callback.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> GetOrders(OrderParameters orderParameter,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) =>
            {
                // Year, month and day are joined without zero padding, so month 3 and day 5 give
                // "3" and "5", not "03" and "05"; time of day is dropped.
                string from = string.Format("{0}-{1}-{2}", orderParameter.From.Year, orderParameter.From.Month, orderParameter.From.Day);
                string until = string.Format("{0}-{1}-{2}", orderParameter.Until.Year, orderParameter.Until.Month, orderParameter.Until.Day);
                return WebApiAccess.GetWithToken<IEnumerable<Order>, VasWebApiError>(this.Environment.BuildApiUrl("Shop/GetOrders"), new System.Collections.Specialized.NameValueCollection()
                {
                    {"from", from },
                    {"until", until}
                },
                   token, ct);
            }, auth);

        /// <summary>
        /// Builds the same unpadded from and until values as GetOrders and differs only in the
        /// endpoint path.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> GetNotCancelledOrders(OrderParameters orderParameter,
         IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            => await HandleSession((IAuthentication token) =>
            {
                string from = string.Format("{0}-{1}-{2}", orderParameter.From.Year, orderParameter.From.Month, orderParameter.From.Day);
                string until = string.Format("{0}-{1}-{2}", orderParameter.Until.Year, orderParameter.Until.Month, orderParameter.Until.Day);
                return WebApiAccess.GetWithToken<IEnumerable<Order>, VasWebApiError>(this.Environment.BuildApiUrl("Shop/GetNotCancelledOrders"), new System.Collections.Specialized.NameValueCollection()
                {
                    {"from", from },
                    {"until", until}
                },
                   token, ct);
            }, auth);

        /// <summary>
        /// Acknowledges one download per request; the list variant below sends many per request.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> AcknowledgeTicketDownload(AcknowledgeDownloadRequestModel acknowledgeDownload,
        IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
          => await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<NoContent, VasWebApiError>(this.Environment.BuildApiUrl("Shop/AcknowledgeTicketDownload"), null, acknowledgeDownload, token, ct), auth);

        /// <summary>
        /// TicketList must not be null, since GroupBy throws on a null source. The deduplicated
        /// sequence is assigned back to the caller's request object, so the caller sees it after
        /// the call.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> AcknowledgeTicketDownloadList(AcknowledgeTicketDownloadListRequest acknowledgeDownload,
         IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        { 	
			//remove duplicates 
			acknowledgeDownload.TicketList = acknowledgeDownload.TicketList.GroupBy(ticket => ticket.ExternalTicketId).Select(ticket => ticket.First()); 
			
			// Stays null only if the loop body never runs, which the fallback at the end handles.
			WebApiResponse<NoContent, VasWebApiError> result = null; 
			string url = this.Environment.BuildApiUrl("Shop/AcknowledgeTicketDownloadList"); 
			// Each batch from Batch(80) becomes its own request, so a long list costs several
			// round trips, each under its own HandleSession call.
			foreach (IEnumerable<AcknowledgeDownloadRequestModel> batch in acknowledgeDownload.TicketList.Batch(80)) 
			{ 
				// A new request object is built per batch, so the caller's request, now holding
				// the deduplicated list, is never posted as a whole.
				result = await HandleSession((IAuthentication token) => WebApiAccess.PostWithToken<NoContent, VasWebApiError>(url, null, new AcknowledgeTicketDownloadListRequest{ TicketList = batch }, token, ct), auth); 
				// Stops at the first failed batch and returns its response; batches already posted
				// stay acknowledged and later batches are never sent, so a caller retrying the
				// whole list resends the earlier ones.
				if(!result.Success) 
				{ 
					return result; 
				} 
			} 
			// When all batches succeed this is the last batch's response; when nothing was sent,
			// as for an empty list, a local 200 OK success with empty strings and a NoContent body
			// is returned without any request.
			return result ?? WebApiResponse<NoContent, VasWebApiError>.CreateSuccessResponse(new System.Uri(url), "", "", HttpStatusCode.OK, new NoContent()); 
		} 

        /// <summary>
        /// Gdpr endpoint read with a plain authenticated GET and no query parameters.
        /// </summary>
        public async Task<WebApiResponse<RightOfAccessResponse, VasWebApiError>> RightOfAccess(IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
         => await HandleSession((IAuthentication token) => WebApiAccess.GetWithToken<RightOfAccessResponse, VasWebApiError>(this.Environment.BuildApiUrl("Gdpr/RightOfAccess"), token, ct), auth);


    }
}
