using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Custom
{
    /// <summary>
    /// The WFT EFA backend adds a tariff whitelist but no connection transformation.
    /// </summary>
    public class WftEfaAdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        public WftEfaAdapterConfig()
        {
            // SupportedTariffs limits tariff handling to these owner ids; they are lower-case.
            CustomData = new CustomizationData {
                AdapterConfiguration = AdapterConfigurationEnum.Efa_Wft,

                UnsupportedFeatures = new List<SupportedFeaturesEnum>
                {
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                    SupportedFeaturesEnum.CanFindCityByCoord,
                    SupportedFeaturesEnum.BackResults,
                    SupportedFeaturesEnum.SupportsAddressIdForConnection,
                    SupportedFeaturesEnum.SupportsPoiIdForConnection,
                    SupportedFeaturesEnum.CanFindPoiByName,
                    SupportedFeaturesEnum.CanFindAnyByCoord,
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                },
                SupportedTariffs = new List<string>{ "vgm", "vrl", "owl", "wtb", "vph", "vws", "bralaza" }
            };
        }
    }
}
