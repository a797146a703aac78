/*
 * Plain data holder implementing IPayMethod: six settable strings describing a payment method,
 * with no validation or behavior of its own.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;

namespace Ralranor.App.Module.Payment
{
    public class BasePayMethod : IPayMethod
    {
        public string Holder { get; set; }
        public string Info { get; set; }
        public string CustomerId { get; set; }
        public string PaymethodId { get; set; }
        public string PaymentProviderIdentifier { get; set; }
        public string PaymentProviderInternalType { get; set; }
    }
}
