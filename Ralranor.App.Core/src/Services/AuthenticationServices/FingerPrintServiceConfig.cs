/*
 * Holds what a fingerprint service reads: a user-mail callback and the database key for per-user
 * entries, both fixed at construction, plus settable texts for the system prompt and activation
 * alert.
 */
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
    public class FingerPrintServiceConfig
    {
        public FingerPrintServiceConfig(Func<Task<string>> getUserMail, string authenticationSettingsDbkey)
        {
            GetUserMail = getUserMail;
            AuthenticationSettingsDbkey = authenticationSettingsDbkey;
        }

        /// <summary>
        /// When this is null, IsFingerPrintUsed returns Error; a null mail from it makes the
        /// lookups return Failed.
        /// </summary>
        public Func<Task<string>> GetUserMail { get; }
        public string AuthenticationSettingsDbkey { get; }
        public string FingerprintReasonText { get; set; }
        public string FingerprintAuthenticationButtonTitle { get; set; }
        public string FingerprintAlertHeader { get; set; }
        public string FingerprintAlertMessage { get; set; }
        public string FingerprintAlertYesButton { get; set; }
        public string FingerprintAlertNoButton { get; set; }
        public string FallbackText { get; set; }
        public string CancelButton { get; set; }
        public string AuthenticateToContinueText { get; set; }
    }
}
