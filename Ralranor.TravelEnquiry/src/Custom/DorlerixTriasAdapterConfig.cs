/*
 * Configures the Trias12_Dorlerix adapter by setting only its adapter kind, with no unsupported
 * features or transformation given. The file also holds a zone-number rewrite. It pads each tariff
 * unit id under the settings' namespace key to three characters, reuses that text as the unit
 * name, and changes the connections in place.
 */
using System;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.TariffCalculator;

namespace Ralranor.TravelEnquiry.Custom
{
    public class DorlerixTriasAdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        public DorlerixTriasAdapterConfig(TravelEnquiryClientSettings settings)
        {
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.Trias12_Dorlerix,
            };
        }

        private PagingCollection<Connection> ZonenNummernTransformation(PagingCollection<Connection> coll, TravelEnquiryClientSettings Settings)
        {
            var Data = coll;

            try
            {
                // Any exception, including one from a null collection here or a missing namespace
                // key below, is caught and ends the pass, with earlier units already changed.
                foreach (var _connection in coll?.Collection)
                {
                    foreach (var _TariffInfo in _connection.TarifficationData)
                    {
                        if (_TariffInfo.TariffUnits != null)
                        {
                            foreach (var _TarifUnit in _TariffInfo.TariffUnits)
                            {
                                var richtigeZonenNummer = _TarifUnit.Id[Settings.Namespace];
                                // Example: "42" becomes "00042" and then "042". Ids longer than
                                // three characters keep only their last three.
                                var _richtigeZonenNummer = "000" + richtigeZonenNummer;

                                _TarifUnit.Id[Settings.Namespace] = _richtigeZonenNummer.Substring(_richtigeZonenNummer.Length - 3);
                                _TarifUnit.Name = _richtigeZonenNummer.Substring(_richtigeZonenNummer.Length - 3);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            return Data;
        }
    }
}
