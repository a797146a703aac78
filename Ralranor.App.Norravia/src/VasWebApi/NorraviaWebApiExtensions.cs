/*
 * Extension methods on IVasWebApi that call the single-sign-on endpoints of the web API. Each
 * method builds its URL from one of the path constants at the end of the class through the
 * environment's URL builder, then sends the request through WebApiAccess. The customer-data calls
 * run inside the concrete API's HandleSession. Both login calls pass their response to
 * HandleLoginResult, which writes the login data into the shared Session, may load addresses and
 * then raises SessionChanged. Sign-up, logout and status calls leave the Session untouched.
 */
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.VasWebApi.Auth;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi;

namespace Ralranor.App.Norravia.VasWebApi
{
    public static class NorraviaWebApiExtensions
    {
        /// <summary>
        /// Posts the customer to the save endpoint with an empty query. The request is built in a
        /// lambda that HandleSession calls with a token, and auth is passed along. api must be the
        /// concrete VasWebApi, or the cast throws InvalidCastException.
        /// </summary>
        public static async Task<WebApiResponse<Customer, VasWebApiError>>
            SaveCustomerDataWithSSO(this IVasWebApi api, Customer customer, IAuthentication auth = null,
                CancellationToken ct = default) => await ((Ralranor.App.Module.VasWebApi.VasWebApi) api).HandleSession(token =>
                api.WebApiAccess.PostWithToken<Customer, VasWebApiError>(api.Environment.BuildApiWithoutLanguageUrl(PathSaveCustomerDataWithSSO),
                    new NameValueCollection(),
                    customer,
                    token,
                    ct), auth);

        public static async Task<WebApiResponse<Customer, VasWebApiError>>
            GetCustomerDataWithSSO(this IVasWebApi api, IAuthentication auth = null,
                CancellationToken ct = default)
        {
            // Same cast requirement as the save call. The token that HandleSession supplies
            // authorises the GET.
            var webApi = (Ralranor.App.Module.VasWebApi.VasWebApi) api;
            return await webApi.HandleSession(token =>
                webApi.WebApiAccess.GetWithToken<Customer, VasWebApiError>(
                    api.Environment.BuildApiWithoutLanguageUrl(PathLoadCustomerDataWithSSO), token, ct), auth);
        }

        /// <summary>
        /// Posts the sign-up data without any token. Unlike the login calls, it does not touch
        /// Session.
        /// </summary>
        public static async Task<WebApiResponse<NoContent, VasWebApiError>>
            SignUpSSO(this IVasWebApi api, SignUpUserData signupInformation, CancellationToken ct = default) =>
            await api.WebApiAccess.Post<NoContent, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl(PathSignUpSSO),
                signupInformation, null, ct);
        
        public static async Task<WebApiResponse<LoginData, VasWebApiError>>
            LoginSSOExpress(this IVasWebApi api, ICredentials credentials, CancellationToken ct = default)
        {
            // The incoming credentials are copied into a Credentials instance. Only its Email and
            // Password go into the request below.
            var credential = new Credentials(credentials.Email, credentials.Password, credentials.Token);

            var result = await api.WebApiAccess.GetWithCredentials<LoginData, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl(PathLoginSSOExpress), credential.Email, credential.Password,
                ct);

            // Session is updated only when the response succeeded and carries a token. The
            // response itself is returned to the caller either way.
            await HandleLoginResult(api, result);

            return result;
        }
        
        public static async Task<WebApiResponse<LoginData, VasWebApiError>>
            LoginSSO(this IVasWebApi api, string authCode, string appClipUpgradeEmailAddress = null, CancellationToken ct = default)
        {
            // The authorization code and the optional upgrade email travel in the request body.
            var result = await api.WebApiAccess.Post<LoginData, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl(PathLoginSSO),
                new LoginRequestModel() { AuthenticationCode = authCode, AppClipUpgradeEmailAddress = appClipUpgradeEmailAddress }, null, ct);

            await HandleLoginResult(api, result);

            return result;
        }
        
        private static async Task HandleLoginResult(IVasWebApi api, WebApiResponse<LoginData, VasWebApiError> result, CancellationToken ct = default)
        {
            // Failed responses, and responses without a token, change nothing. Session keeps its
            // previous LoginData and SessionChanged is not raised.
            if (result.Success && result.Content.Token != null)
            {
                api.Session.LoginData = result.Content;

                // Addresses are fetched only when the login payload did not already include them.
                if (api.Session.LoginData.Addresses == null)
                {
                    // The Type filter is the two address flags combined with | and rendered
                    // through ToString.
                    var queryAddresses = new NameValueCollection
                        {{"Type", (AddressTypes.Wohnung | AddressTypes.Privat).ToString()}};
                    var authenticationAddress = new Authentication
                    {
                        Token = result.Content.Token
                    };

                    // This URL comes from BuildApiUrl rather than BuildApiWithoutLanguageUrl. It
                    // is authorised by a new Authentication that carries the token just received.
                    var loadAddressesResponse = await
                        api.WebApiAccess.GetWithToken<System.Collections.Generic.List<Address>, VasWebApiError>(
                            api.Environment.BuildApiUrl("Account/Addresses"),
                            queryAddresses,
                            authenticationAddress,
                            ct);
                    // A failed address load is ignored: Addresses stays null and the login still
                    // counts as successful.
                    if (loadAddressesResponse.Success)
                    {
                        api.Session.LoginData.Addresses = loadAddressesResponse.Content;
                    }
                }
                
                // Raised only after Addresses is settled, so subscribers see the final LoginData.
                // ?. skips it when no handler is attached.
                api.SessionChanged?.Invoke();
            }
        }

        public static async Task<VasWebApiError> LogoutSSO(this IVasWebApi api, CancellationToken ct = default)
        {
            // Uses the stored session token. If there is no Session or LoginData, the token is
            // null and the request is still sent.
            var response = await api.WebApiAccess.GetWithToken<NoContent, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl(PathLogoutSSO),
                new NameValueCollection(),
                new Authentication
                {
                    Token = api.Session?.LoginData?.Token
                },
                ct);

            // Only the Error of the response is returned. Session and LoginData are not cleared
            // here.
            return response.Error;
        }

        /// <summary>
        /// The status lookup needs no authentication, and the email is sent as the emailAddress
        /// query parameter.
        /// </summary>
        public static async Task<WebApiResponse<CustomerStatus, VasWebApiError>>
            CustomerStatusWithSSO(this IVasWebApi api, string emailAddress, CancellationToken ct = default) =>
            await api.WebApiAccess.GetWithoutAuthentication<CustomerStatus, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl(PathCustomerStatusSSO),
                new NameValueCollection {{"emailAddress", emailAddress}}, ct);

        /// <summary>
        /// Relative endpoint paths. Each is turned into a full URL by BuildApiWithoutLanguageUrl.
        /// </summary>
        private const string PathLoginSSO = @"NorraviaSso2Controller/Login";
        private const string PathLogoutSSO = @"NorraviaSso2Controller/Logout2";
        private const string PathSignUpSSO = @"NorraviaSso2Controller/SignUp";
        private const string PathLoginSSOExpress = @"NorraviaSso2Controller/LoginExpress";
        private const string PathLoadCustomerDataWithSSO = @"NorraviaSso2Controller/GetCustomerData";
        private const string PathSaveCustomerDataWithSSO = @"NorraviaSso2Controller/SaveCustomerData";
        private const string PathCustomerStatusSSO = @"NorraviaSso2Controller/GetCustomerStatus";
    }
}
