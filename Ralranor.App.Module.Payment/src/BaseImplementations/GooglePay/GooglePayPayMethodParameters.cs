/*
 * Google Pay pay-method parameters carrying the payer's first and last name, with no amount.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Payment.BaseImplementations.GooglePay
{
    public class GooglePayPayMethodParameters : PayMethodParameters
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }
    }
}
