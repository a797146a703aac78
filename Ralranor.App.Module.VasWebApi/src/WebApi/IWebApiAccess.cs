/*
 * Contract for an HTTP client wrapper that calls a web API and returns each result as a
 * WebApiResponse with a typed body and a typed error body. Retry, logging and debug settings sit
 * beside a shared HttpClient, a log and a dictionary of global custom headers. Four request
 * methods differ only in which of the path, authentication, body, query, method, last-modified
 * time and converter they accept.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    /// <summary>
    /// TDefaultError must be a reference type; it is the error body type of the Request overload
    /// that takes only TResponse.
    /// </summary>
    public interface IWebApiAccess<TDefaultError> where TDefaultError : class
    {
        int RetryCount { get; set; }
        bool LoggingEnabled { get; set; }
        bool IsDebug { get; set; }
        IAppLog AppLog { get; }
        /// <summary>
        /// The dictionary has no setter, so callers change its entries rather than replace it.
        /// </summary>
        IDictionary<string, string> GlobalCustomHeaders { get; }
        HttpClient LocalHttpClient { get; }
        /// <summary>
        /// This overload takes no authentication, body or query parameters, only a path, an
        /// optional last-modified time, a token and headers; each call picks its own error type.
        /// </summary>
        Task<WebApiResponse<TResponse, TError>> RequestStatic<TResponse, TError>(string relativePath, DateTimeOffset? lastModified = null, CancellationToken ct = default(CancellationToken), IDictionary<string, string> customHeaders = null) where TResponse : class where TError : class;

        /// <summary>
        /// The error type is fixed to TDefaultError. If customResponseConverter is given, it
        /// receives the raw HttpContent and must produce the TResponse itself.
        /// </summary>
        Task<WebApiResponse<TResponse, TDefaultError>> Request<TResponse>(string relativePath,
            IAuthentication authentication = null, object postContent = null, NameValueCollection getParameters = null,
            CancellationToken ct = default(CancellationToken), Func<HttpContent, Task<TResponse>> customResponseConverter = null,
            IDictionary<string, string> customHeaders = null) where TResponse : class;

        /// <summary>
        /// Same parameters as the overload above, but the caller names the error type.
        /// </summary>
        Task<WebApiResponse<TResponse, TError>> Request<TResponse, TError>(string relativePath,
            IAuthentication authentication = null, object postContent = null, NameValueCollection getParameters = null,
            CancellationToken ct = default(CancellationToken), Func<HttpContent, Task<TResponse>> customResponseConverter = null,
            IDictionary<string, string> customHeaders = null) where TResponse : class where TError : class;

        /// <summary>
        /// This is the only overload with an explicit HttpMethod, and the only Request overload
        /// that takes lastModified.
        /// </summary>
        Task<WebApiResponse<TResponse, TError>> Request<TResponse, TError>(HttpMethod method, string relativePath,
            IAuthentication authentication = null, object postContent = null, NameValueCollection getParameters = null,
            DateTimeOffset? lastModified = null, CancellationToken ct = default(CancellationToken),
            Func<HttpContent, Task<TResponse>> customResponseConverter = null,
            IDictionary<string, string> customHeaders = null) where TResponse : class where TError : class;
    }
}
