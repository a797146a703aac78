/*
 * Holds string keys for payment-provider-specific parameter dictionaries; the success and failure
 * keys carry redirect URLs when a pay-method registration is started.
 */
namespace Ralranor.App.Module.GenericPaymentProvider
{
    public class PaymentProviderConsts
    {

        public const string SuccessfullLinkKey = "successfulRedirectLink";
        public const string FailureLinkKey = "failureRedirectLink";

        public const string RegisterPayMethodTypeKey = "paymentMethod";

        public const string HolderKey = "bname";
        public const string ExpYearKey = "expyear";
        public const string ExpMonthKey = "expmonth";
        public const string PaymentMethodBrandNameKey = "ccbrand";
        public const string RegisteredHostedDataIdKey = "hosteddataid";
        public const string BicKey = "bic";
        public const string PayMethodFirstSixDigitsCardNumbersKey = "ccbin";
    }
}
