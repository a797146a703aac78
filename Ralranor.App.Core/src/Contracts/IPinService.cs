namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;
    using Ralranor.App.Core.Architecture;

    /// <summary>
    /// Service for PIN authentification
    /// </summary>
    public interface IPinService
    {
        /// <summary>
        /// Request for existing user pin and start authentication process with pin view
        /// </summary>
        /// <returns>The pin status code.</returns>
        Task<AuthenticateWithPinCodes> AuthenticateWithPinAsync();

        /// <summary>
        /// Request setup for the pin (check for an existing pin or not), show a new created pin code and saving the pin in secure area - Keychain and local db
        /// </summary>
        /// <returns>The pin code.</returns>
        /// <param name="showPermissionMessage">if set to <c>true</c> show permission message.</param>
        Task<SetupPinCodes> SetupPinCode(bool showPermissionMessage, IUITestAutomationId messageId);

        /// <summary>
        /// Request for existing user pin and control its usage state
        /// </summary>
        /// <returns>The pin used.</returns>
        Task<IsPinUsedCodes> IsPinUsed();

        /// <summary>
        /// Change pin usage state and saving in local db
        /// </summary>
        /// <returns>The pin usage state.</returns>
        /// <param name="pinShouldUsed">Pin should used.</param>
        Task<ChangePinUsageStateCodes> ChangePinUsageState(bool pinShouldUsed);

        /// <summary>
        /// Change and save the new pin in secure area and local db
        /// </summary>
        /// <returns>The pin internal.</returns>
        /// <param name="newPin">New pin.</param>
        /// <param name="forceSaving">If set to <c>true</c> force saving new pin.</param>
        Task<ChangePinInternalCodes> ChangePinInternal(string newPin, bool forceSaving, bool pinUsageState);

        /// <summary>
        /// Reset the pin in Keychain and update the pin usage state
        /// </summary>
        Task<bool> ResetPin();

        /// <summary>
        /// Gets the curret pin from the Keychain
        /// </summary>
        /// <returns>The curret pin and code.</returns>
        Task<(string, GetCurrentPinCodes)> GetCurretPin();
    }
}
