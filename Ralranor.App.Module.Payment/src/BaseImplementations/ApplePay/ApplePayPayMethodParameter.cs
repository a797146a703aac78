/*
 * Apple Pay pay-method parameters carrying the payer's first and last name, plus a public string
 * constant.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Payment.BaseImplementations.ApplePay
{
    public class ApplePayPayMethodParameter : PayMethodParameters
    {
        public const string ApplePay = "ApplePay - ";

        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
