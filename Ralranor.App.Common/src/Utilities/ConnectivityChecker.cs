/*
 * Short-circuits the base connectivity check. It reports InternetDown at once when the device
 * reports no network access, and otherwise defers to the base class check, which was built with
 * the web API.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.Services.Interfaces;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Utilities
{
    public class ConnectivityChecker : PlatformIndependentConnectivityChecker
    {
        private readonly IConnectivity _connectivity;

        public ConnectivityChecker(IVasWebApi webApi, IConnectivity connectivity) :
            base(webApi)
        {
            _connectivity = connectivity;
        }

        /// <summary>
        /// When offline, the method returns an already completed task, and the base check is not
        /// started.
        /// </summary>
        public override Task<ConnectivityError> CheckConnectionAsync()
        {
            var networkAccess = _connectivity.NetworkAccess;

            return !networkAccess.HasFlag(Xamarin.Essentials.NetworkAccess.None)
                       ? base.CheckConnectionAsync()
                       : Task.FromResult(ConnectivityError.InternetDown);
        }
    }
}
