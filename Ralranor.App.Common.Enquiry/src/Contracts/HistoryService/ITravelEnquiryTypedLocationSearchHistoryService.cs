using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts.HistoryService
{
    /// <summary>
    /// History of locations the user searched for. Adding a term returns the updated list, so
    /// callers can refresh their view without reloading. Delete reports through its bool whether
    /// the term was removed.
    /// </summary>
    public interface ITravelEnquiryTypedLocationSearchHistoryService
    {
        /// <summary>
        /// Adds the last search term asynchronous.
        /// </summary>
        /// <returns>The last search term asynchronous.</returns>
        /// <param name="locationToSave">Last search term asynchronous.</param>
        Task<List<TypedLocation>> AddLastSearchTermAsync(TypedLocation locationToSave);

        /// <summary>
        /// Loads the last searches from database asynchronously.
        /// </summary>
        /// <returns>A task that represents the asynchronous loading operation</returns>
        Task<List<TypedLocation>> LoadLastSearchesAsync();

        /// <summary>
        /// Starts an asynchrous operation to delete the search term from history.
        /// </summary>
        /// <returns>A task that represents the asynchronous loading operation</returns>
        /// <param name="locationToDelete">The search term to delete.</param>
        Task<bool> DeleteSearchTerm(TypedLocation locationToDelete);
    }
}
