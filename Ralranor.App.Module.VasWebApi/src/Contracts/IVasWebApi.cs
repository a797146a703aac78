/*
 * Declares the contract that callers of the VAS web API code against: one interface with
 * environment, session and sub-API properties and a long list of asynchronous request methods. The
 * methods cover accounts, addresses, orders, tickets, registering payment methods, payments,
 * refunds, and legal and static content. Every method except Logout and CheckAuthentication
 * returns a Task of WebApiResponse that pairs a typed payload with VasWebApiError, so callers
 * check one response shape for success or failure. Most methods take an optional IAuthentication
 * that defaults to null and a CancellationToken that defaults to none, so callers usually pass
 * them by name or leave them off. Several multi-step flows are tied together only by the request
 * and response types their calls share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Braintree;
using Ralranor.App.Module.VasWebApi.Models.NorraviaSSO;
using Ralranor.App.Module.VasWebApi.Models.Cibo;
using Ralranor.App.Module.VasWebApi.Models.Legal;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using Ralranor.App.Module.VasWebApi.Models.Refund;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.Models.Shop.TicketImage;
using Ralranor.App.Module.VasWebApi.Models.Wallet;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.VasWebApi.Contracts
{
	/// <summary>
	/// All members below are read-only properties or methods, except SessionChanged, which is the
	/// only property a caller can assign.
	/// </summary>
	public interface IVasWebApi
	{
		VasWebApiEnvironment Environment { get; }
		/// <summary>
		/// This is a settable Action property, not an event, so plain assignment gives the setter a
		/// single delegate; a caller that wants to add a listener without dropping an existing one
		/// must use +=, which reads the stored delegate, combines it with the new one and writes
		/// the result back.
		/// </summary>
		Action SessionChanged { get; set; }
		IVasWebApiSession Session { get; }
		/// <summary>
		/// Its error type is VasWebApiError, the same one every WebApiResponse here carries, so
		/// errors from raw access and from the typed methods can share one handling path.
		/// </summary>
		IWebApiAccess<VasWebApiError> WebApiAccess { get; }
		/// <summary>
		/// ServiceApi, InformationApi and ProductSearchApi are separate contracts reachable from
		/// this one; the product searches declared further down are members of this interface
		/// itself.
		/// </summary>
		IServiceApi ServiceApi { get; }
		IInformationApi InformationApi { get; }
		IProductSearchApi ProductSearchApi { get; }
		/// <summary>
		/// Unlike most methods here, auth has no default, so the caller must pass the
		/// authentication to check; the payload is NoContent, so success or an error is the whole
		/// answer.
		/// </summary>
		Task<WebApiResponse<NoContent, VasWebApiError>> IsAuthorized(IAuthentication auth, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> GetRelationProductsWithProductRequest(ProductRequest productRequest, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<PasswordSecurityRules, VasWebApiError>> GetPasswordSecurityRules(IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Login and DirectLogin have identical signatures, so the compiler cannot flag a call to
		/// the wrong one; customLoginUrl is optional and defaults to null.
		/// </summary>
		Task<WebApiResponse<LoginData, VasWebApiError>> Login(Credentials credentials, string customLoginUrl = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<NoContent, VasWebApiError>> Deregister(IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Takes only an email address and has no IAuthentication parameter.
		/// </summary>
		Task<WebApiResponse<CustomerStatus, VasWebApiError>> CustomerStatus(string email,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<LoginData, VasWebApiError>> DirectLogin(Credentials credentials, string customLoginUrl = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<Customer, VasWebApiError>> PostCustomerData(Customer customer, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Returns a bare Task with no WebApiResponse, so the caller gets no VasWebApiError; a
		/// failure can only show up as a faulted task.
		/// </summary>
		Task Logout();
		Task<WebApiResponse<IEnumerable<Address>, VasWebApiError>> Addresses(AddressTypes type,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<Address, VasWebApiError>> CreateAddress(Address newAddress,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<Address, VasWebApiError>> EditAddress(Address address, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		
		Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> GetOrders(OrderParameters orderParameter,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> GetNotCancelledOrders(OrderParameters orderParameter,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> OrdersWithAvailableEntitlements(
			OrdersWithAvailableEntitlementsParameter ordersWithAvailableEntitlementsParameter,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Fetches one order by its long number; if no state is given, the request uses
		/// OrderStates.NotCanceled, so a caller who wants any other state must pass it explicitly.
		/// </summary>
		Task<WebApiResponse<Order, VasWebApiError>> GetOrder(long orderNumber,
			OrderStates orderState = OrderStates.NotCanceled, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> Orders(OrdersRequest request,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> OrdersWithActiveTickets(
			OrderWithActiveTicketsRequest request, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<IEnumerable<OrderHistory>, VasWebApiError>> OrdersHistory(OrderHistoryRequest request,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// CreateEntitlement and CreateReservationEntitlement take the same request model and
		/// return the same EntitlementResponse, so one prepared request fits either call.
		/// </summary>
		Task<WebApiResponse<EntitlementResponse, VasWebApiError>> CreateEntitlement(
			CreateEntitlementRequestModel createEntitlementRequest, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<EntitlementResponse, VasWebApiError>> CreateReservationEntitlement(
			CreateEntitlementRequestModel createEntitlementRequest, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<TransitPassGoogleResponseModel, VasWebApiError>> CreateGoogleTransitPass(
			TransitPassRequestModel transitPassData, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<TransitPassAppleResponseModel, VasWebApiError>> CreateAppleTransitPass(
			TransitPassRequestModel transitPassData, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// skipDoubleOptIn defaults to false; this method and SignUpWithAddress take no
		/// IAuthentication, while UpgradeAccount takes the same SignUpUserData plus an optional
		/// auth.
		/// </summary>
		Task<WebApiResponse<NoContent, VasWebApiError>> SignUp(SignUpUserData user,
			bool skipDoubleOptIn = false, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<NoContent, VasWebApiError>> UpgradeAccount(SignUpUserData user,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<Address, VasWebApiError>> SignUpWithAddress(SignUpWithAddressModel model,
			CancellationToken ct = default(CancellationToken));
		
		Task<WebApiResponse<NoContent, VasWebApiError>> SendInvoice(InvoiceRequestModel invoiceRequest,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Returns the invoice as a raw Stream inside the response, not a parsed model; the caller
		/// reads the content from that stream.
		/// </summary>
		Task<WebApiResponse<Stream, VasWebApiError>> DownloadInvoice(DownloadInvoiceRequestModel invoiceRequest,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<NoContent, VasWebApiError>> AcknowledgeTicketDownload(
			AcknowledgeDownloadRequestModel acknowledgeDownload, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<NoContent, VasWebApiError>> AcknowledgeTicketDownloadList(
			AcknowledgeTicketDownloadListRequest acknowledgeDownload, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<RightOfAccessResponse, VasWebApiError>> RightOfAccess(IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<AnalyseTripResponse, VasWebApiError>> CiboAnalyseTrip(AnalyseTripRequest request,
			CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// This is the only method here whose CancellationToken has no default, so every call site
		/// must pass one, even if it is CancellationToken.None; the payload is a string.
		/// </summary>
		Task<WebApiResponse<string, VasWebApiError>> CheckConnectivity(CancellationToken ct);

		Task<WebApiResponse<NoContent, VasWebApiError>> ChangePassword(ChangePasswordData changePasswordData,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<NoContent, VasWebApiError>> ForgotPassword(ForgotPasswordData forgotPasswordData,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<NoContent, VasWebApiError>> NorraviaSendConfirmMail(NorraviaConfirmMailData confirmMailData,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<NoContent, VasWebApiError>> HidePayMethod(HidePayMethodRequestModel hidePayMethodRequest,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<IEnumerable<VasWebApiPayMethod>, VasWebApiError>> GetPayMethods(IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// This method and the provider-specific registration methods below all return
		/// VasWebApiPayMethod, the element type of the list from GetPayMethods, so a newly
		/// registered method has the same shape as listed ones.
		/// </summary>
		Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethod(RegisterPayMethodModel payMethod,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// The Braintree registration and the LogPay PayPal registration both take
		/// BraintreeRegisterPayMethodModel, so only the method name decides which call a given
		/// model goes to.
		/// </summary>
		Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethodBraintree(
			BraintreeRegisterPayMethodModel payMethod, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethodLogPayPayPal(
			BraintreeRegisterPayMethodModel payMethod, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethodLogPay(
			LogpayRegisterPaymethodRequest payMethod, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethodLogPayDirect(
			RegisterPayMethodLogPayDirectRequest logpayDirect, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<PlaceOrderResult, VasWebApiError>> PlaceOrder(Order order, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Unlike the payment calls around it, auth has no default here, so it must always be
		/// supplied, either by position or by name.
		/// </summary>
		Task<WebApiResponse<NoContent, VasWebApiError>> ConfirmLogPayReservation(
			LogPayConfirmReservationRequest request, IAuthentication auth, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// The LogPay start, complete and cancel calls and their counterparts below, both the
		/// Payment-prefixed ones and the plain CancelPayOrder, share StartPayOrderRequest,
		/// CompletePayOrderRequest and CancelPayOrderRequest with matching response types. The two
		/// families are therefore interchangeable at the type level, and within each family the pay
		/// and reserve variants differ only in name.
		/// </summary>
		Task<WebApiResponse<StartPayOrderResponse, VasWebApiError>> StartPayOrderLogPay(StartPayOrderRequest payOrder,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<StartPayOrderResponse, VasWebApiError>> StartReserveOrderLogPay(StartPayOrderRequest payOrder,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<CancelPayOrderResponse, VasWebApiError>> CancelPayOrderLogPay(
			CancelPayOrderRequest cancelPayOrderRequest, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<CompletePayOrderResponse, VasWebApiError>> CompletePayOrderLogPay(
			CompletePayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<CompletePayOrderResponse, VasWebApiError>> CompleteReservationOrderLogPay(
			CompletePayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<StartPayOrderResponse, VasWebApiError>> PaymentStartPayOrder(
			StartPayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<StartPayOrderResponse, VasWebApiError>> PaymentStartReserveOrder(
			StartPayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<CancelPayOrderResponse, VasWebApiError>> CancelPayOrder(
			CancelPayOrderRequest cancelPayOrderRequest, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<CompletePayOrderResponse, VasWebApiError>> PaymentCompletePayOrder(
			CompletePayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<CompletePayOrderResponse, VasWebApiError>> PaymentCompleteReservationOrder(
			CompletePayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// CommonPayOrder and CommonReserveOrder return the resulting Order straight from one
		/// PayOrderRequest, instead of the separate start and complete responses used by the calls
		/// above.
		/// </summary>
		Task<WebApiResponse<Order, VasWebApiError>> CommonPayOrder(PayOrderRequest payOrder,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<Order, VasWebApiError>> CommonReserveOrder(PayOrderRequest payOrder,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		
		Task<WebApiResponse<LogPayStartRegistrationResponse, VasWebApiError>> LogPayCreditCardStartRegistration(
			LogPayStartRegistrationRequest startRegistrationRequest, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<CompleteRegistrationResponse, VasWebApiError>> LogPayCreditCardCompleteRegistration(
			LogPayCompleteRegistrationRequest completeRegistrationRequest, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// This overload of the method above has no IAuthentication parameter and returns
		/// VasWebApiPayMethod instead of CompleteRegistrationResponse. A second argument of type
		/// IAuthentication selects the other overload; a CancellationToken as second argument
		/// selects this one.
		/// </summary>
		Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> LogPayCreditCardCompleteRegistration(
			LogPayCompleteRegistrationRequest completeRegistrationRequest, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Takes the same LogPayStartRegistrationRequest as the credit-card start call but returns
		/// PrepaidStartRegistrationResponse; the matching completion step takes
		/// PrepaidCompleteRegistrationRequest instead.
		/// </summary>
		Task<WebApiResponse<PrepaidStartRegistrationResponse, VasWebApiError>> LogPayPrepaidStartRegistration(
			LogPayStartRegistrationRequest startRegistrationRequest, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<StartRegistrationResponse, VasWebApiError>> CommonPayMethodStartRegistration(
			StartRegistrationRequest startRegistrationRequest, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<CompleteRegistrationResponse, VasWebApiError>> CommonPayMethodCompleteRegistration(
			CompleteRegistrationRequest completeRegistrationRequestRequest, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> LogPayPrepaidCompleteRegistration(
			PrepaidCompleteRegistrationRequest completeRegistrationRequest, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<PrepaidTopUpResponse, VasWebApiError>> LogPayPrepaidTopUp(
			PrepaidTopUpRequest topUpRequest, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<PrepaidCreditQueryResponse, VasWebApiError>> LogPayPrepaidCreditQuery(
			PrepaidCreditQueryRequest creditQueryRequest, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Returns the resulting Order directly, like the Common pay and reserve calls, not a start
		/// or complete response.
		/// </summary>
		Task<WebApiResponse<Order, VasWebApiError>> PayOrderBraintree(PayOrderBraintree payOrder, IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// FullAccountClientToken and BrainTreeClientToken both take only an optional auth and
		/// return the same ClientTokenResponseModel.
		/// </summary>
		Task<WebApiResponse<ClientTokenResponseModel, VasWebApiError>> FullAccountClientToken(IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<ClientTokenResponseModel, VasWebApiError>> BrainTreeClientToken(IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// Authenticates with Credentials and has no auth parameter. RefundOrderWithApiKey below
		/// instead needs an existing IAuthentication plus an API key; both return NoContent.
		/// </summary>
		Task<WebApiResponse<NoContent, VasWebApiError>> RefundOrder(Credentials credentials,
			RefundOrder refundOrder, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<NoContent, VasWebApiError>> RefundOrderWithApiKey(IAuthentication auth, string apiKey,
			RefundOrder refundOrder, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<SignUpPseudonymousResponse, VasWebApiError>> SignupPseudonymous(
			SignUpPseudonymousRequest request, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// This is the only synchronous method here: it returns a plain bool, with no error detail
		/// and no cancellation token.
		/// </summary>
		bool CheckAuthentication(IAuthentication auth);

		/// <summary>
		/// Returns LogPayStartRegistrationResponse, the same type as the credit-card start call,
		/// while the completion call below returns VasWebApiPayMethod directly.
		/// </summary>
		Task<WebApiResponse<LogPayStartRegistrationResponse, VasWebApiError>> LogPayStartPayMethodRegistration(
			LogPayStartPayMethodRegistrationRequest request, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));

		Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> LogPayCompletePayMethodRegistration(
			LogPayCompletePayMethodRegistrationRequest request, IAuthentication auth = null
			, CancellationToken ct = default(CancellationToken));
		Task<WebApiResponse<Customer, VasWebApiError>> GetCustomerData(IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));
		
		/// <summary>
		/// FindProductsByZoneList takes no IAuthentication, while FindProductsByInformation below
		/// accepts an optional one; both return lists, and GetRelationProductsWithProductRequest
		/// also yields PricedProduct items.
		/// </summary>
		Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FindProductsByZoneList(
			FindProductsByZoneRequest request,
			CancellationToken ct = default(CancellationToken));
		
		Task<WebApiResponse<IEnumerable<ConnectionsWithProductsResponse>, VasWebApiError>> FindProductsByInformation(
			ConnectionsWithProductsByInfoResultRequest request,
			IAuthentication auth = null,
			CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// path is the only required argument; staticUrlPath and the nullable lastModified both
		/// default to null, and the method takes no IAuthentication.
		/// </summary>
		Task<WebApiResponse<StaticContentResponse, VasWebApiError>> GetStaticContent(string path, string staticUrlPath = null,
			DateTimeOffset? lastModified = null, CancellationToken ct = default(CancellationToken));

		Task<WebApiResponse<LegalContent, VasWebApiError>> GetLegalContent(
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		
		Task<WebApiResponse<LegalInfo, VasWebApiError>> GetLegalInfo(
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		
		/// <summary>
		/// Takes a DeleteCustomerModel and returns NoContent, so the response reports only success
		/// or a VasWebApiError.
		/// </summary>
		Task<WebApiResponse<NoContent, VasWebApiError>> DeleteCustomer(DeleteCustomerModel deleteCustomerModel,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// The defaults give an 18-hour window with dots true and median and arithmetic false. For
		/// example, WebServicePerformanceGraph(hourCount: 6, median: true) keeps dots true and
		/// arithmetic false. The graph comes back as a Stream.
		/// </summary>
		Task<WebApiResponse<Stream, VasWebApiError>> WebServicePerformanceGraph(int hourCount = 18, bool dots = true, bool median = false,
			bool arithmetic = false, string filter = null,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

		Task<WebApiResponse<NoContent, VasWebApiError>> ResendActivationEmail(string email,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		/// <summary>
		/// auth comes first and has no default; the archive comes back as a Stream.
		/// </summary>
		Task<WebApiResponse<Stream, VasWebApiError>> RightOfAccessDownloadZip(IAuthentication auth, CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// Also requires auth as the first argument, followed by the order number and an int
		/// ticketImageWidth.
		/// </summary>
		Task<WebApiResponse<OrderImageResponseDomainModel, VasWebApiError>> GetOrderImage(IAuthentication auth,
			long orderNumber, int ticketImageWidth, CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// The Obsolete attribute makes every use of this method a compiler warning that points to
		/// the two-step replacement below; both replacements take the same
		/// DownloadInvoicesRequestModel type.
		/// </summary>
		[Obsolete("Use DownloadInvoicesProgress and then DownloadInvoicesResult if state is Completed")]
		Task<WebApiResponse<DownloadInvoicesResponseModel, VasWebApiError>> DownloadInvoices(
			DownloadInvoicesRequestModel requestModel, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// Returns the same DownloadInvoicesResponseModel as the obsolete call; as the attribute
		/// text says, a caller checks its state and calls DownloadInvoicesResult only once that
		/// state is Completed.
		/// </summary>
		Task<WebApiResponse<DownloadInvoicesResponseModel, VasWebApiError>> DownloadInvoicesProgress(
			DownloadInvoicesRequestModel requestModel, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// The second step of the replacement pair; it returns the invoices as a Stream rather than
		/// a model.
		/// </summary>
		Task<WebApiResponse<Stream, VasWebApiError>> DownloadInvoicesResult(
			DownloadInvoicesRequestModel requestModel, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// Takes a GetCreditStockRequestModel with an optional auth and returns
		/// CreditStockResponseModel.
		/// </summary>
		Task<WebApiResponse<CreditStockResponseModel, VasWebApiError>> GetCreditStock(GetCreditStockRequestModel requestModel,
			IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

		/// <summary>
		/// apiKey comes before the optional auth and has no default, so it must always be supplied
		/// even when auth is left off.
		/// </summary>
		Task<WebApiResponse<NoContent, VasWebApiError>> DeleteCustomerToken(DeleteCustomerTokenRequestModel requestModel,
			string apiKey, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
		
		/// <summary>
		/// Takes no IAuthentication, like the other static and product lookup calls above.
		/// </summary>
		Task<WebApiResponse<StaticSearchTariffPointsResponseModel, VasWebApiError>> StaticSearchTariffPoints(
			StaticSearchTariffPointsRequestModel request, CancellationToken ct = default(CancellationToken));
		
		/// <summary>
		/// Takes apiKey first and no IAuthentication at all, unlike RefundOrderWithApiKey, which
		/// needs both; it returns MassRefundResponse rather than NoContent.
		/// </summary>
		Task<WebApiResponse<MassRefundResponse, VasWebApiError>> MassRefundOrderWithApiKey(string apiKey, MassRefundRequest request, CancellationToken ct = default(CancellationToken));
	}
}
