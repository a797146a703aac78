/*
 * Bundles the location, connections and station monitor APIs behind one object. The constructor
 * stores each given instance in a get-only property, so the three stay fixed for the object's
 * lifetime.
 */
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Common.Enquiry.Api
{
    public class TravelEnquiryApi : ITravelEnquiryApi
    {

        public TravelEnquiryApi(IVasWebApi vasWebApi, ITravelEnquiryLocationApi locationApi, ITravelEnquiryConnectionsApi connectionsApi, ITravelEnquiryStationMonitorApi stationMonitorApi)
        {
            this.LocationApi = locationApi;
            this.ConnectionsApi = connectionsApi;
            this.StationMonitorApi = stationMonitorApi;
        }

        /// <summary>
        /// Holds the instance passed to the constructor, which may be null if null was passed.
        /// </summary>
        public ITravelEnquiryLocationApi LocationApi { get; }

        public ITravelEnquiryConnectionsApi ConnectionsApi { get; }

        public ITravelEnquiryStationMonitorApi StationMonitorApi { get; }
    }
}
