/*
 * Extends the error texts with two kinds of provider settings: plain string key names, such as
 * those for store, order and merchant ids, and text resources for titles and messages around pay
 * methods. Of these, only RegisterPMWebViewTitle is documented as optional and may be null.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Payment.Models
{
	public class PaymentProviderTextConfiguration : PaymentProviderErrorTextConfiguration
	{

        public string PaymentInstrumentKey { get; set; }

        public string PaymethodKey { get; set; }

        public string StoreIdKey { get; set; }

        public string OrderIdKey { get; set; }

        public string MerchantIdKey { get; set; }

        /// <summary>
        /// Optional, may be null if PaymentProvider does not need an webview.
        /// </summary>
        public ITextResource RegisterPMWebViewTitle { get; set; }

        public string InfoKey { get; set; }

        public ITextResource NewPayMethod { get; set; }

        public ITextResource SecurityCheckFailed { get; set; }

        public ITextResource PaymethodBrandKey { get; set; }

        public ITextResource PayMethodExpyear { get; set; }

        public ITextResource ErrorPaymentProvider { get; set; }
    }
}
