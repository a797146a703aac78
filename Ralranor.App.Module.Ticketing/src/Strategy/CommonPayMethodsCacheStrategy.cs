/*
 * Caches the customer's pay methods in a key value database and reports how fresh the cached copy
 * is. UpdateCache always reloads through ReloadPayMethods. That method fetches pay methods from
 * the web API, converts each one to a PayMethod and fills in prepaid credit. When no
 * authentication is passed, it stores the list with the current server time under one shared key.
 * GetCache reads that key in two shapes, first as PayMethodsCache and then as the stored database
 * entry. It marks the result Obsolete when LastCacheDate plus MaxDaysAfterRefresh is earlier than
 * the server time. GetCache returns NoData until some read finds a list under the key.
 */
using Newtonsoft.Json;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Api.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.App.Module.Payment;
using IPayMethod = Ralranor.App.Module.Ticketing.Contracts.Payment.IPayMethod;
using System.Runtime.CompilerServices;
using Ralranor.App.Core.Contracts;

[assembly: InternalsVisibleTo("Ralranor.App.UnitTests.Module.Ticketing")]

namespace Ralranor.App.Module.Ticketing.Strategy
{
    /// <summary>
    /// Cache strategy that keeps pay methods in the common key value database
    /// </summary>
    public class CommonPayMethodsCacheStrategy : PayMethodsCacheStrategy
    {
        #region private fields

        /// <summary>
        /// The one key used by both reads in GetCache and by the write in ReloadPayMethods, so the
        /// whole list is cached as a single entry.
        /// </summary>
        private const string PayMethodsCacheKey = "PayMethodsCache";

        private readonly IKeyValueDatabase _keyValueDatabase;

        private readonly ITimeService _timeService;

        private readonly VasWebApi.Contracts.IVasWebApi _webApi;

        #endregion

        #region constructor

        public CommonPayMethodsCacheStrategy(VasWebApi.Contracts.IVasWebApi webApi, IKeyValueDatabase keyValueDatabase, ITimeService timeService)
        {
            // If any of the three dependencies is null, construction fails with
            // ArgumentNullException. Its text is the message, and the parameter names appear only
            // in the inner exception.
            if (webApi == null || keyValueDatabase == null || timeService == null)
            {
                throw new ArgumentNullException("CommonPayMethodsCacheStrategy nicht richtig initialisiert", new Exception("webApi, keyValueDatabase or timeService are null"));
            }
            else
            {
                _webApi = webApi;
                _keyValueDatabase = keyValueDatabase;
                _timeService = timeService;
            }
        }

        #endregion

        #region protected overridable

        /// <summary>
        /// max number of days to cache pay methods per default
        /// </summary>
        protected override int MaxDaysAfterRefresh { get; } = 10;

        #endregion

        #region public properties

        public override CacheStrategyType Type => CacheStrategyType.PayMethods;

        #endregion

        #region public methods

        /// <summary>
        /// Never serves cached data: every call goes to the web API. The cache is written only when
        /// auth is null.
        /// </summary>
        public override async Task<(ICollection<IPayMethod>, CommonError)>
            UpdateCache(ITicketingService ticketingService, VasWebApi.WebApi.IAuthentication auth = null)
        {
            var (payMethodsList, commonError) = await ReloadPayMethods(ticketingService, auth);
            return (payMethodsList, commonError);
        }

        public override async Task<(ICollection<IPayMethod>, RetrievalError)>
            GetCache(ITicketingService ticketingService)
        {
            // The first read asks for the key as PayMethodsCache, whose list already holds
            // IPayMethod objects. If it yields a list, that list is copied into a new List before
            // it is returned.
            var payMethodsCache = await _keyValueDatabase.GetObsoleteValueAsync<PayMethodsCache>(PayMethodsCacheKey);

            if (payMethodsCache?.PayMethods != null)
            {
                var payMethods = new List<IPayMethod>(payMethodsCache.PayMethods);
                // Freshness check with the default of 10 days: an entry cached at day 0 is None up
                // to exactly day 10 at the same time, because the test is strictly less than, and
                // Obsolete after that. The list is returned in both cases so callers can still use
                // stale data.
                return payMethodsCache.LastCacheDate.AddDays(MaxDaysAfterRefresh)
                        < _timeService.CurrentServerTime
                    ? (payMethods, RetrievalError.Obsolete) : (payMethods, RetrievalError.None);
            }


            // Fallback read of the same key as the entry type that ReloadPayMethods writes. Each
            // stored entry is mapped back field by field into a new PayMethod.
            var payMethodsCacheFromDatabase = await _keyValueDatabase.GetValueAsync<PayMethodsCacheDatabaseEntry>(PayMethodsCacheKey);

            if (payMethodsCacheFromDatabase?.PayMethods != null)
            {
                var payMethods = payMethodsCacheFromDatabase.PayMethods.Select(pmDB => (IPayMethod)new PayMethod
                {
                    Holder = pmDB.Holder,
                    Id = pmDB.Id,
                    Info = pmDB.Info,
                    Mode = pmDB.Mode,
                    PrepaidAmount = pmDB.PrepaidAmount,
                    PrepaidCurrency = pmDB.PrepaidCurrency,
                    Type = pmDB.Type,
                    ValidTo = pmDB.ValidTo
                }).ToList();

                // Same rule as above: stale entries are still returned, only flagged Obsolete.
                return  payMethodsCacheFromDatabase.LastCacheDate.AddDays(MaxDaysAfterRefresh)
                        < _timeService.CurrentServerTime
                    ? (payMethods, RetrievalError.Obsolete) : (payMethods, RetrievalError.None);
            }

            // Reached when neither read yields a pay method list; the list in the result is null.
            return (null, RetrievalError.NoData);
        }

        #region private methods

        /// <summary>
        /// reload pay methods and update cache
        /// </summary>
        private async Task<(List<IPayMethod> payMethods, CommonError commonError)> ReloadPayMethods(ITicketingService ticketingService,
            VasWebApi.WebApi.IAuthentication auth = null)
        {
            // auth may be null, and is passed through unchanged to both web API calls in this
            // method and its helper.
            var result = await _webApi.GetPayMethods(auth);
            if (result.Success)
            {
                var payMethodsList = new List<IPayMethod>();
                foreach (var vasPayMethod in result.Content)
                {
                    // A missing CardValidUntil falls back to a fixed far-future ValidTo, so cards
                    // without an expiry never get the default DateTime.
                    var payMethod = new PayMethod
                    {
                        Id = vasPayMethod.Ident,
                        Type = WebApiModelsToTicketingServiceModelsConverter.ConvertChargeCardEnumType(
                            vasPayMethod.ChargeCardType),
                        Mode = WebApiModelsToTicketingServiceModelsConverter.ConvertPayMethodMode(
                            vasPayMethod.PayMethodMode),
                        Info = vasPayMethod.Info,
                        ValidTo = vasPayMethod.CardValidUntil ?? new DateTime(2099, 12, 31),
                        Holder = vasPayMethod.Holder
                    };
                    // LogPay prepaid accounts get their credit and currency from the ticketing
                    // service. If the query fails or returns no content, PrepaidAmount keeps its
                    // default and PrepaidCurrency is not set here.
                    if (vasPayMethod.ChargeCardType == ChargeCardTypeEnum.LogPayPrepaidAccount)
                    {
                        var prepaidResult = await ticketingService.PrepaidCreditQuery(payMethod, null);
                        if (prepaidResult.Success && prepaidResult.Content != null)
                        {
                            payMethod.PrepaidAmount = prepaidResult.Content.Credit;
                            payMethod.PrepaidCurrency = prepaidResult.Content.Currency;
                        }
                    }

                    // Runs for every pay method, after the ticketing service query. For
                    // PrepaidLogpay types, a successful web API query overwrites PrepaidAmount but
                    // leaves PrepaidCurrency as it was.
                    await FindAndSetPrepaidAmount(payMethod, auth);
                    payMethodsList.Add(payMethod);
                }

                // Lists fetched with explicit authentication are returned but not stored, so they
                // never replace the shared cache entry.
                if (auth == null)
                {
                    var payMethodsCacheForDatabase = new PayMethodsCacheDatabaseEntry
                    {
                        PayMethods = payMethodsList.Select(pmDB => new PayMethodDatabaseEntry
                        {
                            Holder = pmDB.Holder,
                            Id = pmDB.Id,
                            Info = pmDB.Info,
                            Mode = pmDB.Mode,
                            PrepaidAmount = pmDB.PrepaidAmount,
                            PrepaidCurrency = pmDB.PrepaidCurrency,
                            Type = pmDB.Type,
                            ValidTo = pmDB.ValidTo
                        }).ToList(),
                        LastCacheDate = _timeService.CurrentServerTime
                    };

                    // Replaces whatever is stored under the key. The entry's LastCacheDate is the
                    // server time at the moment the entry was built, which is what GetCache
                    // measures age against.
                    await _keyValueDatabase.SetValueAsync(PayMethodsCacheKey, payMethodsCacheForDatabase);
                }

                return (payMethodsList, CommonError.None);
            }

            // Failures are mapped in order: timeout first, then an exception whose exact type is
            // HttpRequestException, where subclasses do not match, and anything else as
            // Resultless. Every failure returns a null list.
            if (result.IsTimeoutError())
            {
                return (null, CommonError.TimeOut);
            }

            if (result.Exception?.GetType() == typeof(HttpRequestException))
            {
                return (null, CommonError.NoInternetConnection);
            }

            return (null, CommonError.Resultless);
        }

        /// <summary>
        /// Acts only on PrepaidLogpay pay methods. A failed query leaves the amount already set,
        /// and the result's content is read only after Success.
        /// </summary>
        private async Task FindAndSetPrepaidAmount(IPayMethod payMethod, VasWebApi.WebApi.IAuthentication auth)
        {
            if (payMethod.Type == PayMethodType.PrepaidLogpay)
            {
                var request = new PrepaidCreditQueryRequest
                {
                    PayMethodId = payMethod.Id
                };
                var result = await _webApi.LogPayPrepaidCreditQuery(request, auth);
                if (result.Success)
                {
                    payMethod.PrepaidAmount = result.Content.Credit;
                }
            }
        }

        #endregion

        #endregion

        #region private models

        /// <summary>
        /// Shape for the first read in GetCache; this class never writes this shape itself.
        /// </summary>
        private class PayMethodsCache
        {
            public List<IPayMethod> PayMethods { get; set; }

            public DateTime LastCacheDate { get; set; }
        }

        /// <summary>
        /// Stored form of the cache. It holds concrete PayMethodDatabaseEntry items instead of
        /// IPayMethod, together with the time of the reload that wrote it.
        /// </summary>
        private class PayMethodsCacheDatabaseEntry : IKeyValueDatabaseEntry
        {
            public List<PayMethodDatabaseEntry> PayMethods { get; set; }

            public DateTime LastCacheDate { get; set; }
        }

        /// <summary>
        /// Flat copy of the PayMethod fields that are cached. Any field added here must also be
        /// added to both mappings, in ReloadPayMethods and in GetCache.
        /// </summary>
        public class PayMethodDatabaseEntry : IKeyValueDatabaseEntry
        {
            public string Id { get; set; }
            public string Info { get; set; }
            public string Holder { get; set; }
            public DateTime ValidTo { get; set; }
            public PayMethodType Type { get; set; }
            public PayMethodMode Mode { get; set; }
            public decimal PrepaidAmount { get; set; }
            public string PrepaidCurrency { get; set; }
        }

        #endregion

    }
}
