/*
 * Tests shared utilities: birth-date arithmetic against the server clock, the stored ticket-holder
 * history and favourites, view-model lookup by interface, adding sold tickets to the wallet, the
 * ticket history after a sign-out, and the barcode of a refunded ticket. Tests that persist data
 * share one KeyValueDatabase per test instance. It is created lazily in a fresh temporary folder
 * that Dispose removes. The other tests wire real services to StubApp stubs answered by member
 * name, and some change an answer mid-test to see what happens after a failure or a clock change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Tests.Sqlite;
using Ralranor.Tests.Ticketing;
using Xunit;
using ITicketItemHelper = Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper;
using WalletItem = Ralranor.App.Module.TicketingApp.WalletItem;

namespace Ralranor.Tests.Common.Utilities
{
    /// <summary>
    /// Puts the tests that use the SQLite key-value database into one xUnit collection, so they
    /// never run in parallel with each other.
    /// </summary>
    [Collection(SqliteCollection.Name)]
    public class CommonUtilitiesTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, since xUnit creates a new instance for every test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-common-" + Guid.NewGuid().ToString("N"));
        private KeyValueDatabase _db;

        /// <summary>
        /// Creates the folder on every call but opens the database only once, so every helper in a
        /// test reads and writes the same store.
        /// </summary>
        private KeyValueDatabase Db()
        {
            Directory.CreateDirectory(_folder);
            return _db ??= new KeyValueDatabase(new NullAppLog(), Path.Combine(_folder, KeyValueDatabase.KeyValueDatabaseFileName), new List<JsonConverter>());
        }

        public void Dispose()
        {
            // Removes the database file with its folder; tests that never opened the database have
            // no folder, hence the check.
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        [Fact]
        public void BirthDateCountsWholeYearsInServerTimeAndRejectsNoneOrAgesFrom150()
        {
            // The clock is pinned so ages do not depend on when the test runs.
            var time = new TimeService(null);
            time.SetToSpecificDate(new DateTime(2024, 6, 9, 12, 0, 0));

            // Born 24 calendar years back but one day after the pinned day, the birthday has not
            // come yet, so the age is 23; born on the pinned day itself, it is 24.
            Assert.Equal(23, new DateTime(2000, 6, 10).CalculateAge(time));
            Assert.Equal(24, new DateTime(2000, 6, 9).CalculateAge(time));
            // 150 years back plus one day means age 149 and is accepted; exactly 150 years back is
            // rejected, and so is a missing date.
            Assert.True(((DateTime?)new DateTime(1874, 6, 10)).ValidateBirthDate(time));
            Assert.False(((DateTime?)new DateTime(1874, 6, 9)).ValidateBirthDate(time));
            Assert.False(((DateTime?)null).ValidateBirthDate(time));
        }

        [Fact]
        public async Task TicketHolderHistoryKeepsEachHolderOnceNewestFirst()
        {
            var helper = new TicketHolderHelper(null, Db());
            var anna = new TicketHolder { FirstName = "Anna", LastName = "Berg", BirthDate = new DateTime(1990, 1, 2) };
            var ben = new TicketHolder { FirstName = "Ben", LastName = "Kurz", BirthDate = new DateTime(1985, 3, 4) };

            await helper.AddTicketHolder(new TicketHolderMenuItem(null, anna));
            await helper.AddTicketHolder(new TicketHolderMenuItem(null, ben));
            // A copy of Anna, not the same instance, so recognising the repeat must compare the
            // holders' values.
            var afterRepeat = await helper.AddTicketHolder(new TicketHolderMenuItem(null, new TicketHolder(anna)));

            // Anna moves to the front instead of being listed twice, leaving Anna, Ben.
            Assert.Equal(new[] { "Anna", "Ben" }, afterRepeat.Select(h => h.TicketHolder.FirstName));
            // A second helper over the same database loads the same order, so the list is
            // persisted and not just held in memory.
            Assert.Equal(new[] { "Anna", "Ben" }, (await new TicketHolderHelper(null, Db()).LoadAllTicketHolderAsync()).Select(h => h.TicketHolder.FirstName));

            // Deleting through a copy of Ben succeeds; deleting Ben again finds nothing and
            // returns false.
            Assert.True(await helper.DeleteTicketHolder(new TicketHolder(ben)));
            Assert.False(await helper.DeleteTicketHolder(ben));
            Assert.Equal(new[] { "Anna" }, (await helper.LoadAllTicketHolderAsync()).Select(h => h.TicketHolder.FirstName));
        }

        [Fact]
        public async Task AFavouriteIsStoredOnceAndComesBackWithItsProduct()
        {
            // The product service is a DispatchProxy over the Stub class; the favourites
            // themselves go to the shared database.
            var service = new FavouriteTicketService(null, Db(), DispatchProxy.Create<IProductService, Stub>());
            var product = new ProductItem("group-1", null, null) { GattungId = "G7", PriceLevelId = "P2", TariffId = "T1", Price = 2.5m };

            Assert.Equal(FavouriteTicketServiceResult.Successfull, await service.AddToFavouriteTicketsAsync(product));
            var sameInNewerTariff = new ProductItem("group-1", null, null) { GattungId = "G7", PriceLevelId = "P2", TariffId = "T2" };
            // Same group, gattung and price level under tariff T2 counts as the stored favourite,
            // so the tariff is not part of a favourite's identity.
            Assert.Equal(FavouriteTicketServiceResult.AlreadyExists, await service.AddToFavouriteTicketsAsync(sameInNewerTariff));

            // Item2 of the single pair is the stored favourite; it keeps the price 2.5 it was
            // added with.
            var stored = Assert.Single(await service.GetFavouriteTicketsAsync()).Item2;
            Assert.Equal(("group-1", "G7", "P2", 2.5m), (stored.ProductItem.ProductGroupId, stored.ProductItem.GattungId, stored.ProductItem.PriceLevelId, stored.ProductItem.Price));

            Assert.Equal(FavouriteTicketServiceResult.Successfull, await service.DeleteFavouriteTicketAsync(stored));
            Assert.Empty(await service.GetFavouriteTicketsAsync());
        }

        // Links: the main screen's tab is found by the interface its callers name, so a link's station reaches the shop.
        [Fact]
        public void ATabIsFoundByTheInterfaceItImplements()
        {
            // The lookup must return this very instance, not simply the first tab.
            var shop = DispatchProxy.Create<ITicketShopViewModel, Stub>();
            var tabs = new IViewModel[] { DispatchProxy.Create<IWalletViewModel, Stub>(), shop };

            Assert.Same(shop, tabs.GetViewModel<ITicketShopViewModel>());
        }

        // Each ticket of a sale goes to the wallet with its own place in the sale (the history
        // shows "(1/2)" and "(2/2)", the price on the first); an add whose store fails leaves the
        // next add free to run.
        [Fact]
        public async Task TheWallet_NumbersTheTicketsOfASale_AndAFailedStoreDoesNotHoldTheNextAdd()
        {
            var app = new StubApp();
            app.Stub<ITicketingServiceApp>().Answers["get_BackgroundSystemType"] = _ => BackgroundSystemType.Production;
            var db = app.Stub<IWalletServiceDataBaseHelper>();
            // The wallet starts empty and no ticket is already acknowledged.
            db.Answers["GetValidWalletItemsFromDb"] = _ => new List<WalletItem>();
            db.Answers["GetAlreadyAcknowledgedTicketsAsync"] = _ => Task.FromResult(new List<TicketDownload>());
            var stored = new List<WalletItem>();
            // Every inserted batch is collected in stored so the entitlement numbers can be read
            // back.
            db.Answers["InsertWalletItemsToDbAsync"] = args => { stored.AddRange((IEnumerable<WalletItem>)args[0]); return Task.FromResult(true); };
            var validator = new WalletItemValidator();
            var service = new WalletService(app, validator, new WalletItemCreator(validator), app.GetService<IWalletServiceDataBaseHelper>(), null,
                app.GetService<ITicketingServiceApp>(), app.GetService<IVasWebApi>(), new TimeService(null), app.GetService<IProductService>(), null);
            // Validity runs from an hour ago to a day ahead, a window that contains the present,
            // written in the sortable "s" format.
            var dates = new Dictionary<string, string> { ["ValidFrom"] = DateTime.Now.AddHours(-1).ToString("s"), ["ValidTo"] = DateTime.Now.AddDays(1).ToString("s"), ["PurchaseDate"] = DateTime.Now.AddHours(-1).ToString("s") };
            // One sale whose entitlement quantity equals its ticket count. Each ticket gets its
            // own copy of the date fields plus its TicketId, so one ticket's id never lands in
            // another's layout data.
            Order OrderOf(params string[] ids) => new Order { Sales = new[] { new Sale { Product = new PricedProduct { EntitlementQuantity = ids.Length, Price = new Price() },
                OnlineTickets = ids.Select(id => new OnlineTicketDomainModel { ExternalTicketId = id, Barcode = "B", LayoutData = new Dictionary<string, string>(dates) { ["TicketId"] = id } }).ToList() } } };

            await service.AddToWalletAsync(new[] { OrderOf("T1", "T2") });
            // The two tickets of one sale are numbered 1 and 2 in their order within the sale.
            Assert.Equal(new[] { ("T1", 1), ("T2", 2) }, stored.Select(i => (i.ExternalTicketId, i.Entitlement)));

            // The next insert fails with an exception that AddToWalletAsync passes on to its
            // caller.
            db.Answers["InsertWalletItemsToDbAsync"] = _ => Task.FromException<bool>(new InvalidOperationException("disk full"));
            await Assert.ThrowsAsync<InvalidOperationException>(() => service.AddToWalletAsync(new[] { OrderOf("T3") }));
            db.Answers["InsertWalletItemsToDbAsync"] = _ => Task.FromResult(true);
            // Not awaited yet, so a hang shows up as a timeout below instead of blocking the test
            // run.
            var next = service.AddToWalletAsync(new[] { OrderOf("T4") });
            // WhenAny returns the add only if it finishes within five seconds; if the failed add
            // had left it waiting, the delay would finish first.
            Assert.Same(next, await Task.WhenAny(next, Task.Delay(5000)));
        }

        // After a sign-out, the history loaded again with the same tickets lists them again.
        [Fact]
        public async Task TheHistory_ListsTheSameTicketsAgain_AfterASignOut()
        {
            var app = new StubApp();
            var ticketing = app.Stub<ITicketingServiceApp>();
            // The session-state handler lives in a local. A += on the property reads it through
            // the getter and writes the combined delegate through the setter, so calling
            // sessionChanged raises whatever the helper attached.
            Action sessionChanged = null;
            ticketing.Answers["get_SessionStateChanged"] = _ => sessionChanged;
            ticketing.Answers["set_SessionStateChanged"] = args => sessionChanged = (Action)args[0];
            app.Stub<ITicketItemHelper>().Answers["ShowAsWalletHistoryItem"] = _ => true;
            // Resources come back as their key with a {0} placeholder, so formatted texts still
            // work.
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0] + " {0}";
            var helper = new TicketHistoryDataHelper(app, app.GetService<ITicketHistoryService>(), app.GetService<ITicketItemHelper>(),
                app.GetService<ISystemInfoHelper>(), app.GetService<ITicketingServiceApp>(), app.GetService<IResourcesCacheService>());
            List<MenuItem> published = null;
            // Keeps a copy of the last list published through UpdateDatasource.
            helper.UpdateDatasource += (s, list) => published = list.ToList();
            var ticket = new WalletItem(DateTime.Now, new CommonLayoutData { TicketId = "T1", PurchaseDate = DateTime.Now }) { ExternalTicketId = "1003-1-1" };

            await helper.UpdateTicketHistoryList(new[] { ticket }, CancellationToken.None);
            // Raises the session change as a sign-out would, after the first load.
            sessionChanged();
            // Cleared so the assertion sees only what the second load publishes.
            published = null;
            await helper.UpdateTicketHistoryList(new[] { ticket }, CancellationToken.None);
            // The second load publishes exactly one entry, a TicketHistoryModel for the same
            // ticket.
            Assert.Equal("1003-1-1", Assert.IsType<TicketHistoryModel>(Assert.Single(published)).WalletItem.ExternalTicketId);
        }

        // A ticket refunded before its start (counting down to it, or not yet) keeps its
        // barcode hidden once the start has passed.
        [Fact]
        public void ATicketRefundedBeforeItsStart_KeepsItsBarcodeHidden_OnceItStarts()
        {
            var app = new StubApp();
            var now = DateTime.Now;
            // The lambda reads the captured now, so moving now forward moves the server clock the
            // tickets see.
            app.Stub<ITimeService>().Answers["get_CurrentServerTime"] = _ => now;
            app.Stub<ITicketItemHelper>().Answers["GetTimeOffsetInSeconds"] = _ => 60;
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0] + " {0}";
            app.Stub<ITicketingServiceApp>().Answers["get_BackgroundSystemType"] = _ => BackgroundSystemType.Production;
            // Each ticket starts the given number of seconds from now, ends two hours ahead, and
            // carries a barcode and a maximum validity three hours ahead.
            TicketItemModel TicketFrom(int seconds) =>
                new TicketItemModel(app, new WalletItem(now, new CommonLayoutData()) { Barcode = "AA==", ValidToMax = now.AddHours(3) }, now.AddSeconds(seconds), now.AddHours(2));
            // At refund time one start is 30 s away, below the 60 s offset, and the other 90 s
            // away, above it.
            var tickets = new[] { TicketFrom(30), TicketFrom(90) };

            foreach (var ticket in tickets) ticket.UpdateValidity(new WalletItem { IsRefunded = true });
            // The clock moves 40 s and then 60 s more. After the first step the first ticket has
            // started and the second is 50 s away; after the second step both have started, 70 s
            // and 10 s ago.
            foreach (var seconds in new[] { 40, 60 })
            {
                now = now.AddSeconds(seconds);
                foreach (var ticket in tickets) ticket.Update();
            }
            // Started tickets are Active, yet the refund keeps the barcode collapsed.
            Assert.All(tickets, ticket => Assert.Equal((TicketState.Active, VisibilityState.Collapsed), (ticket.State, ticket.BarcodeVisibility)));
        }
    }
}
