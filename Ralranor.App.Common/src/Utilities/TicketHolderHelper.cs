/*
 * Stores the user's saved ticket holders in the key-value database through the shared
 * history-database base logic and converts between ticket holder menu items and stored
 * TicketHolder records. The constructor passes the fixed database key and two further settings to
 * the base class. Adding and deleting both locate records by comparing TicketHolder values with
 * ==.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Utilities
{
    public class TicketHolderHelper : BaseHistoryDatabaseLogic<TicketHolderMenuItem, TicketHolder, TicketHolder>
    {
        /// <summary>
        /// Fixed database key under which the holder list is stored.
        /// </summary>
        private const string TicketHolderHelperSavedTicketHolderDbKey = "TicketHolderHelperSavedTicketHolderDbKey";

        private readonly ICoreApp _coreApp;

        public TicketHolderHelper(ICoreApp coreApp, IKeyValueDatabase keyValueDatabse) : base(keyValueDatabse, TicketHolderHelperSavedTicketHolderDbKey, 15, false)
        {
            _coreApp = coreApp;
        }

        public override TicketHolder CreateDatabaseModel(TicketHolderMenuItem item)
        {
            return new TicketHolder(item.TicketHolder);
        }

        public override TicketHolderMenuItem CreateModelFromDataBaseModel(TicketHolder databaseModel)
        {
            return new TicketHolderMenuItem(_coreApp, databaseModel);
        }

        /// <summary>
        /// The stored and obsolete models share one type, so migration returns the record
        /// unchanged.
        /// </summary>
        public override TicketHolder CreateDataBaseModelFromObsoleteDataBaseModel(TicketHolder databaseModel)
        {
            return databaseModel;
        }

        public Task<List<TicketHolderMenuItem>> AddTicketHolder(TicketHolderMenuItem ticketHolderToSave)
        {
            // The lambda lets the base logic find a stored record equal to the holder being saved.
            return AddItem(ticketHolderToSave, (list) => list.FirstOrDefault(holder => holder == ticketHolderToSave.TicketHolder));
        }

        public Task<List<TicketHolderMenuItem>> LoadAllTicketHolderAsync()
        {
            return GetSavedItems();
        }

        public Task<bool> DeleteTicketHolder(TicketHolder ticketHolderToDelete)
        {
            return DeleteItem((model) => model == ticketHolderToDelete);
        }
    }
}
