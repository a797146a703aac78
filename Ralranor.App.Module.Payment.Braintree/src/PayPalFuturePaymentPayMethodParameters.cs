using Ralranor.App.Module.VasWebApi.Models.Payment;

namespace Ralranor.App.Module.Payment.Braintree
{
  public class PayPalFuturePaymentPayMethodParameters : PayMethodParameters
  {
    /// <summary>
    /// Label prefix for PayPal Express pay methods.
    /// </summary>
    public const string PayPalExpress = "PayPal Express - ";

    /// <summary>
    /// The platform's view to start PayPal from, or a ready result "firstname,lastname,email,nonce".
    /// </summary>
    public object PlatformView { get; set; }
  }
}
