/*
 * Signs the current ticketing user in to and out of the PeldaVia service, using tokens from an
 * identity server endpoint. DoLogin needs the ticketing session's credentials. It reuses the token
 * stored in the key-value database only when it belongs to the same user id, and refreshes it;
 * otherwise, or if the refresh fails, it requests a new token with a password grant. The token is
 * saved and handed to the service, and the method then waits up to 60 seconds for the service's
 * login or login-failed event. DoLogout clears the stored session, deletes the service token and
 * waits for the logout event. Both methods attach their event handlers before triggering the
 * service and remove them in finally.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Delegates;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Models.CiboModels;
using Newtonsoft.Json;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Services
{
    public class DordalioCiboLoginService
    {
        public DordalioCiboLoginService()
        {
            _ticketingService = CoreApp.Resolve<ITicketingService>();
            _database = CoreApp.Resolve<IKeyValueDatabase>();
        }

        /// <summary>
        /// 60000 ms is 60 seconds, the longest that both DoLogin and DoLogout wait for a service
        /// event.
        /// </summary>
        private const int TimeoutInMs = 60000;
        /// <summary>
        /// A single key holds the stored session, which pairs the user id with its token, so only
        /// one session is kept at a time.
        /// </summary>
        private const string SessionModelDbKey = "CiboSessionModel";
        private readonly ITicketingService _ticketingService;
        private readonly IKeyValueDatabase _database;

        /// <summary>
        /// The ciboCheckInData argument takes no part in the login and is passed back unchanged as
        /// the content of a successful result.
        /// </summary>
        public async Task<RalranorCiboServiceResult<T>> DoLogin<T>(T ciboCheckInData)
        {
            // Without credentials the method returns a general error before reading the database
            // or calling the network.
            if (_ticketingService.Session?.Credentials == null)
            {
                Log.Error("Cibo Login Error Not Logged In");
                return RalranorCiboServiceResult<T>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Service_General)), null);
            }

            // There are two completion sources, one for each event, and whichever event fires
            // first decides how the wait ends.
            var errorLoginTcs = new TaskCompletionSource<EventArgs>();
            var loginTcs = new TaskCompletionSource<EventArgs>();

            RalranorCiboServiceResult<OpenIdTokenResponse> tokenResult = null;
            var sessionModel = await LoadAccessToken();
            // A token saved for a different email or a different CurrentType does not match
            // SessionUserId, so it is ignored and a new one is requested.
            if (sessionModel != null && sessionModel.UserId == SessionUserId())
            {
                var token = sessionModel.Token;
                if (token != null)
                    tokenResult = await RefreshAccessToken(token);
            }

            // No stored token, a failed refresh or a connectivity error all fall back to a full
            // password login.
            if (tokenResult == null || !tokenResult.Success)
                tokenResult = await CreateAccessToken();

            // Errors reported by the service are checked before app errors; the token helpers
            // shown here only ever fill RalranorError.
            if (tokenResult.CiboError != null)
            {
                return RalranorCiboServiceResult<T>.CreateCiboError(tokenResult.CiboError, null);
            }

            if (tokenResult.RalranorError != null)
            {
                return RalranorCiboServiceResult<T>.CreateRalranorError(tokenResult.RalranorError, null);
            }

            var token2 = tokenResult.Content;

            var ciboService = CoreApp.Resolve<IPeldaViaService>();

            // The handlers are kept in variables so that finally can unsubscribe exactly these
            // delegates.
            CiboDelegate.OnDidLoginEventHandler onDidLogin = (sender, e) => { loginTcs.TrySetResult(e); };
            CiboDelegate.OnLoginFailedEventHandler onLoginFailed = (sender, e) => { errorLoginTcs.TrySetResult(e); };

            // The handlers are attached before the token is set, so an event raised during or
            // right after SetAccessTokenAccessToken is not missed.
            ciboService.Delegate.OnDidLoginEvent += onDidLogin;
            ciboService.Delegate.OnLoginFailedEvent += onLoginFailed;

            try
            {
                // The token is stored before the service checks it, so it is saved even when the
                // service later rejects it.
                await SaveAccessToken(token2);

                // Setting the access token. loginTcs.Task will be completed by OnDidLoginEvent.
                var setTokenError = ciboService.SetAccessTokenAccessToken(token2.AccessToken, token2.ExpiresIn);

                // A non-null return value is an error that the service reported at once, and no
                // event is awaited.
                if (setTokenError != null)
                {
                    return RalranorCiboServiceResult<T>.CreateCiboError(setTokenError, null);
                }

                // The wait fails only when the completed value is CiboErrorArgs with a non-null
                // Error; the login event, or error args without Error, count as success, and a
                // timeout throws TimeoutException, which is caught below.
                if (await(new List<Task<EventArgs>>
                            {
                                loginTcs.Task,
                                errorLoginTcs.Task
                            }).TimeoutAfter(TimeoutInMs)
                   is CiboErrorArgs eventArgs)
                {
                    if (eventArgs.Error != null)
                    {
                        return RalranorCiboServiceResult<T>.CreateCiboError(eventArgs.Error, null);
                    }
                }

                return RalranorCiboServiceResult<T>.CreateSuccess(ciboCheckInData);
            }
            catch (TimeoutException)
            {
                // Both sources are cancelled, so neither can complete later after the method has
                // returned.
                errorLoginTcs.TrySetCanceled();
                loginTcs.TrySetCanceled();
                Log.Error("Cibo Login Error Timeout");
                return RalranorCiboServiceResult<T>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_UNKNOWN_ERROR)), null);
            }
            finally
            {
                // Runs on every exit, including the early return after a failed
                // SetAccessTokenAccessToken, so handlers do not pile up across calls.
                ciboService.Delegate.OnDidLoginEvent -= onDidLogin;
                ciboService.Delegate.OnLoginFailedEvent -= onLoginFailed;
            }
        }

        public async Task<RalranorCiboServiceResult<T>> DoLogout<T>()
        {
            // The stored session is overwritten with null values, not removed; afterwards no user
            // id matches, so the next DoLogin performs a password login.
            await _database.SetValueAsync(SessionModelDbKey, new CiboSessionModel
            {
                UserId = null,
                Token = null
            });

            var logoutTcs = new TaskCompletionSource<EventArgs>();
            var ciboService = CoreApp.Resolve<IPeldaViaService>();
            CiboDelegate.OnDidLogoutEventHandler onDidLogout = (sender, e) => { logoutTcs.TrySetResult(e); };
            ciboService.Delegate.OnDidLogoutEvent += onDidLogout;

            try
            {
                CoreApp.Resolve<IPeldaViaService>()?.DeleteAccessToken();

                // Only the logout event is awaited; as in DoLogin, only CiboErrorArgs carrying an
                // Error turns the result into a failure.
                if (await(new List<Task<EventArgs>>
                            {
                                logoutTcs.Task
                            }).TimeoutAfter(TimeoutInMs)
                  is CiboErrorArgs eventArgs)
                {
                    if (eventArgs.Error != null)
                    {
                        return RalranorCiboServiceResult<T>.CreateCiboError(eventArgs.Error, null);
                    }
                }

                // A successful logout has no content, so the result carries default(T).
                return RalranorCiboServiceResult<T>.CreateSuccess(default(T));
            }
            catch (TimeoutException)
            {
                logoutTcs.TrySetCanceled();
                Log.Error("Cibo Login Error Timeout");
                return RalranorCiboServiceResult<T>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_UNKNOWN_ERROR)), null);
            }
            finally
            {
                ciboService.Delegate.OnDidLogoutEvent -= onDidLogout;
            }
        }

        /// <summary>
        /// Stores the token together with the current SessionUserId, which is the value DoLogin
        /// compares on its next call.
        /// </summary>
        private async Task SaveAccessToken(OpenIdTokenResponse token)
        {
            await _database.SetValueAsync(
                SessionModelDbKey,
                new CiboSessionModel
                {
                    UserId = SessionUserId(),
                    Token = token
                });
        }

        /// <summary>
        /// The caller handles a null result here as having no stored session.
        /// </summary>
        private async Task<CiboSessionModel> LoadAccessToken()
        {
            return await _database.GetValueAsync<CiboSessionModel>(SessionModelDbKey);
        }

        /// <summary>
        /// Exchanges the stored refresh token for a new token with a refresh_token form post; with
        /// no internet it returns a connectivity error without sending anything.
        /// </summary>
        private async Task<RalranorCiboServiceResult<OpenIdTokenResponse>> RefreshAccessToken(OpenIdTokenResponse token)
        {
            if (await CoreApp.Resolve<IConnectivityChecker>().CheckConnectionAsync() == ConnectivityError.NoInternet)
            {
                return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Connectivity_Message)), null);
            }

            // Both the endpoint and the client id depend on CurrentType and the web API's target
            // system, so the two must match.
            var urlString = DordalioCommonInitialization
                .IdentityServerPath(
                    DordalioCommonInitialization.CurrentType,
                    CoreApp.Resolve<IVasWebApi>().Environment.TargetSystem);
            var clientId = DordalioCommonInitialization
                .IdentityServerClientId(
                    DordalioCommonInitialization.CurrentType,
                    CoreApp.Resolve<IVasWebApi>().Environment.TargetSystem);

            var payload = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("client_id", clientId),
                    new KeyValuePair<string, string>("client_secret", "YOUR_CLIENT_SECRET"),
                    new KeyValuePair<string, string>("grant_type", "refresh_token"),
                    new KeyValuePair<string, string>("refresh_token", token.RefreshToken)
                };

            var webApiAccess = CoreApp.Resolve<IVasWebApi>();
            using (var req = new HttpRequestMessage(HttpMethod.Post, urlString))
            {
                req.Content = new FormUrlEncodedContent(payload);
                try
                {
                    using (var res = await webApiAccess.WebApiAccess.LocalHttpClient.SendAsync(req))
                    {
                        var content = await res.Content.ReadAsStringAsync();
                        // A non-OK status is only logged; the body is still parsed, and failure is
                        // detected from the Error field of the JSON.
                        if (res.StatusCode != HttpStatusCode.OK)
                        {
                            Log.Error($"Cibo Login Error Refresh Response Status Code: {res.StatusCode} Content: {content}");
                        }
                        // Content that is not valid JSON, or that deserializes to null, throws
                        // when Error is read, and the general catch below turns this into a
                        // general service error.
                        var loginResponse = JsonConvert.DeserializeObject<OpenIdTokenResponse>(content);
                        if (loginResponse.Error != null)
                        {
                            Log.Error("Cibo Login Error Login Response: " + loginResponse.Error);
                            return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Service_General)), null);
                        }

                        return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateSuccess(loginResponse);
                    }
                }
                catch (HttpRequestException ex)
                {
                    Log.Ex("Cibo Login Error Login Request", ex);
                    return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Server_Unavailable)), null);
                }
                catch (Exception e)
                {
                    Log.Ex("Cibo Login Error Parsing Response", e);
                    return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Service_General)), null);
                }
            }
        }

        /// <summary>
        /// Requests a new token with the OpenID password grant and the ticketing user's email and
        /// password; the "offline_access" scope asks for a refresh token that RefreshAccessToken
        /// can use later.
        /// </summary>
        private async Task<RalranorCiboServiceResult<OpenIdTokenResponse>> CreateAccessToken()
        {
            if (await CoreApp.Resolve<IConnectivityChecker>().CheckConnectionAsync() == ConnectivityError.NoInternet)
            {
                return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Connectivity_Message)), null);
            }

            var urlString = DordalioCommonInitialization
                    .IdentityServerPath(
                        DordalioCommonInitialization.CurrentType,
                        CoreApp.Resolve<IVasWebApi>().Environment.TargetSystem);
            var clientId = DordalioCommonInitialization
                .IdentityServerClientId(
                    DordalioCommonInitialization.CurrentType,
                    CoreApp.Resolve<IVasWebApi>().Environment.TargetSystem);

            var payload = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("client_id", clientId),
                    new KeyValuePair<string, string>("client_secret", "YOUR_CLIENT_SECRET"),
                    new KeyValuePair<string, string>("username", _ticketingService.Session?.Credentials.Email),
                    new KeyValuePair<string, string>("password", _ticketingService.Session?.Credentials.Password),
                    new KeyValuePair<string, string>("scope", "openid offline_access"),
                    new KeyValuePair<string, string>("response_mode", "query"),
                    new KeyValuePair<string, string>("grant_type", "password")
                };

            var webApiAccess = CoreApp.Resolve<IVasWebApi>();
            using (var req = new HttpRequestMessage(HttpMethod.Post, urlString))
            {
                req.Content = new FormUrlEncodedContent(payload);
                try
                {
                    using (var res = await webApiAccess.WebApiAccess.LocalHttpClient.SendAsync(req))
                    {
                        var content = await res.Content.ReadAsStringAsync();
                        if (res.StatusCode != HttpStatusCode.OK)
                        {
                            Log.Error($"Cibo Login Error Login Response Status Code: {res.StatusCode} Content: {content}");
                        }
                        var loginResponse = JsonConvert.DeserializeObject<OpenIdTokenResponse>(content);
                        if (loginResponse.Error != null)
                        {
                            Log.Error("Cibo Login Error Login Response: " + loginResponse.Error);
                            return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Service_General)), null);
                        }

                        return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateSuccess(loginResponse);
                    }
                }
                catch (HttpRequestException ex)
                {
                    Log.Ex("Cibo Login Error Login Request", ex);
                    return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Server_Unavailable)), null);
                }
                catch (Exception e)
                {
                    Log.Ex("Cibo Login Error Parsing Response", e);
                    return RalranorCiboServiceResult<OpenIdTokenResponse>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(Text.Error_Service_General)), null);
                }
            }
        }

        /// <summary>
        /// The id is the email and CurrentType joined by "_"; with no session or no credentials the
        /// email part is empty, so the id starts with "_".
        /// </summary>
        private string SessionUserId()
        {
            return $"{_ticketingService.Session?.Credentials?.Email}_{DordalioCommonInitialization.CurrentType}";
        }
    }
}
