using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Helper
{
    /// <summary>
    /// Extra layer over a travel enquiry client: builds the request parameters from plain
    /// arguments and hands the request to the client.
    /// </summary>
    public class TravelEnquiryHelper
    {
        public TravelEnquiryHelper(ITravelEnquiryClient client)
        {
            Client = client;
        }

        protected ITravelEnquiryClient Client { get; }

        /// <summary>
        /// With an arrival time the search is for arrivals at that time, otherwise for departures
        /// at the departure time (now when none is given).
        /// </summary>
        public Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnections(
            TypedLocation start,
            TypedLocation destination,
            List<TypedLocation> vias,
            List<MoTTypeEnum> excludedMoT,
            int maxInterchanges,
            List<ObstacleEnum> obstacles,
            bool transportABike,
            WalkingSpeedEnum walkingSpeed,
            DateTime? departureTime,
            DateTime? arrivalTime = null)
        {
            var rParams = new RequestParams
            {
                MaxInterchanges = maxInterchanges,
                Obstacles = obstacles ?? new List<ObstacleEnum>(),
                TransportABike = transportABike,
                WalkingSpeed = walkingSpeed,
                StopEventType = arrivalTime.HasValue ? StopEventTypeEnum.Arrival : StopEventTypeEnum.Departure,
                RequestedTime = arrivalTime ?? departureTime ?? DateTime.Now
            };
            foreach (var mot in excludedMoT ?? new List<MoTTypeEnum>())
            {
                rParams.ExcludeMoT(mot);
            }

            var viaPoints = vias?.Select(v => new TravelPoint(v)).ToArray() ?? new TravelPoint[0];
            return Client.GetConnections(new TravelPoint(start), new TravelPoint(destination), viaPoints, rParams);
        }

        /// <summary>
        /// UTF-8 bytes of the text as Base64.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }
    }
}
