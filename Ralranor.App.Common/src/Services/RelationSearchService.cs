using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common;
using Ralranor.App.Common.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.VasWebApi;

namespace Ralranor.App.Common.Services
{
    /// <summary>
    /// Picks a station for the user's current position, and returns a result only when the location
    /// is a precise coordinate and at least one cached station lies within the search radius.
    /// </summary>
    public class RelationSearchService : IRelationSearchService
    {
        /// <summary>
        /// Radius passed to the station cache's nearby-station lookup.
        /// </summary>
        private const int StationsSearchRadius = 811;

        private readonly ICoreApp _coreApp;
        private readonly IKeyValueDatabase _keyValueDb;
        private readonly ILocationProvider _locationProvider;
        private readonly IStationCache _stationCache;

        public RelationSearchService(
            ICoreApp coreApp,
            IKeyValueDatabase keyValueDb,
            ILocationProvider locationProvider,
            IStationCache stationCache)
        {
            _coreApp = coreApp;
            _keyValueDb = keyValueDb;
            _locationProvider = locationProvider;
            _stationCache = stationCache;
        }

        /// <summary>
        /// Returns null rather than throwing when the location is missing, not coordinate-based,
        /// not precise, or has no nearby station.
        /// </summary>
        public async Task<MostLikelyRelationResult> GetMostLikelyRelationAsync()
        {
            // The marker for the first location request is stored under a key read from
            // configuration.
            var settingsFirstLocationRequestKey = _coreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.ProductDisplayFirstLocationRequestDbKey);

            // Handle the first time location request.
            var firstTimeLocationEntry = await _keyValueDb.GetValueAsync<SettingDbEntry>(settingsFirstLocationRequestKey);
            var requestState = RequestState.Normal;
            // A missing entry means this is the first call. The marker is saved before locating,
            // so later calls use RequestState.Normal even if this call finds no station.
            if (firstTimeLocationEntry == null)
            {
                requestState = RequestState.HtPermission;
                firstTimeLocationEntry = new SettingDbEntry { Id = settingsFirstLocationRequestKey, IsUsed = true };
                await _keyValueDb.SetValueAsync(settingsFirstLocationRequestKey, firstTimeLocationEntry);
            }

            var location = await _locationProvider.GetUserLocationAsync(requestState, false);
            // Both checks must pass, so a LatLngLocation that is not precise still ends in null.
            if (location is LatLngLocation latLngLocation && _locationProvider.IsPreciseLocation)
            {
                var stations = await _stationCache.GetStationsNear(latLngLocation.Latitude, latLngLocation.Longitude, StationsSearchRadius);
                if (stations.Any())
                {
                    // Takes whichever station the cache lists first.
                    var station = stations.FirstOrDefault();
                    // The same station fills both ends of the relation, together with the user's
                    // coordinates.
                    return new MostLikelyRelationResult(station, station, latLngLocation);
                }
            }

            // no matching relation found
            return null;
        }
    }
}
