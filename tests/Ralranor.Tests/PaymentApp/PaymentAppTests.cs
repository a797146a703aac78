/*
 * Tests the app-layer payment providers for Braintree, Klarna, VASInvoice and LogPay against
 * stubbed web API, user storage, settings, device info and web view services. The helpers build
 * each stub with fixed answers. In the pay path under test, the provider reads the stored user,
 * the device details and the order confirmation setting, then calls the service. For Klarna and
 * LogPay, a web view is also opened, and its final URL and status decide between success,
 * cancellation and error. Each test then inspects the recorded calls to check both the result and
 * the request that was actually sent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.BraintreeApp;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Payment.KlarnaApp;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Payment.LogPayApp;
using Ralranor.App.Module.Payment.Models;
using Ralranor.App.Module.Payment.VASInvoiceApp;
using Ralranor.App.Module.PaymentApp;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.Payment;
using Xunit;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;
using IVasWebApi = Ralranor.App.Module.VasWebApi.Contracts.IVasWebApi;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;
using AddressType = Ralranor.App.Module.Ticketing.Contracts.User.AddressType;
using IAddress = Ralranor.App.Module.Ticketing.Contracts.User.IAddress;
using Address = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Address;

namespace Ralranor.Tests.PaymentApp
{
    public class PaymentAppTests
    {
        /// <summary>Card provider whose pay order and registration come from the test; the App layer is real.</summary>
        private sealed class BraintreeApp : BraintreePaymentProviderApp
        {
            /// <summary>
            /// System info and platform are fixed stubs and the argument after them is null, so
            /// across tests only the web API, storage, settings and config vary.
            /// </summary>
            public BraintreeApp(IVasWebApi webApi, IUserStorage storage, ISettingsHelper settings, BraintreePaymentsConfig config)
                : base(webApi, storage, settings, SystemInfo(), Platform(), null, config) { }

            /// <summary>
            /// Returns an empty Braintree pay order with no guest checkout error, so Pay goes on to
            /// send it to PayOrderBraintree.
            /// </summary>
            protected override Task<(PayOrderBraintree payOrder, PayPalPayOrderError? guestCheckoutError)> OnCreatePayOrderRequest(IWebApiPayMethod payMethod, long orderNumber, decimal amount, CancellationToken ct)
                => Task.FromResult((new PayOrderBraintree(), (PayPalPayOrderError?)null));

            protected override Task<BraintreeRegisterPayMethodModel> OnCreateRegistrationRequest(PayMethodParameters parameters, CancellationToken ct)
                => Task.FromResult<BraintreeRegisterPayMethodModel>(null);

            /// <summary>
            /// Exposes the protected GetBillingAddress so the choice of billing address can be
            /// tested directly.
            /// </summary>
            public Task<PayMethodBillingAddress> BillingAddress() => GetBillingAddress();
        }

        private static readonly Uri Uri = new Uri("http://127.0.0.1/");
        /// <summary>
        /// The LogPay tests end the web view on these URLs. Success and Error are expected, in that
        /// order, as the end URLs handed to OpenUrl, and Error is also expected as the top-up
        /// cancel URL.
        /// </summary>
        private const string Success = "logpayredirectsuccess://www.app-redirect.example";
        private const string Error = "logpayredirecterror://www.pay-redirect.example";
        private const string Cancel = "logpayredirectcancel://www.app-redirect.example";

        /// <summary>
        /// Each text resource has its own key, so a test can tell which message a LogPay result
        /// picked by reading ErrorMessageCode.Key.
        /// </summary>
        private static readonly LogPayTextConfiguration LogPayText = new LogPayTextConfiguration
        {
            UnknownError = new TextResourceApp("unknown"), SecurityCheckFailed = new TextResourceApp("failed"), SecurityCheckCancelled = new TextResourceApp("cancelled"),
            NoBrowserFoundError = new TextResourceApp("nobrowser"), PrepaidTitle = new TextResourceApp("prepaid"), RegistrationErrorRedirect = new TextResourceApp("redirect"),
            UserCanceledError = new TextResourceApp("usercancel"), WebApiRegisterError = new TextResourceApp("register")
        };

        private static WebApiResponse<T, VasWebApiError> Ok<T>(T content) where T : class =>
            WebApiResponse<T, VasWebApiError>.CreateSuccessResponse(Uri, null, "", HttpStatusCode.OK, content);

        /// <summary>
        /// The user passed in, null included, is what GetUserAsync completes with.
        /// </summary>
        private static IUserStorage Storage(IUser user)
        {
            var storage = Stub.Create<IUserStorage>(out var fake);
            fake.Answers["GetUserAsync"] = _ => Task.FromResult(user);
            return storage;
        }

        /// <summary>
        /// The endpoint statistic test expects these values in order as manufacturer, model, app
        /// name, OS version and app version, with Android appearing as the OS name between them.
        /// </summary>
        private static ISystemInfoHelper SystemInfo()
        {
            var info = Stub.Create<ISystemInfoHelper>(out var fake);
            fake.Answers["GetDeviceManufacturer"] = _ => "Maker";
            fake.Answers["GetDeviceModel"] = _ => "Model";
            fake.Answers["GetAppName"] = _ => "App";
            fake.Answers["GetOperationSystemVersion"] = _ => "14";
            fake.Answers["GetAppVersion"] = _ => "1.2";
            return info;
        }

        /// <summary>
        /// A platform stub with no configured answers.
        /// </summary>
        private static IPlatformService Platform() => Stub.Create<IPlatformService>(out _);

        /// <summary>
        /// OpenUrl completes with a result built from the given final url and status, whatever the
        /// status is, so one helper serves success, error, cancel and browser failures.
        /// </summary>
        private static IWebViewTask WebView(string url, WebViewResultStatus status, out Stub fake)
        {
            var webView = Stub.Create<IWebViewTask>(out fake);
            fake.Answers["OpenUrl"] = _ => Task.FromResult(WebViewResult.CreateError(url, status));
            return webView;
        }

        /// <summary>
        /// Order number 7 and amount 5 with one empty sale. Tests check that 7 reappears in cancel
        /// requests and in the paid order, and that DoNotCreateTicketOnPurchase reaches the ticket
        /// request as true.
        /// </summary>
        private static PaymentProviderPayModel PayModel() => new PaymentProviderPayModel
        {
            PayMethod = new VasWebApiPayMethod { Ident = "P1" },
            Order = new Order { OrderNumber = 7, TotalAmount = 5m, Sales = new[] { new Sale() } },
            DoNotCreateTicketOnPurchase = true
        };

        [Theory]
        [InlineData(true, "Ada Lovelace")]
        [InlineData(false, "Cust Omer")]
        public async Task CreateOnlineTicketRequest_TakesStoredUserElseFetchedCustomer(bool withStorage, string expected)
        {
            var webApi = Stub.Create<IVasWebApi>(out var api);
            api.Answers["GetCustomerData"] = _ => Task.FromResult(Ok(new Customer { Firstname = "Cust", Lastname = "Omer" }));
            var storage = withStorage ? Storage(new User { FirstName = "Ada", LastName = "Lovelace" }) : null;

            // With storage present, the stored user's names are used. With null storage, the
            // helper falls back to the GetCustomerData response.
            var request = await AppOnlineTicketRequestModelHelper.CreateOnlineTicketRequest(storage, webApi, PayModel());

            // The ticket control text is the given name, a space and the family name, so its first
            // word must equal GivenName.
            Assert.Equal((expected, expected.Split(' ')[0], true), (request.TicketControl.Value, request.TravellerData.GivenName, request.DoNotCreateTicketOnPurchase));
        }

        /// <summary>
        /// The "timeout" kind is a 408 with code 9, "connection" a thrown HttpRequestException, and
        /// "derived" a thrown subclass of it. Any other kind is a 400 with code 9.
        /// </summary>
        private static WebApiResponse<T, VasWebApiError> Failure<T>(string kind) where T : class => kind switch
        {
            "timeout" => WebApiResponse<T, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.RequestTimeout, new VasWebApiError { Code = 9 }),
            "connection" => WebApiResponse<T, VasWebApiError>.CreateExceptionResponse(Uri, null, new HttpRequestException("down")),
            "derived" => WebApiResponse<T, VasWebApiError>.CreateExceptionResponse(Uri, null, new DerivedHttpException()),
            _ => WebApiResponse<T, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.BadRequest, new VasWebApiError { Code = 9 }),
        };

        private sealed class DerivedHttpException : HttpRequestException { }

        /// <summary>
        /// Only the 408 maps to PaymentTimeOut and keeps backend code 9; every other case is
        /// UnexpectedResult with no code. A plain HttpRequestException picks the connection text,
        /// but the derived type falls to the unknown text, so the exception type is matched exactly
        /// rather than by inheritance.
        /// </summary>
        [Theory]
        [InlineData("timeout", RegisterPayMethodError.PaymentTimeOut, "timeout", 9)]
        [InlineData("connection", RegisterPayMethodError.UnexpectedResult, "connection", null)]
        [InlineData("derived", RegisterPayMethodError.UnexpectedResult, "unknown", null)]
        [InlineData("backend", RegisterPayMethodError.UnexpectedResult, "unknown", null)]
        public void RegistrationErrors_MapTimeoutConnectionAndUnknown(string kind, RegisterPayMethodError error, string text, int? code)
        {
            var config = new PaymentProviderErrorTextConfiguration { TimeOutError = new TextResourceApp("timeout"), ConnectionLossError = new TextResourceApp("connection"), UnknownError = new TextResourceApp("unknown") };
            var provider = new KlarnaPaymentProvider(null, new KlarnaConfiguration(), null);

            // Both the start and the complete registration handlers get the same failure kind and
            // must produce the same result.
            foreach (var result in new[] { provider.HandleStartRegistrationError(Failure<StartRegistrationResponse>(kind), config),
                                           provider.HandleCompleteRegistrationError(Failure<CompleteRegistrationResponse>(kind), config) })
                Assert.Equal((false, error, text, code), (result.Success, result.Error, ((RegisterPayMethodResult)result).ErrorMessageCode.Key, result.ErrorCode));
        }

        [Theory]
        [InlineData(true, true, "Maker|Model|App|Android|14|1.2")]
        [InlineData(true, false, "|||||")]
        [InlineData(false, true, "|||||")]
        public void EndpointStatistic_FromDeviceOnlyWithBothHelpers(bool withInfo, bool withPlatform, string expected)
        {
            // The device fields are filled only when both system info and platform are given. If
            // either is missing, all six fields come out empty or null, and joining them leaves
            // just the five separators.
            var s = new KlarnaPaymentProvider(null, null, null).CreateEndpointStatistic(PayModel(), withInfo ? SystemInfo() : null, withPlatform ? Platform() : null);

            Assert.Equal(expected, string.Join("|", s.DeviceManufacturer, s.DeviceName, s.Frontend, s.FrontendOs, s.FrontendOsVersion, s.FrontendVersion));
        }

        /// <summary>
        /// Every provider sends the stored user's name as the ticket control text and the device
        /// maker from system info. With settings present, the OrderConfirmation setting's IsUsed
        /// value, true here, is sent. Without settings, Braintree, Klarna and VASInvoice send null,
        /// while LogPay sends false.
        /// </summary>
        [Theory]
        [InlineData("Braintree", true, true)]
        [InlineData("Braintree", false, null)]
        [InlineData("Klarna", true, true)]
        [InlineData("Klarna", false, null)]
        [InlineData("VASInvoice", true, true)]
        [InlineData("VASInvoice", false, null)]
        [InlineData("LogPay", true, true)]
        [InlineData("LogPay", false, false)]
        public async Task Pay_SendsStoredUserDeviceAndOrderConfirmationSetting(string provider, bool withSettings, bool? confirmation)
        {
            var webApi = Stub.Create<IVasWebApi>(out var api);
            object sent = null;
            // Each stubbed endpoint captures the request it receives, so one assertion can check
            // whichever provider ran.
            api.Answers["CommonPayOrder"] = a => { sent = a[0]; return Task.FromResult(Ok(new Order())); };
            api.Answers["PayOrderBraintree"] = a => { sent = a[0]; return Task.FromResult(Ok(new Order())); };
            // LogPay wraps its pay order request in a StartPayOrderRequest, so the inner request
            // is captured to be checked like the others.
            api.Answers["StartPayOrderLogPay"] = a => { sent = ((StartPayOrderRequest)a[0]).PayOrderRequest; return Task.FromResult(Ok(new StartPayOrderResponse { Order = new Order() })); };
            ISettingsHelper settings = null;
            Stub settingsFake = null;
            if (withSettings)
            {
                settings = Stub.Create<ISettingsHelper>(out settingsFake);
                settingsFake.Answers["GetSetting"] = _ => Task.FromResult(new SettingDbEntry { IsUsed = true });
            }
            var storage = Storage(new User { FirstName = "Ada", LastName = "Lovelace" });

            IPayResult result = provider switch
            {
                "Braintree" => await new BraintreeApp(webApi, storage, settings, new BraintreePaymentsConfig()).Pay(PayModel()),
                "Klarna" => await new KlarnaPaymentProviderApp(null, new KlarnaConfiguration(), webApi, settings, storage, SystemInfo(), Platform()).Pay(PayModel()),
                "VASInvoice" => await new VASInvoicePaymentProviderApp(webApi, SystemInfo(), Platform(), storage, settings).Pay(PayModel()),
                _ => await new LogPayPaymentProviderApp(null, LogPayText, webApi, null, SystemInfo(), Platform(), null, settings, storage).Pay(PayModel()),
            };

            // Using dynamic lets one assertion read the same property names from the different
            // request types.
            dynamic request = sent;
            Assert.True(result.Success);
            Assert.Equal(("Ada Lovelace", "Maker", confirmation), ((string)request.OnlineTicket.TicketControl.Value, (string)request.EndpointStatistic.DeviceManufacturer, (bool?)request.SendOrderConfirmationMail));
            if (withSettings)
                Assert.Equal(SettingProperty.OrderConfirmation, (SettingProperty)settingsFake.Calls.Single().Args[0]);
        }

        [Theory]
        [InlineData("primary", "Main St", "Madam")]
        [InlineData("first", "Side St", "Sir")]
        [InlineData("none", "Loader St", null)]
        public async Task Braintree_BillingAddress_PrimaryThenFirstThenConfiguredLoader(string addresses, string street, string salutation)
        {
            var side = new Address { AddressType = AddressType.AddressInvoice, Street = "Side St" };
            var main = new Address { AddressType = AddressType.Primary, Street = "Main St", Salutation = "Madam" };
            var list = addresses == "primary" ? new IAddress[] { side, main } : addresses == "first" ? new IAddress[] { side } : null;
            var user = new User { Addresses = list == null ? null : new ReadOnlyCollection<IAddress>(list) };
            var config = new BraintreePaymentsConfig { LoadLogPayBillingAddress = () => Task.FromResult(new PayMethodBillingAddress { Street = "Loader St" }) };

            var address = await new BraintreeApp(null, Storage(user), null, config).BillingAddress();

            Assert.Equal((street, salutation), (address.Street, address.Salutation));
        }

        /// <summary>
        /// The web view ends in one of three ways: on the success URL carrying the token under the
        /// configured AuthorizationKey, on the error URL, or with no browser found. Each ending
        /// maps to NoError, Unknown or NoBrowserFound.
        /// </summary>
        [Theory]
        [InlineData("https://ok.example/?authorizationToken=tok1", WebViewResultStatus.Success, RegisterPayMethodError.NoError)]
        [InlineData("https://err.example", WebViewResultStatus.Error, RegisterPayMethodError.Unknown)]
        [InlineData("", WebViewResultStatus.NoBrowserFound, RegisterPayMethodError.NoBrowserFound)]
        public async Task Klarna_Register_WebViewEndingDecidesResult(string url, WebViewResultStatus status, RegisterPayMethodError error)
        {
            var webApi = Stub.Create<IVasWebApi>(out var api);
            api.Answers["CommonPayMethodStartRegistration"] = _ => Task.FromResult(Ok(new StartRegistrationResponse { RedirectUrl = "https://psp.example" }));
            api.Answers["CommonPayMethodCompleteRegistration"] = _ => Task.FromResult(Ok(new CompleteRegistrationResponse { Ident = "K1" }));
            var config = new KlarnaConfiguration { RedirectSuccessUrl = "https://ok.example", RedirectErrorUrl = "https://err.example", AuthorizationKey = "authorizationToken" };
            var provider = new KlarnaPaymentProviderApp(null, config, webApi, webViewTask: WebView(url, status, out _));

            var result = await provider.RegisterPayMethod(new PaymentProviderPayMethodParameters());

            Assert.Equal(error, result.Error);
            // On success, the last call is the complete registration, and it carries the token
            // value tok1 under the KlarnaAuthorizationToken key.
            if (result.Success)
                Assert.Equal("tok1", ((CompleteRegistrationRequest)api.Calls.Last().Args[0]).PaymentProviderSpecificParameters["KlarnaAuthorizationToken"]);
        }

        /// <summary>
        /// The success URL gives NoError and the pay method returned by complete registration. The
        /// error URL gives PaymentAuthorizationFailed, a failed open gives BrowserError, and cancel
        /// gives PaymentCanceled.
        /// </summary>
        [Theory]
        [InlineData(Success + "?id=1", WebViewResultStatus.Success, RegisterPayMethodError.NoError)]
        [InlineData(Error, WebViewResultStatus.Error, RegisterPayMethodError.PaymentAuthorizationFailed)]
        [InlineData("", WebViewResultStatus.FailedToOpenUrl, RegisterPayMethodError.BrowserError)]
        [InlineData(Cancel, WebViewResultStatus.Cancel, RegisterPayMethodError.PaymentCanceled)]
        public async Task LogPay_Register_WebViewEndingDecidesResult(string url, WebViewResultStatus status, RegisterPayMethodError error)
        {
            var webApi = Stub.Create<IVasWebApi>(out var api);
            api.Answers["LogPayPrepaidStartRegistration"] = _ => Task.FromResult(Ok(new PrepaidStartRegistrationResponse { InitialRegistrationUrl = "https://psp.example" }));
            api.Answers["LogPayPrepaidCompleteRegistration"] = _ => Task.FromResult(Ok(new VasWebApiPayMethod { Ident = "V1" }));
            var provider = new LogPayPaymentProviderApp(null, LogPayText, webApi, null, null, null, WebView(url, status, out var view));

            var result = await provider.RegisterPayMethod(new LogPayPrepaidParameters { PayMethodType = LogpayPaymethodType.Prepaid });

            Assert.Equal((error, result.Success ? "V1" : null), (result.Error, result.PayMethod?.Ident));
            // The web view must be opened with the prepaid title text and with exactly the success
            // and error URLs, in that order, as its end URLs.
            var shown = view.Calls.Single(c => c.Name == "OpenUrl").Args;
            Assert.Equal(("prepaid", Success + " " + Error), (((ITextResource)shown[1]).Key, string.Join(" ", (List<string>)shown[2])));
        }

        /// <summary>
        /// On success, Pay and Reserve complete through their own endpoints using the PayId from
        /// the start response. Error and cancel end with CancelPayOrderLogPay for order 7, together
        /// with the failed or cancelled text. When the URL cannot be opened, no cancel is sent, the
        /// start call stays last, and the result carries the no-browser text.
        /// </summary>
        [Theory]
        [InlineData(false, Success, WebViewResultStatus.Success, "CompletePayOrderLogPay", null)]
        [InlineData(true, Success, WebViewResultStatus.Success, "CompleteReservationOrderLogPay", null)]
        [InlineData(false, Error, WebViewResultStatus.Error, "CancelPayOrderLogPay", "failed")]
        [InlineData(false, Cancel, WebViewResultStatus.Cancel, "CancelPayOrderLogPay", "cancelled")]
        [InlineData(false, "", WebViewResultStatus.FailedToOpenUrl, "StartPayOrderLogPay", "nobrowser")]
        public async Task LogPay_Pay_PspPageEndingCompletesOrCancels(bool reserve, string url, WebViewResultStatus status, string lastCall, string text)
        {
            var webApi = Stub.Create<IVasWebApi>(out var api);
            var start = Ok(new StartPayOrderResponse { UrlToPsp = "https://psp.example", PayId = "PAY" });
            // Chained assignment gives pay and reserve the same start answer, so only the entry
            // point differs between the cases.
            api.Answers["StartPayOrderLogPay"] = api.Answers["StartReserveOrderLogPay"] = _ => Task.FromResult(start);
            api.Answers["CompletePayOrderLogPay"] = api.Answers["CompleteReservationOrderLogPay"] = _ => Task.FromResult(Ok(new CompletePayOrderResponse { Order = new Order() }));
            var provider = new LogPayPaymentProviderApp(null, LogPayText, webApi, null, null, null, WebView(url, status, out _));

            var result = reserve ? await provider.Reserve(PayModel()) : await provider.Pay(PayModel());

            Assert.Equal((lastCall, text == null, text), (api.Calls.Last().Name, result.Success, result.ErrorMessageCode?.Key));
            if (text == null)
                Assert.Equal("PAY", ((CompletePayOrderRequest)api.Calls.Last().Args[0]).PayId);
            else if (lastCall == "CancelPayOrderLogPay")
                Assert.Equal(7, ((CancelPayOrderRequest)api.Calls.Last().Args[0]).OrderNumber);
        }

        [Fact]
        public async Task LogPay_Pay_KeepsCallerOrderNumberWhenServiceReturnsZero()
        {
            var webApi = Stub.Create<IVasWebApi>(out var api);
            api.Answers["StartPayOrderLogPay"] = _ => Task.FromResult(Ok(new StartPayOrderResponse { Order = new Order { OrderNumber = 0 } }));

            // The start response has order number 0 and no PSP URL, and the web view task is null.
            var result = await new LogPayPaymentProviderApp(null, LogPayText, webApi, null, null, null, null).Pay(PayModel());

            // The result keeps the caller's order number 7 rather than the 0 returned by the
            // service.
            Assert.Equal(7, result.Order.OrderNumber);
        }

        /// <summary>
        /// Redirecting to the success URL gives None, a failed open gives BrowserError, and the
        /// error URL gives Canceled. A response without a top-up URL gives UnknownError.
        /// </summary>
        [Theory]
        [InlineData("https://psp.example", Success + "?ok", WebViewResultStatus.Success, TopUpError.None)]
        [InlineData("https://psp.example", "", WebViewResultStatus.FailedToOpenUrl, TopUpError.BrowserError)]
        [InlineData("https://psp.example", Error, WebViewResultStatus.Error, TopUpError.Canceled)]
        [InlineData(null, null, WebViewResultStatus.Error, TopUpError.UnknownError)]
        public async Task LogPay_TopUp_RedirectDecidesResult(string topUpUrl, string url, WebViewResultStatus status, TopUpError expected)
        {
            var webApi = Stub.Create<IVasWebApi>(out var api);
            api.Answers["LogPayPrepaidTopUp"] = _ => Task.FromResult(Ok(new PrepaidTopUpResponse { TopUpUrl = topUpUrl }));
            var provider = new LogPayPaymentProviderApp(null, LogPayText, webApi, null, null, null, WebView(url, status, out _));

            Assert.Equal(expected, await provider.TopUpPayMethod(new PayMethodTopUpParameters { PayMethodId = "M" }));
            // In every case the top-up request is sent with the error URL as its cancel URL.
            Assert.Equal(Error, ((PrepaidTopUpRequest)api.Calls[0].Args[0]).CancelUrl);
        }

        [Theory]
        [InlineData(true, CreditQueryError.None)]
        [InlineData(false, CreditQueryError.ConnectionLoss)]
        public async Task LogPay_CreditQuery_BuildsResultOrEvaluatesError(bool ok, CreditQueryError error)
        {
            var webApi = Stub.Create<IVasWebApi>(out var api);
            api.Answers["LogPayPrepaidCreditQuery"] = _ => Task.FromResult(ok
                ? Ok(new PrepaidCreditQueryResponse { Credit = 12.5m, Currency = "EUR" })
                : WebApiResponse<PrepaidCreditQueryResponse, VasWebApiError>.CreateExceptionResponse(Uri, null, new HttpRequestException()));

            var (query, queryError) = await new LogPayPaymentProviderApp(null, LogPayText, webApi, null, null, null, null).CreditQuery("M");

            // A successful query yields credit 12.5 and currency EUR with no error. A thrown
            // HttpRequestException yields ConnectionLoss and a null result.
            Assert.Equal((error, ok ? 12.5m : (decimal?)null, ok ? "EUR" : null), (queryError, query?.Credit, query?.Currency));
        }
    }
}
