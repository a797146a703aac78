/*
 * Guest-checkout registration info extended with untyped Google Pay payment data.
 */
namespace Ralranor.App.Module.Payment.BaseImplementations.GooglePay
{
    public class GooglePayGuestCheckoutRegisterPayMethodInfo : GuestCheckoutRegisterPayMethodInfo
    {
        public object PaymentData { get; set; }
    }
}
