/*
 * Tests paging over travel enquiry connections. A PagingCollection keeps its reference through
 * JSON, next and previous requests take their time from the trips already shown and drop those
 * trips, paging without reference data is rejected, rail replacement is marked on matching lines,
 * and connection ids follow schedule and line. FakeTravelEnquiryClient answers with its Answer
 * list and records LastParams, while Page, Connection and Stop come from TravelEnquiryTestData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Utilities;
using Xunit;
using static Ralranor.Tests.TravelEnquiry.TravelEnquiryTestData;

namespace Ralranor.Tests.TravelEnquiry
{
    public class PagingTests
    {
        private static readonly DateTime T0 = new DateTime(2024, 5, 6, 8, 0, 0);

        /// <summary>
        /// Describes a page already shown: the request parameters, the serialized relation between
        /// stops A and B, and the abstracts of the shown connections.
        /// </summary>
        private static ConnectionRef ShownReference(StopEventTypeEnum type, params Connection[] shown) =>
            new ConnectionRef(new RequestParams { StopEventType = type, RequestedTime = T0, BackResults = 3 },
                JsonConvert.SerializeObject(new VBARelation(Stop("A"), Stop("B"), null)),
                shown.GetAbstract(), "adapter");

        [Fact]
        public void PageKeepsItsReferenceThroughJson()
        {
            var page = Page(Connection(T0), Connection(T0.AddMinutes(20)));

            var read = JsonConvert.DeserializeObject<PagingCollection<Connection>>(JsonConvert.SerializeObject(page));

            Assert.Equal(2, read.Count);
            Assert.Equal(page.Select(c => c.ConnectionIdentifier), read.Select(c => c.ConnectionIdentifier));
            Assert.Equal(page.Reference.Abstract.Select(a => a.ReferenceId), read.Reference.Abstract.Select(a => a.ReferenceId));
        }

        [Fact]
        public async Task NextPageStartsAfterLastShownTripAndDropsShownOnes()
        {
            var shownLast = Connection(T0.AddMinutes(20));
            var client = new FakeTravelEnquiryClient { Answer = { Connection(T0.AddMinutes(20)), Connection(T0.AddMinutes(40)) } };

            var response = await client.GetNextConnections(ShownReference(StopEventTypeEnum.Departure, Connection(T0), shownLast));

            // The next page is requested one minute after the last shown departure, T0+20 becoming
            // T0+21, with no back results. The repeated T0+20 trip is dropped, leaving only T0+40,
            // and its id is absent from the new reference.
            Assert.Equal(T0.AddMinutes(21), client.LastParams.RequestedTime);
            Assert.Equal(0, client.LastParams.BackResults);
            Assert.Equal(T0.AddMinutes(40), response.Response.Single().Start.Departure.Scheduled);
            Assert.DoesNotContain(response.Response.Reference.Abstract, a => a.ReferenceId == shownLast.ConnectionIdentifier);
        }

        [Theory]
        [InlineData(20, 20)] // span of the shown departures
        [InlineData(6, 10)]  // never less than ten minutes
        public async Task PreviousPageStepsBackBySpanOfShownTrips(int spanMinutes, int expectedStep)
        {
            // With departures shown at T0 and T0+20 the request goes back 20 minutes. With a span
            // of 6 the 10-minute floor applies. The answered T0 trip was already shown and is
            // dropped.
            var client = new FakeTravelEnquiryClient { Answer = { Connection(T0.AddMinutes(-30)), Connection(T0) } };

            var response = await client.GetPreviousConnections(ShownReference(StopEventTypeEnum.Departure, Connection(T0), Connection(T0.AddMinutes(spanMinutes))));

            Assert.Equal(T0.AddMinutes(-expectedStep), client.LastParams.RequestedTime);
            Assert.Equal(T0.AddMinutes(-30), response.Response.Single().Start.Departure.Scheduled);
        }

        [Fact]
        public async Task PreviousPageWhoseTripsWereAllShownPagesFurtherBack()
        {
            var client = new FakeTravelEnquiryClient { Answer = { Connection(T0), Connection(T0.AddMinutes(20)) } };

            var response = await client.GetPreviousConnections(ShownReference(StopEventTypeEnum.Departure, Connection(T0), Connection(T0.AddMinutes(20))));

            // Every answered trip was already shown, so the last request lies an hour before T0,
            // further back than one span, and the page returned is still empty.
            Assert.Equal(T0.AddMinutes(-60), client.LastParams.RequestedTime);
            Assert.Empty(response.Response);
        }

        [Fact]
        public async Task PagingWithoutReferenceDataIsBadRequest()
        {
            // A reference with an empty relation and no abstracts fails with BadRequest.
            var reference = new ConnectionRef(new RequestParams(), "", new List<ConnectionAbstract>(), "adapter");

            var response = await new FakeTravelEnquiryClient().GetNextConnections(reference);

            Assert.False(response.Success);
            Assert.Equal(HttpStatusCode.BadRequest, response.HttpStatus);
        }

        [Theory]
        [InlineData("SEV", null, true)]    // exact line
        [InlineData(null, "SE", true)]     // line prefix
        [InlineData("S1", null, false)]
        public void RailReplacementIsMarkedAndFedIntoTariffModes(string line, string linePrefix, bool marked)
        {
            var tariff = new TariffInfo();
            // The connection runs on line "SEV" as a city bus, and its tariff info is shared with
            // the page.
            var page = Page(Connection(T0, "SEV", tariff));

            // The exact-line list is the second argument and the prefix list the fourth. Matching
            // "SEV" exactly or by the prefix "SE" marks the section and the tariff's modes as rail
            // replacement, while "S1" leaves them as city bus.
            page.IdentifySev(null, line == null ? null : new List<string> { line }, null, linePrefix == null ? null : new List<string> { linePrefix });

            var expected = marked ? MoTTypeEnum.RailReplacementService : MoTTypeEnum.CityBus;
            Assert.Equal(expected, page.Single().Sections.Single().Course.Type);
            Assert.Equal(new List<MoTTypeEnum> { expected }, tariff.InvolvedMoT);
        }

        [Fact]
        public void ConnectionIdFollowsScheduleAndLine()
        {
            // The same time and line give the same id and a different line gives another, and ids
            // are 64 lowercase hex characters.
            Assert.Equal(Connection(T0, "1").ConnectionIdentifier, Connection(T0, "1").ConnectionIdentifier);
            Assert.NotEqual(Connection(T0, "1").ConnectionIdentifier, Connection(T0, "2").ConnectionIdentifier);
            Assert.Matches("^[0-9a-f]{64}$", Connection(T0).ConnectionIdentifier);
        }
    }
}
