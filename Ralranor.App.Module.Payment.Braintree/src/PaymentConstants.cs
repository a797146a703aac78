/*
 * Holds Braintree merchant settings and PayPal account settings as public static string fields in
 * one static class.
 */
namespace Ralranor.App.Module.Payment.Braintree
{
  public static class PaymentConstants
  {
    public static string BaseUriString = "https://braintree-sample-merchant.herokuapp.com/";

    #region braintree

    //from merchant
    public static string MerchantPrivacyPolicyUri = "https://www.example.com/privacy";
    public static string MerchantUserAgreementUri = "https://www.example.com/legal";
    public static string MerchantId = "YOUR_MERCHANT_ID";

    /// <summary>
    /// These are plain static fields, not const or readonly, so any code can overwrite them at
    /// runtime, and every reader sees the new value.
    /// </summary>
    public static string PrivateKey = "YOUR_PRIVATE_KEY";
    public static string PublicKey = "YOUR_PUBLIC_KEY";

    public static string MerchantName = "Merchant McMerchFace";

    #endregion

    #region PayPal

    public static string ClientId = "YOUR_PAYPAL_CLIENT_ID";
    public static string Secret = "YOUR_PAYPAL_SECRET";
    public static string BillingAgreementDescription = "Billing Agreement Test";
    #endregion
  }
}
