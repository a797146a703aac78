/*
 * Configures the Trias12_Bw adapter: connection pages go through IdentifySev with the marker
 * "SEV", and finding cities by coordinate or by name is marked as unsupported.
 */
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Custom;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Utilities;
using System.Collections.Generic;

namespace Ralranor.TravelEnquiry.Custom
{
    public class OtonTrias12AdapterConfig : IAdapterConfiguration
    {
        /// <summary>
        /// Excluded from Newtonsoft.Json serialization. It is set once in the constructor and has a
        /// private setter, so outside code can only read it.
        /// </summary>
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        public OtonTrias12AdapterConfig()
        {
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.Trias12_Bw,
                ConnectionDataTransformation = pagingCollection => pagingCollection.IdentifySev(null, new List<string>() { "SEV" }),
                UnsupportedFeatures = new List<SupportedFeaturesEnum> { SupportedFeaturesEnum.CanFindCityByCoord, SupportedFeaturesEnum.CanFindCityByName }
            };
        }
    }
}
