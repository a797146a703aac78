namespace Ralranor.App.Module.Payment.Braintree
{
  /// <summary>
  /// Reasons why no pay order could be built; PayOrReserve maps them to texts.
  /// </summary>
  public enum PayPalPayOrderError
  {
    UnknownError,
    TokenError,
    UserCanceled
  }
}
