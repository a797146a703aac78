/*
 * Builds the text settings for LogPay payment flows: a single static method fills a
 * LogPayTextConfiguration with Text constants for each error case and payment-method title, then
 * returns it.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    /// DORDALIO LogPay Configuration.
    /// </summary>
    public static class DordalioLogPayConfigs
    {
        /// <summary>
        /// Returns text configuration.
        /// </summary>
        /// <returns>A new instance of <see cref="LogPayTextConfiguration"/> with specific parameter. </returns>
        public static LogPayTextConfiguration GetDordalioLogPayTextConfig(IAppContext app)
        {
            // Two different outcomes, a failed and a cancelled security check, both map to
            // CREDIT_CARD_SECURITY_CHECK_FAILED, so the user sees the same text for either; every
            // other field gets its own constant.
            var logPayTextProvider = new LogPayTextConfiguration
            {
                SecurityCheckFailed = Text.CREDIT_CARD_SECURITY_CHECK_FAILED,
                SecurityCheckCancelled = Text.CREDIT_CARD_SECURITY_CHECK_FAILED,
                WebApiRegisterError = Text.CREDIT_CARD_NO_REGISTRATION,
                GetCustomerNoPayMethodError = Text.CREDIT_CARD_ERROR_NO_DATA,
                UnknownError = Text.ERROR_UNKNOWN,
                NoBrowserFoundError = Text.ANDROID_NO_BROWSER_FOUND_HINT,
                UserCanceledError = Text.LOGPAY_USER_CANCELED_ERROR,
                ConnectionLossError = Text.PAYMENT_INTERRUPTED_NO_CONNECTION,
                RegistrationErrorRedirect = Text.LOGPAY_REGISTRATION_ERROR_REDIRECT,
                TimeOutError = Text.PAYMENT_NO_GATEWAY_RESPONSE,
                CreditCardSecurityCheckTitle = Text.CREDIT_CARD_TITLE_CHECK_IDENTITY,
                PrepaidTitle = Text.TEXT_PREPAID,
                SepaTitle = Text.DIRECT_DEBIT_SEPA_TITLE,
                CreditCardTitle = Text.TEXT_CREDIT_CARD,
            };

            // A new instance is created on every call, so a change one caller makes to a field
            // does not affect the object another caller received.
            return logPayTextProvider;
        }
    }
}
