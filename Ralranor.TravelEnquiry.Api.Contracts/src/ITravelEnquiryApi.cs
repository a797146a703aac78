/*
 * Declares the asynchronous travel enquiry operations, each of which wraps its result in an
 * IEnquiryResponse. Location, connection and station monitor queries take request objects that
 * carry query data plus RParams. Paging and update requests carry only an earlier result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Api.Contracts.Api
{
    public interface ITravelEnquiryApi
    {
        Task<IEnquiryResponse<TravelEnquiryClientSettings>> Settings();

        Task<IEnquiryResponse<List<BaseTravelEnquiryClient>>> GetAdapterList();

        Task<IEnquiryResponse<List<TypedLocation>>> GetLocations(
            GetLocationRequest request);

        Task<IEnquiryResponse<PagingCollection<Connection>>>
            GetConnections(GetConnectionsRequest request);

        Task<IEnquiryResponse<List<StationEvent>>>
            GetStationMonitor(GetStationMonitorRequest request);

        /// <summary>
        /// Paging backward and forward share one request type that holds only a ConnectionRef, so
        /// continuing a search needs no start or destination.
        /// </summary>
        Task<IEnquiryResponse<PagingCollection<Connection>>>
            GetPreviousConnections(GetMoreConnectionsRequest request);

        Task<IEnquiryResponse<PagingCollection<Connection>>>
            GetNextConnections(GetMoreConnectionsRequest request);

        Task<IEnquiryResponse<Connection>>
            UpdateConnection(GetUpdateConnectionRequest reuqest);

        /// <summary>
        /// Takes the same request as GetLocations, but yields a single TypedLocation rather than a
        /// list.
        /// </summary>
        Task<IEnquiryResponse<TypedLocation>>
            VerifyOrCompleteLocation(GetLocationRequest request);
    }
}
