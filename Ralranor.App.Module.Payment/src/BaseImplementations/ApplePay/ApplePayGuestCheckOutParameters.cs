/*
 * Carries the amount and product list an Apple Pay guest checkout passes as pay-method parameters.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Payment.BaseImplementations.ApplePay
{
    public class ApplePayGuestCheckOutParameters : PayMethodParameters
    {
        public decimal Amount { get; set; }

        public List<GuestCheckOutProductInfo> Products { get; set; }
    }
}
