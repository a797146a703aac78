/*
 * PayPal parameters that add nothing to PayMethodParameters and set no pay-method type.
 */
namespace Ralranor.App.Module.Payment.LogPay.Models
{
    public class LogPayPayPalParameters : PayMethodParameters
    {
        public LogPayPayPalParameters() : base()
        {
            
        }
    }
}
