/*
 * Sets up parameters for LogPay SEPA registration. The constructor presets PayMethodType to Sepa,
 * and the class adds DeviceId and a plain Holder to the shared data.
 */
using Ralranor.App.Module.VasWebApi.Models.LogPay;

namespace Ralranor.App.Module.Payment.LogPay
{
    public class LogPaySepaExternalParameters : LogpayBaseParameters
    {
        public LogPaySepaExternalParameters()
        {
            PayMethodType = LogpayPaymethodType.Sepa;
        }
        public string DeviceId { get; set; }
        public override string Holder { get; set; }
    }
}
