/*
 * Stores user data in the key-value database and resolves the current user. Local-only card
 * numbers and the pseudonymous user sit under fixed keys. GetUserAsync reads the stored user for
 * pseudonymous sessions; otherwise it returns the session user, optionally refreshed from the
 * server.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.TicketingApp.Database.KeyValueEntries;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Module.TicketingApp.TicketingService
{
    public class UserStorage : ILocalUserStorage
    {
        private const string UserDatabaseKey = "PseudonymousUser";
        private const string LocalOnlyUserDataDatabaseKey = "LocalOnlyUserData";
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly ICoreApp _coreApp;
        /// <summary>
        /// Set by ServerUserStorage; while false, the session user is returned without any server
        /// call.
        /// </summary>
        protected bool _useServer;
        /// <summary>
        /// Starts at MinValue, so the first eligible call always fetches; it is updated only after
        /// a successful fetch.
        /// </summary>
        private DateTime _lastServerUpdateDate = DateTime.MinValue;

        

        public UserStorage(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase)
        {
            _coreApp = coreApp;
            _keyValueDatabase = keyValueDatabase;
        }

        public async Task<LocalOnlyUserData> GetLocalOnlyUserDataAsync()
        {
            var retVal = await _keyValueDatabase.GetValueAsync<LocalOnlyUserData>(LocalOnlyUserDataDatabaseKey);
            return retVal;
        }

        public async Task SetLocalOnlyUserDataAsync(LocalOnlyUserData data)
        {
            await _keyValueDatabase.SetValueAsync(LocalOnlyUserDataDatabaseKey, data);
        }

        public async Task SavePseudonymousUser(IUser user)
        {
            await _keyValueDatabase.SetValueAsync(UserDatabaseKey, UserDatabaseEntry.FromUser(user));
        }

        public async Task<IUser> GetUserAsync()
        {
            var ticketingService = _coreApp.GetService<ITicketingServiceApp>();

            if (ticketingService.Session?.IsPseudonymous ?? false)
            {
                // The older User format is read first; the newer entry is used only when no old
                // value exists.
                IUser oldUser = await _keyValueDatabase.GetObsoleteValueAsync<User>(UserDatabaseKey);
                return oldUser ?? (await _keyValueDatabase.GetValueAsync<UserDatabaseEntry>(UserDatabaseKey))?.ToUser();
            }

            var retVal = ticketingService.Session?.User;

            // Refreshes only when more than one minute has passed. With a last update at 10:00:00,
            // a call at 10:00:30 gives 09:59:30, which is earlier, so no fetch; a call at 10:01:05
            // gives 10:00:05, which is later, so it fetches.
            if (_useServer && retVal != null && DateTime.Now.AddMinutes(-1).CompareTo(_lastServerUpdateDate) > 0)
            {
                try
                {
                    var user = (await ticketingService.GetCustomer())?.Content ?? retVal;
                    _lastServerUpdateDate = DateTime.Now;
                    return user;
                }
                catch
                {
                    // Any failure returns the session user and leaves the timestamp unchanged, so
                    // the next call retries.
                    return retVal;
                }
            }

            return retVal;
        }
    }
}
