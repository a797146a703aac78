namespace Ralranor.App.Module.Payment.Braintree
{
  /// <summary>
  /// This is what the braintree api sends us...We don't need more than the client token it seems...
  /// </summary>
  public class Token
  {
    /// <summary>
    /// Name matches the JSON field so serializers bind it without mapping.
    /// </summary>
    public string client_token { get; set; }
  }
}
