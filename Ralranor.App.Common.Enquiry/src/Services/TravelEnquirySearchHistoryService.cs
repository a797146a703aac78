/*
 * Supplies journey-planner search history by binding the shared typed-location history logic to
 * its own fixed key.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;

namespace Ralranor.App.Common.Enquiry.Services
{
    /// <summary>
    /// Journey-planner search terms, stored under their own key apart from departure-board
    /// searches.
    /// </summary>
    public sealed class TravelEnquirySearchHistoryService :
        BaseTravelEnquiryTypedLocationSearchHistoryService, ITravelEnquirySearchHistoryService
    {
        /// <summary>
        /// Differs from the departure-board search key, so entries saved by one service are not
        /// loaded by the other.
        /// </summary>
        private const string TravelEnquiryLastSearchesDbKey = "TravelEnquiryLastSearchesDbKey";

        /// <summary>
        /// Passes the optional cap straight through; with no argument the cap is 15 search terms.
        /// </summary>
        public TravelEnquirySearchHistoryService(IKeyValueDatabase keyValueDb, int maxSavedLastSearchedTerms = 15)
            : base(keyValueDb, TravelEnquiryLastSearchesDbKey, maxSavedLastSearchedTerms)
        { }
    }
}
