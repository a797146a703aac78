using System;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts
{
    /// <summary>
    /// Produces the display strings for the enquiry screens. The mode of transport type passed to
    /// GetMeansOfTransportName is nullable, so callers may pass no type. GetTrackName returns an
    /// empty string rather than null when no track is known. Date strings fall back to a default
    /// format when dateFormat is null, and the day part may be replaced by words such as today or
    /// tomorrow.
    /// </summary>
    public interface ITravelEnquiryNamingHelper
    {
        /// <summary>
        /// Gets the name of the trip on the basis of given mode of transport
        /// </summary>
        /// <returns>The name.</returns>
        /// <param name="moTType">Mode of Transport type.</param>
        /// <param name="transport">MoT.</param>
        string GetMeansOfTransportName(MoTTypeEnum? moTType, Transport transport);

        /// <summary>
        /// Methods that takes the type and subtype of a mode of transport (MoT)
		/// and returns a string representation of the short name, to be shown on a LineMarker
        /// (e.g. for a SuburbanTrain the string "S" will be returned)
        /// </summary>
        /// <param name="mot"><see cref="MoTTypeEnum"/> MoT Type that needs to be translated into readable format</param>
        /// <returns>The converted value as string</returns>
        string GetTextForModeOfTransport(MoTTypeEnum mot);

        /// <summary>
        /// Processes the Location of the given event and returns a string representation.
        /// </summary>
        /// <returns>The station event location name.</returns>
        /// <param name="location">Location.</param>
        string GetStationEventLocationName(EventSpecificLocation location);

        /// <summary>
        /// Gets the name of the track for a given eventtime. If no track is found an empty string is returned.
        /// </summary>
        /// <returns>The track name.</returns>
        /// <param name="eventTime">Event time.</param>
        string GetTrackName(EventTime eventTime);

        /// <summary>
        /// Gets the connection request data time string.
        /// </summary>
        /// <returns>The connection request data time.</returns>
        /// <param name="param">RequestParameter.</param>
        string GetConnectionRequestDateTimeString(RequestParams param, string dateFormat = null);

        /// <summary>
        /// Returns the formated string showing when the travel point ist considered for calculation.
        /// </summary>
        /// <returns>The connection request date string with dd.mm.yyyy (hh:mm) format. Day is replaced with text (such as today or tomorrow) when applicable</returns>
        /// <param name="connectionModel">Connection model.</param>
        /// <param name="param">Request parameters to extract the configured departure time from.</param>
        /// <param name="withTime">If set to <c>true</c> add the time to the result else only the day is returned.</param>
        string GetConnectionRequestDateTimeStringWithdDay(ConnectionModel connectionModel, RequestParams param, bool withTime = true);
    }
}
