/*
 * A tariff-points cache strategy that refreshes the station cache and translates the update
 * outcome into the shared CommonError codes.
 */
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Strategy;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;

namespace Ralranor.App.Module.Ticketing.Strategy
{
    public class CommonTariffPointsCacheStrategy : TariffPointsCacheStrategy
    {
        private readonly IStationCache _stationCache;

        public override CacheStrategyType Type => CacheStrategyType.TariffPoints;

        public CommonTariffPointsCacheStrategy(IStationCache stationCache)
        {
            _stationCache = stationCache;
        }

        public override async Task<CommonError> UpdateTariffPoints(bool isTicketingApi = false)
        {
            // The isTicketingApi flag is passed through unchanged and defaults to false.
            var status = await _stationCache.UpdateAsync(isTicketingApi);

            // Only None and TimeOut keep their own meaning; any other StationCacheUpdateError
            // value becomes CommonError.Error.
            return status.Error switch
            {
                StationCacheUpdateError.None => CommonError.None,
                StationCacheUpdateError.TimeOut => CommonError.TimeOut,
                _ => CommonError.Error
            };
        }
    }
}
