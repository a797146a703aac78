/*
 * Keeps a locally stored list of past orders and refreshes it from the web API. For anonymous
 * calls, the stored list supplies the start of an incremental fetch, the fetched orders are merged
 * in by Id and the result is saved back with a new cache date. Calls with authentication neither
 * read nor write the stored list and just return the converted server result. GetCache only reads
 * the store and flags entries older than MaxDaysAfterRefresh days as expired while still returning
 * them. Web API failures are turned into CommonError values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Strategy;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Resources;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;
using OrderParameters = Ralranor.App.Module.VasWebApi.Models.Shop.OrderParameters;

using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
namespace Ralranor.App.Module.Ticketing.Strategy
{
    public class CommonOrdersCacheStrategy : OrdersCacheStrategy
    {
        private const string OrdersCacheKey = "OrdersCache";

        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly IProductService _productService;
        private readonly StationCache _stationCache;
        private readonly ITimeService _timeService;
        private readonly IVasWebApi _webApi;

        /// <summary>
        /// Age in days after the last cache date beyond which GetCache reports Expired.
        /// </summary>
        protected override int MaxDaysAfterRefresh { get; } = 10;

        public CommonOrdersCacheStrategy(IKeyValueDatabase keyValueDatabase, IVasWebApi webApi, IProductService productService, StationCache stationCache, ITimeService timeService)
        {
            if (keyValueDatabase == null
                || webApi == null
                || productService == null
                || stationCache == null
                || timeService == null) { throw new ArgumentNullException("CommonOrdersCacheStrategy nicht richtig initialisiert"); }

            _keyValueDatabase = keyValueDatabase;
            _webApi = webApi;
            _productService = productService;
            _stationCache = stationCache;
            _timeService = timeService;
        }

        public override CacheStrategyType Type => CacheStrategyType.Orders;

        public override async Task<(IEnumerable<IOrder> Result, CommonError CommonError)> UpdateCache(ITicketingService ticketingService, IAuthentication auth = null, OrderParameter orderParameter = null)
        {
            var reloadResults = await ReloadOrders(ticketingService, auth, orderParameter);
            return reloadResults;
        }

        public override async Task<(ICollection<IOrder> Orders, RetrievalError RetrievalError)> GetCache(ITicketingService ticketingService)
        {
            var cacheItems = await _keyValueDatabase.GetValueAsync<OrdersCache>(OrdersCacheKey);
            if (cacheItems?.Orders != null)
            {
                var orders = new List<IOrder>(cacheItems.Orders);
                // Expiry example: cached at day 1 with a limit of 10 days, and a current server
                // time of day 12, gives day 11 < day 12, so the result is Expired, yet the list is
                // still returned.
                return cacheItems.LastCacheDate.AddDays(MaxDaysAfterRefresh) < _timeService.CurrentServerTime
                    ? (orders, RetrievalError.Expired)
                    : (orders, RetrievalError.None);
            }

            return (null, RetrievalError.NoOrdersCached);
        }

        private async Task<(IEnumerable<IOrder> Orders, CommonError CommonError)> ReloadOrders(ITicketingService ticketingService, IAuthentication auth = null, OrderParameter orderParam = null)
        {
            OrdersCache cachedOrders = null;
            // The default window runs from a fixed early date up to the current server time plus
            // the product service's maximum purchase-in-advance span.
            DateTime from = new DateTime(2017, 1, 1);
            DateTime until = _timeService.CurrentServerTime
                .Add(_productService.GetMaximumPurchaseInAdvance(null, null, null, null));

            if (auth == null)
            {
                cachedOrders = await _keyValueDatabase.GetValueAsync<OrdersCache>(OrdersCacheKey);
                if (cachedOrders != null && cachedOrders.Orders.Count > 0)
                {
                    // Incremental fetch: the request starts at the newest TimeOfPurchase already
                    // stored; if the boundary order comes back again, the Id merge below drops the
                    // duplicate.
                    from = cachedOrders.Orders.Max(o => o.TimeOfPurchase);
                }
            }

            var orderParameters = new OrderParameters
            {
                From = from,
                Until = until,
            };

            // An explicit parameter overrides the start, including the incremental start taken
            // from the cache.
            if (orderParam != null)
            {
                orderParameters.From = orderParam.From;
                // A missing To keeps the computed upper bound.
                orderParameters.Until = orderParam.To ?? until;
            }

            WebApiResponse<IEnumerable<Order>, VasWebApiError> reponse = await _webApi.GetOrders(orderParameters, auth);
            if (reponse.Success)
            {
                IEnumerable<IOrder> orders = WebApiModelsToTicketingServiceModelsConverter.ConvertOrders(_timeService, _productService, _stationCache, ticketingService, reponse.Content, auth);
                #region create new OrderCache
                // Reached on every authenticated call, since cachedOrders is only loaded when auth
                // is null, and on first anonymous use; only the anonymous case stores the result.
                if (cachedOrders == null || cachedOrders.Orders?.Count == 0)
                {
                    cachedOrders = new OrdersCache
                    {
                        Orders = orders.ToList(),
                        LastCacheDate = _timeService.CurrentServerTime
                    };
                    if (auth == null)
                    {
                        await _keyValueDatabase.SetValueAsync(OrdersCacheKey, cachedOrders);
                    }

                    return (orders, CommonError.None);
                }
                #endregion

                // Concat puts cached orders first, so for a duplicated Id the cached copy wins
                // over the freshly fetched one. Example: cached {A, B} and fetched {B', C} give
                // {A, B, C}.
                IEnumerable<IOrder> distinctOrdersList = cachedOrders.Orders.Concat(orders)
                    .GroupBy((o) => o.Id)
                    .Select(x => x.First());

                // Only Authenticated user is able to fetch orders within this period of time
                // so save this result set to cache
                if (auth == null)
                {
                    cachedOrders.Orders = distinctOrdersList.ToList();
                    cachedOrders.LastCacheDate = _timeService.CurrentServerTime;
                    await _keyValueDatabase.SetValueAsync(OrdersCacheKey, cachedOrders);
                }

                return (distinctOrdersList, CommonError.None);
            }

            // Comparing GetType exactly means subclasses of these exception types do not match and
            // fall through to the later checks.
            if (reponse.HttpStatus == HttpStatusCode.RequestTimeout ||
                reponse.Exception?.GetType() == typeof(TaskCanceledException))
            {
                return (null, CommonError.Timeout);
            }

            // A request exception maps to NoConnection; anything else, including a failure with no
            // exception, becomes StillUnknown.
            return (null, reponse.Exception?.GetType() == typeof(System.Net.Http.HttpRequestException) ? CommonError.NoConnection : CommonError.StillUnknown);
        }

        /// <summary>
        /// Shape stored under OrdersCacheKey: the orders and the server time at which they were
        /// last saved.
        /// </summary>
        class OrdersCache
        {
            public List<IOrder> Orders { get; set; }
            public DateTime LastCacheDate { get; set; }
        }
    }
}
