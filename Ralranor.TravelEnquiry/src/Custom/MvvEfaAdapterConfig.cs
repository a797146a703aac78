/*
 * Configures the Efa_Mvv adapter: it marks UsesAnyForLocationOnly as unsupported and passes each
 * connection page through IdentifySev with the marker "SEV".
 */
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Utilities;
using System.Collections.Generic;

namespace Ralranor.TravelEnquiry.Custom
{
    public class MvvEfaAdapterConfig : IAdapterConfiguration
    {
        /// <summary>
        /// Ignored by Newtonsoft.Json, so the delegate-holding settings are not serialized.
        /// </summary>
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        public MvvEfaAdapterConfig()
        {
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.Efa_Mvv,
                UnsupportedFeatures = new List<SupportedFeaturesEnum> { SupportedFeaturesEnum.UsesAnyForLocationOnly },
                ConnectionDataTransformation = pagingCollection => pagingCollection.IdentifySev(null, new List<string>() { "SEV" })
            };
        }
    }
}
