using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// This object contains the exact parameters which were passed in the request.
    /// If provided, the service provider returns this information incl. tariff information.
    /// For a given journey, the reference can be used to request optional services 
    /// like e.g. Booking or handicap compensation fares.
    /// </summary>
    public class ConnectionRef
    {
        [JsonConstructor]
        public ConnectionRef(RequestParams parameters, string referenceData, 
                                                List<ConnectionAbstract> @abstract, string adapterIdentifier)
        {
            Parameters = parameters;
            ReferenceData = referenceData;
            Abstract = @abstract;
            AdapterIdentifier = adapterIdentifier;
        }

        [JsonProperty]
        public RequestParams Parameters { get; }

        [JsonProperty]
        public string ReferenceData { get; }

        [JsonProperty]
        public List<ConnectionAbstract> Abstract { get; }

        [JsonProperty]
        public string AdapterIdentifier { get; }
    }
}
