/*
 * Contract that shows a dialog for a permission and asynchronously returns the dialog's result.
 */
using Ralranor.App.Core.Contracts;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Services
{
    public interface IPermissionDialogHandler
    {
        Task<PermissionDialogResult> PermissionDialogResultShow(Permission permission);
    }
}
