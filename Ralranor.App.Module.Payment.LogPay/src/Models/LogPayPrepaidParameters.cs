/*
 * Prepaid parameters whose constructor sets the pay-method type to prepaid after the base
 * constructor runs.
 */
namespace Ralranor.App.Module.Payment.LogPay.Models
{
    public class LogPayPrepaidParameters : LogpayBaseParameters
    {
        public LogPayPrepaidParameters() : base()
        {
            PayMethodType = LogpayPaymethodType.Prepaid;
        }

        public override string Holder { get; set; }
    }
}
