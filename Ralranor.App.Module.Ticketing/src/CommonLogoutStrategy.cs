// project

using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.VasWebApi.Contracts;

// framework
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Module.Ticketing
{
    namespace Strategy
    {
        /// <summary>
        /// Implements ILogoutStrategy by passing the logout straight to the injected IVasWebApi.
        /// </summary>
        public class CommonLogoutStrategy : ILogoutStrategy
        {
            /// <summary>
            /// Protected so that subclasses which override Logout can still reach the same web API.
            /// </summary>
            protected readonly IVasWebApi WebApi;

            public CommonLogoutStrategy( IVasWebApi webApi )
            {
                WebApi = webApi;
            }

            /// <summary>
            /// Virtual, so subclasses can add steps; any exception from WebApi.Logout reaches the
            /// caller.
            /// </summary>
            public virtual async Task Logout()
            {
                await WebApi.Logout();
            }
        }
    }
}
