using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.Contracts.HistoryService
{
    /// <summary>
    /// Keeps a most recent first history capped at a fixed size. Adding an item places it at the
    /// top and trims the oldest entries, and the returned list is the history after that change.
    /// </summary>
    public interface ITravelEnquiryHistoryService<TItem>
        where TItem : class
    {
        /// <summary>
        /// Starts an asynchrous operation to set the item at the top and limit the number to historySize.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <param name="connectionHistoryEntryToSave">The item to save.</param>
        Task<List<TItem>> AddToHistoryAsync(TItem connectionHistoryEntryToSave);

        /// <summary>
        /// Starts an asynchrous operation to load the items from the database.
        /// </summary>
        /// <returns>A task that represents the asynchronous loading operation</returns>
        Task<List<TItem>> LoadHistoryAsync();

        /// <summary>
        /// Starts an asynchrous operation to delete the item from history.
        /// </summary>
        /// <returns>A task that represents the asynchronous loading operation</returns>
        /// <param name="locationToDelete">The item to delete</param>
        Task<bool> DeleteHistoryEntry(TItem locationToDelete);
    }
}
