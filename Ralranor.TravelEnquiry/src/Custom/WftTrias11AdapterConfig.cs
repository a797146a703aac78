/*
 * Configures the Trias11_Wft adapter with its unsupported features, a list of supported tariff
 * codes and a connection transformation. That transformation walks each section of each connection
 * and sets the transport type to HighSpeedTrain when the line name contains FlixTrain or starts
 * with FLX, changing the connections in place. A second, obsolete method puts a space before ALF
 * in line names that start with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Custom
{
    public class WftTrias11AdapterConfig: IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        public WftTrias11AdapterConfig()
        {
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.Trias11_Wft,
                ConnectionDataTransformation = (coll) => FlixTrainAlsFernverkehr(coll),
                UnsupportedFeatures = new List<SupportedFeaturesEnum>
                {
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                    SupportedFeaturesEnum.CanFindCityByCoord,
                    SupportedFeaturesEnum.BackResults,
                    SupportedFeaturesEnum.SupportsAddressIdForConnection,
                    SupportedFeaturesEnum.SupportsPoiIdForConnection
                },
                SupportedTariffs = new List<string>{ "vgm", "vrl", "owl", "wtb", "vph", "vws", "bralaza" }
            };
        }

        [Obsolete("APP-2504")]
        public PagingCollection<Connection> RufbusAusblenden(PagingCollection<Connection> coll)
        {
            if (coll?.Collection == null)
                return coll;

            foreach (var sections in coll.Collection)
            {
                // The matches are copied with ToList before the line names change.
                foreach (Section section in sections.Sections.Where(s =>
                    s.Course != null && s.Course.Line != null && s.Course.Line.StartsWith("ALF")).ToList())
                {
                    // Replace acts on every occurrence: "ALF12" becomes " ALF12", and "ALFxALF"
                    // becomes " ALFx ALF".
                    section.Course.Line = section.Course.Line.Replace("ALF", " ALF");
                }
            }

            return coll;
        }

        public PagingCollection<Connection> FlixTrainAlsFernverkehr(PagingCollection<Connection> coll)
        {
            if (coll?.Collection == null)
                return coll;

            foreach (var sections in coll.Collection)
            {  
                // Both matches are case-sensitive, so a line named "flixtrain" keeps its type.
                var selection = sections.Sections.Where(s => s.Course != null && (s.Course?.Line != null && (s.Course.Line.Contains("FlixTrain") || s.Course.Line.StartsWith("FLX"))));
                if (selection != null && selection.ToList().Count > 0)
                {
                    foreach (Section section in selection.ToList())
                    {
                        // Only the type changes; the line name stays as delivered.
                        section.Course.Type = MoTTypeEnum.HighSpeedTrain;
                    }
                }
            }

            return coll;
        }
    }
}
