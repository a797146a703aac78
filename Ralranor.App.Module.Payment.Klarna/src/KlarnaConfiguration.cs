/*
 * Holds Klarna settings (an authorization key, success and error redirect URLs, and a web view
 * title) alongside the inherited error texts.
 */
using Ralranor.App.Module.Payment.Models;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Payment.Klarna
{
    public class KlarnaConfiguration : PaymentProviderErrorTextConfiguration
    {
        public string AuthorizationKey { get; set; }
        public string RedirectSuccessUrl { get; set; }
        public string RedirectErrorUrl { get; set; }

        public ITextResource RegisterPayMethodWebViewTitle { get; set; }
    }
}
