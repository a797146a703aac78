/*
 * Carries the outcome of setting up a PIN and a fingerprint together: one code for each, plus
 * optional error text for each, all fixed at construction.
 */
namespace Ralranor.App.Core.Services.AuthenticationServices
{
    public class AccessControlResult
    {
        public AccessControlResult(AccessControlCode pinResult, AccessControlCode fingerprintResult, string pinError = null, string fingerprintError = null)
        {
            PinSetupResult = pinResult;
            FingerprintSetupResult = fingerprintResult;
            // Omitted error arguments default to null.
            PinError = pinError;
            FingerprintError = fingerprintError;
        }

        public AccessControlCode PinSetupResult { get; }
        public AccessControlCode FingerprintSetupResult { get; }
        public string PinError { get; }
        public string FingerprintError { get; }
    }
}
