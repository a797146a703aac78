// Stand-in for the ticket-shop web API: the host, the routes {server}/api/{version}[/{language}]/{path}, bodies and error answers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace VasServer
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project stubs/VasServer -- --urls http://127.0.0.1:5080
        /// </summary>
        public static void Main(string[] args) => Create(args).Run();

        /// <summary>
        /// The web application with the stand-in's routes; its state lives in the returned app for
        /// the run. /standin/payment?pay=true|false is the stand-in's own switch for the outside
        /// payment service (not paid until a caller switches it); nothing in the program calls it.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateSlimBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();
            var api = new Api(Catalogue.Load());
            app.Map("/api/{**path}", (HttpContext context, string path) => api.Dispatch(context, path));
            app.MapGet("/static/{**path}", (HttpContext context, string path) => api.Static(context, path));
            app.MapGet("/payment/page", (string back) => Api.PaymentPage(back));
            api.MapSingleSignOn(app);
            app.MapPost("/standin/payment", (bool pay) =>
            {
                lock (api) api.PayAccepted = pay;
                return Results.Ok(new { Pay = pay });
            });
            return app;
        }
    }

    /// <summary>
    /// An error answer in the web API's shape (VasWebApiError, read by Ralranor.App.Module.VasWebApi for 400, 401 and 500).
    /// </summary>
    internal sealed class ApiError : Exception
    {
        public ApiError(HttpStatusCode status, VasWebApiErrorCodeType type, int code, string message) : base(message)
        {
            Status = status;
            Error = new VasWebApiError { Code = code, CodeType = type, Message = message, LogId = Guid.NewGuid().ToString("N") };
        }

        public HttpStatusCode Status { get; }
        public VasWebApiError Error { get; }
    }

    /// <summary>
    /// One request: its body, query, path extensions (a trip date) and the signed-in customer.
    /// </summary>
    internal sealed class Call
    {
        private readonly Api _api;
        private readonly string _body;
        private readonly HttpRequest _request;

        public Call(Api api, HttpRequest request, string body, string[] extensions)
        {
            _api = api;
            _request = request;
            _body = body;
            Extensions = extensions;
        }

        public string[] Extensions { get; }

        public T Body<T>() where T : class
        {
            try
            {
                if (HasBody && JsonConvert.DeserializeObject<T>(_body, Api.Json) is T body) return body;
            }
            catch (JsonException e)
            {
                throw Api.Bad(VasWebApiErrorCodeType.Unexpected, 0, e.Message);
            }

            throw Api.Bad(VasWebApiErrorCodeType.Unexpected, 0, "The request has no body.");
        }

        public bool HasBody => !string.IsNullOrWhiteSpace(_body);

        public string Query(string name) => _request.Query[name].FirstOrDefault();

        /// <summary>
        /// The address this stand-in is reached at, for the pages it names in its answers.
        /// </summary>
        public string Server => $"{_request.Scheme}://{_request.Host}";

        /// <summary>
        /// The Authorization header "Base" + Base64 of a token or of "email:password".
        /// </summary>
        public string Authorization
        {
            get
            {
                var header = _request.Headers.Authorization.FirstOrDefault();
                if (header == null || !header.StartsWith("Base ", StringComparison.Ordinal)) return null;
                try { return Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(5).Trim())); }
                catch (FormatException) { return null; }
            }
        }

        /// <summary>
        /// The customer of the session token; without one the answer is 401, which makes the web API client log in
        /// again with the stored credentials.
        /// </summary>
        public Account User =>
            Authorization is string token && _api.Tokens.TryGetValue(token, out var session) && session.Expires > DateTime.Now
                && _api.Accounts.TryGetValue(session.LoginName, out var account)
                ? account
                : throw new ApiError(HttpStatusCode.Unauthorized, VasWebApiErrorCodeType.Authorization, 0, "No valid session.");

        /// <summary>
        /// The trip date of a product search, sent as the path extension "yyyy-M-d".
        /// </summary>
        public DateTime TripDate => Extensions.Length > 0 && DateTime.TryParseExact(Extensions[0], "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
            ? date
            : DateTime.Today;
    }

    internal sealed partial class Api
    {
        /// <summary>
        /// The web API client's serializer settings (WebApiAccess), so both sides write and read the same forms.
        /// </summary>
        public static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            DateFormatString = "yyyy-MM-ddTHH:mm:ss",
            Culture = CultureInfo.InvariantCulture,
            NullValueHandling = NullValueHandling.Ignore,
            Converters = { new TolerantEnumConverter() }
        };

        private readonly Dictionary<string, Func<Call, object>> _routes = new Dictionary<string, Func<Call, object>>(StringComparer.OrdinalIgnoreCase);

        public Api(Catalogue catalogue)
        {
            Catalogue = catalogue;
            AddInformation();
            AddAccount();
            AddProductSearch();
            AddShop();
            AddPayment();
            AddTravelEnquiry();
        }

        public Catalogue Catalogue { get; }

        public static ApiError Bad(VasWebApiErrorCodeType type, int code, string message) =>
            new ApiError(HttpStatusCode.BadRequest, type, code, message);

        /// <summary>
        /// The path after /api/ is the version, then an optional language, then a route of two or
        /// three segments, then extensions (a trip date).
        /// </summary>
        public async Task Dispatch(HttpContext context, string path)
        {
            var segments = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
            string body;
            using (var reader = new StreamReader(context.Request.Body, Encoding.UTF8))
            {
                body = await reader.ReadToEndAsync();
            }

            foreach (var start in new[] { 1, 2 })
            {
                foreach (var length in new[] { 3, 2 })
                {
                    if (segments.Length < start + length ||
                        !_routes.TryGetValue(string.Join("/", segments.Skip(start).Take(length)), out var handler))
                    {
                        continue;
                    }

                    var status = HttpStatusCode.OK;
                    object answer;
                    try
                    {
                        lock (this)
                        {
                            answer = handler(new Call(this, context.Request, body, segments.Skip(start + length).ToArray()));
                        }
                    }
                    catch (ApiError error)
                    {
                        status = error.Status;
                        answer = error.Error;
                    }
                    catch (Exception exception)
                    {
                        status = HttpStatusCode.InternalServerError;
                        answer = new VasWebApiError { CodeType = VasWebApiErrorCodeType.Unexpected, Message = exception.Message };
                    }

                    context.Response.StatusCode = (int)status;
                    if (answer is byte[] pdf)
                    {
                        context.Response.ContentType = "application/pdf";
                        await context.Response.Body.WriteAsync(pdf);
                        return;
                    }

                    context.Response.ContentType = "application/json; charset=utf-8";
                    await context.Response.WriteAsync(JsonConvert.SerializeObject(answer ?? new NoContent(), Json));
                    return;
                }
            }

            context.Response.StatusCode = (int)HttpStatusCode.NotFound;
        }

        /// <summary>
        /// Static content: the catalogue's documents by path, with Last-Modified and 304 for an
        /// unchanged If-Modified-Since.
        /// </summary>
        public async Task Static(HttpContext context, string path)
        {
            byte[] content;
            lock (this)
            {
                content = StaticContent(path);
            }

            if (content == null)
            {
                context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                return;
            }

            var modified = new DateTimeOffset(Catalogue.DocumentsUpdated);
            if (context.Request.GetTypedHeaders().IfModifiedSince >= modified)
            {
                context.Response.StatusCode = (int)HttpStatusCode.NotModified;
                return;
            }

            context.Response.GetTypedHeaders().LastModified = modified;
            context.Response.ContentType = path.EndsWith(".json", StringComparison.OrdinalIgnoreCase) ? "application/json; charset=utf-8"
                : path.EndsWith(".html", StringComparison.OrdinalIgnoreCase) ? "text/html; charset=utf-8"
                : path.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? "application/pdf" : "text/plain; charset=utf-8";
            await context.Response.Body.WriteAsync(content);
        }
    }
}
