using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Helper;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Contracts
{
    /// <summary>
    /// Contract that every backend adapter implements. Results come wrapped in IEnquiryResponse, so
    /// failures are reported through Success, Error and ErrorMessage rather than only as
    /// exceptions.
    /// </summary>
    public interface ITravelEnquiryClient
    {
        /// <summary>
        /// Settings for the current client/adapter instance
        /// </summary>
        TravelEnquiryClientSettings Settings { get; }

        /// <summary>
        /// The identifier that allows to decide which adapter should be the handler
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// Returns a list of verified locations and the input queryPoint, if the queryPoint cannot be verified
        /// </summary>
        /// <param name="queryPoint">The location contains the given name and its Type e.g. Coords(GPS), or Stops with the name,  for dispatch description e.g. 999999998</param>
        /// <param name="rParams"></param>
        /// <returns></returns>
        Task<IEnquiryResponse<List<TypedLocation>>> GetLocations(TypedLocation queryPoint, RequestParams rParams);

        /// <summary>
        /// Returns a verified Location
        /// </summary>
        /// <param name="queryPoint">The location contains the given name and its Type e.g. Coords(GPS), or Stops with the name,  for dispatch description e.g. 999999998</param>
        /// <param name="rParams"></param>
        /// <returns></returns>
        Task<IEnquiryResponse<TypedLocation>> VerifyOrCompleteLocation(TypedLocation queryPoint, RequestParams rParams);

        /// <summary>
        /// Build-in parameters/defaults: PagingMode = Paging by time, MotTypes = all MotTypes, Obstacles = case depends, Probabilities = all probabilities.
        /// Delivers a pagable list of Connections    
        /// <see cref="RequestParams"/>                                         
        /// </summary>         
        /// <param name="start">from</param>         
        /// <param name="destination">to</param>         
        /// <param name="vias">out of our knowledge by now not yet fully supported and defined ...</param>         
        /// <param name="rParams">The RequestParams without paging (that is build internally)</param>         
        /// <returns>A PagingList of connections</returns>         
        Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnections(TravelPoint start, TravelPoint destination, TravelPoint[] vias, RequestParams rParams);

        /// <summary>
        /// Similar to getConnections (see above) only that a backend system result is provided (only useful at api interface level and to relies with events)
        /// </summary>
        /// <param name="externalResult">Base64 encoded string containing an "Trips" element with a conformous result for the given adapters backend webservice-api </param>
        /// <returns></returns>
        Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnections(string externalResult);

        /// <summary>
        /// Based on the given reference, delivers the next/previous possible connections
        /// </summary>
        /// <param name="reference">Informations about the next and previous possible connections</param>
        /// <returns>A PagingList of connections</returns>
        Task<IEnquiryResponse<PagingCollection<Connection>>> GetPreviousConnections(ConnectionRef reference);

        /// <summary>
        /// Based on the given reference, delivers the next/previous possible connections
        /// </summary>
        /// <param name="reference">Informations about the next and previous possible connections</param>
        /// <returns>A PagingList of connections</returns>
        Task<IEnquiryResponse<PagingCollection<Connection>>> GetNextConnections(ConnectionRef reference);

        /// <summary>
        /// Shows arrival/departure information for the given station
        /// </summary>
        /// <param name="station">The verified stop (because We need the Id/RefID)</param>
        /// <param name="rParams">RequestParams to e.g. specify the StopEventType (we currently have departure, arrivals and both)</param>
        /// <returns>A list of stop event informations</returns>
        Task<IEnquiryResponse<List<StationEvent>>> GetStationMonitor(TypedLocation station, RequestParams rParams);

        /// <summary>
        /// Fill fields, that are not filled in the GetConnections Request.
        /// The Connection parameter is the one of the query types enums: "Used" or "Allowed" - depending on which one is filled
        /// </summary>
        /// <param name="conn">The connection that should be additional informations</param>
        /// <returns>Connection with additional information</returns>
        Task<IEnquiryResponse<Connection>> UpdateConnection(Connection conn);

        /// <summary>
        /// Returns the helper associated with this client.
        /// </summary>
        TravelEnquiryHelper GetTravelEnquiryHelper();
    }
}
