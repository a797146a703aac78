using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Api.Contracts
{
    /// <summary>
    /// Common enquiry station monitor api
    /// </summary>
    public interface ITravelEnquiryStationMonitorApi
    {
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
        Task<List<StationEvent>> GetStationMonitor(TravelPoint station, RequestParams requestParams, bool checkNetworkConnection = true);
    }
}
