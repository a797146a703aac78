/*
 * Credit-card parameters whose constructor sets the pay-method type to credit card once the base
 * constructor has run.
 */
namespace Ralranor.App.Module.Payment.LogPay.Models
{
    public class LogPayCreditCardExternalParameters : LogpayBaseParameters
    {
        public LogPayCreditCardExternalParameters() : base()
        {
            PayMethodType = LogpayPaymethodType.CreditCard;
        }

        public override string Holder { get; set; }
    }
}
