/*
 * Acts as a fake HTTP endpoint for the client: WebApiAccess sends through HttpClient instances
 * built over this handler, so every request is recorded and answered in-process. Tests queue
 * replies with Reply before calling the client. SendAsync records each request first and then
 * answers with the next queued reply, in FIFO order. A request beyond the script throws, and the
 * same holds when a scripted reply throws. CreateClient builds a client that sends all of its
 * traffic through this handler.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.Tests.VasWebApi
{
    /// <summary>
    /// In-process server for the client: the HttpClient handed to WebApiAccess through its
    /// HttpClientProvider setting answers from a script and records every request. Nothing leaves
    /// the process; the base address is 127.0.0.1.
    /// </summary>
    public sealed class VasWebApiTestServer : HttpMessageHandler
    {
        /// <summary>
        /// Root of the regular endpoints; the client tests build their expected URLs from it.
        /// </summary>
        public const string Server = "http://127.0.0.1:5055";
        /// <summary>
        /// CreateClient uses it as ServerPathNonWSProd; the client tests never assert it.
        /// </summary>
        public const string NonWsServer = "http://127.0.0.1:5056";

        public sealed class Recorded
        {
            public HttpMethod Method;
            public Uri Uri;
            public HttpRequestMessage Message;
            public byte[] Body;
            /// <summary>
            /// The body is decoded as UTF-8 and any leading byte order mark is removed, so tests
            /// can compare plain JSON text.
            /// </summary>
            public string BodyText => Body == null ? null : Encoding.UTF8.GetString(Body).TrimStart('\uFEFF');
            public string AuthorizationScheme => Message.Headers.Authorization?.Scheme;
            /// <summary>
            /// Only the Base64 layer of the Authorization parameter is undone. A parameter that is
            /// not Base64 makes this throw.
            /// </summary>
            public string AuthorizationDecoded => Message.Headers.Authorization == null
                ? null
                : Encoding.UTF8.GetString(Convert.FromBase64String(Message.Headers.Authorization.Parameter));
            /// <summary>
            /// Multiple values of one header are joined with commas. A header that was not sent
            /// gives null.
            /// </summary>
            public string Header(string name) =>
                Message.Headers.TryGetValues(name, out var values) ? string.Join(",", values) : null;
        }

        /// <summary>
        /// Each queued reply is used once, in the order it was added. The replies see the recorded
        /// request they answer.
        /// </summary>
        private readonly Queue<Func<Recorded, HttpResponseMessage>> _script = new Queue<Func<Recorded, HttpResponseMessage>>();

        public List<Recorded> Requests { get; } = new List<Recorded>();

        /// <summary>
        /// With json null, the response has no content at all, as the bare 401 and 304 replies
        /// need.
        /// </summary>
        public VasWebApiTestServer Reply(HttpStatusCode status, string json = null)
        {
            _script.Enqueue(_ => Json(status, json));
            return this;
        }

        public VasWebApiTestServer Reply(Func<Recorded, HttpResponseMessage> answer)
        {
            _script.Enqueue(answer);
            return this;
        }

        public static HttpResponseMessage Json(HttpStatusCode status, string json)
        {
            var response = new HttpResponseMessage(status);
            if (json != null)
            {
                response.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            return response;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The body is read before the reply is chosen, so it is captured even when the script
            // is empty or the reply throws.
            var recorded = new Recorded
            {
                Method = request.Method,
                Uri = request.RequestUri,
                Message = request,
                Body = request.Content == null ? null : await request.Content.ReadAsByteArrayAsync(cancellationToken)
            };
            // The request is added before the script check, so an unexpected request still appears
            // in Requests.
            Requests.Add(recorded);
            if (_script.Count == 0)
            {
                throw new InvalidOperationException("unexpected request " + request.RequestUri);
            }
            return _script.Dequeue()(recorded);
        }

        /// <summary>
        /// A client as the app configures it: production target, API version v1, language de.
        /// </summary>
        public Ralranor.App.Module.VasWebApi.VasWebApi CreateClient(VasWebApiSession session = null, Action sessionLoader = null)
        {
            var environment = new VasWebApiEnvironment
            {
                ServerPathProd = Server,
                ServerPathNonWSProd = NonWsServer,
                TargetSystem = TargetSystem.Prod,
                VersionId = "v1",
                LanguageId = "de",
                SessionLoader = sessionLoader
            };
            // HttpClientProvider builds each HttpClient over this handler, so all traffic stays in
            // the process.
            var access = new WebApiAccess<VasWebApiError>(null, new WebApiAccessConfig
            {
                HttpClientProvider = () => new HttpClient(this)
            });
            // Without a session passed in, the client starts from an empty VasWebApiSession with
            // no token or credentials.
            return new Ralranor.App.Module.VasWebApi.VasWebApi(environment, session ?? new VasWebApiSession(), access);
        }
    }
}
