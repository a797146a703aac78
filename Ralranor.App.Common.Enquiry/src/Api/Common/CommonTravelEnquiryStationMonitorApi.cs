using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Api.VasWebApi;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Api.Common
{
    /// <summary>
    /// Common enquiry stations monitor api
    /// </summary>
    public class CommonTravelEnquiryStationMonitorApi : ITravelEnquiryStationMonitorApi
    {
        private readonly ICoreApp _coreApp;
        private readonly IVasWebApi _webApi;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonTravelEnquiryStationMonitorApi"/> class.
        /// </summary>
        /// <param name="coreApp">The coreApp to use for service resolution.</param>
        /// <param name="webApi">The webApi to use for api call</param>
        public CommonTravelEnquiryStationMonitorApi(ICoreApp coreApp, IVasWebApi webApi)
        {
            _coreApp = coreApp;
            _webApi = webApi;
        }

        /// <summary>
        /// Gets the station monitor.
        /// </summary>
        /// <param name="station">The station.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="checkNetworkConnection">Optional check network connection parameter.
        ///                                      This is needed for spontaneous requests.</param>
        /// <returns>
        /// The travel events for the received station.
        /// </returns>
        public async Task<List<StationEvent>> GetStationMonitor(TravelPoint station, RequestParams requestParams, bool checkNetworkConnection = true)
        {
            // Local function that wraps the whole request. It can be passed to the connection
            // check or called directly, and both paths share the same payload and filtering.
            async Task<List<StationEvent>> NetworkCallback()
            {
                // return list
                var resultList = new List<StationEvent>();

                // payload for the request
                var payload = new GetStationMonitorRequest
                {
                    Station = station,
                    RParams = requestParams

                };

                // execute the api call and get the result
                var response = await _webApi.GetStationMonitor(payload);

                // Only a successful response with content replaces the empty list. Any other
                // outcome returns an empty list rather than null. Null events inside the response
                // are removed.
                if (response.Success && response.Content != null)
                {
                    resultList = response.Content.Response.Where(s => s != null)
                                     .ToList() ?? new List<StationEvent>();
                }

                return resultList;
            }

            // if spontaneous request then check for network first
            if (checkNetworkConnection)
            {
                return await _coreApp.GetService<IMobileNetworkConnectionCheck>().CheckConnection(NetworkCallback);
            }

            // long running requests should already run into their own timeouts and are not startet within the session!
            return await NetworkCallback();
        }
    }
}
