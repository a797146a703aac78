using System.Threading.Tasks;
using Ralranor.App.Common.Services;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Dordalio.Settings;

namespace Ralranor.App.Dordalio.Services
{
    public class DordalioAccountService : AccountService
    {
        /// <summary>
        /// The journey service sign-out is started but not awaited, so the base logout can finish
        /// before it does.
        /// </summary>
        public override async Task Logout()
        {
            if (CoreApp.Resolve<IFeatureFlags>() is DordalioFeatureFlags featureFlags
                && featureFlags.HasCiboNrw)
            {
               CoreApp.Current.UIThreadInvoker.RunOnUIThreadAsync(async () =>
               {
                   await CoreApp.Resolve<DordalioCiboLoginService>()?.DoLogout<string>();
               });
            }
            
            await base.Logout();
        }
    }
}
