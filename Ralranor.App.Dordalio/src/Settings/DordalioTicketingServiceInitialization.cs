/*
 * Assembles the ticketing service from services held in the dependency container. The single
 * static method resolves the web API, key-value database, station cache, time service,
 * connectivity checker and payment-method strategy. It builds a cache strategy handler and a
 * customer-data strategy around them and packs everything into TicketingServiceBaseDependencies.
 * The order strategy is created later by a factory that receives the ticketing service itself, and
 * that strategy carries a command that reloads filtered products when it runs.
 */
using System.Collections.Generic;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Base;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Strategy;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Pdf;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Dordalio.Settings
{
    public class DordalioTicketingServiceInitialization
    {
        /// <summary>
        /// The login strategy comes from the caller, not from the container, and is passed on
        /// unchecked, so a null value reaches the dependencies unchanged.
        /// </summary>
        public static ITicketingService InitializeTicketingService(IAppContext app, CommonLoginStrategy loginStrategy)
        {
            var webApi = app.Resolve<IVasWebApi>();

            var keyValueDatabase = app.Resolve<IKeyValueDatabase>();
            // The cast requires the registered IStationCache to be the concrete StationCache; any
            // other implementation makes this line throw InvalidCastException before anything is
            // built.
            var stationCache = (StationCache)app.Resolve<IStationCache>();

            var pdfViewConfig = new PdfViewConfig()
            {
                PdfFileNames = new List<string>() { "Liniennetzplan" },
                Title = app.GetResString(Text.TEXT_LINE_NETWORK_PLAN),
            };

            var timeService = app.Resolve<ITimeService>();
            var checkDataConnectionStrategy = app.Resolve<IConnectivityChecker>();
            var payMethodsStrategy = app.Resolve<IPayMethodsStrategy>();

            // The five cache strategies share the database, web API, station cache and time
            // service instances resolved above, so they all work against the same objects.
            var cacheStrategyHandler = new CacheStrategyHandler
            {
                CacheStrategies = new List<CacheStrategyBase>
                {
                    new CommonContentCacheStrategy(keyValueDatabase),
                    new CommonMessagesCacheStrategy(),
                    new CommonOrdersCacheStrategy(keyValueDatabase, webApi, app.Resolve<IProductService>(), stationCache, timeService),
                    new CommonPayMethodsCacheStrategy(webApi, keyValueDatabase, timeService),
                    new CommonTariffPointsCacheStrategy(stationCache),
                }
            };

            var commonCustomerDataStrategy = new CommonCustomerDataStrategy(webApi, app.Resolve<IUserStorage>());
            // Because this instance is registered as a singleton, later ICustomerDataStrategy
            // resolutions return the same object that the ticketing service holds.
            app.RegisterSingleton<ICustomerDataStrategy>(commonCustomerDataStrategy);

            // Most members reuse the locals above, so the service, its caches and its strategies
            // all see one web API, database, time service and station cache.
            var ticketingServiceBaseDependencies = new TicketingServiceBaseDependencies
            {
                AppLogger = app.Resolve<IAppLog>(),
                CacheStrategyHandler = cacheStrategyHandler,
                LoginStrategy = loginStrategy,
                LogoutStrategy = new CommonLogoutStrategy(webApi),
                CustomerDataStrategy = commonCustomerDataStrategy,
                SessionLoader = app.Resolve<ISessionLoader>(),
                TariffPointStrategy = new CommonTariffPointsStrategy(stationCache),
                PayMethodsStrategy = payMethodsStrategy,
                WebApi = webApi,
                KeyValueDatabase = keyValueDatabase,
                ProductService = app.Resolve<IProductService>(),
                TimeService = timeService,
                ConnectivityChecker = checkDataConnectionStrategy,
                UserStorage = app.Resolve<IUserStorage>(),
                StationCache = stationCache,
                OrderStrategyFactory = ticketingService => new CommonOrderStrategy(
                    webApi,
                    ticketingService,
                    stationCache,
                    app.Resolve<IProductService>(),
                    payMethodsStrategy,
                    timeService,
                    new AsyncCommand(async () =>
                    {
                        // ICommonProductService is resolved each time the command runs, not when
                        // the factory is called, so the product service registered at that moment
                        // is the one asked to reload.
                        await app.Resolve<ICommonProductService>().LoadFilteredProductsFromWebApi();
                    })),
            };

            // The built service is returned, not registered; the only change this method makes to
            // the container is the customer-data strategy registration.
            return new Module.Ticketing.TicketingService.TicketingService(
                ticketingServiceBaseDependencies,
                null);
        }
    }
}
