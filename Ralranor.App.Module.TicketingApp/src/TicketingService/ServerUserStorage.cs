/*
 * User storage with server refresh turned on, so GetUserAsync refetches a logged-in user's
 * customer record from the server at most once a minute.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.TicketingApp.Contracts.User;

namespace Ralranor.App.Module.TicketingApp.TicketingService
{
    public class ServerUserStorage : UserStorage
    {
        public ServerUserStorage(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase) : base(coreApp, keyValueDatabase)
        {
            _useServer = true;
        }
    }
}
