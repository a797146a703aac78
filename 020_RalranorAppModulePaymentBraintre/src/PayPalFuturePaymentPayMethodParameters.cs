using Ralranor.App.Module.VasWebApi.Models.Payment;

namespace Ralranor.App.Module.Payment.Braintree
{
  public class PayPalFuturePaymentPayMethodParameters : PayMethodParameters
  {
    /// <summary>
    /// Label prefix for PayPal Express pay methods.
    /// </summary>
    public const string PayPalExpress = "PayPal Express - ";
  }
}
