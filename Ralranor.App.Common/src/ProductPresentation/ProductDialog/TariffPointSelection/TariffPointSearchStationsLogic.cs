/*
 * Backs a station picker by keeping a stored list of recently chosen stations, running delayed
 * text searches and radius searches against the station cache, and narrowing results by the zone
 * or Ifopt lists carried by start and destination parameters. The constructor starts a cache
 * update that is not awaited. AddLastSearchTerm writes the recent list under a key read from
 * configuration, and LoadLastSearches reads it back and matches each entry against the cache.
 * SearchStations calls share one cancellation token source, so a newer call cancels an older one
 * that is still waiting. SearchNearbyStations records its center and radius, and
 * GetStationsForLastPosition reuses them, returning nothing until a nearby search has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.Api.Core.Utilities;
using TariffPointSelectionConst = Ralranor.App.Module.Ticketing.TariffPointSelectionConst;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection
{
	public class TariffPointSearchStationsLogic
	{
		/// <summary>
		/// Upper bound on the stored recent list; inserting a 16th station drops the last entry.
		/// </summary>
		private const int MaxLastSearchedTerms = 15;
		/// <summary>
		/// Milliseconds SearchStations waits before querying, giving a newer call time to cancel
		/// this one.
		/// </summary>
		private const int SearchDelay = 400;

		public TariffPointSelectionConst.TariffPointSearchStationRadius _tariffPointSearchStationRadius;

		private readonly IKeyValueDatabase _keyValueDatabase;
		private readonly string _lastSearchesKey;
		/// <summary>
		/// Set by SearchNearbyStations and read by GetStationsForLastPosition; null until the first
		/// nearby search.
		/// </summary>
		private LatLngLocation _lastLocation;
		private int _lastRadius;
		/// <summary>
		/// Replaced on every non-empty SearchStations call after the previous source is cancelled.
		/// </summary>
		private CancellationTokenSource _lastSearchCancellationTokenSource;
		private IStationCache _stationCache;

		public TariffPointSearchStationsLogic(ICoreApp coreApp, IConfiguration configuration,
			IKeyValueDatabase keyValueDatabase, IStationCache stationCache)
		{
			_lastSearchesKey = configuration.GetValue<string>(CommonConfigValues.LastSearchesDbKey);
			_keyValueDatabase = keyValueDatabase;
			_stationCache = stationCache;
			_tariffPointSearchStationRadius = new TariffPointSelectionConst.TariffPointSearchStationRadius();
			// The update is started but not awaited, so construction does not wait for the cache;
			// the app log is handed to DoNotWait.
			_stationCache.UpdateAsync(false).DoNotWait(coreApp.AppLog);
		}

		/// <summary>
		/// Returns the whole recent list, newest first, converted for the given location; a null
		/// Station leaves the stored list unchanged and just returns it.
		/// </summary>
		public async Task<List<StationSearchModel>> AddLastSearchTerm(StationModel stationToSave, ILocation currentUserLocation)
		{
			Station newStation = stationToSave.Station;
			var returnList = new List<StationSearchModel>();

			// A missing stored list is treated as empty so the first saved station starts a new
			// list.
			var savedStations = await _keyValueDatabase.GetValuesAsync<Station>(_lastSearchesKey) ?? new List<Station>();

			if (newStation != null)
			{
				// Only save stations which are not already stored
				if (savedStations.All(station => station.Ident != newStation.Ident))
				{
					// Inserting at index 0 keeps newest first, so removing the last index drops
					// the oldest: with 15 stored, the insert makes 16 and index 15 is removed.
					savedStations.Insert(0, newStation);
					if (savedStations.Count > MaxLastSearchedTerms)
					{
						// remove oldest saved search
						savedStations.RemoveAt(savedStations.Count - 1);
					}
				}

				// Runs even when the station was already present, writing the unchanged list back;
				// an existing entry is not moved to the front.
				await _keyValueDatabase.SetValuesAsync(_lastSearchesKey, savedStations);
			}

			savedStations.ForEach(station =>
			{
				returnList.Add(StationSearchModel.FromStation(station, currentUserLocation));
			});

			return returnList;
		}

		/// <summary>
		/// Resolves each stored station against the cache one at a time by name, drops entries the
		/// cache no longer knows, then applies the start parameter's zone and Ifopt filters only to
		/// the returned list.
		/// </summary>
		public async Task<List<StationSearchModel>> LoadLastSearches(ILocation currentUserLocation, StartParameter startParameter)
		{
			var returnList = new List<StationSearchModel>();

			var savedStations = await _keyValueDatabase.GetValuesAsync<Station>(_lastSearchesKey);

			if (savedStations != null)
			{
				foreach (var lastSearch in savedStations)
				{
                    var stationList = await _stationCache.GetStationsByName(lastSearch.Name, false, false);

                    // A cache hit counts when both Idents are non-blank and equal, or both Ifopts
                    // are non-blank and IfoptHelper compares them equal by country, municipal and
                    // stop.
                    var station = stationList.FirstOrDefault(s => (!string.IsNullOrWhiteSpace(s.Ident) && !string.IsNullOrWhiteSpace(lastSearch.Ident) && s.Ident == lastSearch.Ident)
                                                                   || ((!string.IsNullOrWhiteSpace(s.Ifopt) &&
                                                                       !string.IsNullOrWhiteSpace(lastSearch.Ifopt) &&
                                                                       IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(s.Ifopt, lastSearch.Ifopt))));
 
					if (station != null)
					{
						returnList.Add(StationSearchModel.FromStation(station, currentUserLocation));
					}
				}

				// update database if keys/stations have changed
				if (returnList.Count != savedStations.Count)
				{
					// Refills the stored list with the cache's copies of the matched stations;
					// this rewrite happens only when the count shrank, e.g. 5 stored and 4 found
					// leaves 4 stored.
					savedStations.Clear();
					returnList.Where(s => s.Station != null).ToList().ForEach(station => savedStations.Add(station.Station));
					await _keyValueDatabase.SetValuesAsync(_lastSearchesKey, savedStations);
				}

				// select last searches only by stationsByZoneIdListRef
				if (startParameter?.StationsByZoneIdListRef?.Count > 0)
				{
					// Filtering happens after the write above, so the stored list keeps stations
					// outside the current zones; when both lists are set, both filters apply in
					// turn.
					returnList = returnList.Where(ls => startParameter.StationsByZoneIdListRef.Contains(ls.Station.Zone)).ToList();
				}
				
				// select last searches only by possibleStationIfopts
				if (startParameter?.PossibleStationIfopts?.Count > 0)
				{
					var searchList = new List<StationSearchModel>();
					foreach (var search in returnList)
					{
						// Compares the Country through Stop elements from IfoptHelper.GetElements
						// against the allowed list.
						var stationIfopt = IfoptHelper.GetElements(search.Station.Ifopt, IfoptComponents.Country, IfoptComponents.Stop);
						if (startParameter.PossibleStationIfopts.Contains(stationIfopt))
						{
							searchList.Add(search);
						}
					}
					returnList = searchList;
				}
			}

			return returnList;
		}

		/// <summary>
		/// Runs on AsyncHelper at lowest thread priority; empty text returns an empty list at once
		/// without cancelling any pending search.
		/// </summary>
		public Task<List<StationSearchModel>> SearchStations(string searchText, IParameterValueApp parameter, ILocation currentUserLocation = null, bool isDefaultLocation = false)
		{
			return AsyncHelper.RunFuncAsync(async () => {
				if (!string.IsNullOrEmpty(searchText))
				{
					_lastSearchCancellationTokenSource?.Cancel();
					_lastSearchCancellationTokenSource = new CancellationTokenSource();
					// Task.Delay throws a cancellation exception when the token is cancelled
					// during the wait, so a superseded call ends there rather than returning a
					// list.
					await Task.Delay(SearchDelay, _lastSearchCancellationTokenSource.Token);
					if (!_lastSearchCancellationTokenSource.Token.IsCancellationRequested)
					{
						if (parameter != null)
						{
							var stationsByZoneIdRef = new List<string>();
							var possibleStationIfopts = new List<string>();
							// Other parameter types keep the empty lists and fall through to the
							// ranked search.
							if (parameter is StartParameter startParameter)
							{
								stationsByZoneIdRef = startParameter.StationsByZoneIdListRef;
								possibleStationIfopts = startParameter.PossibleStationIfopts;
							}
							else if (parameter is DestParameter destParameter)
							{
								stationsByZoneIdRef = destParameter.StationsByZoneIdListRef;
								possibleStationIfopts = destParameter.PossibleStationIfopts;
							}

							// A zone list takes precedence; Ifopts are used only when no zones are
							// given.
							if (stationsByZoneIdRef.Count > 0)
							{
								var allStationModels = await _stationCache.GetStationsByName(searchText, false, false);
	
								return allStationModels
									.Where(station => !string.IsNullOrWhiteSpace(station.Zone) && stationsByZoneIdRef.Contains(station.Zone))
									.Select(station => StationSearchModel.FromStation(station, currentUserLocation)).ToList();
							}

							if (possibleStationIfopts?.Count > 0)
							{
								var allPossibleStations = await _stationCache.GetStationsByNameAndIfopt(searchText, possibleStationIfopts);
								return allPossibleStations.Select(station => StationSearchModel.FromStation(station, currentUserLocation)).ToList();
							}
						}
		
						LatLngLocation latLngLocation = null;
						// The user location is passed for ranking only when it is not the default
						// location.
						if (!isDefaultLocation && currentUserLocation != null)
						{
							latLngLocation = new LatLngLocation(currentUserLocation.Latitude, currentUserLocation.Longitude);
						}

						var stationModels = await _stationCache.GetRankedStationsByNameAndLocation(searchText, null, latLngLocation);

						return stationModels.Select(s => StationSearchModel.FromStation(s, currentUserLocation)).ToList();
					}
				}

				return new List<StationSearchModel>();
			}, ThreadPriority.Lowest);
		}

		/// <summary>
		/// Records center and radius for later reuse, fetches stations within the radius, filters
		/// them when asked, then orders them.
		/// </summary>
		public async Task<List<StationModel>> SearchNearbyStations(LatLngLocation centerLatLng, IParameterValueApp parameter, bool filterStations,
			ILocation currentUserLocation, int radiusInMeter, LatLngLocation orderByLocation = null)
		{
			_lastLocation = centerLatLng;
			_lastRadius = radiusInMeter;

			var stationDbModels = await _stationCache.GetStationsNear(centerLatLng.Latitude, centerLatLng.Longitude, radiusInMeter);
			var stationModels = new List<StationModel>();

			if (filterStations)
			{
				if (parameter is StartParameter startParameter)
				{
					// Here the Ifopt list takes precedence over zones, the reverse of
					// SearchStations.
					if (startParameter.StationsByZoneIdListRef.Count > 0 || startParameter.PossibleStationIfopts.Count > 0)
					{
						if (startParameter.PossibleStationIfopts.Count > 0)
						{
							foreach (var station in stationDbModels)
							{
								var stationIfopt = IfoptHelper.GetElements(station.Ifopt, IfoptComponents.Country, IfoptComponents.Stop);
								if (startParameter.PossibleStationIfopts.Contains(stationIfopt))
								{
									stationModels.Add(new StationModel(station, currentUserLocation));
								}
							}
						}
						else if (startParameter.StationsByZoneIdListRef.Count > 0)
						{
							stationModels = stationDbModels.Where(s => !string.IsNullOrWhiteSpace(s.Zone) && startParameter.StationsByZoneIdListRef.Contains(s.Zone))
								.Select(s => new StationModel(s, currentUserLocation))
								.ToList();
						}
					}
					else
					{
						stationModels = stationDbModels.Select(s =>
							new StationModel(s, currentUserLocation)).ToList();
					}
				}
				else
				{
					// Destination filtering applies only when the destination parameter has a
					// Station; otherwise all nearby stations are kept.
					if (parameter is DestParameter destParameter
						&& destParameter.Station != null)
					{
						if (destParameter.StationsByZoneIdListRef.Count > 0 || destParameter.PossibleStationIfopts.Count > 0)
						{
							if (destParameter.PossibleStationIfopts.Count > 0)
							{
								foreach (var station in stationDbModels)
								{
									var stationIfopt = IfoptHelper.GetElements(station.Ifopt, IfoptComponents.Country, IfoptComponents.Stop);
									if (destParameter.PossibleStationIfopts.Contains(stationIfopt))
									{
										stationModels.Add(new StationModel(station, currentUserLocation));
									}
								}
							}
							else if (destParameter.StationsByZoneIdListRef.Count > 0)
							{
								stationModels = stationDbModels.Where(s => !string.IsNullOrWhiteSpace(s.Zone) && destParameter.StationsByZoneIdListRef.Contains(s.Zone))
									.Select(s => new StationModel(s, currentUserLocation))
									.ToList();
							}
						}
						else
						{
							stationModels = stationDbModels.Select(s =>
								new StationModel(s, currentUserLocation)).ToList();
						}
					}
					else
					{
						stationModels = stationDbModels.Select(s =>
							new StationModel(s, currentUserLocation)).ToList();
					}
				}
			}
			else
			{
				stationModels = stationDbModels.Select(s =>
							new StationModel(s, currentUserLocation)).ToList();
			}
			
			// The nearest station has to be the first one in the list
			if (orderByLocation != null)
			{
				// When orderByLocation equals the user location this block is skipped and the
				// DistanceInkilometer sort below is used; currentUserLocation must be non-null
				// whenever orderByLocation is given.
				if (!(currentUserLocation.Latitude.Equals(orderByLocation.Latitude) && currentUserLocation.Longitude.Equals(orderByLocation.Longitude)))
				{
					var stationDistances = new Dictionary<string, double>();
					foreach (var stationModel in stationModels)
					{
						var distance = orderByLocation.DistanceTo(stationModel.Station.Latitude, stationModel.Station.Longitude);
						// Key order is TariffPointIdent, then Ident, then Id(); stations sharing a
						// key keep the distance of the first one seen.
						var stationName = stationModel.Station.TariffPointIdent ?? stationModel.Station.Ident ?? $"{stationModel.Station.Id()}"; // for unique stations
			
						if (!stationDistances.ContainsKey(stationName))
						{
							stationDistances.Add(stationName, distance);
						}
					}

					// sort Key-Value pairs by station distances (Value)
					var sortedDistances = stationDistances.ToList();
					// Ascending distance: A at 0.3 and B at 0.1 give keys [B, A].
					sortedDistances.Sort((pair1, pair2) => pair1.Value.CompareTo(pair2.Value));
					var sortedKeys = sortedDistances.Select(pair => pair.Key).ToList();
			
					// Each model's position is its key's index in sortedKeys, so with [B, A] all
					// models keyed B come before those keyed A.
					return stationModels.OrderBy(s => sortedKeys.IndexOf(s.Station.TariffPointIdent ?? s.Station.Ident ?? $"{s.Station.Id()}")).ToList();
				}
			}
		
			// Default ordering by each model's DistanceInkilometer, smallest first.
			return stationModels.OrderBy(dist => dist.DistanceInkilometer).ToList();
		}

		/// <summary>
		/// Repeats the last nearby search with its stored center and radius, without
		/// orderByLocation; returns an empty list if none has run yet.
		/// </summary>
		public async Task<List<StationModel>> GetStationsForLastPosition(StartParameter startParameter, bool filterStations, ILocation currentUserLocation)
		{
			if (_lastLocation != null)
			{
				return await SearchNearbyStations(_lastLocation, startParameter, filterStations, currentUserLocation, _lastRadius);
			}

			return new List<StationModel>();
		}

		/// <summary>
		/// returns the neareset station (km) for the current users geo position
		/// but at first filter the possible stations returned by the search
		/// </summary>
		/// <param name="currentUserLocation"></param>
		/// <param name="parameter"></param>
		/// <param name="filterStations"></param>
		/// <returns></returns>
		public async Task<StationModel> GetNearestStationForLocation(ILocation currentUserLocation, IParameterValueApp parameter, bool filterStations)
		{
			if (currentUserLocation != null)
			{
				// Searches a fixed 811 m radius and starts from the first returned station; the
				// filters below may replace it.
				var stationDbModels = await _stationCache.GetStationsNear(currentUserLocation.Latitude, currentUserLocation.Longitude, 811);
				var station = stationDbModels.FirstOrDefault();

				if (filterStations)
				{
					if (parameter is StartParameter startParameter)
					{
						// Zones are checked before Ifopts; if a filter keeps nothing, the result
						// becomes null even though unfiltered stations existed.
						if (startParameter.StationsByZoneIdListRef.Count > 0)
						{
							var filtered = stationDbModels.Where(s => !string.IsNullOrWhiteSpace(s.Zone) && startParameter.StationsByZoneIdListRef.Contains(s.Zone));
							station = filtered.FirstOrDefault();
						}
						else if (startParameter.PossibleStationIfopts?.Count > 0)
						{
							var filtered = new List<Station>();
							foreach (var s in stationDbModels)
							{
								var stationIfopt = IfoptHelper.GetElements(s.Ifopt, IfoptComponents.Country, IfoptComponents.Stop); ;
								if (startParameter.PossibleStationIfopts.Contains(stationIfopt))
								{
									filtered.Add(s);
								}
							}

							station = filtered.FirstOrDefault();
						}
					}
					else
					{
						if (parameter is DestParameter destParameter
							&& destParameter.Station != null)
						{
							if (destParameter.StationsByZoneIdListRef.Count > 0)
							{
								var filtered = stationDbModels.Where(s => !string.IsNullOrWhiteSpace(s.Zone) && destParameter.StationsByZoneIdListRef.Contains(s.Zone));
								station = filtered.FirstOrDefault();
							}
							else if (destParameter.PossibleStationIfopts?.Count > 0)
							{
								var filtered = new List<Station>();
								foreach(var s in stationDbModels)
								{
									var stationIfopt = IfoptHelper.GetElements(s.Ifopt, IfoptComponents.Country, IfoptComponents.Stop); ;
									if (destParameter.PossibleStationIfopts.Contains(stationIfopt))
									{
										filtered.Add(s);
									}
								}

								station = filtered.FirstOrDefault();
							}
						}
					}
				}

				// Returns null when no station survived, including when none lay within the
				// radius.
				return station != null ? StationModel.FromStation(station, currentUserLocation) : null;
			}
        
			return null;
		}
	}
}
