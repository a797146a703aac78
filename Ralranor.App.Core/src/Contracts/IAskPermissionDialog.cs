namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Dialog asking the user for a permission
    /// </summary>
    public interface IAskPermissionDialog
    {
        /// <summary>
        /// Asks for the given permission
        /// </summary>
        /// <param name="permission">Permission.</param>
        Task<PermissionDialogResult> AskPermission(Permission permission);
    }
}
