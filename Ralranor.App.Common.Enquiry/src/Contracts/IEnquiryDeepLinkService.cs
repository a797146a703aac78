using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts
{
    /// <summary>
    /// Represents the service for handling traveling deep links
    /// </summary>
    public interface IEnquiryDeepLinkService
    {
        /// <summary>
        /// Gets the enquiry request parameters from the provided url.
        /// </summary>
        /// <param name="url">Deep link to the connections.</param>
        /// <returns>Enquiry request string.</returns>
        Task<GetConnectionsRequest> GetRequestFromUrl(string url);

        /// <summary>
        /// Converts the external id to a travel point using the location requester.
        /// </summary>
        /// <param name="externalId">External id to convert to travel point.</param>
        /// <param name="rParams">Request parameters for the used route module.</param>
        /// <returns>Travel point.</returns>
        Task<TravelPoint> TravelPointConverter(string externalId, RequestParams rParams);

        /// <summary>
        /// Determines the connections for the provided connections request.
        /// </summary>
        /// <param name="request">Connections request.</param>
        /// <returns>Connection model.</returns>
        Task<IEnumerable<ConnectionModel>> GetConnections(GetConnectionsRequest request);

        /// <summary>
        /// Creates the connections view model with the provided request and connections.
        /// </summary>
        /// <param name="request">Connections request.</param>
        /// <param name="response">Connections model.</param>
        /// <returns>Connections view model.</returns>
        Task<IViewModel> ConnectionsViewModel(GetConnectionsRequest request, IEnumerable<ConnectionModel> response);

        /// <summary>
        /// Opens the connections with the url.
        /// </summary>
        /// <param name="url">Deep link to connections module.</param>
        Task OpenConnections(string url);

        /// <summary>
        /// Opens the ticket shop with the url.
        /// </summary>
        /// <param name="url">Deep link to ticket shop module.</param>
        Task OpenTicketShop(string url);
    }
}
