/*
 * Implements IPermissionHelper as a thin adapter. Each of its three methods passes the call
 * straight to the injected platform-specific helper, with no logic of its own.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Services;

namespace Ralranor.App.Common.Utilities
{
    public class CommonPermissionHelper : BasePermissionHelper, IPermissionHelper
    {
        private readonly IPlatformPermissionHelper _platformSpecificPermissionHelper;
        public CommonPermissionHelper(IPlatformPermissionHelper platformSpecificPermissionHelper)
        {
            _platformSpecificPermissionHelper = platformSpecificPermissionHelper;
        }

        public void DenyPermission(Permission permission)
        {
            _platformSpecificPermissionHelper.DenyPermission(permission);
        }

        /// <summary>
        /// The default request state is passed through unchanged. The platform helper's task is
        /// returned directly, without awaiting it here.
        /// </summary>
        public Task<GrantPermissionState> GrantPermission(Permission permission, RequestState requestState = RequestState.RestoreOsPermissionSettings)
        {
            return _platformSpecificPermissionHelper.GrantPermission(permission, requestState);
        }

        public bool IsRequestablePermission(Permission permission)
        {
            return _platformSpecificPermissionHelper.IsRequestablePermission(permission);
        }
    }
}
