/*
 * Abstract base for travel enquiry clients: it matches a queried location against candidates from
 * GetLocations, trims location and station-event lists in place, and pages through connections by
 * calling GetConnections again with a shifted requested time. Each constructor runs first: it
 * switches the current thread's culture to use a "." decimal separator, builds Uri from the
 * settings, and sets the result transformations held by the base class. The paging methods take
 * their start, destination and vias from JSON in ConnectionRef.ReferenceData. They drop any
 * connection whose identifier matches a ReferenceId already in the reference's abstracts. Query
 * strings are built with the nested HttpUrlTools form encoder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Custom;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Helper;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;
using Ralranor.TravelEnquiry.Utilities;
using System.Net;
using Ralranor.TravelEnquiry.Collections;
using RequestMode = Ralranor.TravelEnquiry.Definitions.RequestModeEnum;

namespace Ralranor.TravelEnquiry.Client
{
    public abstract class DefaultTravelEnquiryClient : BaseTravelEnquiryClient
    {
        #region fields
        /// <summary>
        /// Built by both constructors as BaseUrl + "/" + RelativePath, so a slash already at the
        /// end of BaseUrl or the start of RelativePath gives two slashes in a row.
        /// </summary>
        protected Uri Uri;

        #endregion

        /// <summary>
        /// Class CombinedResult is deprecated, use ExtendedListResult instead.
        /// </summary>
        [Obsolete("Class CombinedResult is deprecated, use ExtendedListResult instead.")]
        protected class CombinedResult
        {
            /// <summary>
            /// Defaults mean a fresh instance reports NoError with an empty message and an empty,
            /// non-null connection list.
            /// </summary>
            public CombinedResult()
            {
                Error = EnquiryError.NoError;
                Connections = new List<Connection>();
                Message = "";
            }

            public EnquiryError Error { get; set; }
            public string Message { get; set; }

            public List<Connection> Connections { get; set; }

        }

        #region constructors

        [Obsolete]
        protected DefaultTravelEnquiryClient(TravelEnquiryClientSettings settings, Func<PagingCollection<Connection>, PagingCollection<Connection>> idTransformation = null, LoggingConfig loggingConfig = null) : base(settings, loggingConfig)
        {
            // The cloned culture keeps every other format setting and changes only the decimal
            // separator. Once assigned, all later formatting on this thread writes 48.1 rather
            // than 48,1, even under a comma-decimal culture, and not only for this client.
            var newCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            newCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = newCultureInfo;

            Uri = new Uri(Settings.BaseUrl + "/" + Settings.RelativePath);

            // A null transformation becomes the identity, so connectionResultTransformation can
            // always be called without a null check.
            if (idTransformation == null)
            {
                connectionResultTransformation = (coll) => coll;
            }
            else
            {
                connectionResultTransformation = idTransformation;
            }
        }

        protected DefaultTravelEnquiryClient(TravelEnquiryClientSettings settings, AdapterConfigurationEnum config, LoggingConfig loggingConfig = null)
            : base(settings, config, loggingConfig)
        {
            var newCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            newCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = newCultureInfo;

            Uri = new Uri(Settings.BaseUrl + "/" + Settings.RelativePath);

            // Both transformations come from the customization data for the given adapter
            // configuration and settings; GetCustomizationData is called once for each.
            connectionResultTransformation = AdapterConfigurationUtil.GetCustomizationData(config, settings)
                .ConnectionDataTransformation;

            stationMonitorTransformation = AdapterConfigurationUtil.GetCustomizationData(config, settings)
                .StationMonDataTransformation;
        }

        #endregion

        /// <summary>
        /// Tries matching rules in order: exact Ifopt, then the shortened Ifopt, then a shared id,
        /// coordinates or a case-insensitive name, and returns the match with the most ids. If
        /// GetLocations fails or returns no locations, the result carries null with GetLocations'
        /// status and error.
        /// </summary>
        public override async Task<IEnquiryResponse<TypedLocation>> VerifyOrCompleteLocation(TypedLocation queryPoint, RequestParams rParams)
        {
            List<TypedLocation> matchLocations = new List<TypedLocation>();
            IEnquiryResponse<List<TypedLocation>> result = await GetLocations(queryPoint, rParams);

            if (result.Success)
            {
                if (result.Response?.Count > 0)
                {
                    if (!string.IsNullOrWhiteSpace(queryPoint.Ifopt))
                    {
                        // The shortened form from GetElements(0, 3) is only used when no exact
                        // Ifopt match exists and it differs from the queried Ifopt.
                        var stationIfopt = new Ifopt(queryPoint.Ifopt).GetElements(0, 3);
                        matchLocations = result.Response.Where(l => l.Ifopt == queryPoint.Ifopt).ToList();

                        if (matchLocations.Count == 0 && !stationIfopt.Equals(queryPoint.Ifopt))
                        {
                            matchLocations = result.Response.Where(l => l.Ifopt == stationIfopt).ToList();
                        }
                    }
                    // Only one of these rules runs, picked by what the query carries: an id in the
                    // configured namespace wins over coordinates, and coordinates win over a name.
                    if (matchLocations.Count == 0)
                    {
                        if (!string.IsNullOrWhiteSpace(queryPoint.GetId(this.Settings.Namespace)))
                        {
                            matchLocations = result.Response.Where(l => l.HasCommonIdWith(queryPoint)).ToList();
                        }
                        else if (queryPoint.Geo != null)
                        {
                            CoordinatesToleranceEqualityComparer geoEquality = new CoordinatesToleranceEqualityComparer(0.0001, true);
                            matchLocations = result.Response.Where(loc => geoEquality.Equals(loc, queryPoint)).ToList();
                        }
                        else if (!string.IsNullOrWhiteSpace(queryPoint.Name))
                        {
                            matchLocations = result.Response.Where(loc => queryPoint.Name.ToLowerInvariant() == loc.Name.ToLowerInvariant()).ToList();
                        }
                        // With exactly one match, the query's Ifopt is copied onto it if it has
                        // none; this changes the object inside result.Response.
                        if (matchLocations.Count == 1)
                        {
                            var matchedLocation = matchLocations.First();
                            if (matchedLocation != null && string.IsNullOrWhiteSpace(matchedLocation.Ifopt) && !string.IsNullOrWhiteSpace(queryPoint.Ifopt))
                            {
                                matchedLocation.Ifopt = queryPoint.Ifopt;
                            }
                        }
                    }
                    // Two matches with 1 and 3 ids return the 3-id one. With no match,
                    // FirstOrDefault yields null, but the status is still OK and NoError.
                    return new EnquiryResponse<TypedLocation>(matchLocations.OrderByDescending(l => l.Id.Count).FirstOrDefault(), HttpStatusCode.OK, EnquiryError.NoError);
                }
            }
            return new EnquiryResponse<TypedLocation>(null, result.HttpStatus, result.Error, result.ErrorMessage, result.AdapterException);
        }

        public override TravelEnquiryHelper GetTravelEnquiryHelper()
        {
            return new TravelEnquiryHelper(this);
        }

        /// <summary>
        /// Filters locations in the list of results (e.g. when adapter ignores coord filter)
        /// </summary>
        /// <param name="queryPoint">reference point</param>
        /// <param name="results">list of results to filter</param>
        /// <param name="parameters">request parameters</param>
        protected void FilterLocations(TypedLocation queryPoint, List<TypedLocation> results, RequestParams parameters)
        {
            // Works in place on the caller's list. StopPlace entries are relabelled Stop first, so
            // a later type filter asking for Stop keeps them.
            results.Where(l => l.Type == TypedLocationTypeEnum.StopPlace).ToList().ForEach(l => l.Type = TypedLocationTypeEnum.Stop);
            results.RemoveAll(l => l.Type != TypedLocationTypeEnum.Coordinate && string.IsNullOrEmpty(l.Name));
            // The type filter runs only in Prefix mode, and only when a specific type was
            // requested.
            if (parameters.RequestMode == RequestMode.Prefix && parameters.RequestedLocationType != TypedLocationTypeEnum.UnknownOrAll)
            {
                results.RemoveAll(x => x.Type != parameters.RequestedLocationType);
            }

            // A location counts as having no position if its latitude and longitude are both
            // within 0.0001 of zero. For example, (0.00005, 0.00003) is removed but (0.00005, 10)
            // is kept.
            results.RemoveAll(location =>
                location.Geo == null || (location.Geo != null && Math.Abs(location.Geo.Latitude) < 0.0001 && Math.Abs(location.Geo.Longitude) < 0.0001));

            // Without a query position, nothing is sorted and no distance cutoff applies. With
            // one, Radius holds each result's distance in metres from the query point, computed
            // only when it is unset or zero.
            if (queryPoint.Geo != null)
            {
                foreach (TypedLocation l in results)
                {
                    if (l.Geo != null && (!l.Geo.Radius.HasValue || Math.Abs(l.Geo.Radius.GetValueOrDefault()) <= 0))
                    {
                        // Radius not set, calculate the haversine distance
                        l.Geo.Radius = Distance(queryPoint, l);
                    }
                }
                if (parameters.RequestMode == RequestMode.Prefix)
                {
                    if (queryPoint.Geo.Radius != null)
                    {
                        // The sorted copy is written back into the same list object, so the caller
                        // sees the new order. With a query radius of 500, results at 120, 480 and
                        // 900 m become 120 and 480.
                        var sortedResults = results.OrderBy(x => x.Geo.Radius).ToList();
                        results.Clear();
                        results.AddRange(sortedResults);
                        results.RemoveAll(x => (x.Geo.Radius ?? Double.MinValue) > (queryPoint.Geo.Radius ?? Double.MaxValue));
                    }
                }
            }

            // Drops entries from the end. The list is in distance order only when a query radius
            // was given; otherwise the first MaxResults in provider order are kept.
            if (parameters.RequestMode == RequestMode.Prefix)
            {
                while (results.Count > parameters.MaxResults)
                {
                    results.RemoveAt(results.Count - 1);
                }
            }
        }

        /// <summary>
        /// Prefix mode only. For a specific event type, only that type is kept, up to MaxResults.
        /// For Both or All, up to twice MaxResults are kept, e.g. 20 when MaxResults is 10.
        /// </summary>
        protected void FilterStationEvents(List<StationEvent> l, RequestParams rParams)
        {
            if (rParams.RequestMode == RequestMode.Prefix && l != null && l.Count > 0)
            {
                if (rParams.StopEventType != StopEventTypeEnum.Both && rParams.StopEventType != StopEventTypeEnum.All)
                {
                    l.RemoveAll(x => x.Type != rParams.StopEventType);
                    while (l.Count > rParams.MaxResults)
                    {
                        l.RemoveAt(l.Count - 1);
                    }
                }
                else
                {
                    while (l.Count > 2 * rParams.MaxResults)
                    {
                        l.RemoveAt(l.Count - 1);
                    }
                }
            }
        }

        #region private methods

        /// <summary>
        /// Haversine great-circle distance in metres, truncated to int, with 0 when either position
        /// is missing. Two points 0.01° of latitude apart give d1 ≈ 0.00017453 rad, a ≈ 7.615e-9, c
        /// ≈ 0.00017453 and 6371000 × c ≈ 1111.95, so 1111 is returned.
        /// </summary>
        private int Distance(TypedLocation t1, TypedLocation t2)
        {
            if (t1.Geo == null || t2.Geo == null)
            {
                return 0;
            }
            var R = 6371000; //m
            var d1 = Rad(t2.Geo.Latitude - t1.Geo.Latitude);
            var d2 = Rad(t2.Geo.Longitude - t1.Geo.Longitude);

            var a = Math.Sin(d1 / 2) * Math.Sin(d1 / 2) +
                    Math.Sin(d2 / 2) * Math.Sin(d2 / 2) * Math.Cos(Rad(t1.Geo.Latitude)) * Math.Cos(Rad(t2.Geo.Latitude));

            var c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));

            return (int)(R * c);
        }

        /// <summary>
        /// Degrees to radians: 180 gives π.
        /// </summary>
        private double Rad(double degree)
        {
            return (degree * Math.PI) / 180;
        }
        #endregion

        /// <summary>
        /// Returns BadRequest with InternalError3rdParty when the parameters or ReferenceData are
        /// missing, or when the JSON deserializes to null.
        /// </summary>
        public override async Task<IEnquiryResponse<PagingCollection<Connection>>> GetPreviousConnections(ConnectionRef reference)
        {
            RequestParams originalParams = reference.Parameters;
            //we need the reference in order to avoid repeating the already displayed connections in the response
            if (originalParams != null && !string.IsNullOrWhiteSpace(reference.ReferenceData))
            {
                VBARelation originalVBAData = JsonConvert.DeserializeObject<VBARelation>(reference.ReferenceData);
                if (originalVBAData != null)
                {
                    int attempts = 0;
                    TimeSpan timeOffset;

                    // The step back equals the span of the shown results. For arrival searches
                    // that is first departure to last arrival; for departure searches, first to
                    // last departure. Departures at 10:00 and 11:30 give 90 minutes.
                    if (reference.Abstract.Count > 0 && originalParams.StopEventType == StopEventTypeEnum.Arrival)
                    {
                        var firstConnection = reference.Abstract.First().DepartureTime;
                        var lastConnection = reference.Abstract.Last().ArrivalTime;
                        timeOffset = lastConnection - firstConnection;
                    }
                    else if (reference.Abstract.Count > 0 && originalParams.StopEventType == StopEventTypeEnum.Departure)
                    {
                        var firstConnection = reference.Abstract.First().DepartureTime;
                        var lastConnection = reference.Abstract.Last().DepartureTime;
                        timeOffset = lastConnection - firstConnection;
                    }
                    else //if nothing else applies, use 1 hour, even if that might differ from the result time differences
                    {
                        // Subtracting RequestedTime minus one hour from RequestedTime always gives
                        // exactly one hour.
                        var oneHourBack = reference.Parameters.RequestedTime - new TimeSpan(1, 0, 0);
                        timeOffset = reference.Parameters.RequestedTime - oneHourBack;
                    }

                    //use a minimum of 10 minutes, we don't want to have missing values
                    if (timeOffset.TotalMinutes < 10)
                    {
                        // Departures at 10:00 and 10:04 give 4 minutes, which is raised to 10.
                        timeOffset = new TimeSpan(0, 10, 0);
                    }

                    // Up to three requests are made, each one step further back, until one
                    // returns connections not yet shown.
                    while (attempts < 3)
                    {
                        attempts++;
                        // Each attempt steps back from the already shifted time, so with a
                        // 90-minute offset the third request is 270 minutes earlier. The change is
                        // made on reference.Parameters itself and stays there after the call.
                        originalParams.RequestedTime = originalParams.RequestedTime.Subtract(timeOffset);
                        IEnquiryResponse<PagingCollection<Connection>> response = await GetConnections(originalVBAData.Start, originalVBAData.Destination, originalVBAData.Vias, originalParams);
                        {
                            // A failed request ends paging at once and is returned unchanged.
                            if (!response.Success)
                            {
                                return response;
                            }

                            // Connections already shown are recognised by comparing
                            // ConnectionIdentifier with the ReferenceIds of the reference's
                            // abstracts.
                            var initialIds = reference.Abstract.Select(connectionAbstract => connectionAbstract.ReferenceId).ToList();
                            var answer = response.Response.Where(connection => !initialIds.Contains(connection.ConnectionIdentifier)).ToList();
                            // A non-empty response is accepted if it has any new connection. On
                            // the third attempt it is accepted anyway, which can leave an empty
                            // list.
                            if (response.Success
                                && response.Response.Count > 0
                                && (answer.Any() || attempts >= 3))
                            {
                                response.Response.ReplaceAll(answer);
                                // The response's own reference loses the abstracts of the removed
                                // connections, so it describes the same set that is returned.
                                response.Response.Reference.Abstract.RemoveAll(a => initialIds.Contains(a.ReferenceId));
                                return response;
                            }
                        }
                        // Reached on the third attempt only when the request succeeded but
                        // returned no connections; that empty response is passed back as is.
                        if (attempts >= 3)
                        {
                            return response;
                        }
                    }
                }
            }
            return new EnquiryResponse<PagingCollection<Connection>>(null, HttpStatusCode.BadRequest, EnquiryError.InternalError3rdParty);
        }

        /// <summary>
        /// Makes a single request starting one minute after the last shown connection, using its
        /// arrival time for arrival searches and its departure time otherwise; a last departure at
        /// 11:30 gives 11:31. BackResults is reset to 0. With no abstracts, or with missing
        /// parameters or ReferenceData, the result is BadRequest.
        /// </summary>
        public override async Task<IEnquiryResponse<PagingCollection<Connection>>> GetNextConnections(ConnectionRef reference)
        {
            RequestParams originalParams = reference.Parameters;
            //we need the reference in order to avoid repeating the already displayed connections in the response
            if (originalParams != null && !string.IsNullOrWhiteSpace(reference.ReferenceData))
            {
                VBARelation originalVBAData = JsonConvert.DeserializeObject<VBARelation>(reference.ReferenceData);
                if (originalVBAData != null && reference.Abstract.Any())
                {
                    DateTime nextTime;
                    if (originalParams.StopEventType == StopEventTypeEnum.Arrival)
                    {
                        nextTime = reference.Abstract.Last().ArrivalTime.AddMinutes(1);
                    }
                    else
                    {
                        nextTime = reference.Abstract.Last().DepartureTime.AddMinutes(1);
                    }

                    originalParams.RequestedTime = nextTime;
                    originalParams.BackResults = 0;
                    IEnquiryResponse<PagingCollection<Connection>> response = await GetConnections(originalVBAData.Start, originalVBAData.Destination,
                        originalVBAData.Vias, originalParams);
                    {
                        if (!response.Success)
                        {
                            return response;
                        }

                        var initialIds = reference.Abstract.Select(connectionAbstract => connectionAbstract.ReferenceId).ToList();
                        var answer = response.Response.Where(connection => !initialIds.Contains(connection.ConnectionIdentifier)).ToList();
                        // Same duplicate removal as for previous connections, with no retry even
                        // if the filtered list is empty.
                        response.Response.ReplaceAll(answer);
                        response.Response.Reference.Abstract.RemoveAll(a => initialIds.Contains(a.ReferenceId));
                        return response;
                    }
                }
            }
            return new EnquiryResponse<PagingCollection<Connection>>(null, HttpStatusCode.BadRequest, EnquiryError.InternalError3rdParty);
        }

        protected string CreateQueryString(Dictionary<string, string> parameters)
        {
            // Pairs are joined in the dictionary's enumeration order. {"name": "a b", "x": "ä"}
            // gives "name=a+b&x=%c3%a4", and a null value gives "key=".
            return string.Join("&", parameters.Select(prm => $"{HttpUrlTools.UrlEncode(prm.Key)}={HttpUrlTools.UrlEncode(prm.Value)}"));
        }

        /// <summary>
        /// Form-style URL encoding: ASCII letters, digits and ()*-._! stay as they are, a space
        /// becomes '+', and every other byte becomes '%' plus two lowercase hex digits.
        /// </summary>
        public class HttpUrlTools
        {
            /// <summary>
            /// Text is encoded to bytes with UTF-8 by default. Every output byte is ASCII, so
            /// decoding it as ASCII loses nothing.
            /// </summary>
            public static string UrlEncode(string str, Encoding e = null)
            {
                if (e == null)
                {
                    e = Encoding.UTF8;
                }
                if (str == null)
                {
                    return null;
                }
                return Encoding.ASCII.GetString(UrlEncodeToBytes(str, e));
            }

            /// <summary>
            /// Expects 0 to 15: 7 gives '7', and 10 gives 'a'.
            /// </summary>
            internal static char IntToHex(int n)
            {
                if (n <= 9)
                {
                    return (char)(n + (int)'0');
                }
                return (char)((n - 10) + (int)'a');
            }

            /// <summary>
            /// Each byte is tested as a char, so bytes of 0x80 and above, such as UTF-8 multibyte
            /// sequences, are never safe and always get escaped.
            /// </summary>
            internal static bool IsUrlSafeChar(char ch)
            {
                if ((((ch >= 'a') && (ch <= 'z')) || ((ch >= 'A') && (ch <= 'Z'))) || ((ch >= '0') && (ch <= '9')))
                {
                    return true;
                }
                switch (ch)
                {
                    case '(':
                    case ')':
                    case '*':
                    case '-':
                    case '.':
                    case '_':
                    case '!':
                        return true;
                }
                return false;
            }

            internal static byte[] UrlEncode(byte[] bytes, int offset, int count, bool alwaysCreateNewReturnValue)
            {
                byte[] buffer = UrlEncode(bytes, offset, count);
                // The input array itself comes back only when nothing needed encoding and the
                // range covers the whole array. With alwaysCreateNewReturnValue set, that case
                // returns a copy instead.
                if (((alwaysCreateNewReturnValue && (buffer != null)) && (buffer == bytes))
                    )
                {
                    return (byte[])buffer.Clone();
                }
                return buffer;
            }

            /// <summary>
            /// The first pass counts spaces and bytes to escape, and the second fills a buffer
            /// sized at count plus two per escaped byte; a space keeps its one byte as '+'. For "a
            /// b/", one space and one unsafe byte give 6 bytes: "a+b%2f".
            /// </summary>
            internal static byte[] UrlEncode(byte[] bytes, int offset, int count)
            {
                if (!ValidateUrlEncodingParameters(bytes, offset, count))
                {
                    return null;
                }
                int num = 0;
                int num2 = 0;
                for (int i = 0; i < count; i++)
                {
                    char ch = (char)bytes[offset + i];
                    if (ch == ' ')
                    {
                        num++;
                    }
                    else if (!IsUrlSafeChar(ch))
                    {
                        num2++;
                    }
                }
                // Nothing to encode: the input is returned when it is the whole array, otherwise a
                // copy of just the requested slice.
                if ((num == 0) && (num2 == 0))
                {
                    if ((bytes.Length == count) && (offset == 0))
                    {
                        return bytes;
                    }
                    byte[] buffer2 = new byte[count];
                    Buffer.BlockCopy(bytes, offset, buffer2, 0, count);
                    return buffer2;
                }
                byte[] buffer = new byte[count + (num2 * 2)];
                int num4 = 0;
                for (int j = 0; j < count; j++)
                {
                    byte num6 = bytes[offset + j];
                    char ch2 = (char)num6;
                    if (IsUrlSafeChar(ch2))
                    {
                        buffer[num4++] = num6;
                    }
                    else if (ch2 == ' ')
                    {
                        buffer[num4++] = 0x2b;
                    }
                    else
                    {
                        // 0x25 is '%' and 0x2b above is '+'. The high nibble is written first, so
                        // 0x2F becomes "%2f".
                        buffer[num4++] = 0x25;
                        buffer[num4++] = (byte)IntToHex((num6 >> 4) & 15);
                        buffer[num4++] = (byte)IntToHex(num6 & 15);
                    }
                }
                return buffer;
            }

            internal static byte[] UrlEncodeToBytes(string str, Encoding e)
            {
                if (str == null)
                {
                    return null;
                }
                byte[] bytes = e.GetBytes(str);
                return UrlEncode(bytes, 0, bytes.Length, false);
            }

            /// <summary>
            /// A null array with count 0 returns false, and callers then return null. A null array
            /// with a non-zero count throws, as does an offset or count that falls outside the
            /// array.
            /// </summary>
            internal static bool ValidateUrlEncodingParameters(byte[] bytes, int offset, int count)
            {
                if ((bytes == null) && (count == 0))
                {
                    return false;
                }
                if (bytes == null)
                {
                    throw new ArgumentNullException("bytes");
                }
                if ((offset < 0) || (offset > bytes.Length))
                {
                    throw new ArgumentOutOfRangeException("offset");
                }
                if ((count < 0) || ((offset + count) > bytes.Length))
                {
                    throw new ArgumentOutOfRangeException("count");
                }
                return true;
            }
        }
    }
}
