/*
 * Wraps a remote account, shop, legal and tariff web API behind one object that builds each
 * endpoint URL from the environment and sends the request through the shared web access object.
 * Calls that need a user token go through HandleSession with the caller's optional authentication
 * and hand the resulting token to the access object; anonymous and static-content calls skip it.
 * Login stores the returned credentials and login data in the shared session and, when the server
 * sent no addresses, fills them with a second request before raising SessionChanged. Logout only
 * clears that session. The service, information and product-search sub-APIs are built around this
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.Auth;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.NorraviaSSO;
using Ralranor.App.Module.VasWebApi.Models.Cibo;
using Ralranor.App.Module.VasWebApi.Models.Legal;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using Ralranor.App.Module.VasWebApi.WebApi;
using ForgotPasswordData = Ralranor.App.Module.VasWebApi.Models.Account.ForgotPasswordData;

namespace Ralranor.App.Module.VasWebApi
{
    public partial class VasWebApi : IVasWebApi
    {
        private readonly object _sessionInitializerLock = new object();
        private bool _isSessionInitialized;

        public VasWebApiEnvironment Environment { get; }
        public IVasWebApiSession Session { get; } 
        public IWebApiAccess<VasWebApiError> WebApiAccess { get; }

        /// <summary>
        /// Raised by Login once a token-bearing login has been written to Session; Logout does not
        /// raise it.
        /// </summary>
        public System.Action SessionChanged { get; set; }

        public IServiceApi ServiceApi { get; }

        public IInformationApi InformationApi { get; }

        public IProductSearchApi ProductSearchApi { get; }

        public VasWebApi(
            VasWebApiEnvironment environment,
            IVasWebApiSession session,
            IWebApiAccess<VasWebApiError> webApiAccess)
        {
            // All three dependencies are checked and assigned before the sub-APIs are created, so
            // each sub-API receives an instance whose environment, session and web access are
            // already set.
            Environment = environment ?? throw new ArgumentNullException(nameof(environment));
            Session = session ?? throw new ArgumentNullException(nameof(session));
            WebApiAccess = webApiAccess ?? throw new ArgumentNullException(nameof(webApiAccess));

            ServiceApi = new ServiceImpl(this);
            InformationApi = new InformationImpl(this);
            ProductSearchApi = new ProductSearchImpl(this);
        }

        /// <summary>
        /// Clears only the local session state; no request is sent to the server, and the returned
        /// task is already complete.
        /// </summary>
        public Task Logout()
        {
            Session.ResetSession();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The address type is sent as its enum name in the "Type" query parameter, and the call
        /// runs through HandleSession with the caller's authentication, or null when none is given.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<Address>, VasWebApiError>> Addresses(
            AddressTypes type,
            IAuthentication auth = null, CancellationToken ct = default) =>
            await HandleSession(token =>
            {
                return WebApiAccess.GetWithToken<IEnumerable<Address>, VasWebApiError>(Environment.BuildApiUrl("Account/Addresses"), new NameValueCollection { { "Type", type.ToString() } }, token, ct);
            }, auth);

        public async Task<WebApiResponse<Address, VasWebApiError>> CreateAddress(
            Address newAddress,
            IAuthentication auth = null,
            CancellationToken ct = default) =>
            await HandleSession(token =>
            {
                return WebApiAccess.PostWithToken<Address, VasWebApiError>(Environment.BuildApiUrl("Account/CreateAddress"), null, newAddress, token, ct);
            }, auth);


        public async Task<WebApiResponse<Address, VasWebApiError>> EditAddress(
            Address address,
            IAuthentication auth = null,
            CancellationToken ct = default) =>
            await HandleSession(token =>
            {
                return WebApiAccess.PostWithToken<Address, VasWebApiError>(Environment.BuildApiUrl("Account/EditAddress"), null, address, token, ct);

            }, auth);
     

        /// <summary>
        /// Sent with the plain Post call instead of through HandleSession, so no token is attached
        /// to this analysis request.
        /// </summary>
        public Task<WebApiResponse<AnalyseTripResponse, VasWebApiError>> CiboAnalyseTrip(
            AnalyseTripRequest request,
            CancellationToken ct = default) =>
            WebApiAccess.Post<AnalyseTripResponse, VasWebApiError>(
                Environment.BuildApiUrl("Cibo/AnalyseTrip"), request, ct: ct);

        /// <summary>
        /// Reads a fixed JSON file from the static content host rather than the API base URL, so it
        /// tests reachability without authentication.
        /// </summary>
        public Task<WebApiResponse<string, VasWebApiError>> CheckConnectivity(CancellationToken ct) =>
           WebApiAccess.Get<string, VasWebApiError>(
                    Environment.BuildStaticUrl("Connectivity/check.json"), ct: ct);

        
        public async Task<WebApiResponse<NoContent, VasWebApiError>> ChangePassword(
            ChangePasswordData changePasswordData,
            IAuthentication auth = null,
            CancellationToken ct = default) =>
            await HandleSession(token =>
            {
                return WebApiAccess.PostWithToken<NoContent, VasWebApiError>(Environment.BuildApiUrl("Account/ChangePassword"), null, changePasswordData, token, ct);
            }, auth);

    

        /// <summary>
        /// Anonymous post whose culture query parameter is fixed to "de-DE", whatever the caller's
        /// settings.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> ForgotPassword(
            ForgotPasswordData forgotPasswordData,
            CancellationToken ct = default)
        {
            var response = await WebApiAccess.Post<NoContent, VasWebApiError>(
                Environment.BuildApiUrl("Account/ForgotPassword"), forgotPasswordData,
                new NameValueCollection {{"cultureName", "de-DE"}}, ct);

            return response;
        }


        public async Task<WebApiResponse<NoContent, VasWebApiError>> NorraviaSendConfirmMail(
          NorraviaConfirmMailData confirmMailData,
          CancellationToken ct = default)
        {
            // Posts with an empty query collection and no token, so it can be sent before the user
            // is logged in.
            var response =  await WebApiAccess.Post<NoContent, VasWebApiError>(
                Environment.BuildApiUrl("Account/NorraviaSendConfirmMail"), confirmMailData, new NameValueCollection {}, ct);

            return response;
        }

        /// <summary>
        /// Performs the credential login through DirectLogin and then keeps the outcome in Session.
        /// For example, a successful response whose content holds a token but no addresses stores
        /// the credentials and login data, requests the billing addresses with that token, and
        /// raises SessionChanged. A successful response without a token changes nothing, and the
        /// result is returned unchanged in every case.
        /// </summary>
        public async Task<WebApiResponse<LoginData, VasWebApiError>> Login(
            Credentials credentials,
            string customLoginUrl = null,
            CancellationToken ct = default)
        {
            var result = await DirectLogin(credentials, customLoginUrl, ct);

            if (result.Success)
            {
                if (result.Content?.Token != null)
                {
                    Session.Credentials = credentials;
                    Session.LoginData = result.Content;

                    if (Session.LoginData.Addresses == null)
                    {
                        // Session.LoginData now holds the new token, but the address request is
                        // given an explicit Authentication built from it instead of going through
                        // HandleSession.
                        var auth = new Authentication
                        {
                            Token = result.Content.Token
                        };

                        var addressResult = await WebApiAccess.GetWithToken<IEnumerable<Address>, VasWebApiError>(
                            Environment.BuildApiUrl("Account/Addresses"),
                            new NameValueCollection {{"Type", AddressTypes.BillingAddressFsv.ToString()}}, auth, ct);

                        // A failed address request is ignored: Addresses stays null and the login
                        // result is still returned as a success.
                        if (addressResult.Success)
                        {
                            Session.LoginData.Addresses = addressResult.Content;
                        }
                    }

                    // Raised only after both the credentials and the login data are stored, so
                    // subscribers see the finished session, including addresses when their request
                    // succeeded.
                    SessionChanged?.Invoke();
                }
            }

            return result;
        }

        /// <summary>
        /// Posts an empty NoContent body, because the endpoint identifies the account from the
        /// token alone.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> Deregister(
            IAuthentication auth = null,
            CancellationToken ct = default) =>
            await HandleSession(token =>
            {
                return WebApiAccess.PostWithToken<NoContent, VasWebApiError>(Environment.BuildApiUrl("Account/Deregister"), null, new NoContent(), token, ct);
            }, auth);

        public async Task<WebApiResponse<CustomerStatus, VasWebApiError>> CustomerStatus(
            string email,
            CancellationToken ct = default)
        {
            // The email address goes in the query string of an unauthenticated GET.
            var result = await WebApiAccess.GetWithoutAuthentication<CustomerStatus, VasWebApiError>(Environment.BuildApiUrl("Account/GetCustomerStatus"),
                new NameValueCollection { { "email", email } }, ct);
            return result;
        }

        /// <summary>
        /// Logs in without touching Session, so callers can check credentials without replacing the
        /// current user. A null credentials object throws a NullReferenceException when Email is
        /// read.
        /// </summary>
        public async Task<WebApiResponse<LoginData, VasWebApiError>> DirectLogin(
            Credentials credentials,
            string customLoginUrl = null,
            CancellationToken ct = default)
        {
            // A null, empty or whitespace-only custom URL, such as "  ", falls back to the default
            // login endpoint; any other value is used exactly as given.
            var loginUrl = !string.IsNullOrWhiteSpace(customLoginUrl)
                ? customLoginUrl
                : Environment.BuildApiUrl("Account/Login");

            var result = await WebApiAccess.GetWithCredentials<LoginData, VasWebApiError>(
                loginUrl, credentials.Email, credentials.Password, ct);

            return result;
        }

        public async Task<WebApiResponse<Customer, VasWebApiError>> GetCustomerData(
            IAuthentication auth = null,
            CancellationToken ct = default) =>
            await HandleSession(token =>
            {
                return WebApiAccess.GetWithToken<Customer, VasWebApiError>(Environment.BuildApiUrl("Account/CustomerData"), token, ct);

            }, auth);

        /// <summary>
        /// Always passes null authentication to HandleSession, because the method takes no
        /// authentication argument.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FindProductsByZoneList(
            FindProductsByZoneRequest request,
            CancellationToken ct = default) =>
            await HandleSession(
                token =>
                {
                    return WebApiAccess.PostWithToken<IEnumerable<PricedProduct>, VasWebApiError>(Environment.BuildApiUrl("TravelEnquiryTariffication/GetProductsByZones"),
                        null, request, token, ct);

                }, null);

        public async Task<WebApiResponse<IEnumerable<ConnectionsWithProductsResponse>, VasWebApiError>> FindProductsByInformation(
            ConnectionsWithProductsByInfoResultRequest request,
            IAuthentication auth = null,
            CancellationToken ct = default) =>
            await HandleSession(
                token =>
                {
                    return WebApiAccess.PostWithToken<IEnumerable<ConnectionsWithProductsResponse>, VasWebApiError>(Environment.BuildApiUrl("TravelEnquiryTariffication/ConnectionsWithProductsByInfoResult"),
                        null, request, token, ct);

                }, auth);

        /// <summary>
        /// lastModified is passed through to the static fetch together with the URL built from path
        /// and the optional staticUrlPath, for the access object to use in its request.
        /// </summary>
        public async Task<WebApiResponse<StaticContentResponse, VasWebApiError>> GetStaticContent(
            string path,
            string staticUrlPath = null,
            DateTimeOffset? lastModified = null,
            CancellationToken ct = default)
        {
            var result = await WebApiAccess.GetStatic<StaticContentResponse, VasWebApiError>(Environment.BuildStaticUrl(path, staticUrlPath), lastModified, ct);
            return result;
        }

        public async Task<WebApiResponse<LegalContent, VasWebApiError>> GetLegalContent(
            IAuthentication auth = null,
            CancellationToken ct = default)
        {
            // Uses the unauthenticated GET with no query parameters, so the legal content can be
            // loaded before login.
            var result = await WebApiAccess.GetWithoutAuthentication<LegalContent, VasWebApiError>(Environment.BuildApiUrl("Legal/GetContent"), null, ct);
            return result;
        }

        public async Task<WebApiResponse<LegalInfo, VasWebApiError>> GetLegalInfo(
            IAuthentication auth = null,
            CancellationToken ct = default)
        {
            var result = await WebApiAccess.GetWithoutAuthentication<LegalInfo, VasWebApiError>(Environment.BuildApiUrl("Legal/GetInfo"), null, ct);
            return result;
        }

        /// <summary>
        /// Sends the whole customer object as the body to the same endpoint that GetCustomerData
        /// reads, and returns the customer returned by the server.
        /// </summary>
        public async Task<WebApiResponse<Customer, VasWebApiError>> PostCustomerData(
            Customer customer,
            IAuthentication auth = null,
            CancellationToken ct = default) =>
            await HandleSession(token =>
             {
                 return WebApiAccess.PostWithToken<Customer, VasWebApiError>(Environment.BuildApiUrl("Account/CustomerData"),
                                                                           null,
                                                                           customer,
                                                                           token,
                                                                            ct);
             }
                , auth);

        /// <summary>
        /// Like FindProductsByZoneList, this always passes null authentication to HandleSession and
        /// posts the product request as the body.
        /// </summary>
        public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> GetRelationProductsWithProductRequest(
            ProductRequest productRequest,
            CancellationToken ct = default) =>
            await HandleSession(
                token =>
                {
                    return WebApiAccess.PostWithToken<IEnumerable<PricedProduct>, VasWebApiError>(Environment.BuildApiUrl("TravelEnquiryTariffication/GetRelationProducts"), null, productRequest,
                        token, ct);

                }, null);

        /// <summary>
        /// The invoice request is posted as the body with the caller's authentication, and only
        /// success or an error comes back, with no content.
        /// </summary>
        public async Task<WebApiResponse<NoContent, VasWebApiError>> SendInvoice(
          InvoiceRequestModel invoiceRequest,
          IAuthentication auth = null,
          CancellationToken ct = default) =>
          await HandleSession(token => WebApiAccess.PostWithToken<NoContent, VasWebApiError>(Environment.BuildApiUrl("Shop/SendInvoice"), null, invoiceRequest, token, ct)
          , auth);
    }
}
