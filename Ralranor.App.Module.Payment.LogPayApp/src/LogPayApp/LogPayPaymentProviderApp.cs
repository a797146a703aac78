/*
 * Adapts the LogPay payment provider to the app. It builds redirect URLs from the web view task's
 * schemes, wires in app-specific register and pay helpers, and adds prepaid credit query and
 * top-up. The constructor derives three redirect URLs, each a scheme plus a fixed host. It hands
 * the success and error URLs to the register helper and all three to the pay helper, so both
 * helpers share the same values. Base-class hooks are filled in for endpoint statistics, online
 * ticket requests and whether an order confirmation is sent. Top-up opens the returned top-up page
 * in the web view and judges the outcome by the final navigation URL.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Payment.LogPay.Utilities;
using Ralranor.App.Module.Payment.LogPayApp.Utilities;
using Ralranor.App.Module.PaymentApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.LogPayApp
{
    public class LogPayPaymentProviderApp : LogPayPaymentProvider, IPaymentProviderTopUp
    {
        private readonly IPlatformService _platformService;
        private readonly ISettingsHelper _settingsHelper;
        private readonly ISystemInfoHelper _systemInfoHelper;
        /// <summary>
        /// Used directly by TopUpPayMethod and passed to both helpers; when null, the redirect URLs
        /// fall back to default schemes.
        /// </summary>
        private readonly IWebViewTask _webViewTask;
        private readonly IUserStorage _userStorage;
        /// <summary>
        /// Redirect URLs are fixed at construction, so later scheme changes on the web view task do
        /// not reach them.
        /// </summary>
        private readonly string _redirectErrorUrl;
        private readonly string _redirectCancelUrl;
        private readonly string _redirectSuccessfullUrl;

        public LogPayPaymentProviderApp(
            IAppLog appLog,
            LogPayTextConfiguration textConfig,
            IVasWebApi webApi,
            IBraintreePaymentProvider braintreePaymentProvider,
            ISystemInfoHelper systemInfoHelper,
            IPlatformService platformService,
            IWebViewTask webViewTask,
            ISettingsHelper settingsHelper = null,
            IUserStorage userStorage = null)
            : base(
                appLog,
                textConfig,
                webApi,
                braintreePaymentProvider)
        {
            // Settings helper and user storage are optional; HasToSendOrderConfirmation returns
            // false when no settings helper is supplied.
            _settingsHelper = settingsHelper;
            _userStorage = userStorage;
            _systemInfoHelper = systemInfoHelper;
            _platformService = platformService;
            _webViewTask = webViewTask;
            
            _redirectSuccessfullUrl = (webViewTask?.RedirectSuccessfullScheme ?? "logpayredirectsuccess") + "://www.app-redirect.example";
            _redirectErrorUrl = (webViewTask?.RedirectErrorScheme ?? "logpayredirecterror") + "://www.pay-redirect.example";
            _redirectCancelUrl = (webViewTask?.RedirectCancelScheme ?? "logpayredirectcancel") + "://www.app-redirect.example";
            // _registerHelper and _payHelper are inherited fields assigned here so that the base
            // provider's flows run through these app helpers; the register helper receives no
            // cancel URL.
            _registerHelper = new LogPayRegisterPayMethodHelperApp(_webApi, _webViewTask, _textConfig,_redirectSuccessfullUrl,
                _redirectErrorUrl);
            _payHelper = new LogPayPaymentProviderPayHelperApp(_webApi, _webViewTask, _textConfig, _redirectSuccessfullUrl, 
                _redirectCancelUrl, _redirectErrorUrl);
        }

        /// <summary>
        /// Delegates to AppOnlineTicketRequestModelHelper, passing this provider together with the
        /// system and platform info services.
        /// </summary>
        protected override EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
        {
            return AppOnlineTicketRequestModelHelper.CreateEndpointStatistic(
                this,
                payModel,
                _systemInfoHelper,
                _platformService
            );
        }
        
        protected override async Task<OnlineTicketRequest> CreateOnlineTicketRequest(
            IPaymentProviderPayModel payModel)
        {
            return await AppOnlineTicketRequestModelHelper.CreateOnlineTicketRequest(
                _userStorage,
                _webApi,
                payModel
            );
        }

        /// <summary>
        /// Three outcomes: null when the PAYCONFIRM setting is missing, the setting's IsUsed flag
        /// when it is found, and false when no settings helper was supplied.
        /// </summary>
        protected override async Task<bool?> HasToSendOrderConfirmation()
        {
            if (_settingsHelper != null)
            {
                var sendOrderConfirmationSetting = await _settingsHelper.GetSetting(SettingProperty.PAYCONFIRM);
                return sendOrderConfirmationSetting?.IsUsed;
            }

            return false;
        }

        /// <summary>
        /// Returns CreditQueryError.None only when the call succeeds with content; otherwise the
        /// error helper supplies both tuple parts.
        /// </summary>
        public async Task<(CreditQueryResult, CreditQueryError)> CreditQuery(string payMethodId,
            IAuthentication auth = null, CancellationToken ct = default)
        {
            var request = new PrepaidCreditQueryRequest()
            {
                PayMethodId = payMethodId,
            };

            var responseContainer = await _webApi.LogPayPrepaidCreditQuery(request, auth, ct);

            if (responseContainer.Success && responseContainer.Content != null)
            {
                var result = new CreditQueryResult()
                {
                    Credit = responseContainer.Content.Credit,
                    Currency = responseContainer.Content.Currency
                };

                return (result, CreditQueryError.None);
            }

            return LogPayErrorHelper.EvaluateCreditQueryError(responseContainer);
        }

        public async Task<TopUpError> TopUpPayMethod(PayMethodTopUpParameters parameters,
            IAuthentication auth = null, CancellationToken ct = default)
        {
            // The request sends the error redirect URL as its CancelUrl, and the web view below
            // watches only the success and error URLs.
            var topUpRequest = new PrepaidTopUpRequest()
            {
                PayMethodId = parameters.PayMethodId,
                SuccessUrl = _redirectSuccessfullUrl,
                CancelUrl = _redirectErrorUrl
            };

            var topUpResponseContainer = await _webApi.LogPayPrepaidTopUp(topUpRequest, auth, ct);

            // A successful response without a non-blank top-up URL falls through to the error
            // helper at the end.
            if (topUpResponseContainer.Success)
            {
                if (!string.IsNullOrWhiteSpace(topUpResponseContainer.Content?.TopUpUrl))
                {
                    var redirectSchemes = new List<string>
                    {
                        _redirectSuccessfullUrl,
                        _redirectErrorUrl
                    };

                    // Calls _webViewTask without a null check, so top-up needs a web view task.
                    var topUpResult = await _webViewTask.OpenUrl(
                        topUpResponseContainer.Content.TopUpUrl,
                        _textConfig.PrepaidTitle,
                        redirectSchemes,
                        false
                    );

                    // Status is checked before the URL, so a failed open reports BrowserError; any
                    // final URL not starting with the success URL, including the error redirect,
                    // counts as Canceled.
                    if (topUpResult.Status == WebViewResultStatus.FailedToOpenUrl)
                        return TopUpError.BrowserError;
                    return topUpResult.ResultNavigationUrl.StartsWith(_redirectSuccessfullUrl,
                            StringComparison.Ordinal)
                        ? TopUpError.None
                        : TopUpError.Canceled;
                }
            }

            return LogPayErrorHelper.EvaluateTopUpError(topUpResponseContainer);
        }
    }
}
