/*
 * Fixed strings for a Google Pay PAYMENT_GATEWAY tokenization specification: parameter names and
 * the logpay gateway value.
 */
namespace Ralranor.App.Module.Payment.GooglePay
{
    public static class GooglePayConstants
    {
        public const string Gateway = "gateway";
        public const string GatewayLogpay = "logpay";
        public const string GatewayMerchantId = "gatewayMerchantId";
        public const string TokenizationDataType = "PAYMENT_GATEWAY";
    }
}
