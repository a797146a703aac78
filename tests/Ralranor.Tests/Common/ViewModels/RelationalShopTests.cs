/*
 * Drives RelationalTicketShopViewModel and a legal-document view model over the real
 * CommonProductService and ProductDisplayViewModel, with the web API, resources and ticketing
 * service stubbed through StubApp. Make builds any class through its single constructor from given
 * objects and the app's services, so the shop, the product service and the dialogs all meet the
 * same stubs. The shop fixture serves a one-product presentation and answers every zone search by
 * echoing the terms. It also prices the one relation product and records each relation requested,
 * so tests can check which zones were searched and in which direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Xunit;

namespace Ralranor.Tests.Common.ViewModels
{
    public class RelationalShopTests
    {
        /// <summary>The program's class built as the container would: the given objects, else the app's services.</summary>
        private static object Make(StubApp app, Type type, params object[] given)
        {
            var ctor = type.GetConstructors().Single();
            // For each parameter, the first given object of a fitting type wins, then the app
            // itself, which is appended last so given objects take priority, and only then a
            // service looked up by the parameter type.
            return ctor.Invoke(ctor.GetParameters().Select(p => given.Append(app).FirstOrDefault(p.ParameterType.IsInstanceOfType) ?? app.GetService(p.ParameterType)).ToArray());
        }

        /// <summary>
        /// One default group pointing at group PG of tariff T1, whose only product P1 is gattung EF
        /// at level ERW with validity 90m; the group shows only the price level.
        /// </summary>
        private const string Presentation =
            "<ProductPresentation><Groups><Group Pos=\"1\" Type=\"Default\"><ProductGroupRefs><ProductGroupRef TariffId=\"T1\" Pos=\"1\">PG</ProductGroupRef></ProductGroupRefs></Group></Groups>" +
            "<Tariffs><Tariff Id=\"T1\" Version=\"2024-01-01T00:00:00\"><Parameters><Validities><Validity Id=\"90m\"/></Validities>" +
            "<PriceLevels><PriceLevel Id=\"ERW\" MatchType=\"SingleMatch\"/></PriceLevels><Gattungen><Gattung Id=\"EF\"/></Gattungen></Parameters>" +
            "<Products><PricedProduct Id=\"P1\" GattungId=\"EF\" PriceLevelId=\"ERW\" ValidityId=\"90m\"/></Products>" +
            "<ProductGroups><ProductGroup Id=\"PG\"><Title>single</Title><AssignedProductRefs><ProductRef pricedProductId=\"P1\"/></AssignedProductRefs><ParametersOnScreen>" +
            "<ParamOnScreen Type=\"PriceLevel\" Pos=\"1\"><Title>p</Title></ParamOnScreen></ParametersOnScreen></ProductGroup></ProductGroups></Tariff></Tariffs></ProductPresentation>";

        /// <summary>
        /// Start and destination zones, told apart by their idents Z1 and Z3.
        /// </summary>
        private static readonly TariffZone Inner = new TariffZone { Ident = "Z1", Name = "Innenstadt" }, Outer = new TariffZone { Ident = "Z3", Name = "Umland" };

        /// <summary>
        /// The shop over the program's product service and product dialog; the web API finds each
        /// search term as a zone, answers a single ticket at 4.10 and keeps each relation asked for.
        /// </summary>
        private static RelationalTicketShopViewModel Shop(List<Relation> asked)
        {
            var app = new StubApp();
            // Server time is pinned so tariff selection does not depend on the day the test runs.
            app.Stub<ITimeService>().Answers["get_CurrentServerTime"] = _ => new DateTime(2024, 5, 10);
            app.Stub<IResourcesCacheService>().Answers["GetProductPresentation"] = _ => Encoding.UTF8.GetBytes(Presentation);
            // The web API hands out the app's search stub, so the answers below apply.
            app.Stub<IVasWebApi>().Answers["get_ProductSearchApi"] = _ => app.GetService<IProductSearchApi>();
            // args[1] is the search; each term comes back as a tariff point whose zone ident is
            // the term itself, so Z1 and Z3 resolve to zones Z1 and Z3.
            app.Stub<IProductSearchApi>().Answers["TariffPoints"] = args => Task.FromResult(WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>.CreateSuccessResponse(
                null, null, "", HttpStatusCode.OK, ((TariffPointSearch)args[1]).SearchTerms.Select(t => new TariffPoint { TariffPointIdent = t, Tariffzone = new TariffPointElement { Ident = t } }).ToList()));
            // Records the relation asked for and answers one product: gattung EF in tariff T1 at
            // level ERW for 4.10, matching P1 of the presentation.
            app.Stub<IProductSearchApi>().Answers["RelationProductsAnonymous"] = args =>
            {
                asked.Add((Relation)args[1]);
                return Task.FromResult(WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>.CreateSuccessResponse(null, null, "", HttpStatusCode.OK,
                    new List<PricedProduct> { new PricedProduct { IdentExternal = "EF", Pv = "T1", Tariffversion = new DateTime(2024, 1, 1), Price = new Price { PriceLevelIdent = "ERW", Amount = 4.10m } } }));
            };
            var service = (CommonProductService)Make(app, typeof(CommonProductService), new DordalioProductServiceExtension(), new ProductServiceConfig(false, false, false, 0, false));
            // Registered so later Make calls and lookups get this same instance.
            app.Services[typeof(ICommonProductService)] = service;
            // Each request for a product dialog builds a new ProductDisplayViewModel over this
            // service.
            app.Provider = new ServiceCollection().AddTransient(_ => (IProductDisplayViewModel)Make(app, typeof(ProductDisplayViewModel), service)).BuildServiceProvider();
            return (RelationalTicketShopViewModel)Make(app, typeof(RelationalTicketShopViewModel), service);
        }

        // Shown with a chosen relation, the shop searches the products priced for its zones and
        // lists them as product dialogs holding those prices.
        [Fact]
        public async Task Shop_ListsTheProductsPricedForTheChosenZones()
        {
            var asked = new List<Relation>();
            var shop = Shop(asked);
            // Only the last two arguments, the zones, are set.
            shop.InitializeTariffPoints(null, null, Inner, Outer);

            await shop.NotifyPresentationCompletedAsync();

            // Exactly one relation was searched, from the start zone to the destination zone.
            Assert.Equal(("Z1", "Z3"), (asked.Single().From.Tariffzone.Ident, asked.Single().To.Tariffzone.Ident));
            var product = Assert.Single(shop.AvailableProducts.Cast<IProductDisplayViewModel>());
            // The dialog carries the web price of 4.10.
            Assert.Equal(4.10m, product.ProductItem.Price);
        }

        // Rule: swapping exchanges start and destination and searches the turned relation anew.
        [Fact]
        public async Task Swap_TurnsTheRelationAndSearchesAgain()
        {
            var asked = new List<Relation>();
            var shop = Shop(asked);
            shop.InitializeTariffPoints(null, null, Inner, Outer);

            // The swap triggers the only search; asked holds a single relation, so setting the
            // zones alone did not search.
            await shop.SwapStartingAndDestinationStationCommand.Execute();

            Assert.Equal((Outer, Inner), (shop.StartZone, shop.DestinationZone));
            Assert.Equal(("Z3", "Z1"), (asked.Single().From.Tariffzone.Ident, asked.Single().To.Tariffzone.Ident));
            Assert.Single(shop.AvailableProducts.Cast<IProductDisplayViewModel>());
        }

        // The map screens' privacy link shows the map provider's own privacy document.
        [Fact]
        public async Task MapPrivacyPolicy_ShowsTheMapProvidersDocument()
        {
            var app = new StubApp();
            // Resources answer with their own key.
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0];
            // A concrete class registered as a service and built from the app's stubs.
            app.Services[typeof(UserTrackerDataBaseHelper)] = Make(app, typeof(UserTrackerDataBaseHelper));
            var asked = new List<string>();
            var document = Encoding.UTF8.GetBytes("<h1>Karten</h1>");
            // The served content: the document bytes and a last-modified time.
            app.Stub<IContent>().Answers["get_Data"] = _ => document;
            app.Stub<IContent>().Answers["get_LastModified"] = _ => (DateTimeOffset?)new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.Zero);
            // A successful content result that holds that content.
            app.Stub<IResult<IContent, ContentError>>().Answers["get_Success"] = _ => true;
            app.Stub<IResult<IContent, ContentError>>().Answers["get_Content"] = _ => app.GetService<IContent>();
            // args[1] is the key of the document asked for; it is recorded, and every request gets
            // the same result.
            app.Stub<ITicketingServiceApp>().Answers["GetContent"] = args =>
            {
                asked.Add((string)args[1]);
                return Task.FromResult(app.GetService<IResult<IContent, ContentError>>());
            };
            var vm = (GoogleMapsPrivacyPolicyLegalViewModel)Make(app, typeof(GoogleMapsPrivacyPolicyLegalViewModel));

            await vm.NotifyPresentationCompletedAsync();

            // The first request names the map provider's privacy document.
            Assert.Equal("DSE_GOOGLE_MAPS", asked.First());
            // The view model exposes the served bytes unchanged and files them as a privacy
            // policy.
            Assert.Equal(document, vm.Data);
            Assert.Equal(LegalDocument.PrivacyPolicy, vm.LegalDocument);
        }
    }
}
