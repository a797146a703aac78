using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.App.Common.Enquiry.Api.Contracts
{
    /// <summary>
    /// Abstraction for the location api.
    /// Contains common enquiry functionality for searching for locations/stations around the travel point.
    /// </summary>
    public interface ITravelEnquiryLocationApi
    {
        /// <summary>
        /// Gets the locations that can be found for a received string.
        /// Use this function to retrieve location information for a string that can be reused for enquiry or route guidance.
        /// </summary>
        /// <param name="searchString">The search string.</param>
        /// <param name="availableSearchTypes">The locationTypes to search for. Default will search only for POI, tariff zones, stations.</param>
        /// <param name="ct">The optional cancel token.</param>
        /// <param name="maxResults">The optional maximum count of results (may deviate depending on backend and may also be higher).</param>
        /// <returns>The list of search results for the given string.</returns>
        Task<List<TypedLocation>> GetLocationsFromSearchString(
            string searchString,
            CancellationToken ct = default(CancellationToken),
            int maxResults = 20,
            List<TypedLocationTypeEnum> availableSearchTypes = null);

        /// <summary>
        /// Gets the locations that can be found for a received string.
        /// Use this function to retrieve location information for the <paramref name="referencePoint"/>.
        /// This may include Address, Station, POI, TariffZone
        /// </summary>
        /// <param name="referencePoint">The referencePoint (for locality search).</param>
        /// <param name="rParams">The rParams.</param>
        /// <returns>The list of search results for the given string.</returns>
        Task<List<TypedLocation>> GetLocations(TravelPoint referencePoint, RequestParams rParams);

        /// <summary>
        /// Checks the received location and tries to verify it or guess the correct names.
        /// Example: Location = "Köln", returns < Köln, [Address], [Köln], iDToken="900000056" >
        /// </summary>
        /// <param name="locationToVerify">The location string that should be verified.</param>
        /// <param name="maxResults">The optional maximum count of results (may deviate depending on backend and may also be higher).</param>
        /// <returns>
        /// The verified location.
        /// </returns>
        Task<TypedLocation> VerifyOrCompleteLocation(TypedLocation locationToVerify, int maxResults = 20);

        /// <summary>
        /// Retrieves Travel point from coordinate.
        /// </summary>
        /// <param name="coordinate">The coordinate.</param>
        /// <returns>TravelPoint</returns>
        Task<TravelPoint> GetTravelPointForCoordinate(Coordinate coordinate);

        /// <summary>
        /// Retrieves the stop point closest to the coordinate.
        /// </summary>
        /// <param name="coordinate">The coordinate to use.</param>
        /// <returns>TravelPoint</returns>
        Task<TravelPoint> GetStopPointForCoordinate(Coordinate coordinate);

        /// <summary>
        /// Retrieves stop point around the current position.
        /// </summary>
        /// <param name="referencePoint">The reference point in the middle of the area we search in.</param>
        /// <param name="searchRadius">The search radius around the reference point.</param>
        /// <returns>List of stop points that were found around the provided reference point.</returns>
        Task<List<TypedLocation>> GetStopPointsAround(TravelPoint referencePoint, double searchRadius = 1000);
    }
}
