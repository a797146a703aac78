/*
 * Turns timetable data from the enquiry models into display models. SectionToSectionModel wraps
 * one section and its stations, marks whether it is the first or last section of its connection,
 * and computes the waits before it starts and after it ends from the neighbouring sections' times.
 * ConnectionToSectionModelList maps every section of a connection through that method.
 * ConnectionToSectionModelListWithTransitionTime then puts a TransitionTimeModel after each
 * section that has a positive wait at its destination. The two remaining converters delegate to
 * CommonEnquiryProductRequestHelper and StationEventModel, with the result of the first ordered by
 * departure.
 */
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Enquiry.TravelEnquiryHelper
{
    /// <seealso cref="ITravelEnquiryConverter" />
    public class CommonTravelEnquiryConverter : ITravelEnquiryConverter
    {
        /// <summary>
        /// The core application
        /// </summary>
        private readonly ICoreApp _coreApp;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonTravelEnquiryConverter"/> class.
        /// </summary>
        /// <param name="coreApp">The core application.</param>
        public CommonTravelEnquiryConverter(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        /// <summary>
        /// Sections to section model.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public SectionModel SectionToSectionModel(Section section, Connection connection)
        {
            // Filled only from the section's own stations, so a section without a Stations list
            // still produces a model with an empty list.
            var stationList = new List<EnquiryStationModel>();

            // These defaults of true stay in place when the connection is null or has fewer than
            // two sections, so a lone section counts as both first and last.
            var startsFromFirstSection = true;
            var endsWithLastSection = true;
            // All four waits stay zero unless a neighbouring section exists and CalculateTimespan
            // finds both times present.
            var scheduledWaitingTimeStartPoint = new TimeSpan(0);
            var estimatedWaitingTimeStartPoint = new TimeSpan(0);
            var scheduledWaitingTimeDestinationPoint = new TimeSpan(0);
            var estimatedWaitingTimeDestinationPoint = new TimeSpan(0);

            // A null section yields null, which ConnectionToSectionModelList filters out.
            if (section is null)
                return null;

            // Falls back to a default config when no SectionModelConfig service is available, so
            // the model always receives one.
            var sectionModelConfig = _coreApp.GetService<SectionModelConfig>() ?? new SectionModelConfig();

            if (!(section.Stations is null))
            {
                stationList.AddRange(section.Stations.Select(s => new EnquiryStationModel(_coreApp, s)));
            }

            // Position and waits are only worked out when there is more than one section to
            // compare against.
            if (!(connection?.Sections is null) && connection.Sections.Count > 1)
            {
                // FindIndex matches through Equals. If the section is not in the list, the index
                // is -1, both flags become false, and both wait blocks below are skipped.
                var index = connection.Sections.FindIndex(x => x.Equals(section));
                startsFromFirstSection = index == 0;
                endsWithLastSection = index == connection.Sections.Count - 1;

                // The start wait is this section's departure minus the previous section's arrival.
                // For example, an arrival at 10:05 and a departure at 10:12 give 7 minutes,
                // computed separately for scheduled and estimated times.
                if (!startsFromFirstSection && index != -1 && index - 1 < connection.Sections.Count)
                {
                    var previousSection = connection.Sections[index - 1];
                    var scheduledTime = section.Start?.Departure?.Scheduled;
                    var estimatedTime = section.Start?.Departure?.Estimated;
                    var previousSectionScheduledArrive = previousSection?.Destination?.Arrival?.Scheduled;
                    var previousSectionEstimatedArrive = previousSection?.Destination?.Arrival?.Estimated;

                    scheduledWaitingTimeStartPoint = CalculateTimespan(scheduledTime, previousSectionScheduledArrive);
                    estimatedWaitingTimeStartPoint = CalculateTimespan(estimatedTime, previousSectionEstimatedArrive);
                }

                // The destination wait is the next section's departure minus this section's
                // arrival. It is skipped for the last section, where index + 1 equals Count.
                if (index != -1 && index + 1 < connection.Sections.Count)
                {
                    var nextSection = connection.Sections[index + 1];
                    var nextSectionScheduledDepart = nextSection?.Start?.Departure?.Scheduled;
                    var nextSectionEstimatedDepart = nextSection?.Start?.Departure?.Estimated;
                    var scheduledTime = section.Destination?.Arrival?.Scheduled;
                    var estimatedTime = section.Destination?.Arrival?.Estimated;

                    scheduledWaitingTimeDestinationPoint = CalculateTimespan(nextSectionScheduledDepart, scheduledTime);
                    estimatedWaitingTimeDestinationPoint = CalculateTimespan(nextSectionEstimatedDepart, estimatedTime);
                }
            }

            var result = new SectionModel(_coreApp, sectionModelConfig, connection, section, stationList, startsFromFirstSection, endsWithLastSection)
            {
                StartPointScheduledWaitingTime = scheduledWaitingTimeStartPoint,
                StartPointEstimatedWaitingTime = estimatedWaitingTimeStartPoint,
                DestinationPointScheduledWaitingTime = scheduledWaitingTimeDestinationPoint,
                DestinationPointEstimatedWaitingTime = estimatedWaitingTimeDestinationPoint
            };

            return result;
        }


        /// <summary>
        /// Connection to section model list.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public IEnumerable<SectionModel> ConnectionToSectionModelList(Connection connection)
        {
            // A null connection becomes an empty list, so the result is an empty sequence rather
            // than null.
            List<Section> sections = connection?.Sections ?? new List<Section>();
            IEnumerable<SectionModel> sectionModels = sections?.Select(section => SectionToSectionModel(section, connection)) ?? new List<SectionModel>();
            // The result is a deferred query, so every enumeration calls SectionToSectionModel
            // again and builds new models.
            return sectionModels.Where(item => !(item is null));
        }

        /// <summary>
        /// Connection to section model list.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public IEnumerable<object> ConnectionToSectionModelListWithTransitionTime(Connection connection)
        {
            List<object> layoutTemplate = new List<object>();
            var sectionObjectList = ConnectionToSectionModelList(connection);

            // Enumerating here runs the deferred conversion once, in section order.
            foreach (var sectionModel in sectionObjectList)
            {
                layoutTemplate.Add(sectionModel);

                // Zero or negative waits add no transition entry. A section arriving at 10:05 and
                // followed by a departure at 10:12 gets one; a delayed arrival after the next
                // departure gets none.
                if (sectionModel.DestinationPointScheduledWaitingTime.TotalMinutes > 0 ||
                    sectionModel.DestinationPointEstimatedWaitingTime.TotalMinutes > 0)
                {
                    var transitionTimeModel = new TransitionTimeModel(_coreApp, sectionModel.DestinationPointScheduledWaitingTimeString, sectionModel.DestinationPointEstimatedWaitingTimeString);
                    layoutTemplate.Add(transitionTimeModel);
                }
            }

            return layoutTemplate;
        }

        /// <summary>
        /// Connectionses the with product requests to connection model.
        /// </summary>
        /// <param name="models">The models.</param>
        /// <returns></returns>
        public IEnumerable<ConnectionModel> ConnectionsWithProductRequestsToConnectionModel(
            IEnumerable<Api.VasWebApi.Models.ConnectionsWithProductRequestsResult> models)
        {
            var helper = new CommonEnquiryProductRequestHelper(_coreApp);
            var result = helper.GetConnectionModels(models);

            // order connection models by ascending departure date
            result = result.OrderBy(cm => cm.DepartureDateAndTime);

            // OrderBy is deferred, so the sort runs each time the caller enumerates the result.
            return result;
        }

        /// <summary>
        /// Stations the event to station event model.
        /// </summary>
        /// <param name="station">The station.</param>
        /// <param name="requestParams">The request parameters.</param>
        /// <param name="models">The models.</param>
        /// <returns></returns>
        public IEnumerable<StationEventModel> StationEventToStationEventModel(TravelPoint station, RequestParams requestParams, IEnumerable<StationEvent> models)
        {
            var sectionModelConfig = _coreApp.GetService<SectionModelConfig>() ?? new SectionModelConfig();
            // Each event is paired with the same station and request parameters; null models give
            // an empty list.
            return models?.Select(stationEvent => new StationEventModel(_coreApp, stationEvent, station, requestParams)) ??
                   (new List<StationEventModel>());
        }

        /// <summary>
        /// Calculate timespan.
        /// </summary>
        /// <param name="nextTime">The next time.</param>
        /// <param name="currentTime">The current time.</param>
        /// <returns></returns>
        private static TimeSpan CalculateTimespan(DateTime? nextTime, DateTime? currentTime)
        {
            // Both values must be present and not DateTime.MinValue, otherwise zero is returned.
            // The difference is not clamped, so an arrival later than the next departure gives a
            // negative span.
            if (nextTime is DateTime next && next != DateTime.MinValue && currentTime is DateTime current && current != DateTime.MinValue)
            {
                return next - current;
            }

            return new TimeSpan(0);
        }
    }
}
