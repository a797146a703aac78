/*
 * Amazon Pay postpay parameters: the constructor sets the pay-method type after the base
 * constructor has run, and the class adds a device identifier.
 */
namespace Ralranor.App.Module.Payment.LogPay.Models
{
    public class LogPayAmazonPayParameters : LogpayBaseParameters
    {
        public LogPayAmazonPayParameters() : base()
        {
            PayMethodType = LogpayPaymethodType.PostpayAmazonPay;
        }

        public override string Holder { get; set; }

        public string DeviceId { get; set; }
    }
}
