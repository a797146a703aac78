/*
 * Suggests a relation from the station nearest the user. A first-location-request marker in the
 * key-value database decides how the location request is prepared. The service then gets the user
 * location and searches the station cache within a fixed radius. The first station returned is
 * used as both start and destination. Null is returned when there is no precise coordinate
 * location or no station in range.
 */
using Ralranor.App.Common.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Utilities;

namespace Ralranor.App.Dordalio.Services
{
    /// <summary>
    /// DORDALIO override. Search for stations within 811 meters.
    /// </summary>
    public class DordalioRelationSearchService : IRelationSearchService
    {
        /// <summary>
        /// Passed unchanged as the radius to IStationCache.GetStationsNear.
        /// </summary>
        private const int StationsSearchRadius = 811;

        private readonly IAppContext _app;
        private readonly IKeyValueDatabase _keyValueDb;
        private readonly ILocationProvider _locationProvider;
        private readonly IStationCache _stationCache;

        public DordalioRelationSearchService(IAppContext app, IKeyValueDatabase keyValueDb, ILocationProvider locationProvider, IStationCache stationCache)
        {
            _app = app ?? throw new ArgumentNullException(nameof(app));
            _keyValueDb = keyValueDb ?? throw new ArgumentNullException(nameof(keyValueDb));
            _locationProvider = locationProvider ?? throw new ArgumentNullException(nameof(locationProvider));
            _stationCache = stationCache ?? throw new ArgumentNullException(nameof(stationCache));
        }

        public async Task<MostLikelyRelationResult> GetMostLikelyRelationAsync()
        {
            var settingsFirstLocationRequestKey = _app.Resolve<IConfiguration>().GetValue<string>(CommonConfigValues.SETTINGS_FIRST_LOCATION_REQUEST_KEY);
            var firstLocationRequestDbEntry = await _keyValueDb.GetValueAsync<SettingDbEntry>(settingsFirstLocationRequestKey);

            // Returning users get DenyPrepare. Only a call that finds no marker uses Prepare, and
            // it then stores the marker so later calls do not.
            var locationRequestState = RequestState.DenyPrepare;
            // New users have this dbEntry null
            if (firstLocationRequestDbEntry == null)
            {
                locationRequestState = RequestState.Prepare;
                firstLocationRequestDbEntry = new SettingDbEntry { Id = settingsFirstLocationRequestKey, IsUsed = true };
                await _keyValueDb.SetValueAsync(settingsFirstLocationRequestKey, firstLocationRequestDbEntry);
            }

            var currentLocation = await _locationProvider.GetUserLocationAsync(locationRequestState).ConfigureAwait(continueOnCapturedContext: false);

            // An imprecise location, or a location of a type other than LatLngLocation, skips the
            // search and leads to null.
            if (currentLocation is LatLngLocation latLngLocation && _locationProvider.IsPreciseLocation)
            {
                var stations = await _stationCache.GetStationsNear(latLngLocation.Latitude, latLngLocation.Longitude, StationsSearchRadius).ConfigureAwait(continueOnCapturedContext: false);

                if (stations.Count > 0)
                {
                    // The first list entry is taken as the closest; no distances are compared
                    // here.
                    var closestStation = stations.FirstOrDefault();

                    // The same station is passed as both relation endpoints, along with the user
                    // location.
                    return new MostLikelyRelationResult(closestStation, closestStation, latLngLocation);
                }
            }

            return null;
        }
    }
}
