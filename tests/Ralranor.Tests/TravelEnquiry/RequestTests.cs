/*
 * Checks that the connection helper turns its arguments into the adapter request that the fake
 * client records, and when an enquiry response counts as successful. Each helper test builds a new
 * FakeTravelEnquiryClient, calls the helper once, and then reads the start, vias and parameters
 * that the fake captured from its last GetConnections call. The response test builds
 * EnquiryResponse values directly, with no client involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Helper;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;
using Xunit;

namespace Ralranor.Tests.TravelEnquiry
{
    public class RequestTests
    {
        /// <summary>
        /// Without an arrival time the request is expected to be a departure search at the
        /// departure time (08:00). With one, it is expected to be an arrival search at the arrival
        /// time, one hour later (09:00).
        /// </summary>
        [Theory]
        [InlineData(false, StopEventTypeEnum.Departure)]
        [InlineData(true, StopEventTypeEnum.Arrival)]
        public async Task ConnectionSearchByIdBuildsRequest(bool byArrival, StopEventTypeEnum expectedType)
        {
            var client = new FakeTravelEnquiryClient();
            var helper = new MyVerySpecializedTravelEnquiryHelper(client);
            var departure = new DateTime(2024, 5, 6, 8, 0, 0);
            var arrival = departure.AddHours(1);

            // The tram list is expected to end up as excluded modes. The 2 is expected as
            // MaxInterchanges, true as TransportABike and Slow as the walking speed.
            await helper.GetConnectionsById("100", "200", new List<string> { "150" }, new List<MoTTypeEnum> { MoTTypeEnum.Tram },
                2, null, true, WalkingSpeedEnum.Slow, departure, byArrival ? arrival : (DateTime?)null);

            var p = client.LastParams;
            // Ids are read back through the client's settings namespace, so the helper must pass
            // "100" and "150" through unchanged under that namespace.
            Assert.Equal("100", client.LastStart.GetId(client.Settings.Namespace));
            Assert.Equal("150", client.LastVias.Single().GetId(client.Settings.Namespace));
            Assert.Equal(expectedType, p.StopEventType);
            Assert.Equal(byArrival ? arrival : departure, p.RequestedTime);
            Assert.Contains(MoTTypeEnum.Tram, p.ExcludedMoT);
            // Tram has to land in the excluded list only, never in the included one.
            Assert.DoesNotContain(MoTTypeEnum.Tram, p.IncludedMoT);
            Assert.Equal(2, p.MaxInterchanges);
            Assert.True(p.TransportABike);
            Assert.Equal(WalkingSpeedEnum.Slow, p.WalkingSpeed);
        }

        [Fact]
        public async Task EmptyViaListIsSentAsNoVias()
        {
            var client = new FakeTravelEnquiryClient();

            await new MyVerySpecializedTravelEnquiryHelper(client).GetConnectionsById("1", "2", new List<string>(), null, 5, null, false, WalkingSpeedEnum.Normal, DateTime.Now);

            // Assert.Empty throws on null, so this requires an empty via array to be sent rather
            // than null.
            Assert.Empty(client.LastVias);
        }

        /// <summary>
        /// Only the first row has a 200 status, an empty message, NoError and a payload. Each of
        /// the other rows changes exactly one of these and must not succeed.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.OK, "", EnquiryError.NoError, true, true)]
        [InlineData(HttpStatusCode.OK, "", EnquiryError.NoError, false, false)]
        [InlineData(HttpStatusCode.OK, "fault", EnquiryError.NoError, true, false)]
        [InlineData(HttpStatusCode.OK, "", EnquiryError.InternalError3rdParty, true, false)]
        [InlineData(HttpStatusCode.BadGateway, "", EnquiryError.NoError, true, false)]
        public void ResponseSucceedsOnlyWhenClean(HttpStatusCode status, string message, EnquiryError error, bool hasPayload, bool success)
        {
            // The "x" string is just a non-null payload; null stands for a missing one.
            var response = new EnquiryResponse<string>(hasPayload ? "x" : null, status, error, message);

            Assert.Equal(success, response.Success);
        }
    }
}
