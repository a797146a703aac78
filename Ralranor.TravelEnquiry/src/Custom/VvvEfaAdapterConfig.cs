using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Utilities;

namespace Ralranor.TravelEnquiry.Custom
{
    //aktuell gibt es keine einstellungsmöglichketein
    public class VvvEfaAdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        /// <summary>
        /// VVV has no tariff rewrite. Only rail-replacement-bus detection runs on the results.
        /// </summary>
        public VvvEfaAdapterConfig()
        {
            // Coordinate lookup of any type, address or POI ids as endpoints, and paging by
            // reference are reported as unsupported.
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.Efa_Vvv,

                UnsupportedFeatures = new List<SupportedFeaturesEnum>
                {
                    SupportedFeaturesEnum.CanFindAnyByCoord,
                    SupportedFeaturesEnum.SupportsAddressIdForConnection,
                    SupportedFeaturesEnum.SupportsPoiIdForConnection,
                    SupportedFeaturesEnum.NextResultsByReference,
                    SupportedFeaturesEnum.PreviousResultsByReference
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                },
                ConnectionDataTransformation =
                    (pagingCollection) =>
                        PagingCollectionHelper.IdentifySev(pagingCollection, null, new List<string> { "SEV" })

            };
        }
    }
}
