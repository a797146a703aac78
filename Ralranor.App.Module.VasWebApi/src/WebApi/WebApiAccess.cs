/*
 * Sends JSON requests over one HttpClient and turns the reply into a WebApiResponse. The public
 * Request overloads all funnel into the overload taking an HttpMethod, which builds the Uri,
 * layers headers, serializes any body with one configured JsonSerializer, sends, and maps the
 * status code. OK bodies go through DeserializeResponse or a caller-supplied converter, 400, 401
 * and 500 bodies are parsed into the error type, and exceptions raised while building, sending or
 * reading are caught and returned as exception responses. The static RequestHandler and
 * ResponseHandler events receive indented JSON of the body sent and of the response built.
 */
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.VasWebApi.Auth;
using Ralranor.App.Module.VasWebApi.Contracts;

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    /// <summary>
    /// TDefaultError is the error body type for the Request overload that takes only TResponse; the
    /// other overloads name their own TError.
    /// </summary>
    public class WebApiAccess<TDefaultError> : IWebApiAccess<TDefaultError> where TDefaultError : class
    {
        /// <summary>
        /// Added to every request after per-call headers, so an entry here loses to a header of the
        /// same name set by authentication or by the call's customHeaders.
        /// </summary>
        public IDictionary<string, string> GlobalCustomHeaders { get; }

        public HttpClient LocalHttpClient
        {
            get { return _httpClient; }
        }
        public IAppLog AppLog { get; }
        public bool LoggingEnabled { get; set; }
        public bool IsDebug { get; set; }
        public int RetryCount { get; set; }

        public const int DefaultRetryCount = 2;

        private readonly HttpClient _httpClient;
        private readonly JsonSerializer _serializer;
        private readonly bool _writeBOMHeader;

        private const string ApiKeyHeaderName = "x-ralranor-api-key";

        public WebApiAccess(IAppLog appLog, WebApiAccessConfig webApiAccessConfig = null)
        {
            // The language comes from the culture current when the instance is built, e.g. de-DE,
            // and is not refreshed if the culture changes later.
            GlobalCustomHeaders = new Dictionary<string, string>
            {
                {WebApiAccessConfig.HEADER_CLIENT_LANGUAGE, CultureInfo.CurrentCulture.Name}
            };

            AppLog = appLog;
            // With a config, its HttpClientProvider supplies the client; with no config a new
            // HttpClient is created.
            _httpClient = webApiAccessConfig?.HttpClientProvider.Invoke() ?? new HttpClient();
            RetryCount = DefaultRetryCount;

            if (webApiAccessConfig?.CustomHeaders != null)
            {
                foreach (var header in webApiAccessConfig.CustomHeaders)
                {
                    // Indexer assignment, so a config header replaces a same-named default such as
                    // CLIENT_LANGUAGE instead of throwing on the duplicate key.
                    GlobalCustomHeaders[header.Key] = header.Value;
                }
            }

            // Used for request bodies and for JSON success bodies only: dates are written to the
            // second with no offset or fraction, and null properties are left out of the body.
            _serializer = new JsonSerializer()
            {
                DateFormatString = "yyyy-MM-ddTHH:mm:ss",
                Culture = CultureInfo.InvariantCulture,
                NullValueHandling = NullValueHandling.Ignore
            };
            // Added before the config converters, and Newtonsoft uses the first converter in the
            // list whose CanConvert accepts a type, so for types it handles this converter wins.
            _serializer.Converters.Add(new TolerantEnumConverter());

            if (webApiAccessConfig?.CustomConverters?.Count > 0)
            {
                foreach (var converter in webApiAccessConfig?.CustomConverters)
                {
                    _serializer.Converters.Add(converter);
                }
            }

            // Without a config, timing and logging are off and the BOM is written, matching the
            // config's own defaults.
            IsDebug = webApiAccessConfig?.IsDebug ?? false;
            LoggingEnabled = webApiAccessConfig?.LoggingEnabled ?? false;
            _writeBOMHeader = webApiAccessConfig?.WriteBOMHeader ?? true;
        }

        /// <summary>
        /// Static members of a generic class are per closed type, so every instance with the same
        /// TDefaultError shares this pair of events, while another TDefaultError has its own pair.
        /// </summary>
        public static event EventHandler<(string relativePath, string data)> RequestHandler;
        public static event EventHandler<(string relativePath, string data)> ResponseHandler;


        /// <summary>
        /// Always a GET with no authentication, body or query parameters; lastModified becomes
        /// If-Modified-Since, and a 304 reply comes back as an error response with NotModified
        /// status.
        /// </summary>
        public async Task<WebApiResponse<TResponse, TError>> RequestStatic<TResponse, TError>(
            string relativePath,
            DateTimeOffset? lastModified = null,
            CancellationToken ct = default(CancellationToken),
            IDictionary<string, string> customHeaders = null)
            where TResponse : class
            where TError : class
        {
            var result = await this.Request<TResponse, TError>(HttpMethod.Get, relativePath, null, null, null, lastModified,
               ct, customHeaders: customHeaders);

            return result;
        }

        /// <summary>
        /// Fixes the error type to TDefaultError and passes everything else on unchanged.
        /// </summary>
        public Task<WebApiResponse<TResponse, TDefaultError>> Request<TResponse>(
            string relativePath,
            IAuthentication authentication = null,
            object postContent = null,
            NameValueCollection getParameters = null,
            CancellationToken ct = default(CancellationToken),
            Func<HttpContent, Task<TResponse>> customResponseConverter = null,
            IDictionary<string, string> customHeaders = null) where TResponse : class
        {
            return this.Request<TResponse, TDefaultError>(relativePath, authentication, postContent, getParameters, ct, customResponseConverter, customHeaders);
        }

        public async Task<WebApiResponse<TResponse, TError>> Request<TResponse, TError>(
            string relativePath,
            IAuthentication authentication = null,
            object postContent = null,
            NameValueCollection getParameters = null,
            CancellationToken ct = default(CancellationToken),
            Func<HttpContent, Task<TResponse>> customResponseConverter = null,
            IDictionary<string, string> customHeaders = null)
            where TResponse : class
            where TError : class
        {
            // GET when there is no body, POST otherwise; no lastModified is passed, so these calls
            // never send If-Modified-Since.
            var method = postContent == null ? HttpMethod.Get : HttpMethod.Post;
            var result = await this.Request<TResponse, TError>(method, relativePath, authentication, postContent, getParameters, null, ct, customResponseConverter, customHeaders);
            return result;
        }

        public async Task<WebApiResponse<TResponse, TError>> Request<TResponse, TError>(
            HttpMethod method,
            string relativePath,
            IAuthentication authentication = null,
            object postContent = null,
            NameValueCollection getParameters = null,
            DateTimeOffset? lastModified = null,
            CancellationToken ct = default(CancellationToken),
            Func<HttpContent, Task<TResponse>> customResponseConverter = null,
            IDictionary<string, string> customHeaders = null)
            where TResponse : class
            where TError : class
        {
            // The outer try covers Uri, header and body setup as well as both event handlers; the
            // inner try starts at the send and covers reading the reply.
            try
            {
                // new Uri(string) only accepts absolute URIs and the client's BaseAddress is not
                // applied to an absolute request Uri, so relativePath must parse as a full URL or
                // this throws into the outer catch.
                var uri = this.BuildRequestUri(relativePath, getParameters);
                // With _writeBOMHeader true, the writer puts the UTF-8 byte order mark before the
                // JSON, because it starts at position 0 of an empty stream.
                var encoding = new UTF8Encoding(_writeBOMHeader);
                // The writer is created with leaveOpen true, so disposing it doesn't close
                // memoryStream, which the request content reads from; 512 is its buffer size.
                using (var memoryStream = new MemoryStream())
                using (var contentStream = new StreamWriter(memoryStream, encoding, 512, true))
                using (var request = new HttpRequestMessage(method, uri))
                {
                    // When CreateAuthHeader returns a value, Authorization is set before the
                    // header loops, so a customHeaders or global entry named Authorization is then
                    // skipped by their Contains checks.
                    if (authentication != null)
                    {
                        request.Headers.Authorization = this.CreateAuthHeader(authentication);
                        // The API key travels in its own header next to Authorization, and only
                        // when it is non-empty.
                        if(!string.IsNullOrEmpty(authentication.ApiKey))
                            request.Headers.Add(ApiKeyHeaderName, authentication.ApiKey);
                    }

                    // Per-call headers go in before global ones and names already present are
                    // skipped, so precedence is authentication, then customHeaders, then
                    // GlobalCustomHeaders; a call passing CLIENT_LANGUAGE=fr-FR keeps fr-FR and
                    // the global value is dropped.
                    if (customHeaders != null)
                    {
                        foreach (var header in customHeaders)
                        {
                            if (request.Headers.Contains(header.Key) == false)
                            {
                                request.Headers.Add(header.Key, header.Value);
                            }
                        }
                    }

                    foreach (var header in GlobalCustomHeaders)
                    {
                        if (request.Headers.Contains(header.Key) == false)
                        {
                            request.Headers.Add(header.Key, header.Value);
                        }
                    }

                    if (postContent != null)
                    {
                        // A serialization failure here lands in the outer catch, not the inner
                        // one, since the inner try begins at the send.
                        _serializer.Serialize(contentStream, postContent);
                        // Pushes the writer's buffered text into memoryStream; without it the body
                        // could be empty or cut short.
                        contentStream.Flush();
                       
                        // Rewinds so StreamContent reads from the start rather than from the end
                        // where the writer stopped.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        request.Content = new StreamContent(memoryStream);
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                        // The event text is built by JsonConvert with reference metadata, not by
                        // _serializer, so it can differ from the bytes sent in indentation,
                        // $id/$ref entries, date format and nulls.
                        if ( RequestHandler != null) 
                        {
                            var postContentData = JsonConvert.SerializeObject(postContent, Formatting.Indented,
                                new JsonSerializerSettings() { PreserveReferencesHandling = PreserveReferencesHandling.All });
                            
                            if (postContentData != null)
                            {
                                RequestHandler.Invoke(this, (relativePath, postContentData));
                            }
                        
                        }
                    }
                    else if (lastModified.HasValue)
                    {
                        // If-Modified-Since is set only for requests without a body.
                        request.Headers.IfModifiedSince = lastModified;
                    }

                    WebApiResponse<TResponse, TError> response = null;
                    Stopwatch sw = null;
                    // The measured time spans the send plus reading and deserializing the reply
                    // and is stored in response.Time in milliseconds.
                    if (this.IsDebug)
                    {
                        sw = Stopwatch.StartNew();
                    }

                    // Declared outside the inner try so the logging below can read it; it stays
                    // false for every status other than OK.
                    bool isLargeContent = false;
                    try
                    {
                        // The reply is disposed at the end of this block, so a TResponse that must
                        // outlive it needs its data copied out first, which DeserializeResponse
                        // does for Stream and StaticContentResponse.
                        using (var httpResponse = await this.LocalHttpClient.SendAsync(request, ct))
                        {
                            // Only OK is deserialized into TResponse; other 2xx codes such as 201
                            // or 204 fall to default and come back as error responses without a
                            // body.
                            switch (httpResponse.StatusCode)
                            {
                                case HttpStatusCode.OK:
                                    var rawResponseContent = "";
                                    Exception deserializException = null;
                                    // Above 64 KiB (65536 bytes) the response body is not logged;
                                    // an absent Content-Length compares as false and counts as
                                    // small. A stream (a file) is not logged either, as it can't be
                                    // written as JSON.
                                    isLargeContent = httpResponse.Content.Headers.ContentLength > 65536 || typeof(TResponse) == typeof(Stream);
                                    TResponse responseContent;

                                    // A caller converter replaces DeserializeResponse entirely;
                                    // rawResponseContent then stays empty, and an exception it
                                    // throws reaches the inner catch.
                                    if (customResponseConverter != null)
                                    {
                                        responseContent = await customResponseConverter(httpResponse.Content);
                                    }
                                    else
                                    {
                                        (responseContent, rawResponseContent, deserializException) =
                                            await this.DeserializeResponse<TResponse>(httpResponse.Content);
                                    }

                                    // DeserializeResponse reports failure through the tuple
                                    // instead of throwing, and only its exception is carried into
                                    // the response, not its raw error text.
                                    if (deserializException != null)
                                    {
                                        response = WebApiResponse<TResponse, TError>.CreateExceptionResponse(uri, postContent,
                                            deserializException);
                                    }
                                    else
                                    {
                                        // A body whose content type is not JSON reaches here with
                                        // responseContent null and still counts as a success.
                                        response = WebApiResponse<TResponse, TError>.CreateSuccessResponse(uri, postContent,
                                            rawResponseContent, HttpStatusCode.OK, responseContent);
                                    }

                                    break;
                                case HttpStatusCode.NotModified:
                                    if (this.LoggingEnabled)
                                    {
                                        this.AppLog.Verbose("WebApiAccessException -> Path: " + relativePath +
                                                            " not modified");
                                    }

                                    // postContent is passed as null here, unlike every other
                                    // branch.
                                    response = WebApiResponse<TResponse, TError>.CreateErrorResponse(uri, null,
                                            httpResponse.StatusCode);
                                    break;
                                // Only these three statuses have their body parsed into TError; a
                                // 404 with a JSON error body goes to default and its body is never
                                // read.
                                case HttpStatusCode.BadRequest:
                                case HttpStatusCode.Unauthorized:
                                case HttpStatusCode.InternalServerError:
                                    string rawContent = null;
                                    try
                                    {
                                        rawContent = await httpResponse.Content.ReadAsStringAsync();
                                    }
                                    catch (Exception e)
                                    {
                                        if (this.LoggingEnabled)
                                        {
                                            this.AppLog.Ex("WebApiAccessException -> Path: " + relativePath +
                                                " Exception: ", e);
                                        }

                                        response = WebApiResponse<TResponse, TError>.CreateErrorResponse(uri, postContent,
                                            httpResponse.StatusCode);
                                    }

                                    if (rawContent != null)
                                    {
                                        try
                                        {
                                            // Parsed with JsonConvert defaults rather than
                                            // _serializer, so the configured converters and date
                                            // format don't apply to error bodies.
                                            var errorContent = JsonConvert.DeserializeObject<TError>(rawContent);
                                            response = WebApiResponse<TResponse, TError>.CreateErrorResponse(uri, postContent,
                                                httpResponse.StatusCode, errorContent);
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                // Wraps the raw body as the value of a Message
                                                // property, so a body like ["a","b"] becomes
                                                // {"Message":["a","b"]} and can bind to a TError
                                                // with a Message member; plain text that isn't JSON
                                                // still fails and falls to the bare error response.
                                                var errorArray = JsonConvert.DeserializeObject<TError>("{\"Message\":" + rawContent + "}");
                                                response = WebApiResponse<TResponse, TError>.CreateErrorResponse(uri, postContent,
                                                    httpResponse.StatusCode, errorArray);
                                            }
                                            catch
                                            {
                                                response = WebApiResponse<TResponse, TError>.CreateErrorResponse(uri, postContent,
                                                    httpResponse.StatusCode);
                                            }
                                        }
                                    }
                                    else if (response != null)
                                    {
                                        response = WebApiResponse<TResponse, TError>.CreateErrorResponse(uri, postContent,
                                            httpResponse.StatusCode);
                                    }

                                    break;
                                default:
                                    response = WebApiResponse<TResponse, TError>.CreateErrorResponse(uri, postContent,
                                        httpResponse.StatusCode);
                                    break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Catches network failures, timeouts, cancellation through ct and
                        // exceptions from a caller converter, and returns each as an exception
                        // response.
                        if (this.LoggingEnabled)
                        {
                            this.AppLog.Ex("WebApiAccessException -> Path: " + relativePath +
                                " Exception: ", e);
                        }

                        response = WebApiResponse<TResponse, TError>.CreateExceptionResponse(uri, postContent, e);
                    }

                    if (this.IsDebug && sw != null)
                    {
                        sw.Stop();
                        response.Time = sw.ElapsedMilliseconds;
                    }

                    // Shared by logging and ResponseHandler so the response is serialized once
                    // when both are active.
                    string handlerResponseContent = string.Empty;

                    // isLargeContent only shortens the log; the handler below still receives the
                    // full serialized response.
                    if (this.LoggingEnabled)
                    {
                        if (isLargeContent)
                        {
                            this.AppLog.Verbose("Content too large! -> Path: " + relativePath);
                        }
                        else
                        {
                            handlerResponseContent = response != null
                                ? JsonConvert.SerializeObject(response, Formatting.Indented,
                                    new JsonSerializerSettings() { PreserveReferencesHandling = PreserveReferencesHandling.All })
                                : string.Empty;

                            // In debug mode the log gets response.ToString() instead, and the JSON
                            // built above is then used only by ResponseHandler.
                            if (IsDebug)
                            {
                                this.AppLog.Verbose(() => response.ToString());
                            }
                            else
                            {
                                this.AppLog.Verbose(() => handlerResponseContent);
                            }                            
                        }
                    }

                    // When logging is off or the content was large, handlerResponseContent is
                    // still empty here and the response is serialized now for the handler.
                    if (ResponseHandler != null)
                    {
                        if (handlerResponseContent == String.Empty)
                        {
                            handlerResponseContent = response != null
                                ? JsonConvert.SerializeObject(response, Formatting.Indented,
                                    new JsonSerializerSettings() { PreserveReferencesHandling = PreserveReferencesHandling.All })
                                : string.Empty;
                        }
                        if (handlerResponseContent != null)
                        {
                            ResponseHandler?.Invoke(this, (relativePath, handlerResponseContent));
                        }
                    } 

                    return response;
                }
            }
            catch (Exception e)
            {
                // Exceptions thrown by subscribers of either event also end here, since both are
                // raised inside the outer try.
                if (this.LoggingEnabled)
                {
                    this.AppLog.Ex("HttpRequestException -> Path: " + relativePath +
                        " Exception: ", e);
                }

                // Reached when building the Uri or the request fails; relativePath is parsed
                // again without throwing, as a relative Uri when it is not absolute.
                Uri.TryCreate(relativePath, UriKind.RelativeOrAbsolute, out var failedUri);
                // failedUri is null when relativePath does not parse even as a relative Uri.
                return WebApiResponse<TResponse, TError>.CreateExceptionResponse(failedUri, postContent, e);
            }
        }

        /// <summary>
        /// Parameters are appended to url as text, and the joined string must parse as an absolute
        /// URI or the constructor throws UriFormatException.
        /// </summary>
        private Uri BuildRequestUri(string url, NameValueCollection urlParams)
        {
            if (urlParams != null)
            {
                return new Uri(url + WebHelper.ToQueryString(urlParams));
            }
            else
            {
                return new Uri(url);
            }
        }

        /// <summary>
        /// Chooses how to read the body from T by exact type match: byte[], string,
        /// StaticContentResponse and Stream first, so a subclass such as MemoryStream takes none of
        /// those branches; any other T is deserialized only when the media type looks like JSON.
        /// </summary>
        private async Task<(T content, string rawContent, Exception exception)> DeserializeResponse<T>(HttpContent content) where T : class
        {
            string rawContent = string.Empty;
            try
            {
                if (typeof(T) == typeof(byte[]))
                {
                    var data = await content.ReadAsByteArrayAsync();
                    // For bytes rawContent holds only a length note, e.g. "Content ByteArray of
                    // length: 3" for a 3-byte body.
                    rawContent = "Content ByteArray of length: " + data.Length;
                    return (data as T, rawContent, null);
                }

                if (typeof(T) == typeof(string))
                {
                    rawContent = await content.ReadAsStringAsync();
                    return (rawContent as T, rawContent, null);
                }

                if (typeof(T) == typeof(StaticContentResponse))
                {
                    // The body is copied to a temp file so it survives disposal of the reply;
                    // GetTempFileName has already created the empty file, hence FileMode.Open.
                    var tempFile = Path.GetTempFileName();
                    using (var fileStream = new FileStream(tempFile, FileMode.Open))
                    {
                        await content.CopyToAsync(fileStream);
                    }
                    // DeleteOnClose removes the file when the caller disposes Data, and
                    // FileShare.None blocks other opens of it meanwhile.
                    var data = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.None, 4096, FileOptions.DeleteOnClose);

                    var responseContent = new StaticContentResponse
                    {
                        Data = data,
                        LastModified = content.Headers.LastModified,
                    };
                    // rawContent is null, not empty, in both temp-file cases.
                    return (responseContent as T, null, null);
                }
                if (typeof(T) == typeof(Stream))
                {
                    var tempFile = Path.GetTempFileName();
                    using (var fileStream = new FileStream(tempFile, FileMode.Open))
                    {
                        await content.CopyToAsync(fileStream);
                    }
                    var data = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.None, 4096, FileOptions.DeleteOnClose);
                    return (data as T, null, null);
                }

                // Without a Content-Type header the body is not read and the result is null
                // content with an empty raw string, which the caller treats as success.
                if (content.Headers.ContentType != null)
                {
                    string mediaType = content.Headers.ContentType.MediaType;
                    // Case-sensitive substring match, so application/json, text/javascript and
                    // application/problem+json all qualify.
                    if (mediaType.Contains("json") || mediaType.Contains("javascript"))
                    {
                        using (var stream = await content.ReadAsStreamAsync())
                        using (var sw = new StreamReader(stream))
                        using (var js = new JsonTextReader(sw))
                        {
                            var responseContent = this._serializer.Deserialize<T>(js);
                            // rawContent stays empty for JSON because the body is streamed into
                            // the serializer and never read as a string.
                            return (responseContent, rawContent, null);
                        }
                    }
                }

                return (null, rawContent, null);
            }
            catch (Exception ex)
            {
                rawContent = $"Raw content Error: {ex}";
                return (null, rawContent, ex);
            }
        }

        /// <summary>
        /// Prefers a prebuilt header, else encodes Token as UTF-8 then Base64 under the BasicAuth
        /// scheme: Token "ab" gives bytes 61 62 and the parameter YWI=. Returns null when neither
        /// is set, leaving Authorization unset.
        /// </summary>
        private AuthenticationHeaderValue CreateAuthHeader(IAuthentication authentication)
        {
            if (authentication == null)
            {
                return null;
            }

            if (authentication.AuthenticationHeaderValue != null)
            {
                return authentication.AuthenticationHeaderValue;
            }

            if (authentication.Token == null)
            {
                return null;
            }

            var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(authentication.Token));
            var authHeader = new AuthenticationHeaderValue(BasicAuth, base64);
            return authHeader;
        }

        private const string BasicAuth = "Base";
    }
}
