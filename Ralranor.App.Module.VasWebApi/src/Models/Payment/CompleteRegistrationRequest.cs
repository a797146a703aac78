/*
 * Carries the chosen pay method types and free-form provider-specific key and value parameters.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Payment
{
    public class CompleteRegistrationRequest
    {
        public IEnumerable<PaymethodType> PaymethodTypeChoice { get; set; }

        public IDictionary<string, string> PaymentProviderSpecificParameters { get; set; }
    }
}
