/*
 * Answers a permission request by passing it to the injected dialog handler and awaiting the
 * result that handler produces.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Services
{
    public class AskPermissionDialog : IAskPermissionDialog
    {
        public AskPermissionDialog(IPermissionDialogHandler permissionDialogHandler)
        {
            _permissionDialogHandler = permissionDialogHandler;
        }

        public async Task<PermissionDialogResult> AskPermission(Permission permission)
        {
            // The handler decides how the dialog appears; its result is returned unchanged.
            return await _permissionDialogHandler?.PermissionDialogResultShow(permission);
        }

        private readonly IPermissionDialogHandler _permissionDialogHandler;
    }
}
