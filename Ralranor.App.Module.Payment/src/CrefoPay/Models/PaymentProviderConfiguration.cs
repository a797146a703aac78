/*
 * Settable string settings for a payment provider: keys and identifiers, a default purpose text,
 * and the wallet service, cancel and initiator URLs.
 */
namespace Ralranor.App.Module.Payment.CrefoPay.Models
{
    public class PaymentProviderConfiguration
    {
        public string PrivateKey { get; set; }

        public string ApiKey { get; set; }

        public string ClientId { get; set; }

        public string MerchantId { get; set; }

        public string DefaultPurpose { get; set; }

        public string WalletServiceUrl { get; set; }

        public string UrlToCancel { get; set; }

        public string UrlToInitiator { get; set; }
    }
}
