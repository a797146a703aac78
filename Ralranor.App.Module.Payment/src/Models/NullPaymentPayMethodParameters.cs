/*
 * Pay-method parameters that carry only a pay-method type.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Payment.Models
{
    public class NullPaymentPayMethodParameters : PayMethodParameters
    {
        public PayMethodType Type { get; set; }
    }
}
