namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;
    using Ralranor.App.Core.Architecture;

    /// <summary>
    /// Interface for OS Fingerprint Services (i.e. TouchId and FaceId)
    /// </summary>
    public interface IFingerprintService
    {
        /// <summary>
        /// Display and control authentication process from user
        /// </summary>
        /// <returns>fingerprint status code</returns>
        /// <param name="forceAuthentication">in case: turn off usage state --> give authentication after turn on usage</param>
        Task<FingerPrintControlCodes> AuthenticateWithFingerprintAsync(bool forceAuthentication = false);

        /// <summary>
        /// Check if touch id is enabled or used by user 
        /// </summary>
        /// <returns>fingerprint status code</returns>
        Task<FingerPrintControlCodes> IsFingerPrintUsed();


        /// <summary>
        /// Display and control setup process for fingerprint authentication
        /// </summary>
        /// <returns>fingerprint status code</returns>
        /// <param name="showPermissionMessage">if set to <c>true</c> show permission message.</param>
        Task<FingerPrintControlCodes> SetupFingerprintAsync(bool showPermissionMessage, IUITestAutomationId messageId);

        /// <summary>
        /// Change used state of fingerprint authentication
        /// </summary>
        /// <returns>The user fingerprint usage state.</returns>
        /// <param name="fingerprintShouldUsed">turn off or on fingerprint</param>
        /// <param name="withAuthentication">if set to <c>true</c> with authentication.</param>
        Task<FingerPrintControlCodes> ChangeFingerprintUsageState(bool fingerprintShouldUsed, bool withAuthentication = true);

        /// <summary>
        /// Check Fingerprint availability on the device
        /// </summary> 
        /// <returns>bool</returns>
        Task<bool> CheckFingerprintCompatibility();
    }
}
