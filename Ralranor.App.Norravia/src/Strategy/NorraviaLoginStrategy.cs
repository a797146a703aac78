/*
 * Chooses between the SSO flows and the base strategy's flows for sign-up, login and account
 * upgrade against the web API. It also turns failed sign-up responses into the tuple of common
 * error, sign-up error and message that callers receive. The UseSSO2 flag is read once in the
 * constructor and switches sign-up and token-less login to the SSO endpoints; otherwise those
 * calls go to the base strategy. A login that carries a token always goes to the SSO login
 * endpoint, and account upgrades always go to the upgrade endpoint, whatever the flag. Both SSO
 * sign-up paths validate input first and share HandleSignUpNonSuccess for failures.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.VasWebApi;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;
using Credentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;

namespace Ralranor.App.Norravia.Strategy
{
    public class NorraviaLoginStrategy : CommonLoginStrategy
    {
        /// <summary>
        /// Set once at construction; true only when the injected flags are NorraviaFeatureFlags
        /// with UseSSO2 on.
        /// </summary>
        private readonly bool _isSSO2;

        public NorraviaLoginStrategy(IVasWebApi webApi, ITimeService timeService, IKeyValueDatabase keyValueDatabase, IFeatureFlags featureFlags) 
        : base(webApi, timeService, keyValueDatabase)
        {
            // Any flags object other than NorraviaFeatureFlags leaves the newer flow off, so the
            // base behaviour applies.
            _isSSO2 = featureFlags is NorraviaFeatureFlags norraviaFeatureFlags && norraviaFeatureFlags.UseSSO2;
        }

        public override async Task<(CommonError commonError, SignUpError signUpError, string description)> SignUp(
            ISignupInformation signupInformation, bool skipDoubleOptIn)
        {
            // Without the flag, the whole sign-up, validation included, is left to the base
            // strategy.
            if (!_isSSO2)
            {
                return await base.SignUp(signupInformation, skipDoubleOptIn);
            }

            // Invalid input is rejected before any request is sent and is reported as a user-data
            // error with no common error.
            if (!ValidateSignupInformation(signupInformation))
            {
                return (CommonError.None, SignUpError.InvalidUserData, string.Empty);
            }

            var signUpUserData = CreateSignUpUserData(signupInformation);
            // Any failed response, including timeouts and transport failures, is classified by
            // HandleSignUpNonSuccess below.
            var response = await WebApi.SignUpSSO(signUpUserData);

            return response.Success 
                ? (CommonError.None, SignUpError.None, string.Empty) 
                : HandleSignUpNonSuccess(response);
        }

        public override async Task<(ISession session, LoginError loginError, CommonError commonError)> Login(
            ICredentials credentials, bool isAppClipUpgrade = false)
        {
            // A present token takes precedence over the flag, so token logins go to the SSO
            // endpoint even when the newer flow is off.
            if (credentials.Token is not null)
            {
                // The email is sent only for an app clip upgrade; otherwise null is passed in its
                // place.
                var response = await WebApi.LoginSSO(credentials.Token, isAppClipUpgrade ? credentials.Email : null);
                // A response counts as a login only if it succeeded and has content, a non-blank
                // token, a non-blank customer email and a time service to check against; anything
                // else goes to HandleLoginNonSuccess.
                if (response.Success 
                    && response.Content is not null 
                    && !string.IsNullOrWhiteSpace(response.Content.Token) 
                    && !string.IsNullOrWhiteSpace(response.Content.Customer.EMail) 
                    && TimeService is not null)
                {
                    // The session must expire after the current server time, unless the time
                    // service has an offset value, in which case the expiry is not compared. For
                    // example, an expiry of 10:00 against a server time of 10:05 with no offset
                    // goes to the non-success path.
                    if (response.Content.ExpirationDate > TimeService.CurrentServerTime || TimeService.Offset.HasValue)
                    {
                        // The session keeps the email and token the server returned, not the token
                        // the caller sent.
                        var newCredentials = new Credentials {Email = response.Content.Customer.EMail, Token = response.Content.Token};
                        return HandleLoginSuccess(response.Content, newCredentials);
                    }
                }
                return HandleLoginNonSuccess(response);
            }

            // Without a token, the flag decides between the SSO express login and the base login.
            if (_isSSO2)
            {
                var response = await WebApi.LoginSSOExpress(credentials);
                if (response.Success 
                    && response.Content is not null 
                    && !string.IsNullOrWhiteSpace(response.Content.Token) 
                    && !string.IsNullOrWhiteSpace(response.Content.Customer.EMail) 
                    && TimeService is not null)
                {
                    if (response.Content.ExpirationDate > TimeService.CurrentServerTime || TimeService.Offset.HasValue)
                    {
                        // Here the caller's own credentials are kept, since the express request
                        // was made with them.
                        return HandleLoginSuccess(response.Content, credentials);
                    }
                }
                return HandleLoginNonSuccess(response);
            }
            // The base login receives only the credentials; the app clip flag affects only the
            // token path above.
            return await base.Login(credentials);
        }

        /// <summary>
        /// Unlike SignUp, upgrading is not gated by the flag and always uses the upgrade call, with
        /// the same validation and failure mapping.
        /// </summary>
        public override async Task<(CommonError commonError, SignUpError signUpError, string description)> UpgradeAccount(ISignupInformation signupInformation)
        {
            if (!ValidateSignupInformation(signupInformation))
            {
                return (CommonError.None, SignUpError.InvalidUserData, string.Empty);
            }

            var signUpUserData = CreateSignUpUserData(signupInformation);
            var response = await WebApi.UpgradeAccount(signUpUserData);

            return response.Success 
                ? (CommonError.None, SignUpError.None, string.Empty) 
                : HandleSignUpNonSuccess(response);
        }

        /// <summary>
        /// Classifies a failed sign-up or upgrade response in a fixed order: timeout, then
        /// transport failure, then server error code, then a catch-all invalid response. The
        /// description is the error's message when an error object exists, and null otherwise.
        /// </summary>
        protected override (CommonError commonError, SignUpError signUpError, string description) HandleSignUpNonSuccess(
            WebApiResponse<NoContent, VasWebApiError> signUpResponse)
        {
            if (signUpResponse.IsTimeoutError())
            {
                return (CommonError.ConnectionTimeout, SignUpError.None, signUpResponse.Error?.Message);
            }

            // Compares the exact type, so a subclass of HttpRequestException does not match here
            // and falls through to the code checks.
            if (signUpResponse.Exception?.GetType() == typeof(HttpRequestException))
            {
                return (CommonError.BackendNotAvailable, SignUpError.None, signUpResponse.Error?.Message);
            }
            
            if (signUpResponse.Error?.Code is not null)
            {
                switch (signUpResponse.Error.Code)
                {
                    // A failed response that reports NoError is treated the same as a
                    // communication fault, as a backend error.
                    case VasWebApiError.NoError:
                    case VasWebApiError.CommunicationError:
                        return (CommonError.BackendError, SignUpError.None, signUpResponse.Error.Message);
                    // These codes, an already taken email among them, all map to BackendUnknown
                    // with no common error.
                    case VasWebApiError.Unauthorized:
                    case VasWebApiError.InvalidMethod:
                    case VasWebApiError.BankCommunication:
                    case VasWebApiError.InvalidAccessToken:
                    case VasWebApiError.UnknownUser:
                    case VasWebApiError.FailedToQueueEMail:
                    case VasWebApiError.MissingPostData:
                    case VasWebApiError.EMailAlreadyTaken:
                        return (CommonError.None, SignUpError.BackendUnknown, signUpResponse.Error.Message);
                    // Field-level rejections map to InvalidUserData; for example, the code
                    // InvalidPassword yields (None, InvalidUserData, server message).
                    case VasWebApiError.InvalidEMail:
                    case VasWebApiError.InvalidMobileIdentString:
                    case VasWebApiError.InvalidPassword:
                    case VasWebApiError.PlaceUnknownOrMissing:
                        return (CommonError.None, SignUpError.InvalidUserData, signUpResponse.Error.Message);
                    case VasWebApiError.CustomerGenerationNotPossible:
                        return (CommonError.None, SignUpError.TemporaryUserLimitExceeded, signUpResponse.Error.Message);
                    case VasWebApiError.InvalidReceivingBankDetails:
                        return (CommonError.None, SignUpError.InvalidReceivingBankDetails, signUpResponse.Error.Message);
                    // Any other code still yields a sign-up error, Unknown, rather than a common
                    // error.
                    default:
                        return (CommonError.None, SignUpError.Unknown, signUpResponse.Error.Message);
                }
            }

            // Reached when the response has no error object or no code, so the failure cannot be
            // classified further.
            return (CommonError.InvalidResponse, SignUpError.None, signUpResponse.Error?.Message);
        }
    }
}
