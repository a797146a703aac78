/*
 * Wraps the VAS web service's session, payment-method, order and refund endpoints as typed calls
 * that return a WebApiResponse instead of throwing on HTTP errors. Most endpoints go through
 * HandleSession: it uses the caller's authentication if given, otherwise it loads the session once
 * and sends the session token. RetryLogin then reacts to a 401 by logging in again and repeating
 * the call once. The refund and customer re-confirmation calls skip this path and authenticate
 * with credentials, an API key or nothing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Auth;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Braintree;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Refund;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.VasWebApi
{
    public partial class VasWebApi : IVasWebApi
    {
        /// <summary>
        /// Runs the action, and on a 401 failure tries to recover through a new login. Outcomes:
        /// success or a non-401 failure returns the first response unchanged; 401 with credentials
        /// and a password logs in, and on login success returns the second call's response,
        /// whatever it is, so there is at most one retry. If that login fails with 401,
        /// LoginUnauthorizedAction runs and the first response is returned. Any other login failure
        /// returns the first response with no callback. If credentials are null, nothing else
        /// happens.
        /// </summary>
        public async Task<WebApiResponse<TContent, TError>> RetryLogin<TContent, TError>(
            Func<Task<WebApiResponse<TContent, TError>>> webApiAction)
            where TContent : class
            where TError : class
        {
            var webApiActionResponse = await webApiAction();
            if (webApiActionResponse.Success == false)
            {
                if (webApiActionResponse.HttpStatus == HttpStatusCode.Unauthorized)
                {
                    if (Session?.Credentials != null)
                    {
                        if (Session?.Credentials?.Password != null)
                        {
                            // trying to retry login, if has credentials
                            var loginResult = await Login(Session.Credentials, Environment.CustomRetryLoginPath);
                            if (loginResult.Success)
                            {
                                // retry
                                return await webApiAction();    
                            }

                            // A login failure other than 401, such as a network error or a 5xx,
                            // does not signal the session owner; the original 401 response is
                            // still returned.
                            if (loginResult.HttpStatus == HttpStatusCode.Unauthorized)
                            {
                                // login failed => call login unauthorized action from session
                                if (Session?.LoginUnauthorizedAction != null)
                                {
                                    await Session.LoginUnauthorizedAction?.Invoke();
                                }
                            }        
                        }
                        else
                        {
                            // cannot retry => call login unauthorized action from session
                            if (Session?.LoginUnauthorizedAction != null)
                            {
                                await Session.LoginUnauthorizedAction?.Invoke();
                            }    
                        }
                    }
                }
            }

            return webApiActionResponse;
        }

        /// <summary>
        /// Chooses how a request is authenticated. An explicit authentication is used once, with no
        /// session loading and no retry on 401. Without one, the session is loaded at most once per
        /// instance and the call runs through RetryLogin with the session token.
        /// </summary>
        public async Task<WebApiResponse<TContent, TError>> HandleSession<TContent, TError>(
            Func<IAuthentication, Task<WebApiResponse<TContent, TError>>> process,
            IAuthentication authentication)
            where TContent : class
            where TError : class
        {
            // provided auth
            if (authentication != null)
            {
                // Explicit authentication bypasses RetryLogin, so a 401 here comes straight back
                // to the caller.
                return await process(authentication);
            }
            
            // session is already initialized
            if (this._isSessionInitialized)
            {
                // Fast path once the flag is set: no lock is taken. If Session or LoginData is
                // null, the request carries an Authentication whose Token is null.
                return await RetryLogin(() => process(new Authentication { Token = this.Session?.LoginData?.Token }));
            }

            // session is being initialized
            // by another thread right now
            // => wait
            lock (this._sessionInitializerLock)
            {
                // Second check inside the lock, so if several callers arrive before the flag is
                // set, only the first to enter runs the loader.
                if (this._isSessionInitialized == false)
                {
                    // initialize session
                    this.Environment.SessionLoader?.Invoke();
                    // The flag is set after the loader returns. If the loader throws, the flag
                    // stays false and the next call runs the loader again.
                    this._isSessionInitialized = true;
                }
            }
            
            // handle session
            return await RetryLogin(() => process(new Authentication { Token = this.Session?.LoginData?.Token }));
        }
        
        /// <summary>
        /// Gets a client token from the Braintree payments route, using the session when auth is
        /// null.
        /// </summary>
        public async Task<WebApiResponse<ClientTokenResponseModel, VasWebApiError>> BrainTreeClientToken(
            IAuthentication auth = null, CancellationToken ct = default)
        {
            var result = await this.HandleSession<ClientTokenResponseModel, VasWebApiError>(token =>
                    WebApiAccess.GetWithToken<ClientTokenResponseModel, VasWebApiError>(
                        Environment.BuildApiUrl("Payments/Braintree/ClientToken"), token, ct),
                auth);

            return result;
        }
        
        /// <summary>
        /// Same flow as BrainTreeClientToken but on the full-account client-token route.
        /// </summary>
        public async Task<WebApiResponse<ClientTokenResponseModel, VasWebApiError>> FullAccountClientToken(IAuthentication auth = null,
            CancellationToken ct = default)
        {
            var result = await this.HandleSession<ClientTokenResponseModel, VasWebApiError>(token =>
                    WebApiAccess.GetWithToken<ClientTokenResponseModel, VasWebApiError>(
                        Environment.BuildApiUrl("Payments/Braintree/FullAccountClientToken"), token, ct),
                auth);

            return result;
        }

        /// <summary>
        /// Posts the refund with the given email and password directly, with no session and no 401
        /// retry.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> RefundOrder(Credentials credentials,
            RefundOrder refundOrder, CancellationToken ct = default)
        {
            if (Environment.IsDebug)
            {
                return await WebApiAccess.PostWithCredentials<NoContent, VasWebApiError>(
                    Environment.BuildApiUrl("NorraviaVasRefundApi/RefundSales"), 
                    credentials.Email, 
                    credentials.Password, 
                    refundOrder,
                    ct);
            }
                
            // Outside a debug environment no request is sent, and the caller gets an exception
            // instead of a response.
            throw new Exception();
        }
        
        /// <summary>
        /// Authenticates only with the API key and sends no session token, so a 401 is returned
        /// without a login retry.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> RefundOrderWithApiKey(IAuthentication auth, string apiKey,
            RefundOrder refundOrder, CancellationToken ct = default)
        {
            // Sets the flag on the caller's object before posting, so the RefundOrder instance
            // stays modified after the call.
            refundOrder.EnableApiErrorResponse = true;
            return await WebApiAccess.PostWithRalranorApiKey<NoContent, VasWebApiError>(
                Environment.BuildApiUrl("NorraviaVasRefundApi/ServiceRefundSalesWithKey"),
                null,
                apiKey,
                refundOrder,
                ct);
        }
        
        /// <summary>
        /// Posts a whole batch of refunds with the API key and returns the service's mass-refund
        /// result; no session or retry is involved.
        /// </summary>
        public async Task<WebApiResponse<MassRefundResponse, VasWebApiError>> MassRefundOrderWithApiKey(string apiKey,
            MassRefundRequest request, CancellationToken ct = default)
        {
            return await WebApiAccess.PostWithRalranorApiKey<MassRefundResponse, VasWebApiError>(
                Environment.BuildApiUrl("NorraviaVasRefundApi/ServiceMassRefundSalesWithKey"),
                null,
                apiKey,
                request,
                ct);
        }

        /// <summary>
        /// Hides a stored pay method through the account route; the null argument is passed in the
        /// same slot as in the other token posts.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> HidePayMethod(HidePayMethodRequestModel hidePayMethodRequest,
            IAuthentication auth, CancellationToken ct = default)
        {
            var result = await this.HandleSession<NoContent, VasWebApiError>(
                token => WebApiAccess.PostWithToken<NoContent, VasWebApiError>(
                    Environment.BuildApiUrl("Account/HidePayMethod"), 
                    null, 
                    hidePayMethodRequest, 
                    token,
                    ct),
                auth);
            
            return result;
        }

        /// <summary>
        /// Lists the account's pay methods through the session flow described at HandleSession.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<VasWebApiPayMethod>, VasWebApiError>> GetPayMethods(IAuthentication auth,
            CancellationToken ct = default)
        {
            var result = await this.HandleSession<IEnumerable<VasWebApiPayMethod>, VasWebApiError>(
                token => WebApiAccess.GetWithToken<IEnumerable<VasWebApiPayMethod>, VasWebApiError>(
                    Environment.BuildApiUrl("Account/PayMethods"), token, ct),
                auth);

            return result;
        }

        /// <summary>
        /// Places a shop order; a 401 that survives the single retry comes back as an unsuccessful
        /// response, not an exception.
        /// </summary>
        public async Task<WebApiResponse<PlaceOrderResult, VasWebApiError>> PlaceOrder(Order order,
            IAuthentication auth, CancellationToken ct = default)
        {
            var result = await this.HandleSession<PlaceOrderResult, VasWebApiError>(
                token => WebApiAccess.PostWithToken<PlaceOrderResult, VasWebApiError>(
                    Environment.BuildApiUrl("Shop/PlaceOrder"), null, order, token, ct), auth);

            return result;
        }

        /// <summary>
        /// Confirms a LogPay reservation; success carries no content, so callers check Success and
        /// the error only.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> ConfirmLogPayReservation(LogPayConfirmReservationRequest request,
            IAuthentication auth, CancellationToken ct = default)
        {
            var result = await this.HandleSession<NoContent, VasWebApiError>(
                    token => WebApiAccess.PostWithToken<NoContent, VasWebApiError>(
                        Environment.BuildApiUrl("Payments/LogPay/ConfirmReservation"), null, request, token, ct), auth);

            return result;
        }

        /// <summary>
        /// Registers a pay method on the generic account route and returns the pay method the
        /// service creates.
        /// </summary>
        public async Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethod(
            RegisterPayMethodModel payMethod, IAuthentication auth, CancellationToken ct = default)
        {
            var result = await this.HandleSession<VasWebApiPayMethod, VasWebApiError>(
                token => WebApiAccess.PostWithToken<VasWebApiPayMethod, VasWebApiError>(
                    Environment.BuildApiUrl("Account/RegisterPaymethod"), null, payMethod, token, ct), auth);

            return result;
        }

        /// <summary>
        /// LogPay variant of pay-method registration, taking a LogPay-specific request model.
        /// </summary>
        public async Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethodLogPay(
            LogpayRegisterPaymethodRequest payMethod, IAuthentication auth, CancellationToken ct = default)
        {
            var result = await this.HandleSession<VasWebApiPayMethod, VasWebApiError>(
                token => WebApiAccess.PostWithToken<VasWebApiPayMethod, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/RegisterPayMethod"), null, payMethod, token, ct), auth);

            return result;
        }


        /// <summary>
        /// Registers a LogPay direct pay method; unlike the other LogPay registrations, auth is
        /// optional here.
        /// </summary>
        public async Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethodLogPayDirect(
            RegisterPayMethodLogPayDirectRequest logpayDirect, IAuthentication auth = null, CancellationToken ct = default)
        {
            var result = await this.HandleSession<VasWebApiPayMethod, VasWebApiError>(
                token => WebApiAccess.PostWithToken<VasWebApiPayMethod, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/RegisterPayMethodLogPayDirect"), null, logpayDirect, token, ct), auth);

            return result;
        }

        /// <summary>
        /// Registers PayPal through the LogPay route, but takes the same Braintree model as
        /// RegisterPayMethodBraintree.
        /// </summary>
        public async Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethodLogPayPayPal(
            BraintreeRegisterPayMethodModel payMethod, IAuthentication auth, CancellationToken ct = default)
        {
            var result = await this.HandleSession<VasWebApiPayMethod, VasWebApiError>(
                token => WebApiAccess.PostWithToken<VasWebApiPayMethod, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/RegisterPayMethodPayPal"), null, payMethod, token, ct), auth);

            return result;
        }

        /// <summary>
        /// Registers a pay method on the Braintree route.
        /// </summary>
        public async Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> RegisterPayMethodBraintree(
            BraintreeRegisterPayMethodModel payMethod, IAuthentication auth, CancellationToken ct = default)
        {
            var result = await this.HandleSession<VasWebApiPayMethod, VasWebApiError>(
                token => WebApiAccess.PostWithToken<VasWebApiPayMethod, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/Braintree/RegisterPayMethod"), null, payMethod, token, ct), auth);

            return result;
        }

        /// <summary>
        /// Posts customer ids to the re-confirm route without any token, credentials or
        /// cancellation token, and returns the list of strings the service sends back.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<string>, VasWebApiError>> LogpayConfirmCustomer(
            IEnumerable<string> customerIds)
        {
            var result =  await WebApiAccess.Post<IEnumerable<string>, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/ReConfirmCustomer"), customerIds);

            return result;
        }

        /// <summary>
        /// Starts a LogPay credit-card registration; the response holds the data the caller needs
        /// for the next registration step.
        /// </summary>
        public async Task<WebApiResponse<LogPayStartRegistrationResponse, VasWebApiError>> LogPayCreditCardStartRegistration(
            LogPayStartRegistrationRequest startRegistrationRequest, IAuthentication auth = null, CancellationToken ct = default)
        {
            var result = await this.HandleSession<LogPayStartRegistrationResponse, VasWebApiError>(
                token => WebApiAccess.PostWithToken<LogPayStartRegistrationResponse, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/CreditCardStartRegistration"), null, startRegistrationRequest, token, ct), auth);

            return result;
        }

        /// <summary>
        /// General form of LogPayCreditCardStartRegistration for other pay-method types, posting to
        /// the StartPayMethodRegistration route with the same response type.
        /// </summary>
        public async Task<WebApiResponse<LogPayStartRegistrationResponse, VasWebApiError>>
            LogPayStartPayMethodRegistration(
                LogPayStartPayMethodRegistrationRequest request, IAuthentication auth = null, CancellationToken ct = default)
        {
            var result = await this.HandleSession<LogPayStartRegistrationResponse, VasWebApiError>(
                token => WebApiAccess.PostWithToken<LogPayStartRegistrationResponse, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/StartPayMethodRegistration"), 
                    null, 
                    request, 
                    token, 
                    ct),
                auth);

            return result;
        }
    }
}
