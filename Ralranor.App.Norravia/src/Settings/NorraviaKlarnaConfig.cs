/*
 * Builds the Klarna payment settings, pairing error and title texts from the ticketing Text
 * resources with a fixed authorization key name and two redirect addresses.
 */
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Norravia.Settings
{
	public class NorraviaKlarnaConfig
	{
		public static KlarnaConfiguration GetNorraviaKlarnaTextConfig()
		{
			// A new object is built on each call, so callers never share or change one instance.
			var textConfig = new KlarnaConfiguration
			{
				WebApiRegisterError = Text.HTTP_REQUEST_EXCEPTION_REGISTRATION_ERROR,
				UnknownError = Text.ALERT_UNKNOWN_ERROR,
				NoBrowserFoundError = Text.NO_SUPPORTED_BROWSER_FOUND_ERROR,
				ConnectionLossError = Text.CONNECTION_LOSS,
				TimeOutError = Text.TIMEOUT,
				InvalidPaymethod = Text.LOGPAY_GETCUSTOMER_NO_PAY_METHOD_ERROR,
				AuthorizationKey = "authorizationToken",
				RedirectSuccessUrl = "https://appredirectsuccess.example",
				RedirectErrorUrl = "https://appredirecterror.example",
				RegisterPayMethodWebViewTitle = Text.REGISTERPAYMETHODVIEWMODEL_TITLE
			};

			return textConfig;
		}
	}
}
