/*
 * Carries a list of pay-method types to choose from and a string-to-string dictionary of
 * provider-specific parameters. Both stay null unless assigned.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Ticketing.Contracts.GenericPayment
{
    public class CompleteRegistrationParameter
    {
        public List<PayMethodType> PaymethodTypeChoice { get; set; }
        public Dictionary<string, string> PaymentProviderSpecificParameters { get; set; }
    }
}
