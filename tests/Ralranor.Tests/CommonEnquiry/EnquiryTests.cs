/*
 * Tests the enquiry module's services and screens, wired by CommonEnquiryInitialization, with the
 * module's own code doing the storage and web work. Start builds a new container on each call. Its
 * key-value database file sits in a temporary folder unique to the test instance, and its web API
 * client is pointed at VasServerFixture's URL; every other host service is a stub in StubApp.
 * Every Start within one test opens the same file, so a second Start reads what the first wrote;
 * the tests check persistence this way. Dispose deletes the folder. Belonging to the Sqlite
 * collection keeps these tests from running in parallel with others of that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.FavouriteService;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Enquiry.Settings;
using Ralranor.App.Common.Enquiry.TravelEnquiryHelper;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.Sqlite;
using Ralranor.Tests.Ticketing;
using Ralranor.Tests.VasServer;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Xunit;

namespace Ralranor.Tests.CommonEnquiry
{
    /// <summary>
    /// The enquiry's services and screens as CommonEnquiryInitialization registers them, over the
    /// key-value database and the app's web API client; the host's other services answer as stubs.
    /// </summary>
    [Collection(SqliteCollection.Name)]
    public class EnquiryTests : IClassFixture<VasServerFixture>, IDisposable
    {
        /// <summary>The app context as the container hands it to the enquiry config: Resolve goes to the host.</summary>
        public class Resolver : DispatchProxy
        {
            /// <summary>
            /// Every call on the IAppContext proxy is treated as a generic resolve: the call's
            /// first generic argument is fetched from the host. A non-generic call would fail on
            /// the index.
            /// </summary>
            internal StubApp Host;
            protected override object Invoke(MethodInfo method, object[] args) => Host.GetService(method.GetGenericArguments()[0]);
        }

        /// <summary>
        /// The time every ITimeService stub answers; the expected times and request times in the
        /// tests are derived from it.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2024, 6, 3, 8, 7, 0);
        private readonly VasServerFixture _server;
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own folder and
        /// database.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-enquiry-" + Guid.NewGuid().ToString("N"));

        public EnquiryTests(VasServerFixture server) => _server = server;

        public void Dispose()
        {
            // Deleted recursively, database file included; a test that never called Start has no
            // folder to delete.
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        private StubApp Start()
        {
            Directory.CreateDirectory(_folder);
            // No JSON converters are added; entries are stored in the serializer's default form.
            var db = new KeyValueDatabase(new NullAppLog(), Path.Combine(_folder, KeyValueDatabase.KeyValueDatabaseFileName), new List<JsonConverter>());
            var host = new StubApp();
            host.Stub<ITimeService>().Answers["get_CurrentServerTime"] = _ => Now;
            // Both server paths point at the fixture, so the web API's requests reach it.
            var environment = new VasWebApiEnvironment { TargetSystem = TargetSystem.Prod, LanguageId = "de-De", VersionId = "v0.1", ServerPathProd = _server.Url, ServerPathNonWSProd = _server.Url };
            var access = new WebApiAccess<VasWebApiError>(new NullAppLog(), new WebApiAccessConfig
            {
                HttpClientProvider = () => new HttpClient(),
                CustomHeaders = new Dictionary<string, string>()
            });

            var services = new ServiceCollection();
            // The module's registrations come first. The test's own registrations follow, and for
            // a single service the container resolves the last one registered.
            CommonEnquiryInitialization.Initialize(services);
            services.AddSingleton<ICoreApp>(host);
            services.AddSingleton<IKeyValueDatabase>(db);
            services.AddSingleton<IVasWebApi>(new App.Module.VasWebApi.VasWebApi(environment, new VasWebApiSession(), access));
            services.AddSingleton<ICommonEnquiryInitializationConfig, DefaultCommonEnquiryInitializationConfig>();
            services.AddSingleton(new StationMonitorDetailViewModelConfig());
            var context = DispatchProxy.Create<IAppContext, Resolver>();
            ((Resolver)(object)context).Host = host;
            services.AddSingleton(context);
            // Each listed service is registered as the host's own stub object; later answers set
            // through host.Stub reach the instance the container hands out.
            foreach (var type in new[] { typeof(ITimeService), typeof(IFeatureFlags), typeof(IResourcesCacheService), typeof(ILocationProvider), typeof(IPlatformService), typeof(App.Common.Utilities.IMobileNetworkConnectionCheck) })
                services.AddSingleton(type, host.Stub(type));
            // CheckConnection invokes the delegate passed as its first argument, so work guarded
            // by a connection check runs as if the device were online.
            host.Stub<App.Common.Utilities.IMobileNetworkConnectionCheck>().Answers["CheckConnection"] = args => ((Delegate)args[0]).DynamicInvoke();
            // A connection row loads its tickets as it is built; without a product presentation they make no group.
            host.Stub<App.Common.Services.ICommonProductService>().Answers["CreateProductPresentationGroups"] = _ => new List<(App.Module.PurchaseConfiguration.ProductPresentationGroup, List<App.Module.VasWebApi.Models.ProductSearch.PricedProduct>)>();
            // The provider is set last, after every registration and stub answer in Start.
            host.Provider = services.BuildServiceProvider();
            return host;
        }

        /// <summary>
        /// Every stop has the same coordinate; stops differ only by the ident under "Default" and
        /// by name.
        /// </summary>
        private static TravelPoint Stop(string ident, string name) => new TravelPoint(TypedLocationTypeEnum.Stop)
        {
            Name = name,
            Id = new Dictionary<string, string> { ["Default"] = ident },
            Geo = new Coordinate(10.13, 54.31, null)
        };

        /// <summary>
        /// Every relation shares From, To and an arrival request at Now; only the vias differ.
        /// </summary>
        private static TravelEnquirySavedConnectionModel Relation(params TravelPoint[] vias) => new TravelEnquirySavedConnectionModel
        {
            From = Stop("S1", "Hauptbahnhof"),
            To = Stop("S4", "Hafen Nord"),
            ViaList = vias.ToList(),
            RequestParams = new RequestParams { RequestedTime = Now, StopEventType = StopEventTypeEnum.Arrival }
        };

        // Rule: a searched location is kept once, newest first, at most 15; the station monitor's searches are kept apart.
        [Fact]
        public async Task SearchHistory_KeepsEachLocationOnceNewestFirst_AtMost15_ApartFromTheStationMonitor()
        {
            var app = Start();
            var history = app.GetService<ITravelEnquirySearchHistoryService>();
            // Sixteen distinct stops exceed the limit of 15, so Halt 1, the oldest, is dropped.
            for (var i = 1; i <= 16; i++) await history.AddLastSearchTermAsync(Stop("S" + i, "Halt " + i));
            // Adding S5 again moves it to the front instead of adding a second entry, which gives
            // the order Halt 5, Halt 16, Halt 15.
            var list = await history.AddLastSearchTermAsync(Stop("S5", "Halt 5"));

            Assert.Equal(15, list.Select(l => l.Name).Distinct().Count());
            Assert.Equal(new[] { "Halt 5", "Halt 16", "Halt 15" }, list.Take(3).Select(l => l.Name));
            Assert.DoesNotContain(list, l => l.Name == "Halt 1");
            // The delete names S16 with another name and still succeeds, so entries are matched by
            // ident.
            Assert.True(await history.DeleteSearchTerm(Stop("S16", "other name")));
            // A fresh Start reads the file: 15 entries less the deleted one leaves 14.
            Assert.Equal(14, (await Start().GetService<ITravelEnquirySearchHistoryService>().LoadLastSearchesAsync()).Count);
            Assert.Empty(await app.GetService<IStationMonitorSearchHistoryService>().LoadLastSearchesAsync());
        }

        // Rule: one history entry per relation, vias in any order, kept with its search settings.
        [Fact]
        public async Task ConnectionHistory_OneEntryPerRelationAndVias_WithItsRequestParams()
        {
            var history = Start().GetService<ITravelEnquiryConnectionHistoryService>();
            var (x, y) = (Stop("S2", "Rathaus"), Stop("S3", "Nordpark"));
            await history.AddToHistoryAsync(Relation(x, y));
            await history.AddToHistoryAsync(Relation(x));
            // Adding (y, x) replaces the (x, y) entry, since vias count in any order; the list
            // becomes (y, x) first, then (x).
            await history.AddToHistoryAsync(Relation(y, x));

            var saved = await Start().GetService<ITravelEnquiryConnectionHistoryService>().LoadHistoryAsync();
            // Newest first: two vias, then one.
            Assert.Equal(new[] { 2, 1 }, saved.Select(c => c.ViaList.Count));
            Assert.Equal(("Hauptbahnhof", "Hafen Nord", Now, StopEventTypeEnum.Arrival),
                (saved[0].From.Name, saved[0].To.Name, saved[0].RequestParams.RequestedTime, saved[0].RequestParams.StopEventType));
            Assert.True(await history.DeleteHistoryEntry(Relation(x)));
            // A relation with no vias was never added, so deleting it fails.
            Assert.False(await history.DeleteHistoryEntry(Relation()));
        }

        // Rule: a relation or a station is a favourite once; deleting goes by the favourite's id.
        [Fact]
        public async Task Favourites_AreKeptOncePerRelationOrStation_AndDeletedById()
        {
            var app = Start();
            var connections = app.GetService<IFavouriteConnectionsService>();
            var (x, y) = (Stop("S2", "Rathaus"), Stop("S3", "Nordpark"));
            Assert.Equal(FavouriteServiceResult.Success, await connections.AddToFavourite(Relation(x, y)));
            // The same vias in the other order count as the same relation.
            Assert.Equal(FavouriteServiceResult.AlreadyExists, await connections.AddToFavourite(Relation(y, x)));
            Assert.Equal(FavouriteServiceResult.Success, await connections.AddToFavourite(Relation(x)));

            var (found, stored) = await connections.CheckIfItemIsAlreadyFavourite(Relation(y, x));
            Assert.True(found);
            // The copy carries only the Id, which is enough to delete the favourite.
            var copy = new App.Common.Enquiry.Database.KeyValueEntries.FavouriteConnectionDatabaseEntry { Id = stored.Id };
            Assert.Equal(FavouriteServiceResult.Success, await connections.DeleteFavouriteItem(copy));
            // The same Id a second time finds nothing and gives UnknownError.
            Assert.Equal(FavouriteServiceResult.UnknownError, await connections.DeleteFavouriteItem(copy));
            // Only Relation(x) remains, read back through a new container.
            Assert.Single(await Start().GetService<IFavouriteConnectionsService>().GetFavouriteItems());

            var stations = app.GetService<IFavouriteStationMonitorService>();
            Assert.Equal(FavouriteServiceResult.Success, await stations.AddToFavourite(new StationMonitorModel { Station = x, RequestParams = new RequestParams() }));
            // Same ident S2 under another name and request time: the station counts as already
            // favourite.
            Assert.Equal(FavouriteServiceResult.AlreadyExists, await stations.AddToFavourite(new StationMonitorModel { Station = Stop("S2", "Rathaus Nord"), RequestParams = new RequestParams { RequestedTime = Now } }));
        }

        // The connection search shows the stand-in's trips between the chosen points after the server's time.
        [Fact]
        public async Task ConnectionSearch_ShowsTheTripsBetweenTheChosenPointsAfterTheServerTime()
        {
            var app = Start();
            var presented = new List<object>();
            // Captures each presented dialog's view model; the search should present exactly one.
            app.Stub<IPresenter>().Answers["PresentDialogAsync"] = args => { presented.Add(args[0]); return Task.FromResult<IPresentation>(null); };
            var vm = app.GetService<IDefaultEnquiryViewModel>();
            await vm.SetStartingPointAsync(Stop("S4", "Hafen Nord"));
            // After the swap, Hafen Nord becomes the destination, and the next call sets
            // Hauptbahnhof as the start.
            await vm.SwapStartAndDestinationPoint.Execute();
            await vm.SetStartingPointAsync(Stop("S1", "Hauptbahnhof"));
            await vm.SearchCommand.Execute();

            var connections = Assert.IsAssignableFrom<IBaseConnectionsViewModel>(Assert.Single(presented)).ConnectionsInit;
            // Tram 1 leaves Hauptbahnhof every 20 minutes and reaches Hafen Nord 15 minutes later.
            Assert.Equal(new[] { "Hauptbahnhof 08:20 Hafen Nord 08:35", "Hauptbahnhof 08:40 Hafen Nord 08:55" },
                connections.Take(2).Select(c => $"{c.Connection.Start.Name} {c.Connection.Start.Departure.Scheduled:HH:mm} {c.Connection.Destination.Name} {c.Connection.Destination.Arrival.Scheduled:HH:mm}"));
        }

        // Connection details. A transfer of an hour or more shows all its minutes; the closed details offer to be shown.
        [Fact]
        public void ConnectionDetails_ShowTheWholeTransferWait_AndOfferToShowClosedDetails()
        {
            // Leg(h1, h2) builds a tram leg that leaves at hour h1 and arrives at hour h2 of the
            // day of Now.
            var converter = Start().GetService<ITravelEnquiryHelper>().Converter;
            Section Leg(int departureHour, int arrivalHour) => new Section
            {
                Start = new TravelPoint(Stop("S1", "Hauptbahnhof")) { Departure = new EventTime { Scheduled = Now.Date.AddHours(departureHour) } },
                Destination = new TravelPoint(Stop("S4", "Hafen Nord")) { Arrival = new EventTime { Scheduled = Now.Date.AddHours(arrivalHour) } },
                Course = new Transport { Type = MoTTypeEnum.Tram }
            };
            var (first, second) = (Leg(9, 10), Leg(11, 12));
            // The second leg leaves at 11:05 and the first arrives at 10:00, so the transfer wait
            // is 65 minutes, shown as "65" and not folded into hours.
            second.Start.Departure.Scheduled = second.Start.Departure.Scheduled.Value.AddMinutes(5);

            var model = converter.SectionToSectionModel(first, new Connection { Sections = new List<Section> { first, second } });

            Assert.Equal("65", model.DestinationPointScheduledWaitingTimeString);
            // Same compares references, so the details text must be that exact text object.
            Assert.Same(App.Module.Ticketing.Text.ENQUIRY_SHOW_DETAILS, model.DetailsButtonString);
        }

        // Connection details. After a track change the track the train now uses is shown.
        [Fact]
        public void TrackName_IsTheChangedTrack()
        {
            var naming = Start().GetService<ITravelEnquiryHelper>().Naming;
            // A set Track wins over TrackPlanned; without one, the planned track is shown.
            Assert.Equal("B", naming.GetTrackName(new EventTime { TrackPlanned = "A", Track = "B" }));
            Assert.Equal("A", naming.GetTrackName(new EventTime { TrackPlanned = "A" }));
        }

        // Connection details. The requested time's line shows the arrival for an arrival request.
        [Fact]
        public void RequestTime_OfAnArrivalRequest_ShowsTheArrival()
        {
            var app = Start();
            var leg = new Section
            {
                Start = new TravelPoint(Stop("S1", "Hauptbahnhof")) { Departure = new EventTime { Scheduled = Now.Date.AddHours(9) } },
                Destination = new TravelPoint(Stop("S4", "Hafen Nord")) { Arrival = new EventTime { Scheduled = Now.Date.AddHours(9).AddMinutes(40) } },
                Course = new Transport { Type = MoTTypeEnum.Tram }
            };
            var trip = new ConnectionsWithProductRequestsResult { Connection = new Connection { Start = leg.Start, Destination = leg.Destination, Sections = new List<Section> { leg } } };
            // The connection row is built by the module's own helper from one tram leg from 09:00
            // to 09:40.
            var row = new CommonEnquiryProductRequestHelper(app).GetConnectionModels(new[] { trip }).Single();
            var naming = app.GetService<ITravelEnquiryHelper>().Naming;

            // A departure request shows the start's departure time, 09:00, and an arrival request
            // shows the destination's arrival time, 09:40.
            Assert.EndsWith(" 09:00", naming.GetConnectionRequestDateTimeStringWithdDay(row, new RequestParams { StopEventType = StopEventTypeEnum.Departure }));
            Assert.EndsWith(" 09:40", naming.GetConnectionRequestDateTimeStringWithdDay(row, new RequestParams { StopEventType = StopEventTypeEnum.Arrival }));
        }

        // Connection details. A walk, which has no course, shows no notice sign when its own
        // notices are of another kind.
        [Fact]
        public void SectionInformation_OfAWalkWithoutMatchingNotices_IsNone()
        {
            var information = Start().GetService<ITravelEnquiryHelper>().InformationHelper;
            var walk = new Section { Information = new List<TravelInformation> { new TravelInformation { Type = InformationType.Warning, Content = "Lift out of order" } } };

            // No types are ignored here; the result rests on the walk having no course and on its
            // warning's type.
            Assert.False(information.CheckSectionForInformation(walk, information.GetImportantInformationTypes(), null));
        }

        // Connection details. A type one check ignores is still looked for by the next check.
        [Fact]
        public void SectionInformation_IgnoredTypes_AreOnlyIgnoredForThatCheck()
        {
            var information = Start().GetService<ITravelEnquiryHelper>().InformationHelper;
            var section = new Section
            {
                Information = new List<TravelInformation> { new TravelInformation { Type = InformationType.Warning, Content = "Lift out of order" } },
                Course = new Transport { Type = MoTTypeEnum.Tram }
            };

            // With Warning ignored, the section's only notice is skipped and the check finds
            // nothing.
            Assert.False(information.CheckSectionForInformation(section, information.GetNormalInformationTypes(), new List<InformationType> { InformationType.Warning }));
            // The next check, with no ignore list, finds the warning again, so the ignore list is
            // not remembered between calls.
            Assert.True(information.CheckSectionForInformation(section, information.GetNormalInformationTypes(), null));
        }

        // Editing an alert that repeats on Saturdays and updating it unchanged keeps Saturdays.
        [Fact]
        public async Task EditAlert_StartsWithItsStoredWeekdays_AndKeepsThem()
        {
            var app = Start();
            // GetResource answers with its key, so texts resolve to their keys.
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0];
            // A stub service whose Calls record each call's name and arguments.
            var subscriptions = Stub.Create<IConnectionSubscriptionService>(out var subscriptionsStub);
            var stored = new ConnectionSubscriptionModel
            {
                Id = "A1", StartName = "Hauptbahnhof", DestinationName = "Hafen Nord", DepartureTime = Now.AddHours(1), ArrivalTime = Now.AddHours(1).AddMinutes(15),
                CheckBeforeDepartureInMinutes = 30, NotifyWhenMiniumDelayInMinutes = 10, WeekDays = new List<DayOfWeek> { DayOfWeek.Saturday }
            };
            var alert = new AddOrEditSubscriptionViewModel(app, subscriptions);
            alert.Setup(new SubscriptionDisplayModel(app, stored, new SubscriptionDisplayConfig()));

            // The screen has a single styled button, and its command saves the alert.
            await alert.MenuItems.OfType<StyledButtonMenuItem>().Single().ButtonCommand.Execute();

            // The model passed to the single AddSubscription call is the one checked.
            var saved = (ConnectionSubscriptionModel)subscriptionsStub.Calls.Single(c => c.Name == "AddSubscription").Args[0];
            // The saved alert keeps the stored Id and its 30-minute check before departure.
            Assert.Equal(("A1", 30), (saved.Id, saved.CheckBeforeDepartureInMinutes));
            Assert.Equal(new[] { DayOfWeek.Saturday }, saved.WeekDays);
        }

        /// <summary>Runs posted work at once and keeps what it throws, as a UI thread would report it.</summary>
        private sealed class InlineContext : SynchronizationContext
        {
            public readonly List<Exception> Errors = new List<Exception>();
            public override void Post(SendOrPostCallback d, object state)
            {
                // Work posted to this context runs at once on the posting thread; an exception is
                // stored instead of thrown, so the test can assert that none occurred.
                try { d(state); } catch (Exception e) { Errors.Add(e); }
            }
        }

        // A connection row whose ticket fetch fails shows that no tickets are offered and stops
        // its loading indicator.
        [Fact]
        public void ConnectionRow_WhoseTicketFetchFails_ShowsNoTickets_AndStopsLoading()
        {
            var app = Start();
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0];
            var access = Stub.Create<IWebApiAccess<VasWebApiError>>(out var accessStub);
            // Every request through this access fails with an HttpRequestException, standing for a
            // network failure.
            accessStub.Answers["Request"] = _ => Task.FromException<WebApiResponse<List<PricedProduct>, VasWebApiError>>(new HttpRequestException("network unreachable"));
            // The host now hands out a web API over the failing access in place of the one
            // registered in Start.
            app.Services[typeof(IVasWebApi)] = new App.Module.VasWebApi.VasWebApi(new VasWebApiEnvironment { TargetSystem = TargetSystem.Prod, VersionId = "v0.1", ServerPathProd = _server.Url }, new VasWebApiSession(), access);
            var leg = new Section
            {
                Start = new TravelPoint(Stop("S1", "Hauptbahnhof")) { Departure = new EventTime { Scheduled = Now.AddHours(1) } },
                Destination = new TravelPoint(Stop("S4", "Hafen Nord")) { Arrival = new EventTime { Scheduled = Now.AddHours(1).AddMinutes(15) } },
                Course = new Transport { Type = MoTTypeEnum.Tram }
            };
            // One product request makes the row start a ticket fetch while it is built.
            var trip = new ConnectionsWithProductRequestsResult
            {
                Connection = new Connection { Start = leg.Start, Destination = leg.Destination, Sections = new List<Section> { leg } },
                ProductRequests = new List<GetRelationalProductsRequestModel> { new GetRelationalProductsRequestModel() }
            };

            var context = new InlineContext();
            var previous = SynchronizationContext.Current;
            // The inline context is installed only while the row is built; the finally restores
            // the previous one, so later code on this thread is unaffected.
            SynchronizationContext.SetSynchronizationContext(context);
            ConnectionModel row;
            try { row = new CommonEnquiryProductRequestHelper(app).GetConnectionModels(new[] { trip }).Single(); }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }

            // The failed fetch must not surface as an error through the context.
            Assert.Empty(context.Errors);
            // The row shows the no-tickets text key and hides its loading indicator.
            Assert.Equal((App.Module.Ticketing.Text.NO_TICKETS_AVAILABLE.Key, VisibilityState.Hidden), (row.BuyTicketsText, row.LoadProductsLoadingIndicatorVisibility));
        }

        // The station monitor asks the web API for the station's events at the server's time and keeps the station in its history.
        [Fact]
        public async Task StationMonitor_AsksForTheStationAtTheServerTime_AndKeepsItInTheHistory()
        {
            var app = Start();
            var presented = new List<object>();
            app.Stub<IPresenter>().Answers["PresentDialogAsync"] = args => { presented.Add(args[0]); return Task.FromResult<IPresentation>(null); };
            var vm = app.GetService<IBaseStationMonitorViewModel>();
            // The chosen entry was requested three days before Now; the monitor is expected to ask
            // at the server's time instead.
            var earlier = new StationMonitorModel { Station = Stop("S2", "Rathaus"), RequestParams = new RequestParams { RequestedTime = Now.AddDays(-3) } };

            // Selecting a station from the list of earlier ones opens its detail screen, captured
            // in presented.
            await vm.SelectLastStation.Execute(earlier);

            var detail = Assert.IsAssignableFrom<IBaseStationMonitorDetailViewModel>(Assert.Single(presented));
            // Rathaus: the first departure after 08:07 is the tram at 08:21; the screen asks for 20.
            Assert.Equal((20, "08:21"), (detail.StationEvents.Count(), detail.StationEvents.First().Time));
            var saved = Assert.Single(await app.GetService<IStationMonitorStationHistoryService>().LoadHistoryAsync());
            // The history keeps the station with the server time Now, not the entry's earlier
            // request time.
            Assert.Equal(("Rathaus", Now), (saved.Station.Name, saved.RequestParams.RequestedTime));
        }
    }
}
