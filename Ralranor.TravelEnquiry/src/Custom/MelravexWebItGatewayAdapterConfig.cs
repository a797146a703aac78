using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Custom
{
    public class MelravexWebItGatewayAdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        /// <summary>
        /// This gateway reports no unsupported features, and its connections are passed through
        /// without any change.
        /// </summary>
        public MelravexWebItGatewayAdapterConfig()
        {
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.WebItGatWay_Melravex,

                UnsupportedFeatures = new List<SupportedFeaturesEnum>
                {
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                },

                ConnectionDataTransformation =
                (pagingCollection) =>
                {
                    return pagingCollection;
                }
            };
        }
    }
}
