using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Core.Contracts;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts
{
    /// <summary>
    /// Single entry point for the enquiry helpers, bundling information lookup, model conversion
    /// and naming. GetUserLocation defaults to a modal request, so callers that must not block the
    /// screen have to pass another RequestState explicitly.
    /// </summary>
    public interface ITravelEnquiryHelper
    {
        /// <summary>
        /// Gets the helper for information
        /// </summary>
        /// <value>The informationhelper.</value>
        ITravelEnquiryInformationHelper InformationHelper { get; }

        /// <summary>
        /// Gets the methods to convert model.
        /// </summary>
        /// <value>The converter.</value>
        ITravelEnquiryConverter Converter { get; }

        /// <summary>
        /// Gets the methods to get strings for UI elements
        /// </summary>
        ///  <value>The namingHelper.</value>
        ITravelEnquiryNamingHelper Naming { get; }

        /// <summary>
        /// Gets the user location.
        /// </summary>
        /// <param name="requestState">Request state.</param>
        Task<Coordinate> GetUserLocation(RequestState requestState = RequestState.ModalRequest);

        /// <summary>
        /// Gets the sections based on the stationevent
        /// </summary>
        /// <returns>The sections from station event.</returns>
        /// <param name="stationEvent">Station event.</param>
        Task<List<SectionModel>> GetSectionsFromStationEvent(StationEvent stationEvent, TravelPoint start, RequestParams rParams);

        /// <summary>
        /// Gets the start and destination of the given connection.
        /// </summary>
        /// <returns>Start and destination travel point.</returns>
        /// <param name="groupModel">Group model to get start product selections from.</param>
        /// <param name="connection">Connection to get the tarvel points of.</param>
        GetStartAndDestinationResult GetStartAndDestination(RelationalGroupModel groupModel, ConnectionModel connection);
    }
}
