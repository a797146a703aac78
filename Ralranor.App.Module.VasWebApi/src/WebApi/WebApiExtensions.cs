/*
 * Extension methods that wrap IWebApiAccess<TError> calls in named verbs and sign-in styles. Each
 * one builds the optional parts of a request, then makes a single call to Request or RequestStatic
 * on the client: an Authentication whose header value is already set, a header dictionary with the
 * API key, or a query collection. No state is kept between calls; the only shared data are the two
 * constants. Apart from GetStatic and PutWithRalranorApiKey, the HTTP method is not chosen here
 * but inferred from whether a body is passed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Ralranor.App.Module.VasWebApi.Auth;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    /// <summary>
    /// Every method takes the client as IWebApiAccess&lt;TError&gt;, so TError must be the same
    /// type as the client's own type argument.
    /// </summary>
    public static class WebApiExtensions
    {
        /// <summary>
        /// Same header name as the one WebApiAccess uses for IAuthentication.ApiKey, so both routes
        /// produce an identical header.
        /// </summary>
        public const string RalranorApiKeyHeaderKey = "x-ralranor-api-key";
        /// <summary>
        /// The same scheme string WebApiAccess uses for Token-based headers, so credential headers
        /// built here and token headers built there carry one scheme name.
        /// </summary>
        private const string BasicAuth = "Base";

        public static Task<WebApiResponse<TResponse, TError>> Get<TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            // Passing null as the body makes the core overload choose GET.
            return client.Request<TResponse, TError>(relativePath, null, null, null, ct);
        }

        /// <summary>
        /// When parameters is null the path is used as it stands; otherwise the query string is
        /// appended to relativePath, which must already be an absolute URI.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> GetWithParameter<TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            NameValueCollection parameters,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            return client.Request<TResponse, TError>(relativePath, null, null, parameters, ct);
        }

        /// <summary>
        /// Null arguments become empty text when concatenated, so a null username with password "b"
        /// is sent as the encoding of ":b" rather than failing.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> GetWithCredentials<TResponse, TError>(
           this IWebApiAccess<TError> client,
           string relativePath,
           string username,
           string password,
           CancellationToken ct = default(CancellationToken))
           where TResponse : class where TError : class
        {
            // Credentials are joined as "username:password" before encoding; for example "a" and
            // "b" give "YTpi". A colon inside the username would shift the split on the receiving
            // side.
            var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
            var authHeader = new AuthenticationHeaderValue(BasicAuth, base64);
            // Setting AuthenticationHeaderValue directly means the Token path in CreateAuthHeader
            // is skipped.
            return client.Request<TResponse, TError>(relativePath, new Authentication()
            {
                AuthenticationHeaderValue = authHeader
            }, null, null, ct);
        }

        public static Task<WebApiResponse<TResponse, TError>> GetWithFacebookLoginModel<TResponse, TError>(
           this IWebApiAccess<TError> client,
           string relativePath,
           string email,
           string authId,
           string appName,
           string appVersion,
           CancellationToken ct = default(CancellationToken))
           where TResponse : class where TError : class
        {
            // These login values travel in the query string, not in a body or header, so they
            // appear in the request URI and in logs containing it.
            var nameValueCollection = new NameValueCollection()
            {
                {"email", email},
                {"authId", authId},
                {"appName", appName},
                {"appVersion", appVersion}
            };

            // There is no body, so this is sent as a GET even though it carries login data.
            return client.Request<TResponse, TError>(relativePath, null, null, nameValueCollection, ct);
        }

        /// <summary>
        /// Builds the header the same way as GetWithCredentials; if contentObject is null the
        /// request goes out as a GET despite the method name.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> PostWithCredentials
            <TResponse, TError>(
           this IWebApiAccess<TError> client,
           string relativePath,
           string username,
           string password,
           Object contentObject,
           CancellationToken ct = default(CancellationToken))
           where TResponse : class where TError : class
        {
            var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
            var authHeader = new AuthenticationHeaderValue(BasicAuth, base64);
            return client.Request<TResponse, TError>(relativePath, new Authentication()
            {
                AuthenticationHeaderValue = authHeader
            }, contentObject, null, ct);
        }

        /// <summary>
        /// With a null contentObject this becomes a GET that still carries the API key header and
        /// the query parameters.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> PostWithRalranorApiKey<TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            NameValueCollection getParameters,
            string apiKey,
            Object contentObject,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            var customHeaders = new Dictionary<string, string>
            {
                { RalranorApiKeyHeaderKey, apiKey }
            };
            // The key is sent as a per-call header, so it would be skipped if an IAuthentication
            // ApiKey had already added the same header; here authentication is null, so that
            // cannot happen.
            return client.Request<TResponse, TError>(relativePath, null, contentObject, getParameters, ct, customHeaders: customHeaders);
        }

        /// <summary>
        /// No authentication is attached, so only global headers such as the client language go
        /// with the body.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> Post<TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            Object contentObject,
            NameValueCollection parameters = null,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            // A null contentObject silently turns this into a GET, because the method is chosen
            // from the body.
            return client.Request<TResponse, TError>(relativePath, null, contentObject, parameters, ct);
        }

        /// <summary>
        /// The only wrapper that forwards customResponseConverter; a converter's result replaces
        /// JSON parsing for 200 responses, and anything it throws becomes an exception response. A
        /// non-empty ApiKey on authentication also adds the API key header.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> PostWithToken<TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            NameValueCollection getParameters,
            Object contentObject,
            IAuthentication authentication,
            CancellationToken ct = default(CancellationToken),
            Func<HttpContent, Task<TResponse>> customResponseConverter = null)
            where TResponse : class where TError : class
        {
            return client.Request<TResponse, TError>(
                relativePath,
                authentication,
                contentObject,
                getParameters,
                ct, customResponseConverter);
        }

        /// <summary>
        /// Per-call headers are not forwarded, so only the client's global headers go with the
        /// request. A 304 reply arrives as an error response with status NotModified, not as a
        /// success with empty content.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> GetStatic
             <TResponse, TError>(
                this IWebApiAccess<TError> client,
                string relativePath,
                DateTimeOffset? lastModified = null,
                CancellationToken ct = default(CancellationToken))
                where TResponse : class where TError : class
        {
            // Routed through RequestStatic, so no authentication or query parameters can be
            // supplied.
            return client.RequestStatic<TResponse, TError>(
                relativePath,
                lastModified,
                ct);
        }

        /// <summary>
        /// Behaves the same as GetWithParameter: no authentication and no body, with getParameters
        /// appended to the path as a query string.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> GetWithoutAuthentication
            <TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            NameValueCollection getParameters,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            return client.Request<TResponse, TError>(
                relativePath,
                null,
                null,
                getParameters,
                ct);
        }

        /// <summary>
        /// The Authorization header comes from authentication's explicit header value or, failing
        /// that, its Base64-encoded Token; with neither, only the API key header may be sent.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> GetWithToken
            <TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            NameValueCollection parameters,
            IAuthentication authentication,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            return client.Request<TResponse, TError>(
                relativePath,
                authentication,
                null,
                parameters,
                ct);
        }

        /// <summary>
        /// Passes null parameters, so the URI is relativePath unchanged.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> GetWithToken
            <TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            IAuthentication authentication,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            // Calls the overload above directly, so both overloads reach the client by the same
            // path.
            return GetWithToken<TResponse, TError>(client, relativePath, null, authentication, ct);
        }

        /// <summary>
        /// The key goes in a per-call header and no authentication object is passed, so nothing
        /// else can add that header first; the request is a GET because there is no body.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> GetWithApiKeyAndParameter<TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            string apiKey,
            NameValueCollection parameters,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            var customHeaders = new Dictionary<string, string>
            {
                { RalranorApiKeyHeaderKey, apiKey }
            };
            return client.Request<TResponse, TError>(relativePath, null, null, parameters, ct, customHeaders: customHeaders);
        }

        /// <summary>
        /// The only wrapper here that neither passes a null method nor relies on a body to pick
        /// one: the request is a PUT even when contentObject is null, in which case it is sent
        /// without content.
        /// </summary>
        public static Task<WebApiResponse<TResponse, TError>> PutWithRalranorApiKey<TResponse, TError>(
            this IWebApiAccess<TError> client,
            string relativePath,
            NameValueCollection getParameters,
            string apiKey,
            Object contentObject,
            CancellationToken ct = default(CancellationToken))
            where TResponse : class where TError : class
        {
            var customHeaders = new Dictionary<string, string>
            {
                { RalranorApiKeyHeaderKey, apiKey }
            };
            // Uses the explicit-method overload because the body-based inference would otherwise
            // pick POST.
            return client.Request<TResponse, TError>(HttpMethod.Put, relativePath, null, contentObject, getParameters, null, ct, customHeaders: customHeaders);
        }
    }
}
