namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Delivers the current request state and the corresponding result of a 
    /// permission request (see <see cref="IPermissionHelper.GrantPermission"/>)
    /// </summary>
    public struct GrantPermissionState
    {
        /// <summary>
        /// <c>true</c>, if the permission was granted by the
        /// invocation of <see cref="IPermissionHelper.GrantPermission"/>, else <c>false</c>.
        /// </summary>
        /// <returns><c>true</c>, if permission granted, <c>false</c> otherwise.</returns>
        public bool PermissionGranted { get; }

        /// <summary>
        /// Signaling if the tracked states have been changed forcing a call to 
        /// open the system dialog.
        /// </summary>
        /// <returns><c>true</c>, the system dialog showed up, <c>false</c> otherwise.</returns>
        public bool ShowedSystemDialog { get; }

        /// <summary>
        /// Ctor of the GrantPermissionState struct, initializing its fields
        /// </summary>
        /// <param name="permissionGranted">If set to <c>true</c> permission granted.</param>
        /// <param name="showedSystemDialog">If set to <c>true</c> showed system dialog.</param>
        public GrantPermissionState(bool permissionGranted, bool showedSystemDialog)
        {
            // Both values are fixed at construction. default(GrantPermissionState) yields false
            // for both, which reads as not granted and no system dialog shown, the same as a real
            // denial without a dialog.
            PermissionGranted = permissionGranted;
            ShowedSystemDialog = showedSystemDialog;
        }
    }
}
