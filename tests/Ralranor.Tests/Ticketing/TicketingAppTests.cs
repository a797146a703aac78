/*
 * Checks the app-side ticketing service, its stored session and user, resources and the invoice
 * flag on payments. The service runs against a real sqlite key-value database in a per-test temp
 * folder and a local web API test server that answers with canned replies and records requests.
 * StartApp builds TicketingServiceApp the way the app start does, with a CommonSessionLoader over
 * the same database. A session written with StoreSession before StartApp therefore makes the app
 * start signed in, and a second StartApp on the same database shows what was persisted. Rejection
 * tests check that the server saw no request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Database.KeyValueEntries;
using Ralranor.App.Module.TicketingApp.JsonConverter;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.TicketingApp.Strategy;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.Tests.Sqlite;
using Ralranor.Tests.VasWebApi;
using Xunit;
using Address = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Address;
using AddressType = Ralranor.App.Module.Ticketing.Contracts.User.AddressType;
using Credentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;
using IAddress = Ralranor.App.Module.Ticketing.Contracts.User.IAddress;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;
using CommonSessionLoader = Ralranor.App.Module.TicketingApp.Strategy.CommonSessionLoader;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;

namespace Ralranor.Tests.Ticketing
{
    /// <summary>
    /// Rules of Ralranor.App.Module.TicketingApp (the app's ticketing service, its stored session and user, resources and the
    /// invoice setting on payments). The key-value store is the real sqlite one, so these run in
    /// the Sqlite collection.
    /// </summary>
    [Collection(SqliteCollection.Name)]
    public class TicketingAppTests : IDisposable
    {
        /// <summary>
        /// Server time is the local clock with no offset, and the mismatch hook and update do
        /// nothing, so anything compared against server time sees the same clock the test used to
        /// build the reply's expiration.
        /// </summary>
        private sealed class ClockTimeService : ITimeService
        {
            public DateTime LastServerTime => DateTime.Now;
            public DateTime CurrentServerTime => DateTime.Now;
            public Action TimeMismatch { get; set; }
            public Task UpdateTimeDifferenceAsync() => Task.CompletedTask;
            public TimeSpan? Offset => null;
            public void SetToSpecificDate(DateTime? date) { }
        }

        /// <summary>
        /// Connectivity answers whatever State holds; a test changes State after StartApp to put
        /// the app offline for the call under test.
        /// </summary>
        private sealed class FixedConnectivity : IConnectivityChecker
        {
            public ConnectivityError State = ConnectivityError.GoodConnection;
            public Task<ConnectivityError> CheckConnectionAsync() => Task.FromResult(State);
        }

        /// <summary>
        /// Lets a test call MakePayment of AppCommonPayMethodsStrategy with a stubbed settings
        /// helper and LogPay provider; the pay method lookup is overridden to return an empty list.
        /// </summary>
        private sealed class InvoicePayMethods : AppCommonPayMethodsStrategy
        {
            public InvoicePayMethods(ISettingsHelperApp settings, ILogPayPaymentProvider logPay) : base(settings, logPay: logPay)
            {
            }

            public override Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForPayment() =>
                Task.FromResult<IEnumerable<PayMethodMapping>>(new PayMethodMapping[0]);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GUID-named temp
        /// folder, and the database or resource file of one test is not seen by another.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-app-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Tests set the server's answer with Reply before acting, and read Requests to show that a
        /// rule rejected the input before any call went out.
        /// </summary>
        private readonly VasWebApiTestServer _server = new VasWebApiTestServer();
        private readonly FixedConnectivity _connectivity = new FixedConnectivity();

        public void Dispose()
        {
            // The folder exists only if the test opened a database or wrote a file, hence the
            // check; the delete is recursive because the database file sits inside it.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private KeyValueDatabase OpenDb()
        {
            // The folder has to exist before the database file is placed in it. Every call within
            // one test opens the same file, which is how a second StartApp sees what the first one
            // stored.
            Directory.CreateDirectory(_folder);
            return new KeyValueDatabase(new NullAppLog(), Path.Combine(_folder, KeyValueDatabase.KeyValueDatabaseFileName),
                new List<JsonConverter>());
        }

        /// <summary>
        /// The app's ticketing service as the start builds it, loading the stored session. The web
        /// API points at the local development backend (the test server).
        /// </summary>
        private TicketingServiceApp StartApp(IKeyValueDatabase db, IUserStorage userStorage = null)
        {
            // The client reaches the test server through the local-machine server path; the target
            // system is set to Ralranor, which the login test later expects back as the session's
            // background system.
            var webApi = _server.CreateClient();
            webApi.Environment.ServerPathDevLocalMachine = VasWebApiTestServer.Server;
            webApi.Environment.TargetSystem = TargetSystem.Ralranor;
            var time = new ClockTimeService();
            // Strategies and services these tests never reach are passed as null. The session
            // loader reads the same database, so a stored session is already in app.Session when
            // the constructor returns.
            return new TicketingServiceApp(
                WebViewTask: null,
                SessionLoader: new CommonSessionLoader(db, null),
                AppLogger: new NullAppLog(),
                WebApi: webApi,
                KeyValueDatabase: db,
                TariffPointStrategy: null,
                LoginStrategy: new CommonLoginStrategy(webApi, time, db),
                LogoutStrategy: null,
                CustomerDataStrategy: new AppCommonCustomerDataStrategy(webApi),
                PayMethodsStrategy: null,
                ProductService: null,
                TimeService: time,
                ConnectivityChecker: _connectivity,
                TicketingServiceConfig: new TicketingServiceConfig(),
                OrderStrategy: null,
                UserStorage: userStorage);
        }

        private static Address NewAddress(string id, AddressType type, string street) =>
            new Address { Id = id, AddressType = type, Firstname = "Anna", Lastname = "Berg", Street = street, City = "Kiel" };

        /// <summary>
        /// Writes a signed-in session under the key the app loads at start, so it has to run before
        /// StartApp. The stored password is "old", which the password change test depends on.
        /// </summary>
        private static void StoreSession(IKeyValueDatabase db, bool pseudonymous = false, params IAddress[] addresses)
        {
            db.SetValue(TicketingServiceApp.SessionDbKey, SessionDatabaseEntry.FromSession(new Session
            {
                Credentials = new Credentials { Email = "a@b.de", Password = "old" },
                Token = "tok",
                IsPseudonymous = pseudonymous,
                BackgroundSystemType = BackgroundSystemType.Ralranor,
                User = new User
                {
                    FirstName = "Anna",
                    LastName = "Berg",
                    Addresses = new ReadOnlyCollection<IAddress>(addresses.ToList())
                }
            }));
        }

        // Log in, with or without a user storage, and find the session again at the next start of the app.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task Login_StoresTheSession_AndTheNextStartRestoresIt(bool withUserStorage)
        {
            var db = OpenDb();
            var app = StartApp(db, withUserStorage ? new UserStorage(null, db) : null);
            // The canned login reply carries a token that expires an hour from now, one address
            // and the customer's names, but no password.
            _server.Reply(HttpStatusCode.OK,
                "{\"Token\":\"tok\",\"ExpirationDate\":\"" + DateTime.Now.AddHours(1).ToString("s") + "\"," +
                "\"Addresses\":[{\"Ident\":\"A1\",\"Type\":65,\"City\":\"Kiel\"}],\"Customer\":{\"EMail\":\"a@b.de\",\"Firstname\":\"Anna\",\"Lastname\":\"Berg\"}}");

            var login = await app.Login(new Credentials { Email = "a@b.de", Password = "pw" });

            Assert.True(login.Success);
            // The result's content is the very object the app now holds as its session.
            Assert.Same(login.Content, app.Session);
            // A fresh app on the same database, without user storage, has to rebuild the whole
            // session from what the login stored. The password "pw" can only come from the
            // credentials passed to Login, since the reply has none.
            var restarted = StartApp(db).Session;
            Assert.Equal("tok", restarted.Token);
            Assert.Equal("a@b.de", restarted.Credentials.Email);
            Assert.Equal("pw", restarted.Credentials.Password);
            Assert.Equal("Berg", restarted.User.LastName);
            Assert.Equal("Kiel", Assert.Single(restarted.User.Addresses).City);
            Assert.Equal(BackgroundSystemType.Ralranor, restarted.BackgroundSystemType);
        }

        [Fact]
        public async Task AddressChanges_AnExistingOrAnUnknownAddress_AreRejectedWithoutARequest()
        {
            var db = OpenDb();
            // The stored session holds one invoice address with id 1. Creating id 9 with the same
            // type and street is still refused as an existing address, so the match is not made by
            // id alone. Editing id 2, which isn't stored, is refused as not found.
            StoreSession(db, false, NewAddress("1", AddressType.Invoice, "Hafenstraße"));
            var app = StartApp(db);

            var create = await app.CreateAddress(NewAddress("9", AddressType.Invoice, "Hafenstraße"));
            var edit = await app.EditAddress(NewAddress("2", AddressType.Invoice, "Bahnhofstraße"));

            Assert.Equal(CreateAddressError.AlreadyExistingAddress, create.SpecificError);
            Assert.Equal(EditAddressError.NotFound, edit.SpecificError);
            Assert.Empty(_server.Requests);
        }

        [Fact]
        public async Task ChangePassword_WithAWrongOldPassword_IsRejectedWithoutARequest()
        {
            var db = OpenDb();
            StoreSession(db);
            var app = StartApp(db);

            // StoreSession saved the password "old", so a different old password fails locally: no
            // request is sent and the session keeps its password.
            var result = await app.ChangePassword("wrong", "new");

            Assert.False(result.Success);
            Assert.Equal(ChangeCredentialsError.OldPasswordInvalid, result.SpecificError);
            Assert.Empty(_server.Requests);
            Assert.Equal("old", app.Session.Credentials.Password);
        }

        // The wallet and shop refresh their cached data.
        [Theory]
        [InlineData(ConnectivityError.NoConnection, true, CommonError.Connection)]
        [InlineData(ConnectivityError.GoodConnection, false, CommonError.NoCredentials)]
        public async Task RefreshCache_OfflineOrPayMethodsWithoutCredentials_FailsBeforeReloading(ConnectivityError connection,
            bool signedIn, CommonError expected)
        {
            // Row one is signed in but offline, so the connectivity check fails first. Row two is
            // online but has no session, so pay methods, which need credentials, fail. The flags
            // ask for pay methods and tariff points in one call.
            var db = OpenDb();
            if (signedIn)
            {
                StoreSession(db);
            }
            var app = StartApp(db);
            _connectivity.State = connection;

            var result = await app.RefreshCache(LibraryDataType.PayMethods | LibraryDataType.TariffPoints);

            Assert.False(result.Success);
            Assert.Equal(expected, result.CommonError);
        }

        [Theory]
        [InlineData(10, 0)]
        [InlineData(120, 1)]
        public async Task UpdateUserData_WithinAMinuteOfTheLastFetch_SendsNoRequest(int secondsAgo, int requests)
        {
            var db = OpenDb();
            StoreSession(db);
            // The last customer data fetch is stored under this key as if it happened the given
            // seconds ago, and the server answers with an error. A sent request therefore shows up
            // both in Requests and as a failed result: 10 seconds ago gives success with no
            // request, and 120 seconds gives one request and failure.
            db.SetValue("CustomerDataLastTime", new CustomerDataUpdateInfoDatabaseEntry { LastTime = DateTime.Now.AddSeconds(-secondsAgo) });
            var app = StartApp(db);
            _server.Reply(HttpStatusCode.InternalServerError);

            var result = await app.UpdateUserData();

            Assert.Equal(requests == 0, result.Success);
            Assert.Equal(requests, _server.Requests.Count);
        }

        // A pseudonymous purchase fills the traveller from the user kept on the device.
        [Fact]
        public async Task UserStorage_PseudonymousSession_ReadsTheUserKeptOnTheDevice()
        {
            var db = OpenDb();
            StoreSession(db, pseudonymous: true);
            // UserStorage finds the app through ICoreApp.GetService, while the app is built with
            // that storage. The stub's answer reads the local app when called rather than when
            // created, so assigning it afterwards closes the cycle.
            TicketingServiceApp app = null;
            var coreApp = Stub.Create<ICoreApp>(out var services);
            services.Answers[nameof(ICoreApp.GetService)] = _ => app;
            var storage = new UserStorage(coreApp, db);
            app = StartApp(db, storage);

            // The saved pseudonymous user has to come back with its names, birth date and single
            // address.
            await storage.SavePseudonymousUser(new User
            {
                FirstName = "Ola",
                LastName = "Nordmann",
                BirthDate = new DateTime(1990, 1, 2),
                Addresses = new ReadOnlyCollection<IAddress>(new List<IAddress> { NewAddress("7", AddressType.Invoice, "Storgata") })
            });
            var user = await storage.GetUserAsync();

            Assert.Equal("Ola", user.FirstName);
            Assert.Equal(new DateTime(1990, 1, 2), user.BirthDate);
            Assert.Equal("Storgata", Assert.Single(user.Addresses).Street);
        }

        // Paying an order asks the settings whether an invoice is sent.
        [Theory]
        [InlineData(true, 2)]
        [InlineData(false, 1)]
        public async Task MakePayment_PassesTheInvoiceSettingToTheProvider(bool sendInvoice, int products)
        {
            // The settings stub decides the invoice flag, and the LogPay stub records each call so
            // the payment model it received can be inspected.
            var settings = Stub.Create<ISettingsHelperApp>(out var settingsStub);
            settingsStub.Answers[nameof(ISettingsHelperApp.ShouldSendInvoice)] = _ => Task.FromResult(sendInvoice);
            var logPay = Stub.Create<ILogPayPaymentProvider>(out var provider);
            var order = new Order { NumberOfProducts = products };

            await new InvoicePayMethods(settings, logPay).MakePayment(order,
                new VasWebApiPayMethod { ChargeCardType = ChargeCardTypeEnum.Visa, PayMethodMode = PayMethodModeEnum.Card });

            // Exactly one call reaches the provider, and that call is Pay. Its model carries the
            // invoice flag, MultipleProducts set only when there is more than one product, and the
            // same order instance.
            var pay = Assert.Single(provider.Calls);
            Assert.Equal(nameof(IPaymentProvider.Pay), pay.Name);
            var model = (IPaymentProviderPayModel)pay.Args[0];
            Assert.Equal(sendInvoice, model.SendInvoice);
            Assert.Equal(products > 1, model.MultipleProducts);
            Assert.Same(order, model.Order);
        }

        // Texts of the app come from the resources file.
        [Fact]
        public async Task Resources_FromFile_TariffTextsMatchOnlyTheirTariff()
        {
            Directory.CreateDirectory(_folder);
            var file = Path.Combine(_folder, "resources.json");
            // Two resources share the id Fare: one without Info, the general text, and one whose
            // Info names tariff T1.
            File.WriteAllText(file, "{\"Resources\":[{\"Id\":\"Fare\",\"Content\":\"general\"},{\"Id\":\"Fare\",\"Info\":\"T1\",\"Content\":\"tariff one\"}]}");
            // The second path names a file that is never written, so loading has to complete
            // without it.
            var resources = new UniversalResourcesCacheService(LanguageId.en, file, Path.Combine(_folder, "missing.xml"));

            await resources.LoadResources();

            // The plain lookup gives the general text. A tariff lookup gives only its own tariff's
            // text, with no fallback to the general one for T2. With no product presentation in
            // the file, none is returned.
            Assert.Equal("general", resources.GetResource("Fare"));
            Assert.Equal("tariff one", resources.GetTariffResource("Fare", "T1"));
            Assert.Null(resources.GetTariffResource("Fare", "T2"));
            Assert.Null(resources.GetProductPresentation());
        }

        [Theory]
        [InlineData(LanguageId.Norwegian, ContentLanguageId.Norwegian)]
        [InlineData(LanguageId.en, ContentLanguageId.en)]
        [InlineData(LanguageId.de, ContentLanguageId.NotSet)]
        public void FromLanguage_OnlyNorwegianAndEnglishHaveContent(LanguageId language, ContentLanguageId expected)
        {
            // Only Norwegian and English map to a content language; German yields NotSet.
            Assert.Equal(expected, BaseResourcesCacheService.FromLanguage(language));
        }

        // Stored products keep their texts; only the key is written.
        [Fact]
        public void TextResources_AreStoredByKey_AndReadBackFromTheCache()
        {
            var cache = new TextResourcesCache();
            var coreApp = Stub.Create<ICoreApp>(out var services);
            services.Answers[nameof(ICoreApp.GetService)] = _ => cache;
            var settings = new JsonSerializerSettings { Converters = { new TextEnumConverter(coreApp) } };

            // Serialising writes only the key, so tariff id T1 is lost. Reading resolves the key
            // through the cache that GetService returns, and the object read back is the one the
            // cache holds for Fare.
            var json = JsonConvert.SerializeObject(new[] { (ITextResource)new TextResourceApp("Fare", "T1") }, settings);
            var back = JsonConvert.DeserializeObject<ITextResource[]>(json, settings).Single();

            Assert.Equal("[\"Fare\"]", json);
            Assert.Equal("Fare", back.Key);
            Assert.Null(back.TariffId);
            Assert.Same(back, cache.GetResource("Fare"));
        }
    }
}
