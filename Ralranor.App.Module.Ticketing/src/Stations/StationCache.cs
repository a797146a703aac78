/*
 * Mirrors the web API's tariff points into the Station table and answers station searches from an
 * in-memory list. That list is read from the database once and then replaced by each successful
 * reload. UpdateAsync runs one call at a time behind a semaphore. It compares the server's update
 * date and count with the stored key-value entry, and only on a difference downloads, converts and
 * stores the points. The name searches all go through FindByName, which normalizes the term and
 * applies the configured associations; the callers then filter out zone entries, match IFOPTs or
 * rank by distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts;
using WebApiTariffPoint = Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPoint;
using WebApiTariffPointTypes = Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPointTypes;

namespace Ralranor.App.Module.Ticketing.Stations
{
    /// <summary>
    /// Keeps the tariff points of the web API as rows of the Station table in the cache database
    /// and searches them in memory. An update reloads the table only when the server reports a
    /// newer update date or another count than the stored StationCacheInfo.
    /// </summary>
    public class StationCache : IStationCache
    {
        /// <summary>
        /// Key in the key-value database under which the last update's date and station count are
        /// stored.
        /// </summary>
        private const string StationCacheInfoKey = "StationCacheInfo";

        private readonly IVasWebApi _webApi;
        private readonly IDatabase _database;
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly ITimeService _timeService;
        private readonly IAppLog _appLog;
        private readonly IStationCacheInfoLoader _stationCacheInfoLoader;
        private readonly StationCacheConfig _config;
        /// <summary>
        /// One slot, so a second UpdateAsync waits until the running one releases it in its finally
        /// block.
        /// </summary>
        private readonly SemaphoreSlim _updateLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Null until GetStationsAsync first reads the table; UpdateAsync replaces it with the
        /// freshly converted list.
        /// </summary>
        private List<Station> _stations;
        /// <summary>
        /// Built on first read of StationCacheInfo; UpdateAsync then changes this same instance in
        /// place.
        /// </summary>
        private StationCacheInfoBase _stationCacheInfo;

        /// <summary>
        /// Loader and config are optional. Without a loader the info starts from a new
        /// StationCacheInfoBase, and without a config FindByName uses no associations.
        /// </summary>
        public StationCache(IVasWebApi webApi, IDatabase database, IKeyValueDatabase keyValueDatabase, ITimeService timeService, IAppLog appLog,
            IStationCacheInfoLoader stationCacheInfoLoader = null, StationCacheConfig config = null)
        {
            _webApi = webApi;
            _database = database;
            _keyValueDatabase = keyValueDatabase;
            _timeService = timeService;
            _appLog = appLog;
            _stationCacheInfoLoader = stationCacheInfoLoader;
            _config = config;
        }

        public event EventHandler<StationCacheUpdateState> UpdateStateChanged;

        /// <summary>
        /// Changed only through SetState, so UpdateStateChanged fires only when the value really
        /// changes.
        /// </summary>
        public StationCacheUpdateState CurrentState { get; private set; }

        /// <summary>
        /// The info of the loader (an app's own lists), with the update date and count stored by
        /// the last update.
        /// </summary>
        public StationCacheInfoBase StationCacheInfo
        {
            get
            {
                if (_stationCacheInfo == null)
                {
                    // If the loader is absent, returns null, or returns something other than a
                    // StationCacheInfoBase, a fresh instance is used instead.
                    var info = _stationCacheInfoLoader?.Load() as StationCacheInfoBase ?? new StationCacheInfoBase();
                    var stored = _keyValueDatabase.GetValue<StationCacheInfoBase>(StationCacheInfoKey);
                    // Only the date and count come from the stored entry; all other fields of the
                    // loader's info are kept.
                    if (stored != null)
                    {
                        info.UpdateDate = stored.UpdateDate;
                        info.StationCount = stored.StationCount;
                    }

                    _stationCacheInfo = info;
                }

                return _stationCacheInfo;
            }
        }

        /// <summary>
        /// Parses the web API's ';'-separated means of transport ("Bus;U;S") into flags; unknown
        /// tokens are logged and left out.
        /// </summary>
        public static ModeOfTransport ParseModesOfTransport(string meansOfTransport, IAppLog logger)
        {
            // Zero means no flags; it is returned for null or blank input.
            ModeOfTransport result = 0;
            if (string.IsNullOrWhiteSpace(meansOfTransport))
            {
                return result;
            }

            // Example: "Bus; U ;X" yields the tokens "Bus", " U " and "X". Trimming makes "U"
            // match, so the result is Bus|Metro and "X" is logged.
            foreach (var token in meansOfTransport.Split(';'))
            {
                switch (token.Trim())
                {
                    case "Bus":
                        result |= ModeOfTransport.Bus;
                        break;
                    case "T":
                        result |= ModeOfTransport.Tram;
                        break;
                    case "U":
                        result |= ModeOfTransport.Metro;
                        break;
                    case "S":
                        result |= ModeOfTransport.CityTrain;
                        break;
                    case "RB":
                        result |= ModeOfTransport.RegionalTrain;
                        break;
                    case "RE":
                        result |= ModeOfTransport.RegionalExpress;
                        break;
                    case "Regio":
                    case "Regi":
                        result |= ModeOfTransport.InterRegional;
                        break;
                    case "Fern":
                        result |= ModeOfTransport.Ice;
                        break;
                    case "Fähre":
                    case "Faehre":
                    case "F¿hre":
                        result |= ModeOfTransport.Ferry;
                        break;
                    // A trailing or doubled ';' (as in "Bus;;U") or a blank token produces an
                    // empty string, which is skipped without a warning.
                    case "":
                        break;
                    default:
                        logger?.Warning($"StationCache: unknown means of transport '{token}'");
                        break;
                }
            }

            return result;
        }

        public async Task<IList<Station>> GetStationsByIdent(IEnumerable<string> idents)
        {
            // A null sequence gives an empty set and so an empty result; stations with a null
            // Ident never match.
            var identSet = new HashSet<string>(idents ?? Enumerable.Empty<string>());
            var stations = await GetStationsAsync();
            return stations.Where(s => s.Ident != null && identSet.Contains(s.Ident)).ToList();
        }

        public async Task<IList<Station>> GetStationsByName(string searchTerm, bool isTicketingApi = false, bool filterWithNonNumberZoneDescription = false)
        {
            var result = await FindByName(searchTerm);
            if (!isTicketingApi)
            {
                // Without the ticketing API, the entries made from bare tariff zones are removed
                // from the hits.
                result = result.Where(s => !IsZoneEntry(s));
            }

            if (filterWithNonNumberZoneDescription)
            {
                // Keeps only stations whose zone description contains a non-digit. "12" is
                // dropped, "Zone A" is kept, and null or blank descriptions are dropped.
                result = result.Where(s => !string.IsNullOrWhiteSpace(s.ZoneDescription) && !s.ZoneDescription.All(char.IsDigit));
            }

            return result.ToList();
        }

        public async Task<IList<Station>> GetStationsByNameAndIfopt(string searchTerm, IList<string> iFopts)
        {
            var result = await FindByName(searchTerm);
            // MatchesIfopt returns false for a null list, so a null iFopts gives an empty result
            // here.
            return result.Where(s => !IsZoneEntry(s) && MatchesIfopt(s, iFopts)).ToList();
        }

        public async Task<IEnumerable<Station>> GetRankedStationsByNameAndLocation(string searchTerm, IList<string> ifopts = null, LatLngLocation location = null)
        {
            // Normalized the same way as in FindByName, so the StartsWith test below compares like
            // with like.
            var term = Normalize(searchTerm);
            var result = (await FindByName(searchTerm)).Where(s => !IsZoneEntry(s));
            // Unlike GetStationsByNameAndIfopt, a null or empty list here means no IFOPT filter at
            // all.
            if (ifopts != null && ifopts.Count > 0)
            {
                result = result.Where(s => MatchesIfopt(s, ifopts));
            }

            // Names starting with the term come first, then the nearest, then the server's rank.
            return result
                .OrderBy(s => s.LowerCaseTrimName().StartsWith(term, StringComparison.Ordinal) ? 0 : 1)
                .ThenBy(s => location == null ? 0 : Distance(s.Latitude, s.Longitude, location.Latitude, location.Longitude))
                .ThenBy(s => s.Rank ?? int.MaxValue)
                .ToList();
        }

        /// <summary>
        /// Stations inside the box of GeoHelper.GetGeoBounds, the nearest first.
        /// </summary>
        public async Task<IList<Station>> GetStationsNear(double latitude, double longitude, int radiusInMeter)
        {
            // The cheap box filter runs first, and only the remaining stations are sorted by
            // Distance.
            var bounds = GeoHelper.GetGeoBounds(latitude, longitude, radiusInMeter);
            var stations = await GetStationsAsync();
            return stations
                .Where(s => s.Latitude >= bounds.MinLatitude && s.Latitude <= bounds.MaxLatidude
                            && s.Longitude >= bounds.MinLongitude && s.Longitude <= bounds.MaxLongitude)
                .OrderBy(s => Distance(s.Latitude, s.Longitude, latitude, longitude))
                .ToList();
        }

        /// <summary>
        /// Finds a station by its ident, or else by its IFOPT.
        /// </summary>
        public async Task<Station> GetStationById(string stationIdent)
        {
            // Returns null for a blank ident without loading the stations.
            if (string.IsNullOrWhiteSpace(stationIdent))
            {
                return null;
            }

            var stations = await GetStationsAsync();
            // Any station whose Ident matches wins; Ifopt is searched only when none does.
            return stations.FirstOrDefault(s => s.Ident == stationIdent)
                   ?? stations.FirstOrDefault(s => s.Ifopt == stationIdent);
        }

        /// <summary>
        /// Asks the server for the tariff points' update date and count and reloads the Station
        /// table when they differ from the stored info. With isTicketingApi the bare tariff zones
        /// are kept as entries too.
        /// </summary>
        public async Task<StationCacheUpdateResponse> UpdateAsync(bool isTicketingApi = false)
        {
            // The wait comes before the stored info is read. A caller that was queued therefore
            // sees the info written by the previous update, and usually gets the up-to-date
            // answer.
            await _updateLock.WaitAsync();
            try
            {
                // Read straight from the key-value database rather than through StationCacheInfo,
                // so the comparison uses what the last update wrote.
                var stored = await _keyValueDatabase.GetValueAsync<StationCacheInfoBase>(StationCacheInfoKey);
                // Loads the table if it is not loaded yet, so OldStationCache holds the list as it
                // was before this update.
                var oldStations = await GetStationsAsync();
                var response = new StationCacheUpdateResponse
                {
                    OldStationCache = oldStations,
                    StationCacheLastUpdateDateBeforeUpdate = stored?.UpdateDate ?? default(DateTime)
                };

                // Only the date and count are fetched first. A failure returns before any
                // download, and the finally block still sets Finished.
                var dateResponse = await _webApi.InformationApi.TariffPointsUpdateDate();
                // A successful response without content is treated as a failure too.
                if (!dateResponse.Success || dateResponse.Content == null)
                {
                    response.Error = GetError(dateResponse.HttpStatus, dateResponse.Exception);
                    response.AdditionalInfo = "TariffPointsUpdateDate failed";
                    return response;
                }

                var serverInfo = dateResponse.Content;
                response.WebApiUpdateTime = serverInfo.TariffPointsUpdateDate;

                // Skips the reload only when all four hold: info is stored, the cache is not
                // empty, the stored date is not older, and the counts are equal. Example: equal
                // dates with 5000 stored versus 5001 on the server cause a reload. An empty table
                // always reloads.
                if (stored != null && oldStations.Count > 0
                                   && stored.UpdateDate >= serverInfo.TariffPointsUpdateDate
                                   && stored.StationCount == serverInfo.TariffPointsCount)
                {
                    response.NewStationCache = oldStations;
                    response.StationCacheNewUpdateTime = stored.UpdateDate;
                    response.AdditionalInfo = "Station cache is up to date";
                    return response;
                }

                // InProgress is set only when a download actually follows.
                SetState(StationCacheUpdateState.InProgress);

                var pointsResponse = await _webApi.ProductSearchApi.GetAllZoneTariffPoints(_timeService.CurrentServerTime);
                if (!pointsResponse.Success || pointsResponse.Content == null)
                {
                    response.Error = GetError(pointsResponse.HttpStatus, pointsResponse.Exception);
                    response.AdditionalInfo = "GetAllZoneTariffPoints failed";
                    return response;
                }

                // Every row gets the server's update date as its UpdateDate.
                var newStations = ConvertTariffPoints(pointsResponse.Content, isTicketingApi, serverInfo.TariffPointsUpdateDate);
                // The rows are written before the in-memory list is swapped, so searches never see
                // stations that were not stored.
                await _database.InsertOrReplaceAsync<Station>(newStations);
                _stations = newStations;

                var newInfo = new StationCacheInfoBase
                {
                    UpdateDate = serverInfo.TariffPointsUpdateDate,
                    StationCount = serverInfo.TariffPointsCount
                };
                // Stored only after the rows are written. If an earlier step throws, the old info
                // remains and the next call reloads again.
                await _keyValueDatabase.SetValueAsync(StationCacheInfoKey, newInfo);
                // Keeps the in-memory info in step; reading StationCacheInfo here builds it first
                // if needed.
                StationCacheInfo.UpdateDate = newInfo.UpdateDate;
                StationCacheInfo.StationCount = newInfo.StationCount;

                response.NewStationCache = newStations;
                response.StationCacheNewUpdateTime = newInfo.UpdateDate;
                _appLog?.Info(response.ToString());
                return response;
            }
            catch (Exception ex)
            {
                // Any exception is logged and returned as an error response. This response has no
                // old cache and no server time set.
                _appLog?.Exception(ex, "StationCache.UpdateAsync");
                return new StationCacheUpdateResponse { Error = GetError(null, ex), AdditionalInfo = ex.Message };
            }
            finally
            {
                // Runs on every path, including the early returns, and sets the state before the
                // lock is released.
                SetState(StationCacheUpdateState.Finished);
                _updateLock.Release();
            }
        }

        private async Task<List<Station>> GetStationsAsync()
        {
            // Reads the table only while _stations is null; after that, calls reuse the list.
            return _stations ??= await _database.SelectAsync<Station>();
        }

        /// <summary>
        /// Matches the search term (and the terms the config associates with it) against the
        /// lower-case names without spaces; names starting with the term come first. A term of
        /// fewer than three characters finds nothing.
        /// </summary>
        private async Task<IEnumerable<Station>> FindByName(string searchTerm)
        {
            var term = Normalize(searchTerm);
            // Spaces are removed before the check. "ab" finds nothing, but "a b c" becomes "abc"
            // and is searched.
            if (term.Length < 3)
            {
                return new List<Station>();
            }

            var terms = new List<string> { term };
            foreach (var association in _config?.SearchTextStationNameAssociation ?? new Dictionary<string, string>())
            {
                var key = Normalize(association.Key);
                // An association applies when its normalized key occurs in the term, and its
                // substituted term is searched alongside the original. Example: with "hbf" mapped
                // to "hauptbahnhof", the term "cityhbf" also searches "cityhauptbahnhof".
                if (key.Length > 0 && term.Contains(key))
                {
                    terms.Add(term.Replace(key, Normalize(association.Value)));
                }
            }

            var stations = await GetStationsAsync();
            // Ident associations whose normalized key starts with the term are selected. Their int
            // values become strings so they can be compared with Ident; for example, the term
            // "air" selects the key "Airport".
            var associatedIdents = (_config?.SearchTextStationIdAssociation ?? new Dictionary<string, int>())
                .Where(a => Normalize(a.Key).StartsWith(term, StringComparison.Ordinal))
                .Select(a => a.Value.ToString())
                .ToList();

            // Stations chosen by ident come first, in table order, and are left out of byName so
            // they do not appear twice.
            var byId = stations.Where(s => associatedIdents.Contains(s.Ident));
            // Names that start with a term come before names that only contain one, then they are
            // sorted by Name with the current culture.
            var byName = stations
                .Where(s => !associatedIdents.Contains(s.Ident))
                .Where(s => s.LowerCaseTrimName() != null && terms.Any(t => s.LowerCaseTrimName().Contains(t)))
                .OrderBy(s => terms.Any(t => s.LowerCaseTrimName().StartsWith(t, StringComparison.Ordinal)) ? 0 : 1)
                .ThenBy(s => s.Name, StringComparer.CurrentCulture);

            return byId.Concat(byName).ToList();
        }

        private List<Station> ConvertTariffPoints(IEnumerable<WebApiTariffPoint> tariffPoints, bool isTicketingApi, DateTime updateDate)
        {
            var stations = new List<Station>();
            // Null tariff points are skipped.
            foreach (var tariffPoint in tariffPoints.Where(tp => tp != null))
            {
                var element = tariffPoint.Station;
                var zone = tariffPoint.Tariffzone;
                // A point without a station is kept only for the ticketing API, and only when it
                // is of the TariffZones type and its zone has an ident. The zone then fills both
                // the station fields and the zone fields, so Ident equals Zone.
                if (element == null)
                {
                    // A bare tariff zone becomes an entry whose ident is the zone's.
                    if (!isTicketingApi || zone?.Ident == null || tariffPoint.Type != WebApiTariffPointTypes.TariffZones)
                    {
                        continue;
                    }

                    element = zone;
                }

                // Latitude is taken from YGeo and longitude from XGeo; missing coordinates become
                // 0.
                stations.Add(new Station
                {
                    TariffPointIdent = tariffPoint.TariffPointIdent,
                    Ident = element.Ident,
                    Ifopt = element.Ifopt,
                    Name = TextConvertion.CleanUpDescription(element.Description),
                    Latitude = element.YGeo.GetValueOrDefault(),
                    Longitude = element.XGeo.GetValueOrDefault(),
                    ModeOfTransport = ParseModesOfTransport(element.MeansOfTransport, _appLog),
                    Rank = element.Rank,
                    SerializedTariffPoint = "",
                    Zone = zone?.Ident,
                    ZoneDescription = zone?.Description,
                    ZoneShortDescription = zone?.ShortDescription,
                    UpdateDate = updateDate
                });
            }

            return stations;
        }

        private void SetState(StationCacheUpdateState state)
        {
            // Repeated calls with the same state do not raise the event again.
            if (CurrentState != state)
            {
                CurrentState = state;
                UpdateStateChanged?.Invoke(this, state);
            }
        }

        private static StationCacheUpdateError GetError(HttpStatusCode? httpStatus, Exception exception)
        {
            // Example: HTTP 408, a cancelled task or a TimeoutException give TimeOut. A 500
            // status, or no status with no exception, gives ConnectionLoss.
            return httpStatus == HttpStatusCode.RequestTimeout || exception is TaskCanceledException || exception is TimeoutException
                ? StationCacheUpdateError.TimeOut
                : StationCacheUpdateError.ConnectionLoss;
        }

        /// <summary>
        /// An entry made from a bare tariff zone (kept only for the ticketing API).
        /// </summary>
        private static bool IsZoneEntry(Station station)
        {
            // The entries built from bare zones have Ident equal to Zone and no transport flags. A
            // station with transport flags is never counted as a zone entry, even if its ident
            // equals its zone.
            return station.ModeOfTransport == 0 && station.Ident != null && station.Ident == station.Zone;
        }

        private static bool MatchesIfopt(Station station, IList<string> iFopts)
        {
            // Only the country and stop components of the station's IFOPT are compared with the
            // list entries; a null list never matches.
            return iFopts != null && iFopts.Contains(IfoptHelper.GetElements(station.Ifopt, IfoptComponents.Country, IfoptComponents.Stop));
        }

        private static string Normalize(string text)
        {
            // Null becomes "", so callers can check Length safely; "Main St" becomes "mainst".
            return text?.Replace(" ", "").ToLowerInvariant() ?? "";
        }

        /// <summary>
        /// Distance in meters on an equirectangular projection, good enough to order nearby stops.
        /// </summary>
        private static double Distance(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            const double EarthRadius = 6371000.0;
            // Longitude differences are scaled by the cosine of the mean latitude. Example: two
            // points 0.01° apart in latitude give y ≈ 0.0001745 rad, which times 6371000 is about
            // 1112 m.
            var x = (longitude2 - longitude1) * Math.PI / 180.0 * Math.Cos((latitude1 + latitude2) / 2.0 * Math.PI / 180.0);
            var y = (latitude2 - latitude1) * Math.PI / 180.0;
            return Math.Sqrt(x * x + y * y) * EarthRadius;
        }
    }
}
