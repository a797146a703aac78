using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Payment;


namespace Ralranor.App.Module.Payment.Braintree
{
  /// <summary>
  /// Information needed to register a paypal express guest checkout pay method after guest checkout
  /// Only possible with paypal in the Braintree provider
  /// </summary>
  public class BraintreeGuestCheckoutRegisterPayMethodInfo : GuestCheckoutRegisterPayMethodInfo
  {
    /// <summary>
    /// Braintree nonce of the external account
    /// </summary>
    public string PayMethodNonce { get; set; }

    /// <summary>
    /// Type of card
    /// </summary>
    public ChargeCardTypeEnum? Type { get; set; }
  }
}
