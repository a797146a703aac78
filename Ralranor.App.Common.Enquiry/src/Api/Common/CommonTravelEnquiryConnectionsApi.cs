/*
 * Fetches connections together with their product requests from the web API, either as a new
 * search from start to destination through optional via points or as the next or previous page of
 * an earlier result given by a connection reference. Each public method builds its request inside
 * a local DoRequest function, calls the matching _webApi endpoint, keeps only entries whose
 * Connection is set, and falls back to an empty list when the call does not succeed. When
 * checkNetworkConnection is true, DoRequest is handed to the IMobileNetworkConnectionCheck service
 * instead of being run directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Api.VasWebApi;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Api.Common
{
    public class CommonTravelEnquiryConnectionsApi : ITravelEnquiryConnectionsApi
    {
        private readonly ICoreApp _coreApp;
        private readonly IVasWebApi _webApi;

        public CommonTravelEnquiryConnectionsApi(ICoreApp coreApp, IVasWebApi webApi)
        {
            _coreApp = coreApp;
            _webApi = webApi;
        }

        public async Task<IEnumerable<ConnectionsWithProductRequestsResult>> GetConnectionsWithProductRequests(TravelPoint start, TravelPoint destination, IEnumerable<TravelPoint> vias, RequestParams requestParams, bool checkNetworkConnection = true)
        {
            async Task<List<ConnectionsWithProductRequestsResult>> DoRequest()
            {
                var result = new List<ConnectionsWithProductRequestsResult>();
                // The helper is only tested for null below; if the service is not registered, the
                // result stays empty even when the web call succeeds.
                var enquiryHelper = _coreApp.GetService<ITravelEnquiryHelper>();
                var request = new GetConnectionsRequest()
                {
                    Start = start,
                    Destination = destination,
                    Vias = vias.ToArray(),
                    RParams = requestParams,
                };

                var apiResult = await _webApi.ConnectionsWithProductRequests(request);

                if (apiResult.Success && apiResult.Content != null && enquiryHelper != null)
                {
                    // Entries that are null or lack a Connection are dropped, e.g. three results
                    // with one null Connection give a list of two.
                    result = apiResult.Content.Where(c => c?.Connection != null).ToList() ?? new List<ConnectionsWithProductRequestsResult>();
                }

                return result;
            }

            // Passing false skips the network check service and calls the web API straight away.
            if (checkNetworkConnection)
            {
                return await _coreApp.GetService<IMobileNetworkConnectionCheck>()
                    .CheckConnection(DoRequest);
            }
            else
            {
                return await DoRequest();
            }
        }

        public Task<IEnumerable<ConnectionsWithProductRequestsResult>> GetPreviousConnections(ConnectionRef reference, bool checkNetworkConnection = true)
        {
            return GetNextOrPreviousConnectionsWithProductRequests(reference, checkNetworkConnection, getNextConnections: false);
        }
        
        public Task<IEnumerable<ConnectionsWithProductRequestsResult>> GetNextConnections(ConnectionRef reference, bool checkNetworkConnection = true)
        {
            return GetNextOrPreviousConnectionsWithProductRequests(reference, checkNetworkConnection, getNextConnections: true);
        }

        private async Task<IEnumerable<ConnectionsWithProductRequestsResult>> GetNextOrPreviousConnectionsWithProductRequests(ConnectionRef reference, bool checkNetworkConnection = true, bool getNextConnections = false)
        {
            async Task<IEnumerable<ConnectionsWithProductRequestsResult>> DoRequest()
            {
                IEnumerable<ConnectionsWithProductRequestsResult> result = null;

                var request = new GetMoreConnectionsRequest
                {
                    Reference = reference
                };

                // The flag picks the endpoint: true calls the next-connections endpoint, false the
                // previous-connections one.
                var apiResult = getNextConnections
                    ? await _webApi.NextConnectionsWithProductRequests(request)
                    : await _webApi.PreviousConnectionsWithProductRequests(request);

                if (apiResult != null && apiResult.Success && apiResult.Content != null)
                {
                    // The filter is deferred, so null entries are removed only when the caller
                    // enumerates the result.
                    result = apiResult.Content.Where(c => c?.Connection != null);
                }

                // A failed or null API result yields an empty list rather than null.
                return result ?? new List<ConnectionsWithProductRequestsResult>();
            }

            if (checkNetworkConnection)
            {
                return await _coreApp.GetService<IMobileNetworkConnectionCheck>()
                    .CheckConnection(DoRequest);
            }
            else
            {
                return await DoRequest();
            }
        }
    }
}
