/*
 * Configures the Efa_Dorlerix adapter. It marks several lookup and connection features as
 * unsupported and installs a connection transformation that rewrites tariff zone numbers. For each
 * tariff unit on each connection, the id stored under the client settings' namespace key is
 * left-padded with zeros and cut to its last three characters, and the same text becomes the
 * unit's name. The lambda captures the constructor's settings, so later calls use the namespace
 * given at construction.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Custom
{
    public class DorlerixEfaAdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        public DorlerixEfaAdapterConfig(TravelEnquiryClientSettings settings)
        {
            CustomData = new CustomizationData {
                AdapterConfiguration = AdapterConfigurationEnum.Efa_Dorlerix,

                UnsupportedFeatures = new List<SupportedFeaturesEnum>
                {
                    SupportedFeaturesEnum.CanFindCityByCoord,
                    SupportedFeaturesEnum.CanFindCityByName,
                    SupportedFeaturesEnum.CanFindPoiByCoord,
                    SupportedFeaturesEnum.SupportsAddressIdForConnection, // Weil EFA einen ungültigen Id (QueryID) zurückgibt.
                    SupportedFeaturesEnum.SupportsPoiIdForConnection, // Weil EFA einen ungültigen Id (QueryID) zurückgibt.
                    SupportedFeaturesEnum.IntermediateStops
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                },

                ConnectionDataTransformation =
                (pagingCollection) =>
                {
                    return ZonenNummernTransformation(pagingCollection, settings);
                }
            };
        }

        private PagingCollection<Connection> ZonenNummernTransformation(PagingCollection<Connection> coll, TravelEnquiryClientSettings Settings)
        {
            // Data is the same instance as coll, so the units are changed in place and the caller
            // gets back the object it passed in.
            var Data = coll;

            try
            {
                // A null collection makes this foreach throw. Like any exception in these loops it
                // is caught below, and the method returns what it was given, with the units
                // handled before the failure already rewritten.
                foreach (var _connection in coll?.Collection)
                {
                    foreach (var _TariffInfo in _connection.TarifficationData)
                    {
                        if (_TariffInfo.TariffUnits != null)
                        {
                            foreach (var _TarifUnit in _TariffInfo.TariffUnits)
                            {
                                // Indexing the id dictionary with a key it lacks throws, which
                                // ends the whole pass early.
                                var richtigeZonenNummer = _TarifUnit.Id[Settings.Namespace];
                                // Worked example: id "7" becomes "0007", and its last three
                                // characters give "007". The id "12345" becomes "00012345" and
                                // yields "345". A null value gives "000".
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
