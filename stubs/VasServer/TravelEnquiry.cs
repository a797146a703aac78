// Stand-in for the ticket-shop web API: the travel enquiry (locations by name or around a position, connections from the catalogue's lines departing after or arriving by a time, next and previous connections, each also with its product requests, station monitor).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;
using Connection = Ralranor.TravelEnquiry.Models.Connection;

namespace VasServer
{
    internal sealed partial class Api
    {
        private const string AdapterIdentifier = "VasServer";

        /// <summary>
        /// One run of a line from one stop to a later one.
        /// </summary>
        private sealed class Trip
        {
            public Catalogue.Line Line;
            public int From;
            public int To;
            public DateTime Start;
            public DateTime Departure => Start.AddMinutes(Line.Minutes[From]);
            public DateTime Arrival => Start.AddMinutes(Line.Minutes[To]);
        }

        /// <summary>
        /// A connection with the requests for its products (the fields the app reads).
        /// </summary>
        private sealed class ConnectionWithProductRequests
        {
            public Connection Connection { get; set; }
            public List<ProductRequest> ProductRequests { get; set; }
        }

        private void AddTravelEnquiry()
        {
            _routes["TravelEnquiry/GetLocations"] = call =>
            {
                var request = call.Body<GetLocationRequest>();
                var type = request.RParams?.RequestedLocationType ?? TypedLocationTypeEnum.UnknownOrAll;
                var stops = type == TypedLocationTypeEnum.UnknownOrAll || type == TypedLocationTypeEnum.Stop ? FindStops(request.QueryPoint) : new List<Catalogue.Stop>();
                return new EnquiryResponse<List<TypedLocation>>(stops.Select(s => (TypedLocation)Point(s)).ToList());
            };
            _routes["TravelEnquiry/VerifyOrCompleteLocation"] = call =>
                new EnquiryResponse<TypedLocation>(FindStops(call.Body<GetLocationRequest>().QueryPoint).Select(Point).FirstOrDefault());
            _routes["TravelEnquiry/GetConnections"] = call => FindConnections(call.Body<GetConnectionsRequest>());
            _routes["TravelEnquiryTariffication/ConnectionsWithProductRequests"] = call => WithProductRequests(FindConnections(call.Body<GetConnectionsRequest>()));
            foreach (var next in new[] { true, false })
            {
                _routes[next ? "TravelEnquiry/GetNextConnections" : "TravelEnquiry/GetPreviousConnections"] = call => MoreConnections(call.Body<GetMoreConnectionsRequest>(), next);
                _routes[next ? "TravelEnquiryTariffication/NextConnectionsWithProductRequests" : "TravelEnquiryTariffication/PreviousConnectionsWithProductRequests"] = call =>
                    WithProductRequests(MoreConnections(call.Body<GetMoreConnectionsRequest>(), next));
            }

            _routes["TravelEnquiry/GetStationMonitor"] = call =>
            {
                var request = call.Body<GetStationMonitorRequest>();
                var stop = FindStops(request.Station).FirstOrDefault();
                if (stop == null)
                {
                    return new EnquiryResponse<List<StationEvent>>(null, HttpStatusCode.NotFound, EnquiryError.AmbiguousLocationProvided, "Unknown stop.");
                }

                var parameters = request.RParams ?? new RequestParams();
                var arrivals = parameters.StopEventType == StopEventTypeEnum.Arrival;
                var events = Runs(parameters.RequestedTime)
                    .SelectMany(run => Enumerable.Range(0, run.Line.Stops.Length)
                        .Where(i => run.Line.Stops[i] == stop.Ident && (arrivals ? i > 0 : i < run.Line.Stops.Length - 1))
                        .Select(i => new Trip { Line = run.Line, Start = run.Start, From = i, To = i }))
                    .Where(t => t.Departure >= parameters.RequestedTime)
                    .OrderBy(t => t.Departure)
                    .Take(Count(parameters))
                    .Select(t => new StationEvent
                    {
                        Type = arrivals ? StopEventTypeEnum.Arrival : StopEventTypeEnum.Departure,
                        Time = new EventTime { Scheduled = t.Departure, Estimated = t.Departure },
                        MeansOfTransport = Course(t.Line)
                    }).ToList();
                return new EnquiryResponse<List<StationEvent>>(events);
            };
        }

        /// <summary>
        /// The connections from the start to the destination stop departing at or after the time,
        /// or, asked for arrivals, the latest ones arriving at or before it.
        /// </summary>
        private EnquiryResponse<PagingCollection<Connection>> FindConnections(GetConnectionsRequest request)
        {
            var (from, to) = (FindStops(request.Start).FirstOrDefault(), FindStops(request.Destination).FirstOrDefault());
            if (from == null || to == null)
            {
                return new EnquiryResponse<PagingCollection<Connection>>(null, HttpStatusCode.NotFound, EnquiryError.AmbiguousLocationProvided, "Unknown start or destination.");
            }

            var parameters = request.RParams ?? new RequestParams();
            var trips = Trips(from, to, parameters.RequestedTime);
            return Connections(from, to, parameters, parameters.StopEventType == StopEventTypeEnum.Arrival
                ? trips.Where(t => t.Arrival <= parameters.RequestedTime).OrderByDescending(t => t.Arrival).Take(Count(parameters)).OrderBy(t => t.Departure)
                : trips.Where(t => t.Departure >= parameters.RequestedTime));
        }

        /// <summary>
        /// The connections after the last or before the first one of a reference.
        /// </summary>
        private EnquiryResponse<PagingCollection<Connection>> MoreConnections(GetMoreConnectionsRequest request, bool next)
        {
            var reference = request.Reference;
            var idents = reference?.ReferenceData?.Split('|');
            var from = Catalogue.Stops.FirstOrDefault(s => s.Ident == idents?[0]);
            var to = Catalogue.Stops.FirstOrDefault(s => idents?.Length > 1 && s.Ident == idents[1]);
            if (from == null || to == null || reference.Abstract?.Any() != true)
            {
                return new EnquiryResponse<PagingCollection<Connection>>(null, HttpStatusCode.BadRequest, EnquiryError.InvalidReference, "Unknown reference.");
            }

            var parameters = reference.Parameters ?? new RequestParams();
            var known = next ? reference.Abstract.Max(a => a.DepartureTime) : reference.Abstract.Min(a => a.DepartureTime);
            var trips = Trips(from, to, known);
            return Connections(from, to, parameters, next
                ? trips.Where(t => t.Departure > known)
                : trips.Where(t => t.Departure < known).Reverse().Take(Count(parameters)).Reverse());
        }

        /// <summary>
        /// Each connection with the product request that prices it (TravelEnquiryTariffication/
        /// GetRelationProducts): its start and destination stop on its departure; the web API's
        /// error for an unknown start, destination or reference.
        /// </summary>
        private List<ConnectionWithProductRequests> WithProductRequests(EnquiryResponse<PagingCollection<Connection>> found) =>
            found.Response?.Select(connection => new ConnectionWithProductRequests
            {
                Connection = connection,
                ProductRequests = new List<ProductRequest>
                {
                    new ProductRequest
                    {
                        TripDate = connection.Start.Departure.Scheduled.Value,
                        Waypoints = new[] { connection.Start, connection.Destination }.Select(point => FindStops(point).First())
                            .Select(stop => new TravelEnquiryWaypoint { Ident = stop.Ident, ShortDescription = stop.Name }).ToList(),
                        WaypointType = TravelEnquiryFsvWaypointTypes.Station,
                        DeviceClass = TravelEnquiryFsvDeviceClasses.APP
                    }
                }
            }).ToList() ?? throw Bad(VasWebApiErrorCodeType.ProductSearch, 0, found.ErrorMessage);

        private static int Count(RequestParams parameters) => parameters.MaxResults > 0 ? parameters.MaxResults : 4;

        /// <summary>
        /// Stops matching the location's ids (either namespace), IFOPT or name; a name matches as a
        /// part, an exact name first. A location with neither, only a position, finds the stops
        /// within its radius (metres, 1000 when none), the closest first.
        /// </summary>
        private List<Catalogue.Stop> FindStops(TypedLocation location)
        {
            var byId = Catalogue.Stops.Where(s => location?.Id?.Values.Any(id => id == s.Ident || id == VbbId(s.Ident)) == true || (location?.Ifopt != null && location.Ifopt == s.Ifopt)).ToList();
            if (!byId.Any() && string.IsNullOrWhiteSpace(location?.Name) && location?.Geo != null)
            {
                return Catalogue.Stops.Select(s => (Stop: s, Km: location.DistanceToLocation(Point(s))))
                    .Select(t => (t.Stop, Km: double.IsNaN(t.Km) ? 0 : t.Km))
                    .Where(t => t.Km * 1000 <= (location.Geo.Radius ?? 1000))
                    .OrderBy(t => t.Km).Select(t => t.Stop).ToList();
            }

            if (byId.Any() || string.IsNullOrWhiteSpace(location?.Name))
            {
                return byId;
            }

            return Catalogue.Stops.Where(s => s.Name.Contains(location.Name.Trim(), StringComparison.OrdinalIgnoreCase))
                .OrderBy(s => !string.Equals(s.Name, location.Name.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
        }

        private static TravelPoint Point(Catalogue.Stop stop) => new TravelPoint(TypedLocationTypeEnum.Stop)
        {
            Name = stop.Name,
            Ifopt = stop.Ifopt,
            Geo = new Coordinate(stop.Longitude, stop.Latitude, null),
            Id = new Dictionary<string, string> { ["Default"] = stop.Ident, ["vbb"] = VbbId(stop.Ident) }
        };

        /// <summary>
        /// A stop's id in the "vbb" namespace, the nine-digit form in which the app asks for a
        /// link's stop (9000101 is 900000101).
        /// </summary>
        private static string VbbId(string ident) => "9" + ident.Substring(1).TrimStart('0').PadLeft(8, '0');

        private TravelPoint Point(string ident, DateTime? arrival, DateTime? departure)
        {
            var point = Point(Catalogue.Stops.First(s => s.Ident == ident));
            point.Arrival = arrival == null ? null : new EventTime { Scheduled = arrival, Estimated = arrival };
            point.Departure = departure == null ? null : new EventTime { Scheduled = departure, Estimated = departure };
            return point;
        }

        private Transport Course(Catalogue.Line line) => new Transport
        {
            Line = line.Name,
            Name = $"{line.Type} {line.Name}",
            Fullname = $"{line.Type} {line.Name}",
            Type = line.Type,
            Origin = Point(Catalogue.Stops.First(s => s.Ident == line.Stops.First())),
            Destination = Point(Catalogue.Stops.First(s => s.Ident == line.Stops.Last()))
        };

        /// <summary>
        /// Every run of every line on the day before, of and after the given time.
        /// </summary>
        private IEnumerable<Trip> Runs(DateTime time) =>
            from day in new[] { -1, 0, 1 }.Select(d => time.Date.AddDays(d))
            from line in Catalogue.Lines
            from minute in Enumerable.Range(0, (int)((line.Last - line.First).TotalMinutes / line.Every) + 1)
            select new Trip { Line = line, Start = day + line.First + TimeSpan.FromMinutes(minute * line.Every) };

        private IEnumerable<Trip> Trips(Catalogue.Stop from, Catalogue.Stop to, DateTime time) =>
            Runs(time).Select(run => new Trip { Line = run.Line, Start = run.Start, From = Array.IndexOf(run.Line.Stops, from.Ident), To = Array.IndexOf(run.Line.Stops, to.Ident) })
                .Where(t => t.From >= 0 && t.From < t.To)
                .OrderBy(t => t.Departure);

        private EnquiryResponse<PagingCollection<Connection>> Connections(Catalogue.Stop from, Catalogue.Stop to, RequestParams parameters, IEnumerable<Trip> trips)
        {
            var found = trips.Take(Count(parameters)).ToList();
            var reference = new ConnectionRef(parameters, from.Ident + "|" + to.Ident,
                found.Select(t => new ConnectionAbstract($"{t.Line.Name}@{t.Departure:yyyyMMddHHmm}", t.Departure, t.Arrival)).ToList(), AdapterIdentifier);
            var connections = found.Select(t =>
            {
                var section = new Section
                {
                    Start = Point(from.Ident, null, t.Departure),
                    Destination = Point(to.Ident, t.Arrival, null),
                    Course = Course(t.Line),
                    Stations = parameters.IncludeIntermediateStops
                        ? Enumerable.Range(t.From, t.To - t.From + 1).Select(i =>
                        {
                            var at = t.Start.AddMinutes(t.Line.Minutes[i]);
                            return Point(t.Line.Stops[i], i == t.From ? null : at, i == t.To ? null : at);
                        }).ToList()
                        : null
                };
                section.Course.Duration = t.Arrival - t.Departure;
                return new Connection { Reference = reference, Start = section.Start, Destination = section.Destination, Sections = new List<Section> { section } };
            }).ToList();
            return new EnquiryResponse<PagingCollection<Connection>>(new PagingCollection<Connection>(connections, reference));
        }
    }
}
