/*
 * Restores the saved ticketing session from the key-value database and, after an account upgrade,
 * logs the user out through the account service.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp.Database.KeyValueEntries;

namespace Ralranor.App.Module.TicketingApp.Strategy
{
    public class CommonSessionLoader : ISessionLoader
    {
        protected IKeyValueDatabase KeyValueDatabase { get; }
        protected ICoreApp CoreApp { get; }

        public CommonSessionLoader(IKeyValueDatabase keyValueDatabase, ICoreApp coreApp)
        {
            KeyValueDatabase = keyValueDatabase;
            CoreApp = coreApp;
        }

        public virtual ISession LoadSession()
        {
            // An older-format Session stored under the key is tried first. Only if none is found
            // is the key read as a SessionDatabaseEntry.
            ISession obsoleteSession = KeyValueDatabase.GetObsoleteValue<Session>("TicketingServiceSession");

            if (obsoleteSession != null)
            {
                return obsoleteSession;
            }

            SessionDatabaseEntry sessionEntry = KeyValueDatabase.GetValue<SessionDatabaseEntry>("TicketingServiceSession");

            if (sessionEntry != null)
            {
                return sessionEntry.ToSession();
            }

            // Null means no session was saved in either format.
            return null;
        }

        public virtual void UnloadAfterAccountUpgrade()
        {
            // The account service is resolved from CoreApp on each call rather than held.
            CoreApp.GetService<IAccountService>().Logout();
        }
    }
}
