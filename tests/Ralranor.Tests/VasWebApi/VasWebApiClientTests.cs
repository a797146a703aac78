/*
 * Drives the VAS web API client end to end against a scripted in-process handler and checks both
 * sides: what the client puts on the wire (method, URL, query encoding, headers, JSON body) and
 * how it turns each answer into a response object or session change. Every test first queues the
 * replies it expects, in order, then builds a client with CreateClient, makes one call and
 * inspects the recorded requests. The tests cover login and the follow-up address request,
 * error-body parsing by status code, and transport or parse failures. They also cover the retry
 * after an unauthorized answer, URL building per target system, batching of ticket
 * acknowledgements, and the key-based Service endpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Auth;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Xunit;

namespace Ralranor.Tests.VasWebApi
{
    public class VasWebApiClientTests
    {
        /// <summary>
        /// Every regular endpoint URL starts with this prefix: the server root, the version segment
        /// and the language segment that CreateClient configures.
        /// </summary>
        private const string Api = VasWebApiTestServer.Server + "/api/v1/de/";

        [Fact]
        public async Task Login_SendsCredentials_StoresSessionAndLoadsBillingAddresses()
        {
            // Two replies are queued because a successful login needs two requests: the login
            // itself returns the token, and a second request fetches the billing addresses.
            var server = new VasWebApiTestServer()
                .Reply(HttpStatusCode.OK, "{\"Token\":\"tok\"}")
                .Reply(HttpStatusCode.OK, "[{\"Ident\":\"A1\",\"City\":\"Kiel\"}]");
            var client = server.CreateClient();
            var changed = 0;
            client.SessionChanged = () => changed++;

            var result = await client.Login(new Credentials("a@b.de", "pw", null));

            Assert.True(result.Success);
            Assert.Equal(HttpMethod.Get, server.Requests[0].Method);
            Assert.Equal(Api + "Account/Login", server.Requests[0].Uri.ToString());
            // The login request carries the scheme "Base" with Base64 of email colon password.
            // AuthorizationDecoded reverses only the Base64 step, which is why the plain
            // "email:password" text can be compared.
            Assert.Equal("Base", server.Requests[0].AuthorizationScheme);
            Assert.Equal("a@b.de:pw", server.Requests[0].AuthorizationDecoded);
            // The address request is sent with the token just received. Its answer becomes
            // LoginData.Addresses, so the single entry checked below comes from the second reply,
            // not from the login answer.
            Assert.Equal(Api + "Account/Addresses?Type=BillingAddressFsv", server.Requests[1].Uri.ToString());
            Assert.Equal("tok", server.Requests[1].AuthorizationDecoded);
            Assert.Equal("tok", client.Session.LoginData.Token);
            Assert.Equal("Kiel", Assert.Single(client.Session.LoginData.Addresses).City);
            Assert.Equal("a@b.de", client.Session.Credentials.Email);
            // SessionChanged fires exactly once for the whole login, not once per request.
            Assert.Equal(1, changed);
        }

        [Fact]
        public async Task Login_WithoutTokenInAnswer_LeavesSessionEmpty()
        {
            // An answer of 200 without a Token still counts as success. However, the session stays
            // empty and no address request follows, so only one request is recorded.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, "{}");
            var client = server.CreateClient();

            var result = await client.Login(new Credentials("a@b.de", "pw", null));

            Assert.True(result.Success);
            Assert.Null(client.Session.LoginData);
            Assert.Null(client.Session.Credentials);
            Assert.Single(server.Requests);
        }

        /// <summary>
        /// For these statuses the body is parsed as a VasWebApiError. A bare JSON string becomes
        /// the Message with Code 0 and CodeType Unknown, and an object without Message leaves
        /// Message null.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.BadRequest, "{\"Code\":7,\"CodeType\":\"Shop\",\"Message\":\"bad\"}", 7, VasWebApiErrorCodeType.Shop, "bad")]
        [InlineData(HttpStatusCode.Unauthorized, "\"denied\"", 0, VasWebApiErrorCodeType.Unknown, "denied")]
        [InlineData(HttpStatusCode.InternalServerError, "{\"Code\":5,\"CodeType\":\"Account\"}", 5, VasWebApiErrorCodeType.Account, null)]
        public async Task ErrorStatus_BodyIsReadIntoVasWebApiError(HttpStatusCode status, string body, int code,
            VasWebApiErrorCodeType codeType, string message)
        {
            var server = new VasWebApiTestServer().Reply(status, body);

            var result = await server.CreateClient().CustomerStatus("a@b.de");

            Assert.False(result.Success);
            Assert.Equal(status, result.HttpStatus);
            Assert.Null(result.Content);
            Assert.Equal(code, result.Error.Code);
            Assert.Equal(codeType, result.Error.CodeType);
            Assert.Equal(message, result.Error.Message);
        }

        [Fact]
        public async Task OtherErrorStatus_GivesErrorResponseWithoutErrorBody()
        {
            // A 404 answer is not read as an error body even when it has the error shape. Error
            // and Exception both stay null, and only the status tells the caller what happened.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.NotFound, "{\"Code\":1}");

            var result = await server.CreateClient().CustomerStatus("a@b.de");

            Assert.False(result.Success);
            Assert.Equal(HttpStatusCode.NotFound, result.HttpStatus);
            Assert.Null(result.Error);
            Assert.Null(result.Exception);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task TransportOrParseFailure_GivesExceptionResponseWithoutStatus(bool transportFails)
        {
            // Both branches must end the same way: a handler that throws, or a 200 answer whose
            // body is not valid JSON, gives a response with Exception set and no HttpStatus. This
            // holds even though the server did send a status in the second case.
            var server = new VasWebApiTestServer();
            if (transportFails)
            {
                server.Reply(_ => throw new HttpRequestException("connection refused"));
            }
            else
            {
                server.Reply(HttpStatusCode.OK, "{not json");
            }

            var result = await server.CreateClient().CustomerStatus("a@b.de");

            Assert.False(result.Success);
            Assert.Null(result.HttpStatus);
            Assert.NotNull(result.Exception);
            Assert.Null(result.Content);
        }

        [Fact]
        public async Task Unauthorized_WithStoredPassword_LogsInAgainAndRepeatsWithNewToken()
        {
            // The stored password makes a silent re-login possible, and the stale token is what
            // the first request carries.
            var session = new VasWebApiSession
            {
                Credentials = new Credentials("a@b.de", "pw", null),
                LoginData = new LoginData { Token = "old" }
            };
            var loaderCalls = 0;
            // The queue holds the 401, the login answer and the repeated call. The login answer
            // already includes an Addresses list, and exactly three requests are expected, so no
            // separate address request may follow on this path.
            var server = new VasWebApiTestServer()
                .Reply(HttpStatusCode.Unauthorized)
                .Reply(HttpStatusCode.OK, "{\"Token\":\"new\",\"Addresses\":[]}")
                .Reply(HttpStatusCode.OK, "{\"CustomerNumber\":\"42\"}");
            // The counter passed as sessionLoader shows that the environment's SessionLoader runs
            // once during the re-login.
            var client = server.CreateClient(session, () => loaderCalls++);

            var result = await client.GetCustomerData();

            Assert.True(result.Success);
            Assert.Equal(3, server.Requests.Count);
            Assert.Equal("old", server.Requests[0].AuthorizationDecoded);
            Assert.Equal(Api + "Account/Login", server.Requests[1].Uri.ToString());
            Assert.Equal("new", server.Requests[2].AuthorizationDecoded);
            // The loader count proves the re-login went through the environment's SessionLoader
            // exactly once, not once per request.
            Assert.Equal(1, loaderCalls);
        }

        [Fact]
        public async Task Unauthorized_WithoutPassword_CallsUnauthorizedActionAndDoesNotLogIn()
        {
            var actionCalls = 0;
            // Without a password the client cannot log in again. It must call
            // LoginUnauthorizedAction once and hand the 401 back, after a single request.
            var session = new VasWebApiSession
            {
                Credentials = new Credentials("a@b.de", null, "t"),
                LoginUnauthorizedAction = () => { actionCalls++; return Task.CompletedTask; }
            };
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.Unauthorized);

            var result = await server.CreateClient(session).GetCustomerData();

            Assert.Equal(HttpStatusCode.Unauthorized, result.HttpStatus);
            Assert.Single(server.Requests);
            Assert.Equal(1, actionCalls);
        }

        [Fact]
        public async Task Unauthorized_WithCallerAuthentication_IsReturnedWithoutRetry()
        {
            // Even with a stored password, an Authentication passed by the caller turns off the
            // retry. The 401 comes straight back, and the one request used the caller's token
            // rather than the session.
            var session = new VasWebApiSession { Credentials = new Credentials("a@b.de", "pw", null) };
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.Unauthorized);

            var result = await server.CreateClient(session).GetCustomerData(new Authentication { Token = "given" });

            Assert.Equal(HttpStatusCode.Unauthorized, result.HttpStatus);
            Assert.Equal("given", Assert.Single(server.Requests).AuthorizationDecoded);
        }

        [Fact]
        public async Task PostBody_IsJsonWithBom_LeavesOutNulls_WritesDatesWithoutOffset()
        {
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, "[]");
            // Only some fields are set. The assertions check both the values written and the
            // absence of properties left null.
            var filters = new[]
            {
                new ProductFilterRequestModel
                {
                    PriceLevelIdentExternal = "ADULT",
                    ProductSearchDate = new DateTime(2024, 3, 5, 7, 8, 9, DateTimeKind.Utc),
                    TypedModel = new ProductFilter { GetFlatProducts = true }
                }
            };

            var result = await server.CreateClient().ProductSearchApi.FilteredProductsBundledAnonymous(filters);

            var request = Assert.Single(server.Requests);
            Assert.True(result.Success);
            Assert.Equal(HttpMethod.Post, request.Method);
            Assert.Equal(Api + "ProductSearch/FilteredProductsBundledAnonymous", request.Uri.ToString());
            Assert.Equal("application/json", request.Message.Content.Headers.ContentType.MediaType);
            // The body starts with the UTF-8 byte order mark. BodyText strips it, so the text
            // checks below are not affected.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, request.Body.Take(3).ToArray());
            // The UTC DateTime is written without a Z or any offset suffix.
            Assert.Contains("\"ProductSearchDate\":\"2024-03-05T07:08:09\"", request.BodyText);
            Assert.Contains("\"PriceLevelIdentExternal\":\"ADULT\"", request.BodyText);
            // The closing quote makes this match only a property key, so a null
            // ProductIdentExternal must be left out entirely, not written as null.
            Assert.DoesNotContain("ProductIdentExternal\"", request.BodyText);
            Assert.DoesNotContain("ProductItem", request.BodyText);
        }

        [Fact]
        public async Task GetOrder_SendsNumberAndStateByNameInQuery_WithSessionToken()
        {
            var session = new VasWebApiSession { LoginData = new LoginData { Token = "tok" } };
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, "{\"OrderNumber\":77}");

            var result = await server.CreateClient(session).GetOrder(77);

            Assert.Equal(77, result.Content.OrderNumber);
            var request = Assert.Single(server.Requests);
            Assert.Equal(HttpMethod.Get, request.Method);
            // The number goes in as orderNumber. The order state defaults to NotCanceled and is
            // sent by its enum name, not its numeric value.
            Assert.Equal(Api + "Shop/GetOrder?orderNumber=77&orderState=NotCanceled", request.Uri.ToString());
            Assert.Equal("tok", request.AuthorizationDecoded);
        }

        [Fact]
        public async Task QueryValues_AreUrlEncoded()
        {
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, "{\"CustomerExists\":true}");

            var result = await server.CreateClient().CustomerStatus("a+b c@x.de");

            Assert.True(result.Content.CustomerExists);
            // The value is form-encoded with lowercase hex: '+' becomes %2b, a space becomes '+'
            // and '@' becomes %40.
            Assert.Equal("?email=a%2bb+c%40x.de", Assert.Single(server.Requests).Uri.Query);
        }

        /// <summary>
        /// The Non-WS list changes the base address only when the target is Prod. Test and Dev keep
        /// their own server path even for a listed path. The second argument to BuildApiUrl is
        /// appended as a further path segment.
        /// </summary>
        [Theory]
        [InlineData(TargetSystem.Prod, "Shop/Orders", "http://prod/api/v1/de/Shop/Orders/5")]
        [InlineData(TargetSystem.Test, "Shop/Orders", "http://test/api/v1/de/Shop/Orders/5")]
        [InlineData(TargetSystem.Dev, "Shop/Orders", "http://dev/api/v1/de/Shop/Orders/5")]
        [InlineData(TargetSystem.Prod, "Legal/GetContent", "http://prod-nonws/api/v1/de/Legal/GetContent/5")]
        [InlineData(TargetSystem.Test, "Legal/GetContent", "http://test/api/v1/de/Legal/GetContent/5")]
        public void ApiUrl_BaseAddressComesFromTargetSystemAndNonWsList(TargetSystem target, string path, string expected)
        {
            var environment = new VasWebApiEnvironment
            {
                ServerPathProd = "http://prod",
                ServerPathTest = "http://test",
                ServerPathDev = "http://dev",
                ServerPathNonWSProd = "http://prod-nonws",
                TargetSystem = target,
                VersionId = "v1",
                LanguageId = "de"
            };
            // ServerPathsNonWS holds relative API paths. A path on this list is what switches Prod
            // to ServerPathNonWSProd.
            environment.ServerPathsNonWS.Add("Legal/GetContent");

            Assert.Equal(expected, environment.BuildApiUrl(path, "5"));
        }

        [Fact]
        public async Task AcknowledgeTicketDownloadList_DropsDuplicatesAndSendsBatchesOf80()
        {
            // Worked numbers: 170 unique ids plus a second "T3" make 171 entries. Dropping the
            // duplicate leaves 170, which splits into batches of 80, 80 and 10.
            var tickets = Enumerable.Range(0, 170).Select(i => new AcknowledgeDownloadRequestModel { ExternalTicketId = "T" + i }).ToList();
            tickets.Add(new AcknowledgeDownloadRequestModel { ExternalTicketId = "T3" });
            var session = new VasWebApiSession { LoginData = new LoginData { Token = "tok" } };
            // One OK reply per expected batch. A fourth request would find the script empty and
            // make the handler throw.
            var server = new VasWebApiTestServer()
                .Reply(HttpStatusCode.OK).Reply(HttpStatusCode.OK).Reply(HttpStatusCode.OK);

            var result = await server.CreateClient(session).AcknowledgeTicketDownloadList(
                new AcknowledgeTicketDownloadListRequest { TicketList = tickets });

            Assert.True(result.Success);
            // Each recorded body is deserialized back into the request type, giving the size of
            // every batch in send order.
            var sent = server.Requests.Select(r =>
                Newtonsoft.Json.JsonConvert.DeserializeObject<AcknowledgeTicketDownloadListRequest>(r.BodyText).TicketList.Count()).ToList();
            Assert.Equal(new[] { 80, 80, 10 }, sent);
            Assert.All(server.Requests, r => Assert.Equal(Api + "Shop/AcknowledgeTicketDownloadList", r.Uri.ToString()));
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(100, 2)]
        public async Task AcknowledgeTicketDownloadList_StopsAtFirstFailedBatch_EmptyListSendsNothing(int count, int expectedRequests)
        {
            // Zero tickets send nothing and report success. For 100 tickets the split is 80 and
            // 20: the first batch gets OK, the second gets 400, so two requests are made and the
            // overall result fails.
            var tickets = Enumerable.Range(0, count).Select(i => new AcknowledgeDownloadRequestModel { ExternalTicketId = "T" + i });
            var session = new VasWebApiSession { LoginData = new LoginData { Token = "tok" } };
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK).Reply(HttpStatusCode.BadRequest, "{\"Code\":3}");

            var result = await server.CreateClient(session).AcknowledgeTicketDownloadList(
                new AcknowledgeTicketDownloadListRequest { TicketList = tickets });

            Assert.Equal(expectedRequests, server.Requests.Count);
            Assert.Equal(count == 0, result.Success);
        }

        [Fact]
        public async Task ServiceGetOrders_UsesApiKeyHeaderNoLanguageAndUnpaddedDates()
        {
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, "[{\"OrderNumber\":1},{\"OrderNumber\":2}]");

            // A null until date is sent as "--". Dates go out as year-month-day with no zero
            // padding.
            var result = await server.CreateClient().ServiceApi.GetOrders("c@x.de", new DateTime(2024, 3, 7), null, "key-1");

            Assert.Equal(new long[] { 1, 2 }, result.Content.Select(o => o.OrderNumber));
            var request = Assert.Single(server.Requests);
            // The path has the version segment but no language segment, unlike the regular
            // endpoints.
            Assert.Equal(VasWebApiTestServer.Server + "/api/v1/Service/GetOrders", request.Uri.GetLeftPart(UriPartial.Path));
            Assert.Equal("?customerEmail=c%40x.de&from=2024-3-7&until=--", request.Uri.Query);
            // These endpoints authenticate with the key in the x-ralranor-api-key header, and no
            // Authorization header is sent at all.
            Assert.Equal("key-1", request.Header("x-ralranor-api-key"));
            Assert.Null(request.Message.Headers.Authorization);
        }

        [Fact]
        public async Task ServiceCreateEmptyCustomerNotificationsFile_IsPutWithoutBody()
        {
            // The reply is a quoted JSON string. The client keeps the raw text, quotes included,
            // rather than deserializing it.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, "\"done\"");

            var result = await server.CreateClient().ServiceApi.CreateEmptyCustomerNotificationsFile("key-1");

            Assert.Equal("\"done\"", result.Content);
            var request = Assert.Single(server.Requests);
            Assert.Equal(HttpMethod.Put, request.Method);
            // A Body of null means the PUT had no content at all, not even an empty JSON document.
            Assert.Null(request.Body);
            Assert.Equal("key-1", request.Header("x-ralranor-api-key"));
        }

        [Fact]
        public async Task TariffPoints_PostsSearchToDatedPath_AndReadsUnknownTypesTolerantly()
        {
            // Type values are read leniently. "stations" matches Stations despite the case, the
            // unknown name "Ferry" becomes Unknown, and the number 4 maps to TariffZones.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK,
                "[{\"TariffPointIdent\":\"A\",\"Type\":\"stations\"},{\"TariffPointIdent\":\"B\",\"Type\":\"Ferry\"},{\"TariffPointIdent\":\"C\",\"Type\":4}]");

            var result = await server.CreateClient().ProductSearchApi.TariffPoints(new DateTime(2024, 3, 7),
                new TariffPointSearch { SearchTerms = new[] { "Kiel" } });

            var request = Assert.Single(server.Requests);
            Assert.Equal(HttpMethod.Post, request.Method);
            // The search date becomes an unpadded path segment, and the search object is the POST
            // body.
            Assert.Equal(Api + "ProductSearch/TariffPoints/2024-3-7", request.Uri.ToString());
            // Exact equality shows that null properties of TariffPointSearch are omitted here as
            // well.
            Assert.Equal("{\"SearchTerms\":[\"Kiel\"]}", request.BodyText);
            Assert.Equal(new[] { TariffPointTypes.Stations, TariffPointTypes.Unknown, TariffPointTypes.TariffZones },
                result.Content.Select(p => p.Type));
        }

        /// <summary>
        /// A category of 0 adds no query string at all. Any other value is sent as category.
        /// </summary>
        [Theory]
        [InlineData(0, "")]
        [InlineData(3, "?category=3")]
        public async Task RelationProductsBundledAnonymous_AddsCategoryOnlyWhenSet(int category, string query)
        {
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, "[]");

            await server.CreateClient().ProductSearchApi.RelationProductsBundledAnonymous(
                new[] { new RelationRequestModel { TypedModel = new Relation { TxIdent = "x" } } }, category);

            Assert.Equal(Api + "ProductSearch/RelationProductsBundledAnonymous" + query, Assert.Single(server.Requests).Uri.ToString());
        }

        [Fact]
        public async Task StaticContent_SendsIfModifiedSince_AndNotModifiedIsReportedAsSuch()
        {
            var since = new DateTimeOffset(2024, 3, 7, 10, 0, 0, TimeSpan.Zero);
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.NotModified);

            // Static content is fetched from the server root under "static", outside the versioned
            // API prefix.
            var result = await server.CreateClient().GetStaticContent("texts/faq.json", lastModified: since);

            var request = Assert.Single(server.Requests);
            Assert.Equal(VasWebApiTestServer.Server + "/static/texts/faq.json", request.Uri.ToString());
            // The lastModified argument is sent as the If-Modified-Since header.
            Assert.Equal(since, request.Message.Headers.IfModifiedSince);
            // A 304 answer is not a success. The status is kept, so the caller can tell
            // "unchanged" apart from a failure.
            Assert.False(result.Success);
            Assert.Equal(HttpStatusCode.NotModified, result.HttpStatus);
        }
    }
}
