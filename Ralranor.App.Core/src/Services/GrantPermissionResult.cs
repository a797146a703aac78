/*
 * Outcome of a permission request: the public constructor records an answered request with its
 * result, while NotYetRequestedResult marks a permission never asked, with Result false and
 * NotYetRequested true.
 */
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Services
{
    public class GrantPermissionResult
    {
        public GrantPermissionResult(Permission permission, bool result)
        {
            Permission = permission;
            Result = result;
            NotYetRequested = false;
        }

        /// <summary>
        /// Private so the not-yet-requested state can only be built through NotYetRequestedResult.
        /// </summary>
        private GrantPermissionResult(Permission permission)
        {
            Permission = permission;
            Result = false;
            NotYetRequested = true;
        }

        public bool NotYetRequested { get; }
        public Permission Permission { get; }
        public bool Result { get; }

        public static GrantPermissionResult NotYetRequestedResult(Permission permission)
        {
            return new GrantPermissionResult(permission);
        }
    }
}
