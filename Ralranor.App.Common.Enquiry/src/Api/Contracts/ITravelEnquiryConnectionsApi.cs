using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Api.Contracts
{
    /// <summary>
    /// Enquiry and products api
    /// </summary>
    public interface ITravelEnquiryConnectionsApi
    {
        /// <summary>
        /// Gets the products from dynamic programming.
        /// </summary>
        /// <param name="start">The starting point.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="vias">The vias.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="checkNetworkConnection">Optional check network connection parameter.
        ///                                      This is needed for spontaneous requests.</param>
        /// <returns>
        /// Awaitable task
        /// </returns>
        Task<IEnumerable<ConnectionsWithProductRequestsResult>> GetConnectionsWithProductRequests(
            TravelPoint start,
            TravelPoint destination,
            IEnumerable<TravelPoint> vias,
            RequestParams requestParams,
            bool checkNetworkConnection = true);

        /// <summary>
        /// Gets the previous connection timeframe.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <param name="checkNetworkConnection">Optional check network connection parameter.
        ///                                      This is needed for spontaneous requests.</param>
        /// <returns>
        /// Awaitable task
        /// </returns>
        Task<IEnumerable<ConnectionsWithProductRequestsResult>> GetPreviousConnections(ConnectionRef reference, bool checkNetworkConnection = true);

        /// <summary>
        /// Gets the connections with product requests.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <param name="checkNetworkConnection">Optional check network connection parameter.
        ///                                      This is needed for spontaneous requests.</param>
        /// <returns>
        /// Awaitable task
        /// </returns>
        Task<IEnumerable<ConnectionsWithProductRequestsResult>> GetNextConnections(ConnectionRef reference, bool checkNetworkConnection = true);
    }
}
