/*
 * Holds the NORRAVIA app name and the single sign-on endpoints, redirect URI and client IDs for
 * the production, test and development setups, on top of the shared common configuration. Property
 * initializers run before the constructor body, so the constructor reads the configured addresses
 * and may replace them once. After that the get-only properties cannot change.
 */
using System;
using System.Collections.Generic;

using Ralranor.App.Common.Settings;

namespace Ralranor.App.Norravia.Settings
{
	public sealed class NorraviaConfiguration : CommonConfiguration
	{
		public NorraviaConfiguration()
		{
			AppName = "NORRAVIA TicketApp";
			// SSO_SERVER_URL, when set, replaces the server of every sign-in address (e.g. a
			// server on this machine); the paths and the redirect URI stay. Unset, the configured
			// ones stay.
			var ssoServerUrl = Environment.GetEnvironmentVariable("SSO_SERVER_URL")?.TrimEnd('/');
			if (!string.IsNullOrEmpty(ssoServerUrl))
			{
				string OnServer(string url) => ssoServerUrl + new Uri(url).AbsolutePath;
				SSO_AUTH_URL_PROD = OnServer(SSO_AUTH_URL_PROD);
				SSO_REGISTRATION_URL_PROD = OnServer(SSO_REGISTRATION_URL_PROD);
				SSO_ACCOUNT_URL_PROD = OnServer(SSO_ACCOUNT_URL_PROD);
				SSO_AUTH_URL_TEST = OnServer(SSO_AUTH_URL_TEST);
				SSO_REGISTRATION_URL_TEST = OnServer(SSO_REGISTRATION_URL_TEST);
				SSO_ACCOUNT_URL_TEST = OnServer(SSO_ACCOUNT_URL_TEST);
				SSO_AUTH_URL_DEV = OnServer(SSO_AUTH_URL_DEV);
				SSO_REGISTRATION_URL_DEV = OnServer(SSO_REGISTRATION_URL_DEV);
				SSO_ACCOUNT_URL_DEV = OnServer(SSO_ACCOUNT_URL_DEV);
			}
		}

		/// <summary>
		/// Adds no values of its own and returns the base dictionary unchanged.
		/// </summary>
		protected override Dictionary<CommonConfigValues, object> OnInitialize()
		{
			return base.OnInitialize();
		}

		public string SSO_AUTH_URL_PROD { get; } = "https://sso.ticketing.example/auth/realms/norravia/protocol/openid-connect/auth";
		public string SSO_REGISTRATION_URL_PROD { get; } = "https://sso.ticketing.example/auth/realms/norravia/protocol/openid-connect/registrations";
		public string SSO_ACCOUNT_URL_PROD { get; } = "https://sso.ticketing.example/auth/realms/norravia/account";

		public string SSO_AUTH_URL_TEST { get; } = "https://sso-integration.ticketing.example/auth/realms/norravia/protocol/openid-connect/auth";
		public string SSO_REGISTRATION_URL_TEST { get; } = "https://sso-integration.ticketing.example/auth/realms/norravia/protocol/openid-connect/registrations";
		public string SSO_ACCOUNT_URL_TEST { get; } = "https://sso-integration.ticketing.example/auth/realms/norravia/account";

		public string SSO_AUTH_URL_DEV { get; } = "https://sso-integration.ticketing.example/auth/realms/norravia/protocol/openid-connect/auth";
		public string SSO_REGISTRATION_URL_DEV { get; } = "https://sso-integration.ticketing.example/auth/realms/norravia/protocol/openid-connect/registrations";
		public string SSO_ACCOUNT_URL_DEV { get; } = "https://sso-integration.ticketing.example/auth/realms/norravia/account";

		/// <summary>
		/// Not rewritten by SSO_SERVER_URL, and neither are the client IDs below.
		/// </summary>
		public string SSO_REDIRECT_URI { get; } = "https://www.ticketing.example/Tickets/Mobil";

		public string SSO_CLIENT_ID_PROD { get; } = "<SSO_CLIENT_ID_PROD>";
		public string SSO_CLIENT_ID_TEST { get; } = "<SSO_CLIENT_ID_TEST>";
		public string SSO_CLIENT_ID_DEV { get; } = "<SSO_CLIENT_ID_DEV>";

		/// <summary>
		/// Set once in the constructor; the protected setter keeps outside code from changing it.
		/// </summary>
		public override string AppName { get; protected set; }
	}
}
