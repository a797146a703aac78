/*
 * Registers a LogPay payment method by opening the provider's registration page in a web view, and
 * finishes the registration only when that page ends on the success redirect URL. The base helper
 * holds the web API and the success and error redirect URLs. This subclass adds the web view task
 * and a text configuration that supplies page titles and error messages. The caller passes two
 * delegates: one starts the registration, and the other completes it from the content the start
 * call returned. Failed web API responses are mapped through LogPayErrorHelper, while web view
 * outcomes are mapped here to fixed error kinds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.LogPay.Utilities
{
    public class LogPayRegisterPayMethodHelperApp : LogPayRegisterPayMethodHelper
    {
        /// <summary>
        /// Returns the final navigation URL and a status; may be null, in which case
        /// RegisterPayMethodViaWebView throws.
        /// </summary>
        private readonly IWebViewTask _webViewTask;
        private readonly LogPayTextConfiguration _txtConfig;

        public LogPayRegisterPayMethodHelperApp(
            IVasWebApi webApi,
            IWebViewTask webViewTask,
            LogPayTextConfiguration txtConfig,
            string redirectSuccessUrl,
            string redirectErrorUrl) : base(webApi, redirectSuccessUrl, redirectErrorUrl)
        {
            _webViewTask = webViewTask;
            _txtConfig = txtConfig;
        }

        /// <summary>
        /// Runs start, then web view, then complete, in that order; the complete delegate runs only
        /// when the final navigation URL starts with the success redirect URL.
        /// </summary>
        protected override async Task<IRegisterPayMethodResult> RegisterPayMethodViaWebView<TOne, TTwo>(
            Func<Task<WebApiResponse<TOne, VasWebApiError>>> startRegistrationFunc,
            Func<TOne, Task<WebApiResponse<TTwo, VasWebApiError>>> completeRegistrationFunc,
            LogpayBaseParameters parameters)
        {
            if (_webViewTask != null)
            {
                // The start call runs before any UI is shown; a failed response, or one without
                // content, goes to the error helper at the end of this branch without opening the
                // web view.
                var startRegistrationResponse = await startRegistrationFunc();
                if (startRegistrationResponse.Success && startRegistrationResponse.Content != null)
                {
                    // The same two URLs handed to OpenUrl are the prefixes that the final
                    // navigation URL is tested against below.
                    var redirectSchemes = new List<string>
                    {
                        _redirectSuccessUrl,
                        _redirectErrorUrl
                    };

                    // Picks the web view title from the payment method type; any type other than
                    // Sepa, CreditCard or Prepaid gets a null title.
                    var textResource = parameters.PayMethodType switch
                    {
                        LogpayPaymethodType.Sepa       => _txtConfig.SepaTitle,
                        LogpayPaymethodType.CreditCard => _txtConfig.CreditCardTitle,
                        LogpayPaymethodType.Prepaid    => _txtConfig.PrepaidTitle,
                        _                              => null
                    };
                    // TOne must be LogPayStartRegistrationResponse here, because the content is
                    // read through an as cast before InitialRegistrationUrl is taken.
                    var registrationResult = await _webViewTask.OpenUrl(
                        (startRegistrationResponse.Content as LogPayStartRegistrationResponse).InitialRegistrationUrl,
                        textResource,
                        redirectSchemes,
                        false
                    );

                    // Prefix matching is ordinal, so the success URL followed by extra text such
                    // as ?id=1 still counts as success.
                    if (registrationResult.ResultNavigationUrl.StartsWith(_redirectSuccessUrl, StringComparison.Ordinal))
                    {
                        var completeRegistrationResponse = await completeRegistrationFunc(startRegistrationResponse.Content);
                        if (completeRegistrationResponse.Success && completeRegistrationResponse.Content != null)
                        {
                            // The completed content is read as VasWebApiPayMethod to build the
                            // success result.
                            return RegisterPayMethodResult.Create(completeRegistrationResponse.Content as VasWebApiPayMethod);
                        }

                        return LogPayErrorHelper.EvaluateRegisterPayMethodError(
                            completeRegistrationResponse,
                            _txtConfig);
                    }

                    // An error redirect maps to PaymentAuthorizationFailed with the configured
                    // redirect error text.
                    if (registrationResult.ResultNavigationUrl.StartsWith(_redirectErrorUrl, StringComparison.Ordinal))
                    {
                        return RegisterPayMethodResult.CreateError(
                            RegisterPayMethodError.PaymentAuthorizationFailed,
                            null,
                            _txtConfig.RegistrationErrorRedirect,
                            startRegistrationResponse.Error?.Code);
                    }

                    // The status is inspected only when neither redirect prefix matched;
                    // FailedToOpenUrl maps to BrowserError.
                    if (registrationResult.Status == WebViewResultStatus.FailedToOpenUrl)
                    {
                        return RegisterPayMethodResult.CreateError(
                            RegisterPayMethodError.BrowserError,
                            null,
                            _txtConfig.NoBrowserFoundError,
                            startRegistrationResponse.Error?.Code);
                    }

                    // Any other outcome is reported as PaymentCanceled with the user-canceled
                    // text.
                    return RegisterPayMethodResult.CreateError(
                        RegisterPayMethodError.PaymentCanceled,
                        null,
                        _txtConfig.UserCanceledError,
                        startRegistrationResponse.Error?.Code);
                }

                return LogPayErrorHelper.EvaluateRegisterPayMethodError(
                    startRegistrationResponse,
                    _txtConfig);
            }

            // Reached only when no web view task was injected.
            throw new Exception("WebviewTask not provided");
        }
    }
}
