/*
 * Wraps a caller-supplied function that shows a permission dialog, letting code that depends on
 * the handler interface show it without platform knowledge.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Services
{
    public class PermissionDialogHandler : IPermissionDialogHandler
    {
        public PermissionDialogHandler(Func<Permission, Task<PermissionDialogResult>> permissionDialogAction)
        {
            _permissionDialogAction = permissionDialogAction;
        }

        public Task<PermissionDialogResult> PermissionDialogResultShow(Permission permission)
        {
            // The task is returned unawaited; its result and exceptions come from the supplied
            // function.
            return _permissionDialogAction.Invoke(permission);
        }

        private readonly Func<Permission, Task<PermissionDialogResult>> _permissionDialogAction;
    }
}
