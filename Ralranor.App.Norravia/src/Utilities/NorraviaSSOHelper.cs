/*
 * Builds the single sign-on URLs the app opens for login, registration and password change, and
 * extracts the authorization code from the redirect that comes back. Each URL joins an
 * environment-specific base address and client id with a fixed set of query parameters; the
 * address and id are picked from the configuration by the background system type. Both outgoing
 * state values begin with "TicketAppSSO". FindCodeForLoginRedirect accepts a redirect only when
 * its state has that prefix, which ties a returned code to a request started here.
 */
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.VasWebApi.WebApi;
using System;
using System.Collections.Specialized;
using HttpUrlTools = Ralranor.App.Module.Payment.HttpUrlTools;

namespace Ralranor.App.Norravia.Utilities
{
    public struct NorraviaSSOHelper
    {
        public static Uri SSOAuthUrl(NorraviaConfiguration configuration, BackgroundSystemType backgroundSystemType, string loginHint = null)
        {
            // Asks for an authorization code returned in the redirect's query string, with openid
            // and offline_access scopes. A null login hint is sent as an empty value, so the key
            // is always present.
            var queryParams = new NameValueCollection
            {
                { "client_id", SSOClientIdForBackgroundSystemType(configuration, backgroundSystemType)},
                { "redirect_uri", configuration.SSO_REDIRECT_URI },
                { "response_type", "code" },
                { "scope", "openid offline_access" },
                { "state", "TicketAppSSO" },
                { "response_mode", "query" },
                { "login_hint", loginHint ?? ""}
            };

            // The query string is appended directly to the configured base URL; nothing here adds
            // or checks a separator between them.
            return new Uri(SSOAuthUrlForBackgroundSystemType(configuration, backgroundSystemType) + queryParams.ToQueryString());
        }

        public static Uri SSORegistrationUrl(NorraviaConfiguration configuration, BackgroundSystemType backgroundSystemType, string loginHint = null)
        {
            // Same parameters as SSOAuthUrl; only the base address differs, taken from the
            // registration settings.
            var queryParams = new NameValueCollection
            {
                { "client_id", SSOClientIdForBackgroundSystemType(configuration, backgroundSystemType)},
                { "redirect_uri", configuration.SSO_REDIRECT_URI },
                { "response_type", "code" },
                { "scope", "openid offline_access" },
                { "state", "TicketAppSSO" },
                { "response_mode", "query" },
                { "login_hint", loginHint ?? ""}
            };

            return new Uri(SSORegistrationUrlForBackgroundSystemType(configuration, backgroundSystemType) + queryParams.ToQueryString());
        }

        public static Uri SSOAccountURLForPasswordChange(NorraviaConfiguration configuration, BackgroundSystemType backgroundSystemType, string loginHint = null)
        {
            // Sends the client id and redirect URI as referrer and referrer_uri rather than
            // client_id and redirect_uri. It uses its own state value, which still passes the
            // prefix check in IsValidSSOState.
            var queryParams = new NameValueCollection
            {
                { "referrer", SSOClientIdForBackgroundSystemType(configuration, backgroundSystemType)},
                { "referrer_uri", configuration.SSO_REDIRECT_URI },
                { "state", "TicketAppSSO_Change_Password" },
                { "login_hint", loginHint ?? ""}
            };

            return new Uri(SSOAccountUrlForBackgroundSystemType(configuration, backgroundSystemType) + queryParams.ToQueryString());
        }

        private static bool IsValidSSOState(string state)
        {
            return !string.IsNullOrEmpty(state) && state.StartsWith("TicketAppSSO"); //The response can either have the value "TicketAppSSO" (See query "SSOAuthUrl") or "TicketAppSSO_Change_Password" (See query "SSOAccountURLForPasswordChange")
        }

        public static string FindCodeForLoginRedirect(Uri redirectResultUri)
        {
            // A null URI, a missing state and a state without the "TicketAppSSO" prefix all give
            // null.
            if (redirectResultUri == null)
            {
                return null;
            }

            var query = HttpUrlTools.ParseQueryString(redirectResultUri.Query); //The state is stored e.g as "state=TicketAppSSO"
            string code = query.Get("code");

            bool isValidState = false; //The response can either have the value "TicketAppSSO" (See query "SSOAuthUrl") or "TicketAppSSO_Change_Password" (See query "SSOAccountURLForPasswordChange")

            string state = query.Get("state");
            if (state != null)
            {
                isValidState = IsValidSSOState(state);
            }

            if (!isValidState)
            {
                return null;
            }

            return code;
        }

        private static string SSOAuthUrlForBackgroundSystemType(NorraviaConfiguration configuration, BackgroundSystemType backgroundSystemType)
        {
            // None, DevSystem and any unlisted value all fall back to the development settings.
            // The other three selectors follow the same mapping, so a new environment has to be
            // added to all four.
            switch (backgroundSystemType)
            {
                case BackgroundSystemType.None:
                case BackgroundSystemType.DevSystem:
                default:
                    return configuration.SSO_AUTH_URL_DEV;
                case BackgroundSystemType.TestSystem:
                    return configuration.SSO_AUTH_URL_TEST;
                case BackgroundSystemType.ProdSystem:
                    return configuration.SSO_AUTH_URL_PROD;
            }
        }

        private static string SSOAccountUrlForBackgroundSystemType(NorraviaConfiguration configuration, BackgroundSystemType backgroundSystemType)
        {
            switch (backgroundSystemType)
            {
                case BackgroundSystemType.None:
                case BackgroundSystemType.DevSystem:
                default:
                    return configuration.SSO_ACCOUNT_URL_DEV;
                case BackgroundSystemType.TestSystem:
                    return configuration.SSO_ACCOUNT_URL_TEST;
                case BackgroundSystemType.ProdSystem:
                    return configuration.SSO_ACCOUNT_URL_PROD;
            }
        }

        private static string SSOClientIdForBackgroundSystemType(NorraviaConfiguration configuration, BackgroundSystemType backgroundSystemType)
        {
            switch (backgroundSystemType)
            {
                case BackgroundSystemType.None:
                case BackgroundSystemType.DevSystem:
                default:
                    return configuration.SSO_CLIENT_ID_DEV;
                case BackgroundSystemType.TestSystem:
                    return configuration.SSO_CLIENT_ID_TEST;
                case BackgroundSystemType.ProdSystem:
                    return configuration.SSO_CLIENT_ID_PROD;
            }
        }

        private static string SSORegistrationUrlForBackgroundSystemType(NorraviaConfiguration configuration, BackgroundSystemType backgroundSystemType)
        {
            switch (backgroundSystemType)
            {
                case BackgroundSystemType.None:
                case BackgroundSystemType.DevSystem:
                default:
                    return configuration.SSO_REGISTRATION_URL_DEV;
                case BackgroundSystemType.TestSystem:
                    return configuration.SSO_REGISTRATION_URL_TEST;
                case BackgroundSystemType.ProdSystem:
                    return configuration.SSO_REGISTRATION_URL_PROD;
            }
        }
    }
}
