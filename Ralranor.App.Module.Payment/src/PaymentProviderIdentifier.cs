/*
 * Lists payment providers; all but PaymentProviderIso carry a Description text, which for Logpay
 * differs from the member name.
 */
using System.ComponentModel;

namespace Ralranor.App.Module.Payment
{
    public enum PaymentProviderIdentifier
    {
        [Description("Logpay Atlas V2")]
        Logpay,

        [Description("Braintree")]
        Braintree,

        [Description("Null")]
        Null,

        [Description("ApplePay")]
        ApplePay,

        [Description("Concardis")]
        Concardis,

        [Description("Crefopay")]
        Crefopay,

        [Description("GooglePay")]
        GooglePay,

        [Description("Klarna")]
        Klarna,

        [Description("VASInvoice")]
        VASInvoice,

        [Description("Telecash")]
        Telecash,
        /// <summary>
        /// Has no Description attribute; its implicit value is 10.
        /// </summary>
        PaymentProviderIso
    }
}
