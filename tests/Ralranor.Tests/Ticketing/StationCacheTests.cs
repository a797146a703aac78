/*
 * Runs StationCache against real SQLite and key-value files in a temporary folder, with a
 * VasWebApiTestServer that answers requests with the replies queued on it. An update first asks
 * for the tariff points update date and then downloads all tariff points. The tests check the
 * stored stations, the reported states and errors, and that a second cache over the same files
 * finds the stations without a new download. Other tests cover name search with configured
 * associations and filters, parsing of means-of-transport text into flags, and Station equality
 * and hashing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.Tests.Sqlite;
using Ralranor.Tests.VasWebApi;
using Xunit;

namespace Ralranor.Tests.Ticketing
{
    /// <summary>
    /// Puts these tests in the named SQLite collection, so xUnit runs them one after another with
    /// the other classes in it.
    /// </summary>
    [Collection(SqliteCollection.Name)]
    public class StationCacheTests : IDisposable
    {
        /// <summary>
        /// Answer to the update-date request. It carries the date that is later read back as the
        /// cache's update date, and a count of 3 tariff points.
        /// </summary>
        private const string UpdateDate = "{\"TariffPointsUpdateDate\":\"2024-03-01T00:00:00\",\"TariffPointsCount\":3}";

        /// <summary>
        /// Three tariff points. TP1 and TP2 carry a station, and only TP1 has an IFOPT id. TP3 is a
        /// zone-only point of another type, so an update stores 2 stations. TP2's zone description
        /// is all digits.
        /// </summary>
        private const string Points = "[" +
            "{\"TariffPointIdent\":\"TP1\",\"Type\":3,\"Station\":{\"Ident\":\"900100\",\"Ifopt\":\"de:11000:900100\",\"Description\":\"Alexanderpl.\",\"MeansOfTransport\":\"Bus;U;S\",\"XGeo\":13.4132,\"YGeo\":52.5219},\"Tariffzone\":{\"Ident\":\"5555\",\"Description\":\"Berlin AB\"}}," +
            "{\"TariffPointIdent\":\"TP2\",\"Type\":3,\"Station\":{\"Ident\":\"900200\",\"Description\":\"Berlin Hauptbahnhof\",\"MeansOfTransport\":\"S;Fern\",\"XGeo\":13.3694,\"YGeo\":52.5250},\"Tariffzone\":{\"Ident\":\"5556\",\"Description\":\"4711\"}}," +
            "{\"TariffPointIdent\":\"TP3\",\"Type\":4,\"Tariffzone\":{\"Ident\":\"5557\",\"Description\":\"Berlin C\"}}]";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and starts
        /// with empty databases.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-stations-" + Guid.NewGuid().ToString("N"));

        public StationCacheTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // Removes the folder with both database files in it.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Both databases sit in the test's folder, so a second cache built in the same test reads
        /// what the first one stored. Only the HTTP server differs between the two.
        /// </summary>
        private StationCache Cache(VasWebApiTestServer server, StationCacheConfig config = null)
        {
            var db = new SqliteDatabase(new NullAppLog(), Path.Combine(_folder, "CacheDatabase.db3"));
            var keyValue = new KeyValueDatabase(new NullAppLog(), Path.Combine(_folder, KeyValueDatabase.KeyValueDatabaseFileName), new List<JsonConverter>());
            return new StationCache(server.CreateClient(), db, keyValue, DispatchProxy.Create<ITimeService, Stub>(), new NullAppLog(), null, config);
        }

        [Fact]
        public async Task UpdateFillsTheStationTableAndANewCacheFindsItsStationsWithoutReloading()
        {
            // Queues two answers: the update date first, then the tariff points.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, UpdateDate).Reply(HttpStatusCode.OK, Points);
            var states = new List<StationCacheUpdateState>();
            var cache = Cache(server);
            // Records each state change in the order it is raised.
            cache.UpdateStateChanged += (_, state) => states.Add(state);

            var response = await cache.UpdateAsync();

            Assert.Equal(StationCacheUpdateError.NoError, response.Error);
            // 2 of the 3 tariff points have a station.
            Assert.Equal(2, response.NewStationCacheCount);
            Assert.Equal(new[] { StationCacheUpdateState.InProgress, StationCacheUpdateState.Finished }, states);
            // The second request is the tariff points download.
            Assert.EndsWith("ProductSearch/GetAllZoneTariffPoints/1-1-1", server.Requests[1].Uri.ToString());

            // A second cache over the same files reads the table and sees the stored update date.
            var again = new VasWebApiTestServer().Reply(HttpStatusCode.OK, UpdateDate);
            // This server holds only a date answer, so a points download would find no reply.
            var reopened = Cache(again);
            Assert.Equal(new DateTime(2024, 3, 1), reopened.StationCacheInfo.UpdateDate);
            // The stored description is abbreviated as Alexanderpl. and the query contains a
            // space. The test expects exactly one match, named in full.
            var alex = Assert.Single(await reopened.GetStationsByName("alexander platz"));
            Assert.Equal("Alexanderplatz", alex.Name);
            // Bus;U;S gives the bus, metro and city train flags.
            Assert.Equal(ModeOfTransport.Bus | ModeOfTransport.Metro | ModeOfTransport.CityTrain, alex.ModeOfTransport);
            // A lookup by IFOPT id returns the very instance the name search returned.
            Assert.Same(alex, await reopened.GetStationById("de:11000:900100"));
            // The point lies next to TP2's station (about 40 m away), while Alexanderplatz is
            // about 3 km off: 0.043 degrees of longitude at latitude 52.5 is near 2.9 km. Both
            // fall within 5000 m, nearest first, and only TP2's station falls within 500 m.
            Assert.Equal(new[] { "900200", "900100" }, (await reopened.GetStationsNear(52.5249, 13.3700, 5000)).Select(s => s.Ident));
            Assert.Equal(new[] { "900200" }, (await reopened.GetStationsNear(52.5249, 13.3700, 500)).Select(s => s.Ident));

            // The stored date equals the answered one, so only the date request is made and the
            // points are not downloaded again.
            var unchanged = await reopened.UpdateAsync();
            Assert.Equal(StationCacheUpdateError.NoError, unchanged.Error);
            Assert.Single(again.Requests);
        }

        [Fact]
        public async Task NameSearchFollowsTheConfiguredAssociationsAndFilters()
        {
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, UpdateDate).Reply(HttpStatusCode.OK, Points);
            // The key Airport is tied to station id 900100, and the text Hbf to the name
            // Hauptbahnhof.
            var cache = Cache(server, new StationCacheConfig
            {
                SearchTextStationIdAssociation = new Dictionary<string, int> { ["Airport"] = 900100 },
                SearchTextStationNameAssociation = new Dictionary<string, string> { ["Hbf"] = "Hauptbahnhof" }
            });
            // Updated with isTicketingApi set. The two Berlin C searches below show that the
            // zone-only point TP3 is found only when the search sets that flag too.
            await cache.UpdateAsync(isTicketingApi: true);

            // Hbf in the query is matched as Hauptbahnhof, which picks TP2 alone.
            Assert.Equal("900200", Assert.Single(await cache.GetStationsByName("Berlin Hbf")).Ident);
            // airp, a lower-case start of the Airport key, leads to station 900100 through the id
            // association.
            Assert.Equal("900100", Assert.Single(await cache.GetStationsByName("airp")).Ident);
            // A two-letter query returns nothing, even though Berlin Hauptbahnhof starts with it.
            Assert.Empty(await cache.GetStationsByName("Be"));
            Assert.Equal(new[] { "5557" }, (await cache.GetStationsByName("Berlin C", isTicketingApi: true)).Select(s => s.Ident));
            Assert.Empty(await cache.GetStationsByName("Berlin C"));
            // With this filter on, TP2 is not returned; its zone description is the only all-digit
            // one.
            Assert.Empty(await cache.GetStationsByName("hauptbahnhof", filterWithNonNumberZoneDescription: true));
            // The IFOPT list narrows the name match. TP1 is the only point with an IFOPT id.
            Assert.Single(await cache.GetStationsByNameAndIfopt("alexanderplatz", new[] { "de:11000:900100" }));
        }

        [Theory]
        [InlineData(HttpStatusCode.RequestTimeout, StationCacheUpdateError.TimeOut)]
        [InlineData(HttpStatusCode.BadGateway, StationCacheUpdateError.ConnectionLoss)]
        public async Task FailedUpdateReportsItsErrorAndKeepsTheCache(HttpStatusCode status, StationCacheUpdateError expected)
        {
            // The date request succeeds, and the points download answers with the status of the
            // row.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK, UpdateDate).Reply(status, "{}");
            var cache = Cache(server);

            var response = await cache.UpdateAsync();

            Assert.Equal(expected, response.Error);
            // Even a failed update ends in the Finished state.
            Assert.Equal(StationCacheUpdateState.Finished, cache.CurrentState);
            // Nothing was stored, so a search finds no station.
            Assert.Empty(await cache.GetStationsByName("alexanderplatz"));
        }

        /// <summary>
        /// In the second row each of the five tokens sets one flag. In the third, T gives tram and
        /// X adds nothing. Null text gives no flags at all.
        /// </summary>
        [Theory]
        [InlineData("Bus;U;S", ModeOfTransport.Bus | ModeOfTransport.Metro | ModeOfTransport.CityTrain)]
        [InlineData("RB;RE;Regio;Fern;Fähre", ModeOfTransport.RegionalTrain | ModeOfTransport.RegionalExpress | ModeOfTransport.InterRegional | ModeOfTransport.Ice | ModeOfTransport.Ferry)]
        [InlineData("T;X", ModeOfTransport.Tram)]
        [InlineData(null, (ModeOfTransport)0)]
        public void MeansOfTransportTextIsParsedToFlags(string text, ModeOfTransport expected)
        {
            // A static parse; its second argument is null in every row.
            Assert.Equal(expected, StationCache.ParseModesOfTransport(text, null));
        }

        // The same stop read twice, e.g. once from the cache and once from a stored product.
        private static Station Alexanderplatz(Guid id)
        {
            // Only Name, Ident, Zone and UpdateDate are set; the other texts stay null.
            var station = new Station { Name = "Alexanderplatz", Ident = "900100", Zone = "5555", UpdateDate = new DateTime(2024, 3, 1) };
            // The id is set through SetId and takes part in equality, as the next test shows.
            station.SetId(id);
            return station;
        }

        [Fact]
        public void TwoStationsWithTheSameValuesAreEqual()
        {
            var id = Guid.NewGuid();

            Assert.Equal(Alexanderplatz(id), Alexanderplatz(id));
            // Same values but a different id must not be equal.
            Assert.NotEqual(Alexanderplatz(id), Alexanderplatz(Guid.NewGuid()));
        }

        [Fact]
        public void AStationWithoutOptionalTextsCanBeKeptInASet()
        {
            var id = Guid.NewGuid();

            // Two equal stations whose optional texts are null must hash without failing, and the
            // set keeps one of them.
            var set = new HashSet<Station> { Alexanderplatz(id), Alexanderplatz(id) };

            Assert.Single(set);
        }
    }
}
