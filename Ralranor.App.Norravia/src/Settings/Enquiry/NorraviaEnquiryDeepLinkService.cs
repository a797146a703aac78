/*
 * Turns app deep links and web app links into a connection request or a starting station. A URL is
 * accepted only if it begins with the custom scheme plus its buy-tickets path, or with the http or
 * https app-link host. Its query parameters hold JSON arrays of strings. GetRequestFromUrl reads
 * the start id, the destination id and the boarding time, and converts the time with
 * ConvertBoardingTime. It then resolves both ids at the same time through TravelPointConverter,
 * which normalises each id with ConvertId and looks up the matching location through the VAS web
 * API. GetStationFromUrl reads only the start id and passes it to the station converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Api.VasWebApi;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Services;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;

namespace Ralranor.App.Norravia.Settings.Enquiry
{
    public class NorraviaEnquiryDeepLinkService : BaseEnquiryDeepLinkService
    {
        /// <summary>
        /// Serves two purposes: it is the minimum length an id must have for ConvertId to accept
        /// it, and the digit count the station converter pads ids to for station-cache lookups.
        /// Changing it affects both.
        /// </summary>
        public static int StationCacheIdentLength = 7;
        /// <summary>
        /// Key under which the converted id is placed in the Id dictionary of the location query.
        /// </summary>
        public static string VbbIdKey = "vbb";

        /// <summary>
        /// Sent as BackResults in the request built from a link.
        /// </summary>
        private const int MaxBackResults = 1;
        /// <summary>
        /// Digit count, leading '9' included, that ids are padded to before the location query.
        /// </summary>
        private const int VbbIdLength = 9;
        /// <summary>
        /// Boarding times must carry an explicit UTC offset, for example 10:00:00+02:00, or
        /// ParseExact fails.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-ddTHH:mm:sszzz";
        private const string WestEuropeStandardTimeId = "Europe/Berlin";
        /// <summary>
        /// The prefix checks join these constants and compare ordinally, so the case must match
        /// exactly.
        /// </summary>
        private const string UrlScheme = "debvgticket://";
        private const string DeepLinkIdentifier = "buy_tickets";
        private const string ApplinkingHttpUrlScheme = "http://";
        private const string ApplinkingHttpsUrlScheme = "https://";
        private const string AppLinkIdentifier = "www.norravia.example";

        public NorraviaEnquiryDeepLinkService(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService,
            ITimeService timeService, IConnectivityChecker connectivityChecker, ITravelEnquiryApi travelEnquiryApi, ITravelEnquiryHelper travelEnquiryHelper,
            IVasWebApi vasWebApi, IStationCache stationCache) : base(coreApp, presenter, resourcesCacheService, timeService, connectivityChecker, travelEnquiryApi,
            travelEnquiryHelper, vasWebApi, stationCache)
        {
        }

        /// <summary>
        /// Returns null unless every step succeeds: a recognised prefix, a non-empty query, all
        /// three parameters present as non-empty JSON arrays, a boarding time that parses, and both
        /// travel points found.
        /// </summary>
        public override async Task<GetConnectionsRequest> GetRequestFromUrl(string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                if (url.StartsWith(UrlScheme + DeepLinkIdentifier, StringComparison.Ordinal)
                    || url.StartsWith(ApplinkingHttpUrlScheme + AppLinkIdentifier, StringComparison.Ordinal)
                    || url.StartsWith(ApplinkingHttpsUrlScheme + AppLinkIdentifier, StringComparison.Ordinal))
                {
                    var uri = new Uri(url);
                    if (uri != null)
                    {
                        var paramString = HttpUrlTools.ParseQueryString(uri.Query);
                        if (paramString != null && paramString.Count > 0)
                        {
                            string idStartsString = paramString.Get(NorraviaEnquiryDeepLinkUrlParameterKeys.StartPointId);
                            string ilDestString = paramString.Get(NorraviaEnquiryDeepLinkUrlParameterKeys.DestinationPointId);
                            string boardingTimeString = paramString.Get(NorraviaEnquiryDeepLinkUrlParameterKeys.BoardingTime);

                            if (!string.IsNullOrWhiteSpace(idStartsString) && !string.IsNullOrWhiteSpace(ilDestString) && !string.IsNullOrWhiteSpace(boardingTimeString))
                            {
                                // Each parameter value is a JSON array of strings such as
                                // ["9001234"]. Only the first start id, the last destination id
                                // and the first boarding time are used.
                                var startIds = JsonConvert.DeserializeObject<List<string>>(idStartsString);
                                if (startIds != null && startIds.Count != 0)
                                {
                                    var destinationIds = JsonConvert.DeserializeObject<List<string>>(ilDestString);
                                    if (destinationIds != null && destinationIds.Count != 0)
                                    {
                                        var boardingTimeStrings = JsonConvert.DeserializeObject<List<string>>(boardingTimeString);
                                        if (boardingTimeStrings != null && boardingTimeStrings.Count != 0)
                                        {
                                            // A null result means the time failed to parse or
                                            // convert, so no request is built.
                                            var convertedBoardingTime = ConvertBoardingTime(boardingTimeStrings.First());
                                            if (convertedBoardingTime.HasValue)
                                            {
                                                var requestParams = new RequestParams
                                                {
                                                    BackResults = MaxBackResults,
                                                    StopEventType = StopEventTypeEnum.DEPARTURE,
                                                    RequestedTime = convertedBoardingTime.Value
                                                };
                                                // The two lambdas below assign these captured
                                                // locals, so both are set once Task.WhenAll
                                                // completes.
                                                TravelPoint start = null, destination = null;

                                                // Select invokes each lambda, starting both lookups,
                                                // and WhenAll awaits the two resulting tasks
                                                // together.
                                                await Task.WhenAll(
                                                            (new List<Func<Task<TravelPoint>>>()
                                                            {
                                                                async () =>
                                                                {
                                                                    var result = await TravelPointConverter(startIds.First(), requestParams);
                                                                    return start = result;
                                                                },
                                                              async () =>
                                                                {
                                                                    var result = await TravelPointConverter(destinationIds.Last(), requestParams);
                                                                    return destination = result;
                                                                }

                                                            }).Select(task => task.Invoke()));
                                                // If either lookup returns null, for example for an
                                                // id not starting with '9', the whole request is
                                                // abandoned.
                                                if (start != null && destination != null)
                                                {
                                                    return new GetConnectionsRequest
                                                    {
                                                        Start = start,
                                                        Destination = destination,
                                                        RParams = requestParams
                                                    };
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves an external id to a TravelPoint by normalising it to nine digits and searching
        /// the VAS locations for that id. Returns null if ConvertId rejects the id, the call fails,
        /// or no returned location carries the id.
        /// </summary>
        public override async Task<TravelPoint> TravelPointConverter(string externalId, RequestParams rParams)
        {
            // For example, "9001234" becomes "900001234". Ids that do not start with '9', or are
            // shorter than StationCacheIdentLength, yield null.
            var vbbId = ConvertId(externalId, VbbIdLength);
            if (vbbId != null && !string.IsNullOrWhiteSpace(vbbId))
            {
                // The query identifies the location only by the converted id, stored under
                // VbbIdKey.
                var queryLocation = new TypedLocation()
                {
                    Id = new Dictionary<string, string> { { VbbIdKey, vbbId } },
                    Type = TypedLocationTypeEnum.ALL
                };
                var getLocationRequest = new GetLocationRequest() { QueryPoint = queryLocation, RParams = rParams };
                Ralranor.App.Module.VasWebApi.WebApi.WebApiResponse<EnquiryResponse<List<TypedLocation>>, Ralranor.App.Module.VasWebApi.VasWebApiError> locResponse;
                locResponse = await VasWebApi.GetLocations(getLocationRequest);
                if (locResponse.Success)
                {
                    if (locResponse.Content?.Response?.Count > 0)
                    {
                        if (locResponse.Content.Response.Any(location => location != null))
                        {
                            // Matches on dictionary values rather than on the key, so a location
                            // qualifies if any of its ids equals the converted one.
                            var location = locResponse.Content.Response.FirstOrDefault(location => location.Id.ContainsValue(vbbId));
                            if (location != null)
                            {
                                return new TravelPoint(location);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Normalises an id to '9' followed by numberDigits - 1 digits: the leading '9' is dropped,
        /// leading zeros are trimmed, and the rest is zero-padded back. With 7 digits, "900001234"
        /// becomes "9" + "1234".PadLeft(6, '0'), which is "9001234". PadLeft never truncates, so a
        /// longer remainder is kept whole. Returns null for ids that do not start with '9' or are
        /// shorter than StationCacheIdentLength. idToConvert must not be null.
        /// </summary>
        public static string ConvertId(string idToConvert, int numberDigits)
        {
            if (idToConvert.StartsWith("9", StringComparison.Ordinal) && idToConvert.Length >= StationCacheIdentLength)
            {
                var id = idToConvert.Remove(0, 1).TrimStart('0');
                return "9" + id.PadLeft(numberDigits - 1, '0');
            }
            return null;
        }

        /// <summary>
        /// Parses a time that carries an offset, converts it to UTC and then into the configured
        /// time zone. Returns null on any failure.
        /// </summary>
        public DateTime? ConvertBoardingTime(string timeString)
        {
            DateTime? returnValue = null;
            DateTime? converted = null;
            try
            {
                var time = DateTime.ParseExact(timeString, DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
                // converted is set before the zone lookup so that the zone-failure handler below
                // can fall back to it.
                converted = time.ToUniversalTime();
                var westEuropeStandardTime = TimeZoneInfo.FindSystemTimeZoneById(WestEuropeStandardTimeId);
                var targetZoneTime = TimeZoneInfo.ConvertTimeFromUtc(converted.Value, westEuropeStandardTime);
                // A result equal to DateTime.MinValue is treated as no time.
                returnValue = targetZoneTime != DateTime.MinValue ? (DateTime?)targetZoneTime : null;
            }
            catch (Exception tzEx) when (tzEx is InvalidTimeZoneException || tzEx is TimeZoneNotFoundException)
            {
                CoreApp.AppLog.Error($"NorraviaEnquiryDeepLinkService timezone not found - {tzEx.GetType().FullName} - {tzEx.Message}");
                // When the time zone is missing or invalid on the device, the UTC instant is
                // converted to the device's local zone instead.
                if (converted != null)
                {
                    var targetZoneTime = converted.Value.ToLocalTime();
                    returnValue = targetZoneTime != DateTime.MinValue ? (DateTime?)targetZoneTime : null;
                }
            }
            catch (Exception ex)
            {
                // Other failures, such as a string not matching DateTimeFormat, are logged and
                // leave the result null.
                CoreApp.AppLog.Error($"{ex.GetType().FullName} - {ex.Message}");
            }
            return returnValue;
        }

        /// <summary>
        /// Resolves the station for the link's first start id. Returns null for an unrecognised
        /// link, missing parameters or an unknown station. Destination and boarding time are not
        /// read.
        /// </summary>
        public override async Task<Station> GetStationFromUrl(string url)
        {
            Station station = null;
            if (!string.IsNullOrWhiteSpace(url))
            {
                if (url.StartsWith(UrlScheme + DeepLinkIdentifier, StringComparison.Ordinal)
                || url.StartsWith(ApplinkingHttpUrlScheme + AppLinkIdentifier, StringComparison.Ordinal)
                || url.StartsWith(ApplinkingHttpsUrlScheme + AppLinkIdentifier, StringComparison.Ordinal))
                {
                    var uri = new Uri(url);
                    if (uri != null)
                    {
                        var paramString = HttpUrlTools.ParseQueryString(uri.Query);
                        if (paramString != null && paramString.Count > 0)
                        {
                            string idStartsString = paramString.Get(NorraviaEnquiryDeepLinkUrlParameterKeys.StartPointId);

                            if (!string.IsNullOrWhiteSpace(idStartsString))
                            {
                                var startIds = JsonConvert.DeserializeObject<List<string>>(idStartsString);
                                if (startIds != null && startIds.Count != 0)
                                {
                                    // Unlike GetRequestFromUrl, this path uses the
                                    // StationCacheIdentLength-digit form of the id rather than the
                                    // nine-digit one.
                                    station = await NorraviaEnquiryStationConverter.GetStationFromTravelPoint(CoreApp, startIds.FirstOrDefault());
                                }
                            }
                        }
                    }
                }
            }
            return station;
        }
    }
}
