/*
 * Logs out by starting the SSO logout on the web API without awaiting it, then running the base
 * logout.
 */
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.VasWebApi;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Norravia.Strategy
{
    public class NorraviaLogoutStrategy : CommonLogoutStrategy
    {
        private readonly ICoreApp _coreApp;

        public NorraviaLogoutStrategy(ICoreApp coreApp, IVasWebApi webApi) : base(webApi)
        {
            _coreApp = coreApp;
        }
        
        public override async Task Logout()
        {
            // The SSO call is not awaited, so the base logout starts at once and does not depend
            // on it finishing; the app log is handed to DoNotWait.
            WebApi.LogoutSSO()
                .DoNotWait(_coreApp.AppLog);
            await base.Logout();
        }
    }
}
