/*
 * Loads the stored ticketing session from the key-value store and logs out through the account
 * service after an account upgrade.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;

namespace Ralranor.App.Module.Ticketing.Strategy
{
    public class CommonSessionLoader : ISessionLoader, IDependencyResolver
    {
        protected readonly IKeyValueDatabase KeyValueDatabase;
        protected IAccountService AccountService;

        public CommonSessionLoader(IKeyValueDatabase keyValueDatabase)
        {
            KeyValueDatabase = keyValueDatabase;
        }

        /// <summary>
        /// Must run before UnloadAfterAccountUpgrade, since AccountService is only set here and is
        /// otherwise null.
        /// </summary>
        public void ResolveDependencies(IIocContainer iocContainer)
        {
            AccountService = iocContainer.Resolve<IAccountService>();
        }

        public virtual ISession LoadSession()
        {
            // Reads under a fixed key, and the stored value is read as the concrete Session type.
            Session session = KeyValueDatabase.GetValue<Session>("TicketingServiceSession");
            return session;
        }

        public virtual void UnloadAfterAccountUpgrade()
        {
            AccountService.Logout();
        }
    }
}
