using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.TicketingApp;

namespace Ralranor.App.Common.Tickets.TicketHistory
{
    /// <summary>
    /// Writes the ticket history and notifies listeners as the data source goes through its update.
    /// </summary>
    public interface ITicketHistoryUpdater
    {
        /// <summary>
        /// Saves the list of history ticket items in the internal database.
        /// </summary>
        /// <param name="walletItems">The ticket history list.</param>
        /// <param name="cancellationToken">Allows to cancel the update, but still displays cached items.</param>
        Task UpdateTicketHistoryList(IEnumerable<WalletItem> walletItems, CancellationToken cancellationToken);

        /// <summary>
        /// Additional filter that is invoked after ticket list was shown to user.
        /// Default behaviour is not to add any additional items. 
        /// </summary>
        Func<IDictionary<DateTime, IList<TicketHistoryModel>>, CancellationToken, Task<IDictionary<DateTime, IList<TicketHistoryModel>>>>
            AdditionalFilterFunc { get; set; }

        /// <summary>
        /// Func that returns the grouped items of the converted wallet model according to specified zone.
        /// An empty zone should map to a unique group item.
        /// </summary>
        Func<string, TicketHistoryGroupHeaderItem> GetGroupedHeaderItemFunc { get; set; }

        /// <summary>
        /// Handler invoked when the update of datasource starts.
        /// </summary>
        event EventHandler UpdateDatasourceStarted;

        /// <summary>
        /// Handler invoked when the datasource has been updated.
        /// </summary>
        event EventHandler<List<MenuItem>> UpdateDatasource;

        /// <summary>
        /// Handler invoked when the datasource update is completed.
        /// </summary>
        event EventHandler UpdateDatasourceCompleted;

        /// <summary>
        /// Filters the datasource.
        /// This method is used to enrich the history with additional information. For example adding dummy entries to validate the entry deletion handling.
        /// </summary>
        Task FilterDatasource(CancellationToken ct);

        /// <summary>
        /// Cancels all operations and closes the service bus client.
        /// </summary>
        void CancelAll();

        /// <summary>
        /// Loads the wallet items via service bus and return the result.
        /// </summary>
        /// <returns>The updated items together with a result, specifiying whether the load was successfull, or if an error occured.</returns>
        Task<(WalletUpdateError errorType, string errorMessage)> LoadWalletItems();
    }
}
