using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Api.VasWebApi;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;

namespace Ralranor.App.Common.Enquiry.Api.Common
{
    /// <summary>
    /// Performs the traveling enquiry api to retrieve location information for traveling.
    /// </summary>
    public class CommonTravelEnquiryLocationApi : ITravelEnquiryLocationApi
    {
        /// <summary>
        /// List of search types in order of their filter priority.
        /// </summary>
        private readonly List<TypedLocationTypeEnum> _fallbackSearchTypes = new List<TypedLocationTypeEnum>
        {
            TypedLocationTypeEnum.TariffContext,
            TypedLocationTypeEnum.Coordinate,
            TypedLocationTypeEnum.POI,
            TypedLocationTypeEnum.Stop
        };

        private readonly ICoreApp _coreApp;
        private readonly IVasWebApi _webApi;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonTravelEnquiryLocationApi"/> class.
        /// </summary>
        /// <param name="coreApp">The coreApp to use for service resolution.</param>
        /// <param name="webApi">The webApi to use for api call</param>
        public CommonTravelEnquiryLocationApi(ICoreApp coreApp, IVasWebApi webApi)
        {
            _coreApp = coreApp;
            _webApi = webApi;
        }

        /// <summary>
        /// Gets the locations that can be found for a received string.
        /// Use this function to retrieve location information for a string.
        /// IT WARNING: Please note that it is necessary to dispose the task when you are no longer interested in
        /// the execution of the task. The task must be disposed to abort the current api calls to the backend.
        /// </summary>
        /// <param name="referencePoint">The referencePoint (for locality search).</param>
        /// <param name="rParams">The rParams.</param>
        /// <returns>The list of search results for the given string.</returns>
        public async Task<List<TypedLocation>> GetLocations(TravelPoint referencePoint, RequestParams rParams)
        {
            var returnList = new List<TypedLocation>();

            // payload for the request
            var payload = new GetLocationRequest
            {
                QueryPoint = referencePoint,
                RParams = rParams
            };

            // execute the api call and get the result
            var response = await _webApi.GetLocations(payload);
            // Entries that are null, have a blank name or lack Geo are dropped. A null or failed
            // response yields an empty list, so the result is never null.
            var pointList = FilterGetLocationsResult(response);

            // Add added locations to result list
            if (pointList.Any())
            {
                returnList.AddRange(pointList);
            }

            return returnList;
        }

        /// <summary>
        /// Gets the locations that can be found for a received string.
        /// Use this function to retrieve location information for a string that can be reused for enquiry or route guidance.
        /// </summary>
        /// <param name="searchString">The search string.</param>
        /// <param name="availableSearchTypes">The locationTypes to search for. Default will search only for POI, tariff zones, stations.</param>
        /// <param name="ct">The optional cancel token.</param>
        /// <param name="maxResults">The optional maximum count of results (may deviate depending on backend and may also be higher).</param>
        /// <returns>The list of search results for the given string.</returns>
        public async Task<List<TypedLocation>> GetLocationsFromSearchString(
            string searchString,
            CancellationToken ct = default(CancellationToken),
            int maxResults = 20,
            List<TypedLocationTypeEnum> availableSearchTypes = null)
        {
            var result = new List<TypedLocation>();

            var typesToFilter = new List<TypedLocationTypeEnum>();

            // if search types are delivered take those types to filter
            if (availableSearchTypes != null && availableSearchTypes.Any())
            {
                // The caller's list is used as given, not copied.
                typesToFilter = availableSearchTypes;
            }
            else
            {
                typesToFilter = _fallbackSearchTypes;
            }

            // Stays null if the call throws, so the filter in the finally block sees null and
            // yields an empty list. The exception still propagates after the finally block, so the
            // filtered list is only returned when the call completes.
            WebApiResponse<EnquiryResponse<List<TypedLocation>>, VasWebApiError> apiResult = null;

            // API for finding locations
            try
            {
                // payload for the request
                var searchPayload = new GetLocationRequest
                {
                    QueryPoint = new TravelPoint
                    {
                        Name = searchString,
                        Type = TypedLocationTypeEnum.UnknownOrAll
                    },
                    RParams = new RequestParams
                    {
                        MaxResults = maxResults,
                        RequestedLocationType = TypedLocationTypeEnum.UnknownOrAll
                    }
                };

                apiResult = await _webApi.GetLocations(searchPayload, ct);
            }
            finally
            {
                // filter the result
                var resultList = FilterGetLocationsResult(apiResult);

                if (resultList.Any())
                {
                    // filter types
                    var resultListFilteredTypes = resultList.Where(point => typesToFilter.Contains(point.Type))
                        .ToList();

                    // add it to the list
                    result.AddRange(resultListFilteredTypes);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the received location and tries to verify it or guess the correct names.
        /// Example: Location = "Köln", returns < Köln, [Address], [Köln], iDToken="900000056" >
        /// IT WARNING: Please note that it is necessary to dispose the task when you are no longer interested in
        /// the execution of the task. The task must be disposed to abort the current api calls to the backend.
        /// </summary>
        /// <param name="locationToVerify">The location string that should be verified.</param>
        /// <param name="maxResults">The optional maximum count of results (may deviate depending on backend and may also be higher).</param>
        /// <returns>
        /// The verified location.
        /// </returns>
        public async Task<TypedLocation> VerifyOrCompleteLocation(TypedLocation locationToVerify, int maxResults = 20)
        {
            TypedLocation verifiedLocation = null;

            // A null input gives null without a backend call.
            if (locationToVerify != null)
            {
                // payload for the request
                var payload = new GetLocationRequest
                {
                    QueryPoint = locationToVerify,
                    RParams = new RequestParams
                    {
                        MaxResults = maxResults,
                        RequestedLocationType = locationToVerify.Type,
                        RequestMode = RequestModeEnum.Strict
                    }
                };

                var verifyLocationResult = await _webApi.VerifyOrCompleteLocation(payload);

                // Both Success and a non-null Response are required. Otherwise null is returned
                // rather than a partial location.
                if (verifyLocationResult.Success)
                {
                    if (verifyLocationResult.Content?.Response != null)
                    {
                        verifiedLocation = verifyLocationResult.Content.Response;
                    }
                }
            }

            return verifiedLocation;
        }

        /// <summary>
        /// Gets the travel point for current coordinate position.
        /// </summary>
        /// <param name="coordinate">The coordinate to use</param>
        /// <returns>
        /// TravelPoint for current geo position
        /// </returns>
        public async Task<TravelPoint> GetTravelPointForCoordinate(Coordinate coordinate)
        {
            // A null coordinate gives null. No backend call is made either way; only the name is
            // resolved from the resource cache.
            if (coordinate != null)
            {
                var location = new TypedLocation {Geo = coordinate};
                return new TravelPoint(location)
                {
                    // This text resource is always present and does not need to wait until it is loaded
                    Name = _coreApp.GetService<IResourcesCacheService>().GetResString(Module.Ticketing.Text.CURRENT_LOCATION),
                    Type = TypedLocationTypeEnum.Coordinate
                };
            }

            return null;
        }

        /// <summary>
        /// Gets the stop point that is closest to provided coordinate.
        /// </summary>
        /// <param name="coordinate">The coordinate to use.</param>
        /// <returns>The closest verified stop point for coordinate.</returns>
        public async Task<TravelPoint> GetStopPointForCoordinate(Coordinate coordinate)
        {
            // Local function that captures the coordinate parameter. It is only called after the
            // null check on coordinate below.
            double CalculateDistanceToCoordinate(TypedLocation location)
            {
                if (location?.Geo != null)
                {
                    return new LatLngLocation(coordinate.Latitude, coordinate.Longitude)
                        .DistanceTo(location.Geo.Latitude, location.Geo.Longitude);
                }

                // Fallback distance for a location without Geo. Stops without Geo are already
                // excluded before sorting, so this value is not reached from the query below.
                return 1000.0;
            }

            TravelPoint travelPoint = null;
            if (coordinate != null)
            {
                var position = new TravelPoint(TypedLocationTypeEnum.Coordinate) {Geo = coordinate};
                // search only for stops in a reasonable radius of 1000 meters
                const double searchRadius = 1000.0;

                // search stop points
                var stopPoints = await GetStopPointsAround(position, searchRadius);

                // only successful with geo position. no other check necessary
                // sort stops by distance
                var sortedStops = stopPoints.Where(station => station?.Geo != null)
                    .Select(s => (distance: CalculateDistanceToCoordinate(s), stop: s)).OrderBy(tuple => tuple.distance)
                    .ToList();

                // do we have any stops in the area
                if (sortedStops.Any())
                {
                    // get closest stop point
                    var loc = sortedStops.First().stop;

                    // must be there
                    if (loc != null)
                    {
                        // retrieve full location information with iBNR = number and name = region which we need for
                        // fitering. Otherwise it could be possible that a name could be toIBNR for filtering
                        var fullLoc = await VerifyOrCompleteLocation(loc);
                        travelPoint = new TravelPoint(fullLoc ?? loc);
                    }
                }
            }

            // Null when the coordinate is null or no stop with a position lies within the radius.
            return travelPoint;
        }

        /// <summary>
        /// Retrieves stop point around the current position.
        /// </summary>
        /// <param name="referencePoint">The reference point in the middle of the area we search in.</param>
        /// <param name="searchRadius">The search radius around the reference point.</param>
        /// <returns>
        /// List of stop points that were found around the provided reference point.
        /// </returns>
        public async Task<List<TypedLocation>> GetStopPointsAround(TravelPoint referencePoint,
            double searchRadius = 1000)
        {
            var locations = new List<TypedLocation>();

            // A reference point without Geo gives an empty list without calling the backend.
            if (referencePoint?.Geo != null)
            {
                // search only for stations
                var stationSearchTravelPoint = new TravelPoint(TypedLocationTypeEnum.Coordinate)
                {
                    Geo = referencePoint.Geo
                };
                // The radius is written into the Geo object taken from referencePoint.
                stationSearchTravelPoint.Geo.Radius = searchRadius;

                // The request asks only for stations, capped at 100 results.
                var stationSearchParams = new RequestParams
                {
                    MaxResults = 100,
                    RequestedLocationType = TypedLocationTypeEnum.Stop
                };

                locations = await GetLocations(stationSearchTravelPoint, stationSearchParams);
            }

            return locations;
        }

        private List<TypedLocation> FilterGetLocationsResult(
            WebApiResponse<EnquiryResponse<List<TypedLocation>>, VasWebApiError> responseToCheck)
        {
            var resultList = new List<TypedLocation>();

            if (responseToCheck != null)
            {
                // Requires both HTTP 200 and Success. A 200 response flagged as unsuccessful is
                // treated like an error.
                if (responseToCheck.HttpStatus == System.Net.HttpStatusCode.OK && responseToCheck.Success)
                {
                    if (responseToCheck.Content?.Response != null)
                    {
                        // filter found locations
                        var filteredList = responseToCheck.Content.Response.Where(point => point != null &&
                                                                                           !string.IsNullOrWhiteSpace(
                                                                                               point.Name) &&
                                                                                           point.Geo != null)
                            .ToList();

                        if (filteredList != null)
                        {
                            resultList.AddRange(filteredList);
                        }
                    }
                }
            }

            return resultList;
        }
    }
}
