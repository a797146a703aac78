/*
 * Guest-checkout pay-method parameters for Google Pay, holding only the amount.
 */
namespace Ralranor.App.Module.Payment.BaseImplementations.GooglePay
{
    public class GooglePayGuestCheckOutParameters : PayMethodParameters
    {
        public decimal Amount { get; set; }
    }
}
