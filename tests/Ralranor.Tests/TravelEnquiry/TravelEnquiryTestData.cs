/*
 * Builders for small connection pages shared by the travel enquiry tests, plus a client whose
 * search is replaced. Stop, Section and Connection build a single-section trip from A to B lasting
 * 15 minutes. Page wraps connections in a PagingCollection with a matching ConnectionRef.
 * FakeTravelEnquiryClient keeps the arguments of its last GetConnections call and answers with a
 * page built from Answer, so tests can check the request their code produced without any network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;
using Ralranor.TravelEnquiry.Utilities;

namespace Ralranor.Tests.TravelEnquiry
{
    internal static class TravelEnquiryTestData
    {
        /// <summary>
        /// Returns new settings on every call, so a test that changes them, as the tariff tests do
        /// with the calculator config, affects no other test.
        /// </summary>
        public static TravelEnquiryClientSettings Settings() =>
            new TravelEnquiryClientSettings("1", "http://127.0.0.1:9", 1000, "", "api");

        /// <summary>
        /// The id serves as both name and id. A time that is not given leaves the event null rather
        /// than an empty EventTime.
        /// </summary>
        public static TravelPoint Stop(string id, DateTime? departure = null, DateTime? arrival = null)
        {
            var point = new TravelPoint(TypedLocationTypeEnum.Stop) { Name = id };
            point.SetId(id);
            point.Departure = departure.HasValue ? new EventTime { Scheduled = departure } : null;
            point.Arrival = arrival.HasValue ? new EventTime { Scheduled = arrival } : null;
            return point;
        }

        /// <summary>
        /// The section runs from the departure stop to the arrival stop on the given line, by
        /// default a city bus named "Bus".
        /// </summary>
        public static Section Section(string from, string to, DateTime departure, DateTime arrival, string line, MoTTypeEnum type = MoTTypeEnum.CityBus, string name = "Bus") =>
            new Section
            {
                Start = Stop(from, departure: departure),
                Destination = Stop(to, arrival: arrival),
                Course = new Transport { Line = line, Name = name, Type = type }
            };

        /// <summary>
        /// Arrival is derived as departure plus 15 minutes, for example 08:00 gives 08:15. The
        /// tariff arguments become a new list, so the array passed in stays untouched.
        /// </summary>
        public static Connection Connection(DateTime departure, string line = "1", params TariffInfo[] tariffs)
        {
            var arrival = departure.AddMinutes(15);
            return new Connection
            {
                Start = Stop("A", departure: departure),
                Destination = Stop("B", arrival: arrival),
                Sections = new List<Section> { Section("A", "B", departure, arrival, line) },
                TarifficationData = tariffs.ToList()
            };
        }

        /// <summary>
        /// The ConnectionRef is built from fresh RequestParams and the connections' abstract, with
        /// the "data" and "adapter" strings as they stand.
        /// </summary>
        public static PagingCollection<Connection> Page(params Connection[] connections) =>
            new PagingCollection<Connection>(connections.ToList(),
                new ConnectionRef(new RequestParams(), "data", connections.GetAbstract(), "adapter"));
    }

    /// <summary>
    /// Adapter whose remote search is replaced by a fixed answer, recording what it was asked.
    /// </summary>
    internal class FakeTravelEnquiryClient : DefaultTravelEnquiryClient
    {
        /// <summary>
        /// Uses the shared test settings and the Default adapter configuration; the tests read the
        /// namespace through Settings.
        /// </summary>
        public FakeTravelEnquiryClient() : base(TravelEnquiryTestData.Settings(), AdapterConfigurationEnum.Default)
        {
        }

        /// <summary>
        /// Empty by default, so a search answers with an empty page unless a test fills this list.
        /// </summary>
        public List<Connection> Answer { get; set; } = new List<Connection>();
        public RequestParams LastParams { get; private set; }
        public TravelPoint LastStart { get; private set; }
        public TravelPoint[] LastVias { get; private set; }

        /// <summary>
        /// Each call overwrites the recorded arguments, so only the latest request can be checked.
        /// The answer is always a 200 page built from Answer.
        /// </summary>
        public override Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnections(TravelPoint start, TravelPoint destination, TravelPoint[] vias, RequestParams rParams)
        {
            LastParams = rParams;
            LastStart = start;
            LastVias = vias;
            return Task.FromResult<IEnquiryResponse<PagingCollection<Connection>>>(
                new EnquiryResponse<PagingCollection<Connection>>(TravelEnquiryTestData.Page(Answer.ToArray()), HttpStatusCode.OK));
        }
    }
}
