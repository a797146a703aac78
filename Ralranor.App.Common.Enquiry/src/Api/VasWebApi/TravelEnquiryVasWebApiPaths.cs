namespace Ralranor.App.Common.Enquiry.Api.VasWebApi
{
    /// <summary>
    /// Web api definitions of paths for webapi
    /// </summary>
    public static class TravelEnquiryVasWebApiPaths
    {
        /// <summary>
        /// The get products from connections anonymous path
        /// </summary>
        public const string GetProductsFromConnectionsAnonymousPath = "TravelEnquiryTariffication/GetProductsFromConnectionsAnonymous";

        /// <summary>
        /// The get connections with products anonymous path
        /// </summary>
        public const string GetConnectionsWithProductsAnonymousPath = "TravelEnquiryTariffication/GetConnectionsWithProductsAnonymous";

        /// <summary>
        /// The connections with product requests path
        /// </summary>
        public const string ConnectionsWithProductRequestsPath = "TravelEnquiryTariffication/ConnectionsWithProductRequests";

        /// <summary>
        /// The previous connections with product requests path
        /// </summary>
        public const string PreviousConnectionsWithProductRequestsPath = "TravelEnquiryTariffication/PreviousConnectionsWithProductRequests";

        /// <summary>
        /// The next connections with product requests path
        /// </summary>
        public const string NextConnectionsWithProductRequestsPath = "TravelEnquiryTariffication/NextConnectionsWithProductRequests";

        /// <summary>
        /// The get relation products path
        /// </summary>
        public const string GetRelationProductsPath = "TravelEnquiryTariffication/GetRelationProducts";

        /// <summary>
        /// The get locations path
        /// </summary>
        public const string GetLocationsPath = "TravelEnquiry/GetLocations";

        /// <summary>
        /// The get stationMonitor path
        /// </summary>
        public const string GetStationMonitorPath = "TravelEnquiry/GetStationMonitor";

        /// <summary>
        /// The get next connections path
        /// </summary>
        public const string GetNextConnectionsPath = "TravelEnquiry/GetNextConnections";

        /// <summary>
        /// The get previous connections path
        /// </summary>
        public const string GetPreviousConnectionsPath = "TravelEnquiry/GetPreviousConnections";

        /// <summary>
        /// The get connections path
        /// </summary>
        public const string GetConnectionsPath = "TravelEnquiry/GetConnections";

        /// <summary>
        /// The verify or complete location path
        /// </summary>
        public const string VerifyOrCompleteLocationPath = "TravelEnquiry/VerifyOrCompleteLocation";
    }
}
