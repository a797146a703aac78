// Stand-in for the outside single-sign-on server: its sign-in, registration and account pages, which approve by themselves and redirect with a one-time code.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace VasServer
{
    internal sealed partial class Api
    {
        /// <summary>
        /// The e-mail of the stand-in's one default account, signed in when a page is asked without
        /// a login hint (created at first use).
        /// </summary>
        public const string DefaultSsoEmail = "traveller@example.com";

        /// <summary>
        /// The account the pages approve when asked without a login hint, as if the user typed it
        /// into them: the environment variable SSO_ACCOUNT (an e-mail); null when it is unset.
        /// </summary>
        private static string SsoAccount => Environment.GetEnvironmentVariable("SSO_ACCOUNT")?.Trim() is { Length: > 0 } typed ? typed : null;

        /// <summary>
        /// One-time codes the pages handed out, with the login name each signs in.
        /// </summary>
        public Dictionary<string, string> SsoCodes { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The pages under /auth/realms/{realm}/: the sign-in (openid-connect/auth) and registration
        /// (openid-connect/registrations) pages send the user back to redirect_uri, the account page
        /// to referrer_uri; each with a one-time code and the request's state.
        /// </summary>
        public void MapSingleSignOn(WebApplication app)
        {
            app.MapGet("/auth/realms/{realm}/protocol/openid-connect/auth", (HttpRequest request) => SsoApprove(request, "redirect_uri"));
            app.MapGet("/auth/realms/{realm}/protocol/openid-connect/registrations", (HttpRequest request) => SsoApprove(request, "redirect_uri"));
            app.MapGet("/auth/realms/{realm}/account", (HttpRequest request) => SsoApprove(request, "referrer_uri"));
        }

        /// <summary>
        /// There is no page to type into, so the stand-in approves at once: the account named by
        /// login_hint, else by SSO_ACCOUNT, else the default account; registered if it doesn't hold
        /// it yet.
        /// </summary>
        private IResult SsoApprove(HttpRequest request, string returnParameter)
        {
            if (!Uri.TryCreate(request.Query[returnParameter], UriKind.Absolute, out var back))
            {
                return Results.BadRequest($"{returnParameter} is missing.");
            }

            var hint = request.Query["login_hint"].ToString().Trim();
            string code;
            lock (this)
            {
                var email = hint.Length > 0 ? hint : SsoAccount ?? DefaultSsoEmail;
                if (!Accounts.TryGetValue(email, out var account))
                {
                    // A new e-mail is registered with a name taken from it ("jane.doe@…": Jane
                    // Doe); a hinted one must be confirmed before its code signs in.
                    var names = string.Equals(email, DefaultSsoEmail, StringComparison.OrdinalIgnoreCase) ? new[] { "Alex", "Traveller" }
                        : email.Split('@')[0].Split('.', '_', '-').Where(n => n.Length > 0).Select(n => char.ToUpperInvariant(n[0]) + n.Substring(1)).ToArray();
                    account = NewAccount(email, null, email, names.FirstOrDefault(), names.Length > 1 ? string.Join(" ", names.Skip(1)) : null, null, null, null);
                    account.Unconfirmed = hint.Length > 0;
                }

                code = Guid.NewGuid().ToString("N");
                SsoCodes[code] = account.LoginName;
            }

            var query = $"code={Uri.EscapeDataString(code)}&state={Uri.EscapeDataString(request.Query["state"].ToString())}";
            return Results.Redirect(back.AbsoluteUri + (string.IsNullOrEmpty(back.Query) ? "?" : "&") + query);
        }
    }
}
