/*
 * Sets up parameters for the LogPay Mno pay-method type. The constructor presets PayMethodType,
 * and the class adds a mobile phone number and a plain Holder.
 */
using Ralranor.App.Module.VasWebApi.Models.LogPay;

namespace Ralranor.App.Module.Payment.LogPay
{
    public class LogpayMnoParameters : LogpayBaseParameters
    {
        public LogpayMnoParameters()
        {
            PayMethodType = LogpayPaymethodType.Mno;
        }

        public string MobilePhoneNumber { get; set; }
        public override string Holder { get; set; }
    }
}
