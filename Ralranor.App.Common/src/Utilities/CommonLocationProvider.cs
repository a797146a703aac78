/*
 * Location provider that passes its platform provider and permission helper unchanged to
 * BaseLocationProvider and overrides only the permission-dialog decision.
 */
using Xamarin.Essentials;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Services;

namespace Ralranor.App.Common.Utilities
{
    public class CommonLocationProvider : BaseLocationProvider
    {
        public CommonLocationProvider(
            IPlatformLocationProvider platformLocationProvider, IPermissionHelper permissionHelper)
            : base(platformLocationProvider, permissionHelper) { }

        protected override bool ShowPermissionDialog()
        {
            // Returns true on every call, without checking any state or input.
            return true;
        }
    }
}
