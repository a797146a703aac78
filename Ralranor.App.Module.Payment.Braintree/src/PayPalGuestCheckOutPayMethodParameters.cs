using Ralranor.App.Module.VasWebApi.Models.Payment;


namespace Ralranor.App.Module.Payment.Braintree
{
  /// <summary>
  /// Parameters used to transfer data from the "click paypal" button to the braintree webform
  /// </summary>
  public class PayPalGuestCheckOutPayMethodParameters : PayPalFuturePaymentPayMethodParameters
  {
  }
}
