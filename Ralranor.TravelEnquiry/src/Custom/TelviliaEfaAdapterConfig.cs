using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Utilities;

namespace Ralranor.TravelEnquiry.Custom
{
    //aktuell gibt es keine einstellungsmöglichketein
    public class TelviliaEfaAdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        /// <summary>
        /// TELVILIA needs no tariff rewrite. Only address and POI ids are excluded as connection
        /// endpoints.
        /// </summary>
        public TelviliaEfaAdapterConfig()
        {
            // The transformation only runs rail-replacement-bus detection on lines matching "SEV";
            // tariff data is left untouched.
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.Efa_Telvilia,

                UnsupportedFeatures = new List<SupportedFeaturesEnum>
                {
                    SupportedFeaturesEnum.SupportsAddressIdForConnection,
                    SupportedFeaturesEnum.SupportsPoiIdForConnection
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                },
                ConnectionDataTransformation =
                    (pagingCollection) =>
                        PagingCollectionHelper.IdentifySev(pagingCollection, null, new List<string> { "SEV" })

            };
        }
    }
}
