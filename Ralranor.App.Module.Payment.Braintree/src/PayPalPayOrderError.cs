namespace Ralranor.App.Module.Payment.Braintree
{
  /// <summary>
  /// Reasons why no pay order could be built; PayOrReserve maps them to texts.
  /// </summary>
  public enum PayPalPayOrderError
  {
    UnknownError,
    TokenError,
    UserCanceled,
    // Names the Android drop-in (021) uses; aliases share the value of the member they name.
    BraintreeCouldNotGetToken = TokenError, UserCancelledProcess = UserCanceled, NoPrefferedPaymentMethod = UnknownError
  }
}
