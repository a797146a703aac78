/*
 * Builds the LogPay payment text settings from ticketing Text resources, with the chosen language
 * passed in. The result covers security checks, registration errors and the titles of the pay
 * methods.
 */
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Norravia.Settings
{
	public static class NorraviaLogPayConfig
	{
		public static LogPayTextConfiguration GetNorraviaLogPayTextConfig(Language language)
		{
			// The language argument is stored as given; the other fields do not depend on it.
			var textConfig = new LogPayTextConfiguration
			{
				SecurityCheckFailed = Text.SECURITY_CHECK_FAILED,
				SecurityCheckCancelled = Text.SECURITY_CHECK_FAILED,
				WebApiRegisterError = Text.LOGPAY_WEB_API_REGISTER_ERROR,
				GetCustomerNoPayMethodError = Text.LOGPAY_GETCUSTOMER_NO_PAY_METHOD_ERROR,
				UnknownError = Text.LOGPAY_UNKNOWN_ERROR,
				NoBrowserFoundError = Text.NO_SUPPORTED_BROWSER_FOUND_ERROR,
				UserCanceledError = Text.USER_CANCELED_PAYMENT_REGISTRATION,
				ConnectionLossError = Text.CONNECTION_LOSS,
				RegistrationErrorRedirect = Text.PAYMETHOD_REGISTRATION_ERROR_REDIRECT,
				TimeOutError = Text.TIMEOUT,
				CreditCardSecurityCheckTitle = Text.CREDIT_CARD_3D_SECURITY,
				PrepaidTitle = Text.PREPAID,
				SepaTitle = Text.SEPA,
				CreditCardTitle = Text.CREDIT_CARD,
				Language = language
			};

			return textConfig;
		}
	}
}
