using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Custom
{
    /// <summary>
    /// No ConnectionDataTransformation is set here, so connections from this backend are not
    /// post-processed by this configuration.
    /// </summary>
    public class MelravexEfaAdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        public MelravexEfaAdapterConfig()
        {
            // City, POI-by-name and coordinate lookups, backward paging, and address or POI ids as
            // endpoints are reported as unavailable for this backend.
            CustomData = new CustomizationData {
                AdapterConfiguration = AdapterConfigurationEnum.Efa_Melravex,

                UnsupportedFeatures = new List<SupportedFeaturesEnum>
                {
                    SupportedFeaturesEnum.CanFindCityByName,
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                    SupportedFeaturesEnum.CanFindCityByCoord,
                    SupportedFeaturesEnum.BackResults,
                    SupportedFeaturesEnum.SupportsAddressIdForConnection,
                    SupportedFeaturesEnum.SupportsPoiIdForConnection,
                    SupportedFeaturesEnum.CanFindPoiByName,
                    SupportedFeaturesEnum.CanFindAnyByCoord,
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                }
            };

        }
    }
}
