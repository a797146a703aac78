using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Payment
{
    /// <summary>
    /// Request object to start a new registration process for the selected paymethod
    /// </summary>
    /// <example>
    /// {
    ///  "UserData": {
    ///    "Name": "Testname1655898160",
    ///    "Surname": "Testmann",
    ///    "DateOfBirth": "01.01.1975",
    ///    "Street": "Teststraße",
    ///    "HouseNumber": "3",
    ///    "Zip": "12345",
    ///    "City": "Nirgendwo-Bim-Steinern",
    ///    "IsoCountryCode": "DE"
    ///  },
    ///  "PaymethodTypeChoice": [
    ///    "CREDIT_CARD_MERCADOPAGO"
    ///  ],
    ///  "PaymentProviderSpecificParameters": {
    ///  }
    ///}
    /// </example>
    public class StartRegistrationRequest
    {
        public string SuccessUrl { get; set; }
        public string CancelUrl { get; set; }
        public string ErrorUrl { get; set; }

        public UserData UserData { get; set; }

        /// <summary>
        /// The first matching type in this list selects the provider flow.
        /// </summary>
        public IEnumerable<PaymethodType> PaymethodTypeChoice { get; set; }

        public IDictionary<string, string> PaymentProviderSpecificParameters { get; set; }
    }
}
