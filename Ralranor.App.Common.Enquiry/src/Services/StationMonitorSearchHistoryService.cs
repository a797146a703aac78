/*
 * Supplies departure-board search history by binding the shared typed-location history logic to
 * one fixed key, so it inherits the Id-based replacement and the capped list.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;

namespace Ralranor.App.Common.Enquiry.Services
{
    /// <summary>
    /// Departure-board search terms, kept apart from journey-planner searches by their own database
    /// key.
    /// </summary>
    public sealed class StationMonitorSearchHistoryService :
        BaseTravelEnquiryTypedLocationSearchHistoryService,
        IStationMonitorSearchHistoryService
    {
        /// <summary>
        /// Must stay different from the journey-planner search key so the two histories keep
        /// separate stored entries.
        /// </summary>
        private const string StationMonitorLastSearchesDbKey = "TravelEnquiryStationMonitorLastSearchesDbKey";

        /// <summary>
        /// The cap is forwarded unchanged to the base class; leaving it out gives 15, the same as
        /// the base default.
        /// </summary>
        public StationMonitorSearchHistoryService(IKeyValueDatabase keyValueDb, int maxSavedLastSearchedTerms = 15)
            : base(keyValueDb, StationMonitorLastSearchesDbKey, maxSavedLastSearchedTerms)
        { }
    }
}
