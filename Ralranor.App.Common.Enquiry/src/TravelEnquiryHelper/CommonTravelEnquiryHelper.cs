/*
 * Brings together the enquiry helpers and APIs that screens use for travel lookups.
 * GetUserLocation passes on the device location only when the provider reports it as precise.
 * GetSectionsFromStationEvent runs inside the network connection check: it verifies the event's
 * destination, asks the web API for connections from the given start, picks the first
 * single-section connection that matches the event's transport and departs no earlier than it, and
 * converts that connection's sections through Converter. GetStartAndDestination combines a ticket
 * group's first product with the first and last non-walking sections of a connection. From these
 * it builds the start and destination as tariff zones or stations.
 */
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Api.VasWebApi;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.EqualityComparer;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.TravelEnquiryHelper
{
    /// <summary>
    /// Common travel enquiry helper
    /// </summary>
    /// <seealso cref="ITravelEnquiryHelper" />
    public class CommonTravelEnquiryHelper : ITravelEnquiryHelper
    {
        /// <summary>
        /// Used only to request connections in GetSectionsFromStationEvent.
        /// </summary>
        private readonly IVasWebApi _webApi;

        /// <summary>
        /// Used to verify or complete the station event's destination before connections are
        /// requested.
        /// </summary>
        private readonly ITravelEnquiryApi _enquiryApi;

        private readonly ILocationProvider _locationProvider;

        /// <summary>
        /// Wraps the whole lookup in GetSectionsFromStationEvent, and its return value becomes that
        /// method's result.
        /// </summary>
        private readonly IMobileNetworkConnectionCheck _mobileNetworkConnectionCheck;

        /// <summary>
        /// Gets the information helper.
        /// </summary>
        /// <value>
        /// The information helper.
        /// </value>
        public ITravelEnquiryInformationHelper InformationHelper { get; }

        /// <summary>
        /// Gets the converter.
        /// </summary>
        /// <value>
        /// The converter.
        /// </value>
        public ITravelEnquiryConverter Converter { get; }

        /// <summary>
        /// Gets the naming.
        /// </summary>
        /// <value>
        /// The naming.
        /// </value>
        public ITravelEnquiryNamingHelper Naming { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonTravelEnquiryHelper"/> class.
        /// </summary>
        /// <param name="informationHelper">The information helper.</param>
        /// <param name="converter">The converter.</param>
        /// <param name="namingHelper">The naming helper.</param>
        /// <param name="vasWebApi">The vas web API.</param>
        /// <param name="travelEnquiryApi">The travel enquiry API.</param>
        /// <param name="locationProvider">The location provider.</param>
        /// <param name="mobileNetworkConnectionCheck">The mobile network connection check.</param>
        public CommonTravelEnquiryHelper(
            ITravelEnquiryInformationHelper informationHelper, 
            ITravelEnquiryConverter converter, 
            ITravelEnquiryNamingHelper namingHelper,
            IVasWebApi vasWebApi,
            ITravelEnquiryApi travelEnquiryApi,
            ILocationProvider locationProvider, 
            IMobileNetworkConnectionCheck mobileNetworkConnectionCheck)
        {
            InformationHelper = informationHelper;
            Converter = converter;
            Naming = namingHelper;
            _webApi = vasWebApi;
            _enquiryApi = travelEnquiryApi;
            _locationProvider = locationProvider;
            _mobileNetworkConnectionCheck = mobileNetworkConnectionCheck;
        }

        /// <summary>
        /// Gets the user location.
        /// </summary>
        /// <param name="requestState">State of the request.</param>
        /// <returns></returns>
        public async Task<Coordinate> GetUserLocation(RequestState requestState = RequestState.Partial)
        {
            var coordinate = await _locationProvider.GetUserLocationAsync(requestState, false);
            Coordinate userLocation = null;

            // An imprecise location gives null even when the provider returned coordinates.
            if (_locationProvider.IsPreciseLocation
                && coordinate?.Longitude is double longtitude
                && coordinate?.Latitude is double latitude)
            {
                userLocation = new Coordinate(longtitude, latitude, 1000);
            }

            return userLocation;
        }

        /// <summary>
        /// Gets the sections from station event.
        /// </summary>
        /// <param name="stationEvent">The station event.</param>
        /// <param name="start">The start.</param>
        /// <param name="rParams">The r parameters.</param>
        /// <returns></returns>
        public async Task<List<SectionModel>> GetSectionsFromStationEvent(StationEvent stationEvent, TravelPoint start, RequestParams rParams)
        {
            // Returned as-is when a precondition fails, a call is unsuccessful, or no connection
            // matches.
            var sectionList = new List<SectionModel>();

            // A destination with a non-blank name, a start point and request parameters are all
            // required before any network call is made.
            if (stationEvent?.MeansOfTransport?.Destination != null
                && start != null
                && rParams != null
                && !string.IsNullOrWhiteSpace(stationEvent.MeansOfTransport.Destination.Name))
            {
                return await _mobileNetworkConnectionCheck.CheckConnection(async () =>
                {
                    // A null result from verification ends the lookup with the empty list.
                    var stationEventDestination = await _enquiryApi.LocationApi.VerifyOrCompleteLocation(stationEvent.MeansOfTransport.Destination, 20);

                    if (stationEventDestination != null)
                    {
                        // getting the route for a stationEvent
                        rParams.BackResults = 3;
                        // BackResults was written to the caller's rParams object, so the changed
                        // value stays visible to the caller after this method returns.
                        var getConnectionsRequest = new GetConnectionsRequest()
                        {
                            Start = start,
                            Destination = new TravelPoint(stationEventDestination),
                            Vias = new List<TravelPoint>().ToArray(),
                            RParams = rParams
                        };

                        // An unsuccessful response leaves sectionList empty.
                        var wepApiResponse = await _webApi.GetConnections(getConnectionsRequest);
                        if (wepApiResponse.Success)
                        {
                            // Only connections with exactly one section qualify. Among these, the
                            // first one in response order is taken whose course matches the
                            // event's means of transport and whose scheduled departure is at or
                            // after the event's scheduled time.
                            var matchedConnection = wepApiResponse.Content?.Response?.Where(c => c != null && c.Sections.Count() == 1)?.FirstOrDefault(c =>
                            {
                                var section = c.Sections.First();

                                if (section != null && TravelEnquiryBasicComparer.CompareTransport(stationEvent.MeansOfTransport, section.Course)
                                    && section.Start?.Departure != null
                                    && TravelEnquiryBasicComparer.IsGreaterOrEqual(section.Start.Departure.Scheduled, stationEvent.Time?.Scheduled))
                                    return true;

                                return false;
                            });

                            if (matchedConnection is Connection connection)
                            {
                                //stationEvent has no arrival time so departure is used
                                connection.Destination.Departure = connection.Destination.Arrival;

                                //Add station to the section
                                connection.Sections.First().Stations.Add(connection.Destination);

                                // The connection has a single section here, so
                                // SectionToSectionModel treats it as both first and last, and
                                // every wait stays zero.
                                sectionList = connection.Sections?.Select(section => Converter.SectionToSectionModel(section, connection))
                                        ?.Where(s => s != null)?.ToList() ?? new List<SectionModel>();
                            }
                        }
                    }

                    return sectionList;
                });
            }
            else
            {
                return sectionList;
            }
        }

        /// <summary>
        /// Gets the start and destination.
        /// </summary>
        /// <param name="groupModel">The group model.</param>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public GetStartAndDestinationResult GetStartAndDestination(RelationalGroupModel groupModel, ConnectionModel connection)
        {
            // Stays null when the connection has no sections, no non-walking section, or no
            // product, or when idents or names are missing outside the round-trip case.
            GetStartAndDestinationResult result = null;
            var sections = connection?.Connection?.Sections;

            if (sections != null)
            {
                //getting first and last timetable section
                TravelPoint firstTimetableSectionStart = sections.FirstOrDefault(sec => sec.Course.Type != MoTTypeEnum.Walk)?.Start;
                // Walking legs are skipped at both ends. For walk, bus, train, walk, the start
                // comes from the bus section and the destination from the train section.
                TravelPoint lastTimetableSectionDestination = sections.LastOrDefault(se => se.Course.Type != MoTTypeEnum.Walk)?.Destination;

                if (firstTimetableSectionStart != null && lastTimetableSectionDestination != null)
                {
                    //Get the first product (products from same group has always same right now and position)
                    var product = groupModel.Products.FirstOrDefault();

                    if (product != null)
                    {
                        // A missing station counts as a tariff zone; this also holds when Relation
                        // itself is null.
                        bool startIsTariffZone = product.Relation?.From?.Station == null;
                        bool destinationIsTariffZone = product.Relation?.To?.Station == null;

                        //get relation start and destination IDs
                        string startIdent = startIsTariffZone ? product.Relation?.From?.Tariffzone?.Ident : product.Relation?.From?.Station?.Ident;
                        string destinationIdent = destinationIsTariffZone ? product.Relation?.To?.Tariffzone?.Ident : product.Relation?.To?.Station?.Ident;

                        bool isRelation = product.Relation != null;
                        bool roundTripRestricted = false;

                        //For circle trip, check if return needed
                        if (product.Relation == null && ((product.Waypoints?.Any()) ?? false))
                        {
                            // With no Relation but with waypoints, the zone or station choice is
                            // taken from whether the first and last waypoints have an Ifopt. The
                            // idents read above from the null Relation stay null.
                            roundTripRestricted = true;
                            startIsTariffZone = product.Waypoints.FirstOrDefault()?.Ifopt == null; //tariffzone has ident and no ifopt
                            destinationIsTariffZone = product.Waypoints.LastOrDefault()?.Ifopt == null; //tariffzone has ident and no ifopt
                        }

                        // Both idents and both timetable names must be non-blank for a
                        // non-round-trip result.
                        bool hasIdents = !string.IsNullOrWhiteSpace(startIdent) && !string.IsNullOrWhiteSpace(destinationIdent);
                        bool hasNamesForFromAndTo =
                            !string.IsNullOrWhiteSpace(firstTimetableSectionStart.Name)
                            && !string.IsNullOrWhiteSpace(lastTimetableSectionDestination.Name);

                        // A round trip builds a result without the ident and name checks.
                        if ((hasIdents && hasNamesForFromAndTo) || roundTripRestricted)
                        {
                            result = new GetStartAndDestinationResult();

                            if (startIsTariffZone)
                            {
                                // The zone's Pv is taken from the relation's tariff zone, or from
                                // the product's Pv when that value is blank.
                                result.StartZone = new TariffZone
                                {
                                    Name = firstTimetableSectionStart.Name,
                                    Ident = startIdent,
                                    Pv = string.IsNullOrWhiteSpace(product.Relation?.From?.Tariffzone?.Pv) ? product.Pv : product.Relation?.From?.Tariffzone?.Pv,
                                    TariffPointIdent = product.Relation?.From?.TariffPointIdent
                                };
                            }
                            else
                            {
                                // A station endpoint carries the relation's ident and tariff
                                // point, but under the timetable section's name.
                                result.StartStation = new Station
                                {
                                    Name = firstTimetableSectionStart.Name,
                                    Ident = startIdent,
                                    TariffPointIdent = product.Relation?.From?.TariffPointIdent
                                };
                            }

                            if (destinationIsTariffZone)
                            {
                                result.DestinationZone = new TariffZone
                                {
                                    Name = lastTimetableSectionDestination.Name,
                                    Ident = destinationIdent,
                                    Pv = string.IsNullOrWhiteSpace(product.Relation?.To?.Tariffzone?.Pv) ? product.Pv : product.Relation?.To?.Tariffzone?.Pv,
                                    TariffPointIdent = product.Relation?.To?.TariffPointIdent
                                };
                            }
                            else
                            {
                                result.DestinationStation = new Station
                                {
                                    Name = lastTimetableSectionDestination.Name,
                                    Ident = destinationIdent,
                                    TariffPointIdent = product.Relation?.To?.TariffPointIdent
                                };
                            }
                        }
                    }
                }
            }

            // When a result is built, exactly one of StartZone and StartStation is set, and
            // exactly one of DestinationZone and DestinationStation.
            return result;
        }
    }
}
