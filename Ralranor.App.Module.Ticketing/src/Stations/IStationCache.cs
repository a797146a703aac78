using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.Api.Core.Utilities;

namespace Ralranor.App.Module.Ticketing.Stations
{
    /// <summary>
    /// Station search and caching. Lookups are asynchronous, and the cache reports its update
    /// progress through CurrentState and UpdateStateChanged.
    /// </summary>
    public interface IStationCache
    {
        /// <summary>
        /// Describes the cached station data itself, separate from the update state exposed by
        /// CurrentState.
        /// </summary>
        StationCacheInfoBase StationCacheInfo { get; }

        /// <summary>
        /// Represents the current state of the cache.
        /// </summary>
        StationCacheUpdateState CurrentState { get; }

        /// <summary>
        /// Finds all stations (exact) by a list of given idents.
        /// </summary>
        /// <returns>List of stations.</returns>
        Task<IList<Station>> GetStationsByIdent(IEnumerable<string> idents);

        /// <summary>
        /// Finds all stations based on the search term
        /// </summary>
        /// <param name="searchTerm">The term which length has to be larger than 2.</param>
        /// <param name="isTicketingApi">if <c>true</c> then zone informations are included</param>
        /// <returns>List of stations.</returns>
        Task<IList<Station>> GetStationsByName(string searchTerm, bool isTicketingApi = false, bool filterWithNonNumberZoneDescription = false);

        /// <summary>
        /// Find stations by the search term and the iFopt.
        /// </summary>
        Task<IList<Station>> GetStationsByNameAndIfopt(string searchTerm, IList<string> iFopts);

        /// <summary>
        /// Find stations by the search term and location.
        /// </summary>
        Task<IEnumerable<Station>> GetRankedStationsByNameAndLocation(string searchTerm, IList<string> ifopts = null,
            LatLngLocation location = null);

        /// <summary>
        /// Finds the tariffPoints based on the latitude and longitude
        /// </summary>
        Task<IList<Station>> GetStationsNear(double latitude, double longitude, int radiusInMeter);

        /// <summary>
        /// Finds a tariff point based on the id.
        /// </summary>
        Task<Station> GetStationById(string stationIdent);

        /// <summary>
        /// Updates the tariff point cache.
        /// </summary>
        /// <returns>Response with the result of the request.</returns>
        Task<StationCacheUpdateResponse> UpdateAsync(bool isTicketingApi = false);

        /// <summary>
        /// Raised when the update state changes, carrying the new StationCacheUpdateState value.
        /// </summary>
        event System.EventHandler<StationCacheUpdateState> UpdateStateChanged;
    }

    /// <summary>
    /// Produces the stored station cache information.
    /// </summary>
    public interface IStationCacheInfoLoader
    {
        /// <summary>
        /// Returns an IStationCacheInfo with the stored station list and its update date.
        /// </summary>
        IStationCacheInfo Load();
    }

    /// <summary>
    /// Stored station data together with the date it was last updated.
    /// </summary>
    public interface IStationCacheInfo
    {
        /// <summary>
        /// The stations as a list of strings, alongside the single string form in Stations.
        /// </summary>
        List<string> ListStations { get; }
        /// <summary>
        /// The stations as one string, alongside the list form in ListStations.
        /// </summary>
        string Stations { get; }
        /// <summary>
        /// Settable, so the update date can be changed independently of the station data.
        /// </summary>
        System.DateTime UpdateDate { get; set; }
    }

    /// <summary>
    /// Whether a cache update is running or has completed.
    /// </summary>
    public enum StationCacheUpdateState
    {
        /// <summary>
        /// Finished is the first member and therefore the default value, so an uninitialised state
        /// reads as Finished.
        /// </summary>
        Finished,
        /// <summary>
        /// Set while an update is running.
        /// </summary>
        InProgress,
        Idle = Finished,
        Updating = InProgress
    }

    /// <summary>
    /// Reason a cache update failed.
    /// </summary>
    public enum StationCacheUpdateError
    {
        /// <summary>
        /// Declared first, so a default value of this type means no error.
        /// </summary>
        NoError,
        /// <summary>
        /// Update failed because the connection was lost.
        /// </summary>
        ConnectionLoss,
        /// <summary>
        /// Update failed because of a timeout.
        /// </summary>
        TimeOut,
        None = NoError
    }
}
