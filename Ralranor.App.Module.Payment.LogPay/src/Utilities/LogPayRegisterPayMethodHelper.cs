/*
 * Turns user-entered payment details into LogPay registrations for prepaid, credit card, Amazon
 * Pay and SEPA accounts, plus a token-only direct path that finishes in one backend call. Each
 * web-view method builds its start request once from the parameters and the two redirect URLs. It
 * then wraps the start call and the complete call in deferred functions that capture that request,
 * the auth and the token. Both functions go to the virtual RegisterPayMethodViaWebView, which owns
 * the order of calls. The complete function can only run with the start response, since it reads
 * the customer id (and for prepaid the registration token) from it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.LogPay.Utilities
{
    /// <summary>
    /// Registers payment methods, either directly with a token or through a start, web view and
    /// complete sequence.
    /// </summary>
    public class LogPayRegisterPayMethodHelper
    {
        /// <summary>
        /// Shared by every registration method; all backend traffic goes through this instance.
        /// </summary>
        private readonly IVasWebApi _webApi;
        /// <summary>
        /// Sent as SuccessUrl in every web-view start request; protected so an override of the
        /// web-view flow can read the same value.
        /// </summary>
        protected readonly string _redirectSuccessUrl;
        /// <summary>
        /// Sent as CancelUrl in every web-view start request.
        /// </summary>
        protected readonly string _redirectErrorUrl;

        /// <summary>
        /// No argument is checked here; a null webApi only surfaces when a registration method
        /// first calls it.
        /// </summary>
        public LogPayRegisterPayMethodHelper(IVasWebApi webApi, string redirectSuccessUrl, string redirectErrorUrl)
        {
            _webApi = webApi;
            _redirectSuccessUrl = redirectSuccessUrl;
            _redirectErrorUrl = redirectErrorUrl;
        }

        /// <summary>
        /// Skips the web view entirely: the token is sent in one call and the backend's pay method
        /// comes back on success. A null logpayDirect throws NullReferenceException when Token is
        /// read, before any request is made.
        /// </summary>
        public async Task<IRegisterPayMethodResult> RegisterDirectLogpay(LogpayDirectPaymethodCreationParameters logpayDirect, IAuthentication auth, CancellationToken ct)
        {
            var startRegistrationRequestModel =
                new RegisterPayMethodLogPayDirectRequest()
                {
                    Token = logpayDirect.Token
                };

            // The cancellation token is not passed to this call.
            var response = await _webApi.RegisterPayMethodLogPayDirect(startRegistrationRequestModel, auth);

            // Any failed response is reported as a technical error carrying the backend message
            // and code.
            if (!response.Success)
                return RegisterPayMethodResult.CreateError(RegisterPayMethodError.UnknownError, response.Error?.Message, null,
                    response.Error?.Code);
            // On success the response content becomes the result with no further checks.
            return RegisterPayMethodResult.Create(response.Content);

        }

        /// <summary>
        /// Unlike the other registrations, auth and ct are optional here; an omitted auth reaches
        /// both backend calls as null.
        /// </summary>
        public async Task<IRegisterPayMethodResult> RegisterPrepaidViaWebView(LogPayPrepaidParameters parameters, IAuthentication auth = null, CancellationToken ct = default)
        {
            var startRegistrationRequestModel = LogPayRequestHelper.GetStartRegistrationModel(parameters, _redirectSuccessUrl, _redirectErrorUrl);
            // Deferred so the web-view flow decides when the start request is sent.
            var startReqFunc = async () =>
            {
                var result =
                    await _webApi.LogPayPrepaidStartRegistration(startRegistrationRequestModel, auth, ct);
                return result;
            };

            // Runs only after the start response arrives, because it needs the customer id and
            // registration token that start returns.
            var comReqFunc= async (PrepaidStartRegistrationResponse response) =>
            {
                // Holder joins first and last name from the start request with one space, e.g.
                // "Ana" and "Lee" give "Ana Lee"; C# concatenation treats null as empty, so a null
                // last name gives "Ana ".
                var completeRegistrationModel = new PrepaidCompleteRegistrationRequest()
                {
                    Holder = startRegistrationRequestModel.Firstname + " " + startRegistrationRequestModel.Lastname,
                    LogpayCustomerId = response.LogpayCustomerId,
                    RegistrationToken = response.RegistrationToken,
                };
                // Only the start call receives ct; this complete call does not.
                var result = await _webApi.LogPayPrepaidCompleteRegistration(completeRegistrationModel,
                    auth);
                return result;
            };

            // PrepaidStartRegistrationResponse satisfies the TOne constraint, so it derives from
            // LogPayStartRegistrationResponse.
            return await RegisterPayMethodViaWebView<PrepaidStartRegistrationResponse, VasWebApiPayMethod>(startReqFunc, comReqFunc, parameters);

        }

        /// <summary>
        /// Uses the same generic start-request builder as prepaid, but its own credit-card start
        /// and complete endpoints.
        /// </summary>
        public async Task<IRegisterPayMethodResult> RegisterCreditCardViaWebView(
            LogPayCreditCardExternalParameters creditCardParams, IAuthentication auth, CancellationToken ct)
        {
            var startRegistrationRequest =
                LogPayRequestHelper.GetStartRegistrationModel(creditCardParams, _redirectSuccessUrl, _redirectErrorUrl);

            var startReqFunc = async () =>
            {
                var startRegistrationResult =
                    await _webApi.LogPayCreditCardStartRegistration(startRegistrationRequest, auth, ct);
                return startRegistrationResult;
            };

            var comReqFunc = async (LogPayStartRegistrationResponse response) =>
            {
                // Only the customer id from the start response is carried over; no holder name is
                // sent.
                var completeRegistrationModel = new LogPayCompleteRegistrationRequest()
                {
                    LogpayCustomerId = response.LogpayCustomerId
                };
                // Unlike the other complete calls, this one receives no authentication.
                var result = await _webApi.LogPayCreditCardCompleteRegistration(completeRegistrationModel,
                    ct);
                return result;
            };

            return await RegisterPayMethodViaWebView<LogPayStartRegistrationResponse, VasWebApiPayMethod>(startReqFunc, comReqFunc, creditCardParams);
        }

        /// <summary>
        /// Goes through the shared pay-method endpoints, where the method is chosen by
        /// SelectedPayMethod rather than by endpoint.
        /// </summary>
        public async Task<IRegisterPayMethodResult> RegisterAmazonViaWebView(LogPayAmazonPayParameters amazonPayParams, IAuthentication auth, CancellationToken ct)
        {
            var startRegistrationRequest =
                LogPayRequestHelper.GetAmazonPayStartRegistrationModel(amazonPayParams, _redirectSuccessUrl, _redirectErrorUrl);
            // Set after the model is built because the Amazon Pay builder leaves the method unset.
            startRegistrationRequest.SelectedPayMethod = LogPayPayMethods.PostpayAmazonPay;

            // The closure captures startRegistrationRequest itself, so the SelectedPayMethod
            // assignment above is already in place whenever the flow invokes it.
            var startReqFunc = async () =>
            {
                var startRegistrationResult = await _webApi.LogPayStartPayMethodRegistration(startRegistrationRequest, auth, ct);
                return startRegistrationResult;
            };

            var comReqFunc = async (LogPayStartRegistrationResponse response) =>
            {
                // Repeats the PostpayAmazonPay value assigned to the start request, so start and
                // complete name the same method.
                var completeRegistrationModel = new LogPayCompletePayMethodRegistrationRequest()
                {
                    LogpayCustomerId = response.LogpayCustomerId,
                    SelectedPayMethod = LogPayPayMethods.PostpayAmazonPay,
                    Holder = startRegistrationRequest.Firstname + " " + startRegistrationRequest.Lastname,
                };
                var result = await _webApi.LogPayCompletePayMethodRegistration(completeRegistrationModel, auth, ct);
                return result;
            };

            return await RegisterPayMethodViaWebView<LogPayStartRegistrationResponse, VasWebApiPayMethod>(startReqFunc, comReqFunc, amazonPayParams);


        }

        /// <summary>
        /// Same shared endpoints as Amazon Pay, but the SEPA builder sets SelectedPayMethod itself,
        /// so nothing is assigned after it.
        /// </summary>
        public async Task<IRegisterPayMethodResult> RegisterSepaViaWebView(LogPaySepaExternalParameters sepaParams, IAuthentication auth,
            CancellationToken ct)
        {
            var startRegistrationRequest =
                LogPayRequestHelper.GetSepaStartRegistrationModel(sepaParams, _redirectSuccessUrl, _redirectErrorUrl);

            var startReqFunc = async () =>
            {
                var startRegistrationResult = await _webApi.LogPayStartPayMethodRegistration(startRegistrationRequest, auth, ct);
                return startRegistrationResult;
            };

            var comReqFunc = async (LogPayStartRegistrationResponse response) =>
            {
                // SelectedPayMethod is read back from the start request, so it matches whatever
                // the builder put there.
                var completeRegistrationModel = new LogPayCompletePayMethodRegistrationRequest()
                {
                    LogpayCustomerId = response.LogpayCustomerId,
                    SelectedPayMethod = startRegistrationRequest.SelectedPayMethod,
                    Holder = startRegistrationRequest.Firstname + " " + startRegistrationRequest.Lastname,
                };
                var result = await _webApi.LogPayCompletePayMethodRegistration(completeRegistrationModel, auth, ct);
                return result;
            };

            return await RegisterPayMethodViaWebView<LogPayStartRegistrationResponse, VasWebApiPayMethod>(startReqFunc, comReqFunc, sepaParams);

        }

        /// <summary>
        /// Override point for the web-view flow: show the provider page, then call the complete
        /// function with the start response. This base version always returns a faulted task, so
        /// the web-view registrations fail unless a subclass overrides it.
        /// </summary>
        protected virtual Task<IRegisterPayMethodResult> RegisterPayMethodViaWebView<TOne, TTwo>(
           Func<Task<WebApiResponse<TOne, VasWebApiError>>> startRegistrationFunc,
           Func<TOne, Task<WebApiResponse<TTwo, VasWebApiError>>> completeRegistrationFunc, LogpayBaseParameters parameters)
           where TOne : LogPayStartRegistrationResponse
           where TTwo : VasWebApiPayMethod
        {
            // Task.FromException does not throw at this point; the exception surfaces only when
            // the caller awaits the returned task.
            return Task.FromException<IRegisterPayMethodResult>(new Exception("WebviewTask not provided"));
        }

    }
}
