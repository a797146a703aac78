namespace Ralranor.App.Common.Enquiry.Api.Contracts
{
    /// <summary>
    /// Information about travel enquiry
    /// </summary>
    public interface ITravelEnquiryApi
    {
        /// <summary>
        /// Gets the location information API.
        /// </summary>
        /// <value>
        /// The location API.
        /// </value>
        ITravelEnquiryLocationApi LocationApi { get; }

        /// <summary>
        /// Gets the connections API.
        /// </summary>
        /// <value>
        /// The connections API.
        /// </value>
        ITravelEnquiryConnectionsApi ConnectionsApi { get; }

        /// <summary>
        /// Gets the station monitor API.
        /// </summary>
        /// <value>
        /// The StationMonitorApi.
        /// </value>
        ITravelEnquiryStationMonitorApi StationMonitorApi { get; }
    }
}
