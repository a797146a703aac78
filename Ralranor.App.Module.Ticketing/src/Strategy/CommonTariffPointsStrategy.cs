/*
 * Answers tariff-point searches by name, by ident list or by location through the station cache.
 * It converts the returned stations into ITariffPoint models and, when a constraint is given,
 * narrows them further. Each search returns a tuple whose bool is true only when the cache
 * returned null, in which case the list is empty. An empty but non-null station list gives false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;

namespace Ralranor.App.Module.Ticketing.Strategy
{
    public class CommonTariffPointsStrategy : ITariffPointsStrategy
    {
        private readonly IStationCache _stationCache;

        public CommonTariffPointsStrategy(IStationCache stationCache)
        {
            _stationCache = stationCache;
        }

        public async Task<(IEnumerable<ITariffPoint>, bool)> FindTariffPoints(string searchTerm,
            ITariffPoint constraint = null,
            bool isTicketingApi = false, bool filterWithNonNumberZoneDescription = false)
        {
            var stations =
                await _stationCache.GetStationsByName(searchTerm, isTicketingApi, filterWithNonNumberZoneDescription);
            return ConvertStations(stations, constraint);
        }

        public async Task<(IEnumerable<ITariffPoint>, bool)> FindTariffPoints(IEnumerable<string> idents)
        {
            var stations = await _stationCache.GetStationsByIdent(idents);
            // Ident lookups never apply a constraint.
            return ConvertStations(stations, null);
        }

        public async Task<(IEnumerable<ITariffPoint>, bool)> FindTariffPoints(ILocation location,
            ITariffPoint constraint = null)
        {
            var stations = await _stationCache.GetStationsNear(location.Latitude, location.Longitude,
                (int) location.Radius);
            return ConvertStations(stations, constraint);
        }

        private IEnumerable<ITariffPoint> FilterTariffPoints(IEnumerable<ITariffPoint> tariffPoints,
            ITariffPoint constraint)
        {
            // Type matching always applies. Each later step runs only when its constraint field is
            // set and something is still left. Every Any() call re-runs the lazy chain built so
            // far.
            var filteredResult = tariffPoints.Where(tp => tp.Type == constraint.Type);

            if (!string.IsNullOrWhiteSpace(constraint.Id) && filteredResult.Any())
                filteredResult = filteredResult.Where(tp => tp.Id == constraint.Id).ToList();

            // The name must match exactly under ordinal, case-sensitive comparison.
            if (!string.IsNullOrWhiteSpace(constraint.Name) && filteredResult.Any())
                filteredResult = filteredResult.Where(tp => tp.Name.Equals(constraint.Name, StringComparison.Ordinal));

            // A point passes if it shares at least one transport mode with the constraint.
            if (constraint.ModesOfTransport is not null && constraint.ModesOfTransport.Any() && filteredResult.Any())
                filteredResult = filteredResult.Where(tp =>
                    tp.ModesOfTransport.Any(mot => constraint.ModesOfTransport.Contains(mot)));

            if (constraint.Location is not null && filteredResult.Any())
            {
                // The constraint radius is not truncated here. Points are kept when they fall
                // inside the inclusive square box, which includes corners beyond the radius.
                var bounds = GeoHelper.GetGeoBounds(
                    constraint.Location.Latitude,
                    constraint.Location.Longitude,
                    constraint.Location.Radius);

                var refinedResults = filteredResult.Where(
                    s => s.Location.Latitude >= bounds.MinLatitude &&
                         s.Location.Latitude <= bounds.MaxLatidude &&
                         s.Location.Longitude >= bounds.MinLongitude &&
                         s.Location.Longitude <= bounds.MaxLongitude);

                if (constraint.ModesOfTransport?.Any() == true)
                    refinedResults = refinedResults.Where(s =>
                        s.ModesOfTransport.Any(m => constraint.ModesOfTransport.Contains(m)));

                filteredResult = refinedResults;
            }

            return filteredResult;
        }

        private (IEnumerable<ITariffPoint>, bool) ConvertStations(IList<Station> stations, ITariffPoint constraint)
        {
            if (stations is not null)
            {
                var resultTariffPoints = WebApiModelsToTicketingServiceModelsConverter.ConvertStations(stations);

                // Filtering runs after conversion, so it sees the ITariffPoint fields rather than
                // Station members.
                if (constraint is not null) resultTariffPoints = FilterTariffPoints(resultTariffPoints, constraint);

                return (resultTariffPoints, false);
            }

            // A null result from the cache becomes an empty array with the flag set to true.
            return (Array.Empty<ITariffPoint>(), true);
        }
    }
}
