/*
 * Marks one-time PayPal; provider registration checks this type when choosing the endpoint.
 */
using Ralranor.App.Module.VasWebApi.Models.Payment;

namespace Ralranor.App.Module.Payment.Braintree.PayMethods
{
  public class PayPalSinglePaymentPayMethodParameters : PayMethodParameters
  {
    public const string PayPalSingle = "PayPal";
  }
}
