using Ralranor.App.Common.Enquiry.Models;
using Ralranor.TravelEnquiry.Models;
using System.Collections.Generic;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;

namespace Ralranor.App.Common.Enquiry.Contracts
{
    /// <summary>
    /// Turns travel enquiry results into the models the screens bind to. Section conversion also
    /// takes the owning connection, so a section cannot be converted on its own. The list with
    /// transition time yields plain objects because section models and transition entries are mixed
    /// in one sequence.
    /// </summary>
    public interface ITravelEnquiryConverter
    {
        /// <summary>
        /// Converts a section to a migrated section model.
        /// </summary>
        /// <param name="section">Section to convert.</param>
        /// <param name="connection">Connection of the section.</param>
        /// <returns></returns>
        SectionModel SectionToSectionModel(Section section, Connection connection);

        /// <summary>
        /// Converts a connection to a list of migrated section model.
        /// </summary>
        /// <param name="connection">Connection to convert.</param>
        /// <returns>List of migrated sections.</returns>
        IEnumerable<SectionModel> ConnectionToSectionModelList(Connection connection);

        /// <summary>
        /// Converts a connection to a list of sections mixed with sections that represent a transition time.
        /// </summary>
        /// <param name="connection">Connection to convert.</param>
        /// <returns>List of mixed sections.</returns>
        IEnumerable<object> ConnectionToSectionModelListWithTransitionTime(Connection connection);

        /// <summary>
        /// Converts connections with product requests results to connection models.
        /// </summary>
        /// <param name="models">Models to convert.</param>
        /// <returns>List of converted connection models.</returns>
        IEnumerable<ConnectionModel> ConnectionsWithProductRequestsToConnectionModel(IEnumerable<ConnectionsWithProductRequestsResult> models);

        /// <summary>
        /// Converts station events to station event models.
        /// </summary>
        /// <param name="station">Station to get the event at.</param>
        /// <param name="models">Result of the event search.</param>
        /// <returns>List of station event model.</returns>
        IEnumerable<StationEventModel> StationEventToStationEventModel(TravelPoint station, RequestParams requestParams, IEnumerable<StationEvent> models);
    }
}
