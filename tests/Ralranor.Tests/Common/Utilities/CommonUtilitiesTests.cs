using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.Tests.Sqlite;
using Ralranor.Tests.Ticketing;
using Xunit;

namespace Ralranor.Tests.Common.Utilities
{
    [Collection(SqliteCollection.Name)]
    public class CommonUtilitiesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-common-" + Guid.NewGuid().ToString("N"));
        private KeyValueDatabase _db;

        private KeyValueDatabase Db()
        {
            Directory.CreateDirectory(_folder);
            return _db ??= new KeyValueDatabase(new NullAppLog(), Path.Combine(_folder, KeyValueDatabase.KeyValueDatabaseFileName), new List<JsonConverter>());
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        [Fact]
        public void BirthDateCountsWholeYearsInServerTimeAndRejectsNoneOrAgesFrom150()
        {
            var time = new TimeService(null);
            time.SetToSpecificDate(new DateTime(2024, 6, 9, 12, 0, 0));

            Assert.Equal(23, new DateTime(2000, 6, 10).CalculateAge(time));
            Assert.Equal(24, new DateTime(2000, 6, 9).CalculateAge(time));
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
            var afterRepeat = await helper.AddTicketHolder(new TicketHolderMenuItem(null, new TicketHolder(anna)));

            Assert.Equal(new[] { "Anna", "Ben" }, afterRepeat.Select(h => h.TicketHolder.FirstName));
            Assert.Equal(new[] { "Anna", "Ben" }, (await new TicketHolderHelper(null, Db()).LoadAllTicketHolderAsync()).Select(h => h.TicketHolder.FirstName));

            Assert.True(await helper.DeleteTicketHolder(new TicketHolder(ben)));
            Assert.False(await helper.DeleteTicketHolder(ben));
            Assert.Equal(new[] { "Anna" }, (await helper.LoadAllTicketHolderAsync()).Select(h => h.TicketHolder.FirstName));
        }

        [Fact]
        public async Task AFavouriteIsStoredOnceAndComesBackWithItsProduct()
        {
            var service = new FavouriteTicketService(null, Db(), DispatchProxy.Create<IProductService, Stub>());
            var product = new ProductItem("group-1", null, null) { GattungId = "G7", PriceLevelId = "P2", TariffId = "T1", Price = 2.5m };

            Assert.Equal(FavouriteTicketServiceResult.Successfull, await service.AddToFavouriteTicketsAsync(product));
            var sameInNewerTariff = new ProductItem("group-1", null, null) { GattungId = "G7", PriceLevelId = "P2", TariffId = "T2" };
            Assert.Equal(FavouriteTicketServiceResult.AlreadyExists, await service.AddToFavouriteTicketsAsync(sameInNewerTariff));

            var stored = Assert.Single(await service.GetFavouriteTicketsAsync()).Item2;
            Assert.Equal(("group-1", "G7", "P2", 2.5m), (stored.ProductItem.ProductGroupId, stored.ProductItem.GattungId, stored.ProductItem.PriceLevelId, stored.ProductItem.Price));

            Assert.Equal(FavouriteTicketServiceResult.Successfull, await service.DeleteFavouriteTicketAsync(stored));
            Assert.Empty(await service.GetFavouriteTicketsAsync());
        }

        // Links: the main screen's tab is found by the interface its callers name, so a link's station reaches the shop.
        [Fact]
        public void ATabIsFoundByTheInterfaceItImplements()
        {
            var shop = DispatchProxy.Create<ITicketShopViewModel, Stub>();
            var tabs = new IViewModel[] { DispatchProxy.Create<IWalletViewModel, Stub>(), shop };

            Assert.Same(shop, tabs.GetViewModel<ITicketShopViewModel>());
        }
    }
}
