/*
 * End-to-end tests that run the app's real web API client, ticketing service and product service
 * against a test server started in this process. The fixture starts that server once for the whole
 * class on a port chosen by the OS. Each test builds its own client through Client or ShopService,
 * so client sessions are never shared, but server state such as customers, orders and the payment
 * switch is shared. SignedIn registers a customer with a unique email before logging in, so tests
 * can share the server without clashing, and the test that turns payments on turns them off again
 * before its asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Payment.LogPay.Utilities;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Sqlite.Database;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.Common.Services;
using Ralranor.Tests.Ticketing;
using Xunit;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;
using Sale = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Sale;
using TariffPoint = Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPoint;
using WebApiClient = Ralranor.App.Module.VasWebApi.VasWebApi;

namespace Ralranor.Tests.VasServer
{
    /// <summary>
    /// The ticket-shop web API's stand-in (stubs/VasServer), started in this process on a free
    /// loopback port, once for the tests of the class.
    /// </summary>
    public sealed class VasServerFixture : IAsyncLifetime
    {
        /// <summary>
        /// Kept so DisposeAsync can stop the server once the class's tests are done.
        /// </summary>
        private WebApplication _app;

        public string Url { get; private set; }

        public async Task InitializeAsync()
        {
            // Port 0 lets the OS pick a free port. The real address is known only after
            // StartAsync, so Url is not set until InitializeAsync has finished.
            _app = global::VasServer.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await _app.StartAsync();
            Url = _app.Urls.First();
        }

        public async Task DisposeAsync() => await _app.DisposeAsync();

        /// <summary>
        /// The stand-in's own switch for the outside payment service.
        /// </summary>
        public async Task AcceptPayments(bool pay)
        {
            // The flag is server-wide and stays in effect for every later call until it is set
            // again. EnsureSuccessStatusCode makes a refused switch fail the test at once.
            using var client = new HttpClient();
            (await client.PostAsync($"{Url}/standin/payment?pay={pay}", null)).EnsureSuccessStatusCode();
        }
    }

    /// <summary>
    /// As a class fixture, one server instance is shared by every test in this class.
    /// </summary>
    public class VasServerTests : IClassFixture<VasServerFixture>
    {
        /// <summary>
        /// Always reports a good connection, so the ticketing service never treats its calls as
        /// offline.
        /// </summary>
        private sealed class Online : IConnectivityChecker
        {
            public Task<ConnectivityError> CheckConnectionAsync() => Task.FromResult(ConnectivityError.GoodConnection);
        }

        private readonly VasServerFixture _server;

        public VasServerTests(VasServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// The web API as the app builds it (its environment, a session, WebApiAccess), pointed at
        /// the stand-in.
        /// </summary>
        private AppParts Client()
        {
            // The Prod target is chosen with both of its paths set to the test server, so web
            // service calls and static content requests both reach it.
            var environment = new VasWebApiEnvironment
            {
                TargetSystem = TargetSystem.Prod,
                LanguageId = "de-De",
                VersionId = "v0.1",
                ServerPathProd = _server.Url,
                ServerPathNonWSProd = _server.Url,
                UseNonWSForStaticContent = true
            };
            // No logging, a new HttpClient for each request, and client id and version headers
            // added as the app would send them.
            var access = new WebApiAccess<VasWebApiError>(new NullAppLog(), new WebApiAccessConfig
            {
                HttpClientProvider = () => new HttpClient(),
                CustomHeaders = new Dictionary<string, string> { { WebApiAccessConfig.HEADER_CLIENT_ID, "tests" }, { WebApiAccessConfig.HEADER_CLIENT_VERSION, "1.0" } }
            });
            // Each client gets its own new session.
            return new AppParts(new WebApiClient(environment, new VasWebApiSession(), access));
        }

        private sealed class AppParts
        {
            public AppParts(WebApiClient api)
            {
                Api = api;
                // The time service reads through the same web API.
                var time = new TimeService(api);
                // The app's bundled product presentation, which names the catalogue's tariff and products.
                var xml = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "raw", "resources_productpresentation.xml"));
                // Reads the presentation from the test output directory. Collaborators these tests
                // never reach are given as null, and the database is a proxy.
                var productService = new ProductService(api, null, DispatchProxy.Create<IExtendedDatabase, Stub>(), new NullAppLog(), time,
                    new ProductServiceConfig(false, false, false, 0, false) { GetTicketHolderConfig = () => new TicketHolderConfig() },
                    new ProductPresentationContentProvider { ProvideContents = () => xml });
                // Login goes through the same web API and time service; the Online checker keeps
                // every call online.
                Service = new TicketingService(new NullAppLog(), api, null, null, new CommonLoginStrategy(api, time, null), null, null, null,
                    productService, time, new Online(), new TicketingServiceConfig(), null);
            }

            public WebApiClient Api { get; }

            public TicketingService Service { get; }
        }

        /// <summary>
        /// A new Guid in "N" format, 32 hex digits, makes each email unique, so signups on the
        /// shared server never collide.
        /// </summary>
        private static SignupInformation NewCustomer() => new SignupInformation
        {
            Email = $"kunde-{Guid.NewGuid():N}@example.org",
            Password = "Fahrkarte2024",
            FirstName = "Anna",
            LastName = "Berg",
            Gender = Gender.Female
        };

        /// <summary>
        /// Signup and login are both asserted, so a failing step stops the test here. The returned
        /// session's Token is the authentication used by later calls.
        /// </summary>
        private async Task<(AppParts Client, ISession Session)> SignedIn()
        {
            var client = Client();
            var customer = NewCustomer();
            Assert.True((await client.Service.SignUp(customer)).Success);
            var login = await client.Service.Login(new Credentials { Email = customer.Email, Password = customer.Password });
            Assert.True(login.Success);
            return (client, login.Content);
        }

        /// <summary>
        /// The app's product service over the bundled presentation, against the stand-in.
        /// </summary>
        private CommonProductService ShopService()
        {
            var api = Client().Api;
            var presentation = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "raw", "resources_productpresentation.xml"));
            // Takes the single constructor that accepts IVasWebApi; Single throws if there are
            // none or several. Each parameter is filled by its type: the API, a time service, a
            // default config, an Answering proxy for any other interface, and null for everything
            // else.
            var ctor = typeof(CommonProductService).GetConstructors().Single(c => c.GetParameters().Any(p => p.ParameterType == typeof(IVasWebApi)));
            return (CommonProductService)ctor.Invoke(ctor.GetParameters().Select(p =>
                p.ParameterType == typeof(IVasWebApi) ? api
                : p.ParameterType == typeof(ITimeService) ? new TimeService(api)
                : p.ParameterType == typeof(ProductServiceConfig) ? new ProductServiceConfig(false, false, false, 0, false)
                : p.ParameterType.IsInterface ? Answering(p.ParameterType, presentation) : null).ToArray());
        }

        private static object Answering(Type type, byte[] presentation)
        {
            // DispatchProxy creates the instance without constructor arguments, so the
            // presentation is set on it afterwards.
            var proxy = DispatchProxy.Create(type, typeof(CommonProductServiceTests.Answering));
            ((CommonProductServiceTests.Answering)proxy).Presentation = presentation;
            return proxy;
        }

        // Browse the shop. The shop's product search finds every product class of the presentation, at each of its fare areas.
        [Fact]
        public async Task ShopSearch_FindsEveryProductClassOfThePresentation_AtEachOfItsAreas()
        {
            var service = ShopService();
            var tariff = service.ProductPresentation.Tariffs.Single();

            var found = await service.LoadFilteredProductsFromWebApiWithResult();

            Assert.True(found.Success);
            // Both sides are sorted, so order does not matter. Only the expected side is made
            // distinct, so a product found twice fails the test.
            Assert.Equal(tariff.Products.Select(p => $"{p.GattungId}/{p.PriceLevelId}").Distinct().OrderBy(p => p),
                found.Products.Where(p => p.Pv == tariff.Id).Select(p => $"{p.IdentExternal}/{p.Price.PriceLevelIdent}").OrderBy(p => p));
        }

        // Configure a product. Between two stations the single ticket costs the price of the fare area holding both.
        [Fact]
        public async Task ProductDialog_PricesTheRelationBetweenTwoStations_AtTheAreaHoldingBoth()
        {
            var service = ShopService();
            // The tariff version valid now, which both price queries and the catalogue lookup use.
            var version = service.GetPossibleTariffVersion("VBB", DateTime.Now);

            // Picks the single set of product groups between the two stations that contains the
            // single-trip group.
            var relation = (await service.GetAllAvailableProductGroups(new Station { Ident = "9000101" }, new Station { Ident = "9000305" }))
                .Single(g => g.Item2.Any(t => t.productGroupType.Id == "SINGLE_TRIP_TICKETS"));

            // Price level "57" is expected to cost 3.90 for this relation. Level "55" is expected
            // to yield 0, which is what the test expects for a level that does not hold both
            // stations.
            Assert.Equal(3.90m, await service.CalculatePrice("001-01", "57", "VBB", version, null, relation.pricedProducts));
            Assert.Equal(0m, await service.CalculatePrice("001-01", "55", "VBB", version, null, relation.pricedProducts));
        }

        // Configure a product. A fare area chosen before the stations stays the chosen area once both stations are chosen.
        [Fact]
        public async Task ProductDialog_KeepsTheChosenArea_WhenBothStationsAreChosen()
        {
            var service = ShopService();
            var version = service.GetPossibleTariffVersion("VBB", DateTime.Now);
            var group = service.ProductPresentation.Tariffs.Single().ProductGroups.Single(g => g.Id == "SINGLE_TRIP_TICKETS");
            var area = new ProductParameterApp(ParamOnScreenTypeType.PriceLevel, 1, null, null);
            // The possible area values come from the service itself, so the selected level is one
            // of its own objects.
            area.PossibleValues = (await service.CreateParameterValuesList(group, area, "VBB", version)).ToList();
            var abc = area.PossibleValues.OfType<PriceLevelParameter>().Single(p => p.Id == "57");
            // The selection is marked as the user's own choice before the stations are added.
            abc.UserSelection = true;
            area.SelectedValue = abc;
            var item = new ProductItem("SINGLE_TRIP_TICKETS", null, null) { TariffId = "VBB", TariffVersion = version, GattungId = "001-01", PriceLevelId = "57" };
            item.AddParameter(area);
            item.AddParameter(new ProductParameterApp(ParamOnScreenTypeType.Start, 2, null, null) { SelectedValue = new StartParameter(null) { Station = new Station { Ident = "9000101" } } });
            item.AddParameter(new ProductParameterApp(ParamOnScreenTypeType.Dest, 3, null, null) { SelectedValue = new DestParameter(null) { Station = new Station { Ident = "9000305" } } });

            // Sets the relation now that both stations are chosen.
            await service.SetRelationContainer(item, group, "VBB", version);

            var chosen = (PriceLevelParameter)item.GetParameter(ParamOnScreenTypeType.PriceLevel);
            // Both the id and the user flag must survive; the test expects the user's area to stay
            // chosen rather than a different one.
            Assert.Equal(("57", true), (chosen.Id, chosen.UserSelection));
        }

        // Buy a ticket. Billing answers not paid until the test switches it; then the order is paid and its ticket active.
        [Fact]
        public async Task Order_StaysUnpaidUntilThePaymentServicePays_ThenItsTicketIsActive()
        {
            var (client, session) = await SignedIn();
            var api = client.Api;
            var relation = new Relation { From = new TariffPoint { TariffPointIdent = "9000101" }, To = new TariffPoint { TariffPointIdent = "9000203" } };
            // The catalogue is queried anonymously; the test picks the product with ident "001-01"
            // at price level "55".
            var product = (await api.ProductSearchApi.RelationProductsAnonymous(DateTime.Today, relation)).Content
                .Single(p => p.IdentExternal == "001-01" && p.Price.PriceLevelIdent == "55");
            var invoice = new VASInvoicePaymentProvider(api);

            // Each call places a new order with the server-assigned number and pays it by invoice.
            // It returns that number and whether the pay result reported success.
            async Task<(long Number, bool Paid)> Buy()
            {
                var order = new Order { NumberOfProducts = 1, TotalAmount = product.Price.Amount, Sales = new[] { new Sale { Product = product, TotalAmount = product.Price.Amount, Departure = DateTime.Now } } };
                order.OrderNumber = (await api.PlaceOrder(order, null)).Content.OrderNumber;
                var paid = await invoice.Pay(new PaymentProviderPayModel { Order = order, PayMethod = new VasWebApiPayMethod { Ident = "invoice" } });
                return (order.OrderNumber, paid.Success);
            }

            // The first purchase happens while the switch is off. The switch is turned off again
            // before any assert, so a failed assert cannot leave it on for other tests.
            var unpaid = await Buy();
            await _server.AcceptPayments(true);
            var paid = await Buy();
            await _server.AcceptPayments(false);

            Assert.False(unpaid.Paid);
            // The unpaid order is expected to have no online tickets.
            Assert.Empty((await api.GetOrder(unpaid.Number)).Content.Sales.Single().OnlineTickets);
            Assert.True(paid.Paid);
            // Asks for the signed-in customer's orders with active tickets; only the paid order
            // should appear.
            var active = (await client.Service.OrdersWithActiveTickets(auth: new Authentication { Token = session.Token })).Content.ToList();
            var order = Assert.Single(active);
            Assert.Equal(paid.Number.ToString(), order.Id);
            // The paid order's total is expected to be 3.20.
            Assert.Equal(3.20m, order.TotalPrice);
            Assert.Single(order.Sales.Single().Entitlements);
        }

        /// <summary>
        /// The in-app web view as far as the registration reads it: it loads the page and ends
        /// where the page sends it.
        /// </summary>
        private sealed class WebView : IWebViewTask
        {
            /// <summary>
            /// The registration reads only OpenUrl, so these members return null.
            /// </summary>
            public Action<string> UrlSchemeHitAction => null;
            public string RedirectSuccessfullScheme => null;
            public string RedirectErrorScheme => null;
            public string RedirectCancelScheme => null;
            public Task<WebViewResult> OpenWebContent(string htmlContent, Ralranor.Api.Core.Contracts.ITextResource browserTitle, List<string> urlList) => null;

            public async Task<WebViewResult> OpenUrl(string url, Ralranor.Api.Core.Contracts.ITextResource browserTitle, List<string> urlList, bool externalBrowser)
            {
                // Redirects are disabled so that the Location of the first response, which is
                // where the page sends the customer, becomes the result. Without a redirect the
                // result's URL is null.
                using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
                return new WebViewResult((await client.GetAsync(url)).Headers.Location?.OriginalString);
            }
        }

        // Register a pay method. The payment service's page confirms nothing and sends the
        // customer back to the app's cancel address, so the registration ends in the app's failure.
        [Fact]
        public async Task CardRegistration_EndsInTheAppsFailure_AsThePaymentServiceConfirmsNothing()
        {
            var (client, session) = await SignedIn();
            // Registration ends in success or failure depending on which of these two app
            // addresses the page sends the customer to.
            var helper = new LogPayRegisterPayMethodHelperApp(client.Api, new WebView(), new LogPayTextConfiguration(), "app://registered", "app://cancelled");

            // The cardholder names, the session token as authentication, and a default
            // cancellation token.
            var result = await helper.RegisterCreditCardViaWebView(new LogPayCreditCardExternalParameters { Firstname = "Anna", Lastname = "Berg" },
                new Authentication { Token = session.Token }, default);

            // The registration is expected to fail with PaymentAuthorizationFailed.
            Assert.Equal((false, RegisterPayMethodError.PaymentAuthorizationFailed), (result.Success, result.Error));
        }
    }
}
