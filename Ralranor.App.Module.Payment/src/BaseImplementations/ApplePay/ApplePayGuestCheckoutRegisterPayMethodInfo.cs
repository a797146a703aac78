/*
 * Guest-checkout registration info extended with untyped Apple Pay payment data.
 */
namespace Ralranor.App.Module.Payment.BaseImplementations.ApplePay
{
    public class ApplePayGuestCheckoutRegisterPayMethodInfo : GuestCheckoutRegisterPayMethodInfo
    {
        public object PaymentData { get; set; }
    }
}
