namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Permission helper.
    /// </summary>
    public interface IPermissionHelper
    {
        /// <summary>
        /// Denies the permission.
        /// </summary>
        void DenyPermission(Permission permission);

        /// <summary>
        /// Grants the permission.
        /// </summary>
        /// <returns>The permission.</returns>
        /// <param name="permission">Permission.</param>
        /// <param name="requestState">RequestState.</param>
        Task<GrantPermissionState> GrantPermission(Permission permission, RequestState requestState = RequestState.Implicit);

        /// <summary>
        /// Determines if the app system provides a (changeable) way to request such a permission
        /// </summary>
        /// <returns>true if variable in the app system</returns>
        /// <param name="permission">Permission.</param>
        bool IsRequestablePermission(Permission permission);
    }
}
