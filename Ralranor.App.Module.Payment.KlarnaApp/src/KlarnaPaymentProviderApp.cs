/*
 * Registers a Klarna pay method from the app through a web view. It asks the web API to start
 * registration with success and cancel redirect URLs, opens the returned redirect URL in a web
 * view, and then checks where navigation ended. On success it reads the authorization token from
 * the final URL's query and completes registration with the web API. Optional services passed to
 * the constructor supply endpoint statistics, online ticket requests and the order-confirmation
 * setting, but registration needs the web view task.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Payment.Models;
using Ralranor.App.Module.PaymentApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.KlarnaApp
{
    public class KlarnaPaymentProviderApp : KlarnaPaymentProvider
    {
        private const string AuthorizationToken = "authorizationToken";

        /// <summary>
        /// Because this is a plain constant and not an interpolated string, both brace pairs stay
        /// in the value and are inserted as they are into the success URL after the query parameter
        /// name.
        /// </summary>
        private const string AuthorizationTokenFormat = "{{authorization_token}}";

        private readonly IUserStorage _userStorage;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly IPlatformService _platformService;
        private readonly IWebViewTask _webViewTask;

        private readonly ISettingsHelper _settingsHelper;

        /// <summary>
        /// Every app service is optional and defaults to null. A missing web view task makes
        /// registration throw, and a missing settings helper makes the order-confirmation check
        /// defer to the base class.
        /// </summary>
        public KlarnaPaymentProviderApp(IAppLog appLog, KlarnaConfiguration textConfig, IVasWebApi webApi, ISettingsHelper settingsHelper = null, IUserStorage userStorage = null, ISystemInfoHelper systemInfoHelper = null, IPlatformService platformService = null, IWebViewTask webViewTask = null) : base(appLog, textConfig, webApi)
        {
            _userStorage = userStorage;
            _systemInfoHelper = systemInfoHelper;
            _platformService = platformService;
            _webViewTask = webViewTask;
            _settingsHelper = settingsHelper;
        }

        private UserData CreateUserData(PaymentProviderPayMethodParameters payMethodParameters)
        {
            return new UserData
            {
                Name = payMethodParameters.Firstname,
                Surname = payMethodParameters.Lastname,
                DateOfBirth = payMethodParameters.DateOfBirth,
                Email = payMethodParameters.Email,
                Street = payMethodParameters.Street,
                City = payMethodParameters.Place,
                IsoCountryCode = payMethodParameters.IsoCountryCode,
                HouseNumber = payMethodParameters.Housenumber,
                Zip = payMethodParameters.PostCode
            };
        }

        private StartRegistrationRequest CreateStartRegistrationRequest(UserData userData, string goodUrl, string badUrl)
        {
            return new StartRegistrationRequest
            {
                PaymentProviderSpecificParameters = new Dictionary<string, string>(),
                UserData = userData,
                PaymethodTypeChoice = _supportedPaymentMethodTypes,
                SuccessUrl = goodUrl,
                CancelUrl = badUrl
            };
        }

        /// <summary>
        /// The token is read from the final URL's query under the configured AuthorizationKey, so
        /// that key must match the parameter name in the redirect. The token is then sent as the
        /// single provider-specific parameter of the completion request.
        /// </summary>
        private async Task<IRegisterPayMethodResult> HandleCreatePayMethodSuccess(WebViewResult linkResult, IAuthentication auth = null, CancellationToken ct = default)
        {
            // The Uri constructor throws if the final navigation URL is not an absolute URI.
            var paramsQuery = HttpUrlTools.ParseQueryString(new Uri(linkResult.ResultNavigationUrl).Query);

            var authorizationToken = paramsQuery.Get(_textConfig.AuthorizationKey);

            var paymentProviderSpecificParameters = new Dictionary<string, string> { { "KlarnaAuthorizationToken", authorizationToken } };

            var request = new CompleteRegistrationRequest
            {
                PaymentProviderSpecificParameters = paymentProviderSpecificParameters,
                PaymethodTypeChoice = _supportedPaymentMethodTypes
            };

            var response = await _webApi.CommonPayMethodCompleteRegistration(request, auth, ct);
            // A successful response without content is treated as an error and handled by the
            // shared completion-error helper.
            if (response.Success && response.Content != null)
                // ReSharper disable ConstantConditionalAccessQualifier
                return RegisterPayMethodResult.Create(response.Content);

            // ReSharper restore ConstantConditionalAccessQualifier
            return AppOnlineTicketRequestModelHelper.HandleCompleteRegistrationError(this, response, _textConfig);
        }

        protected override async Task<IRegisterPayMethodResult> RegisterPayMethodViaWebView(PaymentProviderPayMethodParameters payMethodParameters, IAuthentication auth = null, CancellationToken ct = default)
        {
            if (_webViewTask != null)
            {
                // For example, the success URL becomes RedirectSuccessUrl +
                // "/?authorizationToken={{authorization_token}}".
                var goodUrl = _textConfig.RedirectSuccessUrl + $"/?{AuthorizationToken}={AuthorizationTokenFormat}";
                // This prefix stops at "=", so it matches the real redirect whatever token
                // replaced the placeholder.
                var goodUrlWithoutPlaceHolder = _textConfig.RedirectSuccessUrl + $"/?{AuthorizationToken}=";
                var badUrl = _textConfig.RedirectErrorUrl;

                var userData = CreateUserData(payMethodParameters);
                var request = CreateStartRegistrationRequest(userData, goodUrl, badUrl);

                var startRegistrationResponse = await _webApi.CommonPayMethodStartRegistration(request, auth, ct);

                // Both the success prefix and the error URL are handed to OpenUrl with the start
                // response's redirect URL.
                var successPredicates = new List<string> { goodUrlWithoutPlaceHolder, badUrl };

                if (startRegistrationResponse.Success && startRegistrationResponse.Content != null)
                {
                    // ReSharper disable AssignNullToNotNullAttribute
                    var linkResult = await _webViewTask.OpenUrl(startRegistrationResponse.Content.RedirectUrl, _textConfig.RegisterPayMethodWebViewTitle, successPredicates, false);
                    // The comparison is ordinal and case-sensitive, so a URL with different casing
                    // counts as a failure. Landing on the error URL also takes the failure branch.
                    if (linkResult.ResultNavigationUrl.StartsWith(goodUrlWithoutPlaceHolder, StringComparison.Ordinal)) // success
                        return await HandleCreatePayMethodSuccess(linkResult, auth, ct);
                    // fail, maybe user cancel has probably happened in web viewwebview
                    if (linkResult.Status == WebViewResultStatus.NoBrowserFound)
                        return RegisterPayMethodResult.CreateError(RegisterPayMethodError.NoBrowserFound, null, _textConfig.NoBrowserFoundError,
                            startRegistrationResponse.Error?.Code);
                    // The error code comes from the start registration response, which succeeded
                    // on this path, so it is present only if that response carried an error object
                    // anyway.
                    return RegisterPayMethodResult.CreateError(RegisterPayMethodError.Unknown, null, _textConfig.UnknownError, startRegistrationResponse.Error?.Code);
                    // ReSharper restore AssignNullToNotNullAttribute
                }

                // Reached when start registration failed or returned no content, and the web view
                // is never opened.
                return AppOnlineTicketRequestModelHelper.HandleStartRegistrationError(this, startRegistrationResponse, _textConfig);
            }

            // Thrown only when no web view task was injected, after no web API call has been made.
            throw new Exception("WebviewTask not provided");
        }

        protected override EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
        {
            return AppOnlineTicketRequestModelHelper.CreateEndpointStatistic(this, payModel, _systemInfoHelper, _platformService);
        }

        protected override async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
        {
            return await AppOnlineTicketRequestModelHelper.CreateOnlineTicketRequest(_userStorage, _webApi, payModel);
        }

        /// <summary>
        /// Returns null when the settings helper finds no such setting. Without a settings helper,
        /// the base implementation decides.
        /// </summary>
        protected override async Task<bool?> HasToSendOrderConfirmation()
        {
            if (_settingsHelper != null)
            {
                var setting = await _settingsHelper.GetSetting(SettingProperty.HasToSendOrderConfirmation);
                return setting?.IsUsed;
            }

            return await base.HasToSendOrderConfirmation();
        }
    }
}
