/*
 * Configures a Trias 1.2 adapter whose connection transformation keeps only tariff data owned by
 * voe or without an owner, and can add fare products from a tariff calculator. Each constructor
 * stores the adapter kind, a MIME type (an empty one turns into null) and a lambda that chooses
 * between plain filtering and the calculator path. The obsolete constructor decides by whether a
 * calculator path was parsed, the other by whether a calculator config was passed. The calculator
 * path first filters, then sends the voe connections to the calculator and attaches each answer's
 * ticket data to the matching connection's tariff entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Helper;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.TariffCalculator;
using Ralranor.TravelEnquiry.Utilities;

namespace Ralranor.TravelEnquiry.Custom
{
    public class MelravexTrias12AdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        [Obsolete]
        public MelravexTrias12AdapterConfig(AdapterConfigurationEnum cfg, string mimeType = null, string tarifRechner = null)
        {
            string mime = string.IsNullOrEmpty(mimeType) ? null : mimeType;
            string tarifRechnerPath  = ""; // für voe Connections wird der Tarifrechner aufgerufen
            string tarifRechnerAuth = "";
            if (!string.IsNullOrEmpty(tarifRechner))
            {
                // Only exactly two parts are used: "path|k1=v1" gives path "path" and auth
                // "k1=v1". Either "path" alone or "a|b|c" leaves both empty, so the transformation
                // only filters.
                var parts = tarifRechner.Split('|');  // entweder die parts sind: 1 Tarifrechnerpfad | 2 Authentifizierung entweder leer oder k1=v1#k2=v2#k3=v3  für eine ParameterListe
                if (parts.Count() == 2)
                {
                    tarifRechnerPath = parts[0];
                    tarifRechnerAuth = parts[1];
                }
            }

            CustomData = new CustomizationData
            {
                AdapterConfiguration = cfg,

                ConnectionDataTransformation =
                (pagingCollection) =>
                {
                    return string.IsNullOrEmpty(tarifRechnerPath)
                        ? RemoveNonMelravexTarifficationData(pagingCollection)
                        : GetMelravexTarifficationData(pagingCollection);
                },
                MimeType = mime,
                TarifRechnerPath = tarifRechnerPath,
                TarifRechnerAuth = tarifRechnerAuth
            };
        }

        public MelravexTrias12AdapterConfig(AdapterConfigurationEnum cfg, WelverelTarifrechnerConfig config, string mimeType = null)
        {
            string mime = string.IsNullOrEmpty(mimeType) ? null : mimeType;
            CustomData = new CustomizationData
            {
                AdapterConfiguration = cfg,

                ConnectionDataTransformation = (pagingCollection) =>
                {
                    return config == null
                        ? RemoveNonMelravexTarifficationData(pagingCollection)
                        : GetMelravexTarifficationData(pagingCollection);
                },
                MimeType = mime,
                WelverelTarifrechnerConfig = config,
            };
        }

        /// <summary>
        /// The calculator is built from CustomData.WelverelTarifrechnerConfig. With the legacy
        /// constructor that config is not set, so only the path-based settings exist there.
        /// </summary>
        private PagingCollection<Connection> GetMelravexTarifficationData(PagingCollection<Connection> coll)
        {
            coll = RemoveNonMelravexTarifficationData(coll);

            // This query is lazy and runs again on Any, in the calculator call and on each
            // ElementAt below. The owner check here is case-sensitive and looks only at the first
            // tariff entry.
            var voeConnections = coll.Collection.Where(c => c.TarifficationData?.FirstOrDefault()?.TariffOwnerId == "voe");

            if (voeConnections.Any())
            {
                var tarifrechner = new WelveRelTariffCalculator(CustomData.WelverelTarifrechnerConfig);
                // Result blocks until the calculator answers.
                var response = tarifrechner.GetTariffProductsByConnectionData(voeConnections).Result;

                if (response.Success)
                {
                    var jsonSettings = new JsonSerializerSettings() {NullValueHandling = NullValueHandling.Ignore};
                    // Answer i is paired with the i-th voe connection, so the calculator must
                    // answer in the same order and number as the connections it received.
                    for (var i = 0; i < response.Response.AntwortListe.Count; i++)
                    {
                        var dict = new Dictionary<string, string>();

                        foreach (var ticketDaten in response.Response.AntwortListe.ElementAt(i).TicketDatenListe)
                        {
                            // Keys take the form FTR|product number|display text, and the value is
                            // the ticket data as compact JSON without null fields, Base64-encoded.
                            // Two tickets with the same key make Add throw.
                            dict.Add(
                                $"FTR|{ticketDaten.EingabeDaten.Produkt.Nr}|{ticketDaten.AnzeigeText}",
                                TravelEnquiryHelper.Base64Encode(JsonConvert.SerializeObject(ticketDaten, Formatting.None, jsonSettings))
                                );
                        }

                        foreach (var ti in voeConnections.ElementAt(i).TarifficationData)
                        {
                            // Every tariff entry of the connection gets the same dictionary
                            // instance, replacing any earlier match result.
                            ti.MatchResult = dict;
                        }
                    }
                }
            }

            return coll;
        }

        private PagingCollection<Connection> RemoveNonMelravexTarifficationData(PagingCollection<Connection> coll)
        {
            if (coll?.Collection == null)
                return coll;

            foreach (var connection in coll.Collection)
            {
                // Entries with no owner, or with an owner equal to voe in any letter case, stay. A
                // null list stays null.
                connection.TarifficationData = connection.TarifficationData
                    ?.Where(t => string.IsNullOrEmpty(t.TariffOwnerId) || t.TariffOwnerId.ToLower() == "voe").ToList();
            }

            return PagingCollectionHelper.IdentifySev(coll, null, new List<string> { "SEV" });
        }
    }
}
