/*
 * Configures a multi-source adapter from static tables shared by all instances: two ticket rules
 * bundled into one operator-relation helper, a ranked list of preferred stop IFOPTs, and substring
 * replacements for transport names. The constructor wires these into delegates. Tariff entries
 * without an owner id get their match result from the helper. Station events and transport display
 * names are cleaned with the replacement table. Location lists are ordered with preferred stops
 * boosted by rank. Connections are finally passed through IdentifySev with the marker "SEV".
 */
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Custom;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.TravelEnquiry.Custom
{
    public class MrbAdapterConfig : IAdapterConfiguration
    {
        /// <summary>
        /// Rule for products HT11 to HT15. Its four filters pair modes of transport with operator
        /// codes, and two of them also carry fixed stop IFOPTs. How the filters combine is decided
        /// inside OperatorRelationFilterHelper.
        /// </summary>
        private static readonly OperatorRelationProductRule _TourenTicketRegel = new OperatorRelationProductRule
        {
            AffectedProducts = new List<string> { "HT11", "HT12", "HT13", "HT14", "HT15" },
            Filters = new List<OperatorRelationProductFilter>
                {
                    // Die Ticketregel muss für alle Fußwege und Fahrten mit dem Schienenersatzverkehr greifen
                    new OperatorRelationProductFilter
                    {
                        SuitableIfopts = new List<string> { },
                        SuitableMoTs = new List<MoTTypeEnum> { MoTTypeEnum.Walk, MoTTypeEnum.RailReplacementService },
                        SuitableOperators = new List<string> {}
                    },
                    // Im Folgenden die RE Linien der DB und CX (alle RE Linien im MRB Netz)
                    new OperatorRelationProductFilter
                    {
                        SuitableIfopts = new List<string> { },
                        SuitableMoTs = new List<MoTTypeEnum> { MoTTypeEnum.RegionalTrain },
                        SuitableOperators = new List<string> {"ddb:RD", "RD"}
                    },
                    new OperatorRelationProductFilter
                    {
                        SuitableIfopts = new List<string>
                        {
                            "de:16052:8010125", "de:16052:8010126", "de:16052:8011623", "de:16076:8013349",

                            "de:16076:8010387", "de:16076:8011144", "de:16076:8012465", "de:16076:8010140", "de:16076:3013951"
                        },
                        SuitableMoTs = new List<MoTTypeEnum> { MoTTypeEnum.RegionalTrain },
                        SuitableOperators = new List<string> {"ddb:00", "00"}
                    },
                    new OperatorRelationProductFilter
                    {
                        SuitableIfopts = new List<string>
                        {
                            "de:14523:1144", "de:14523:988", "de:14524:41032"
                        },
                        SuitableMoTs = new List<MoTTypeEnum> { MoTTypeEnum.RegionalTrain },
                        SuitableOperators = new List<string> {"ddb:CX", "CX"}
                    }
                }
        };

        /// <summary>
        /// Rule for the GTT2S…P and BPT products. It has two filters, one for regional trains of
        /// operator "ddb:CX"/"CX" and one for walks and rail replacement service, neither with a
        /// stop list.
        /// </summary>
        private static readonly OperatorRelationProductRule _GutenTagUndBestPreisTicketRegel = new OperatorRelationProductRule
        {
            AffectedProducts = new List<string> { "GTT2S1P", "GTT2S2P", "GTT2S3P", "GTT2S4P", "GTT2S5P", "BPT1", "BPT2", "BPT3", "BPT4", "BPT5", "BPT6" },
            // Die Ticketregel muss für alle CX (ohne Einschränkung) und Fußwege greifen
            Filters = new List<OperatorRelationProductFilter>
                {
                    new OperatorRelationProductFilter
                    {
                        SuitableIfopts = new List<string> { },
                        SuitableMoTs = new List<MoTTypeEnum> { MoTTypeEnum.RegionalTrain },
                        SuitableOperators = new List<string> {"ddb:CX", "CX"}
                    },
                    new OperatorRelationProductFilter
                    {
                        SuitableIfopts = new List<string> { },
                        SuitableMoTs = new List<MoTTypeEnum> { MoTTypeEnum.Walk, MoTTypeEnum.RailReplacementService },
                        SuitableOperators = new List<string> {}
                    }
            }
        };

        /// <summary>
        /// Bundles both rules under the value "EMSPAUSCH". It is the only source of the match
        /// results written in MrbTarifDatenTransformation.
        /// </summary>
        private static readonly OperatorRelationFilterHelper _orfHelper = new OperatorRelationFilterHelper
        {
            Pv = "EMSPAUSCH",
            Rules = new List<OperatorRelationProductRule>
                {
                    _TourenTicketRegel,
                    _GutenTagUndBestPreisTicketRegel
                }
        };

        /// <summary>
        /// Order matters: the list index sets the boost weight in LocationOrder, so the first IFOPT
        /// ranks highest among preferred stops. The same list is also exposed as PreferredIfopts.
        /// </summary>
        private static readonly List<string> _preferredIfopts = new List<string>() { "de:14511:30062", "de:14612:28", "de:14713:8010205", "de:14524:41032", "de:14522:55998", "de:09464:19", "de:14628:1200", "de:14522:70228", "de:14522:55108", "de:14524:20184", "de:14524:10800", "de:14523:1144", "de:14523:988", "de:14729:8011077", "de:14729:8010122", "de:14729:8010238", "de:14522:60035", "de:14729:8013471", "de:16077:8010003", "de:16077:8010134", "de:14524:10561", "de:14524:10544", "de:14511:30393", "de:14511:30219", "de:14511:30085", "de:14511:55979", "de:14511:30435", "de:14628:1162", "de:14628:1167", "de:14713:8012186", "de:14713:8012184", "de:14713:8012187", "de:14713:8012202", "de:14521:50323", "de:14524:1117", "de:14524:1033", "de:14522:60025", "de:14521:51045", "de:14521:40061", "de:14521:50005", "de:15091:8011048", "de:14521:40085", "de:14625:7500", "de:14521:40640", "de:14729:8011132", "de:14729:8010046", "de:14521:40151", "de:14729:8011222", "de:14729:8011242", "de:14729:8010059", "de:15082:8011260", "de:14628:3147", "de:12063:900210050", "de:14524:10296", "de:14511:30417", "de:14511:30377", "de:14511:60818", "de:14521:40184", "de:14729:8011371", "de:14522:60813", "de:14612:166", "de:14628:1630", "de:12062:900415502", "de:14713:8011491", "de:15087:8011496", "de:14521:51505", "de:14521:40260", "de:14522:51500", "de:14524:49982", "de:14522:51529", "de:14522:51528", "de:09475:8905", "de:14522:55107", "de:15081:8011545", "de:14522:55986", "de:14628:1176", "de:14628:1102", "de:14729:8011588", "de:14524:50130", "de:14729:8011705", "de:14627:5809", "de:14729:8010144", "de:14729:8011745", "de:14729:8011763", "de:14511:55770", "de:14521:70602", "de:14524:10239", "de:14628:3846", "de:14522:70549", "de:14522:51892", "de:14523:1118", "de:14522:52037", "de:14628:1243", "de:14522:55200", "de:14521:52176", "de:16077:8010202", "de:14713:8010206", "de:14713:8012228", "de:14713:8010208", "de:14713:8080930", "de:14522:80229", "de:14713:8012200", "de:14522:70336", "de:14524:1045", "de:14522:55206", "de:14729:8012308", "de:14729:8012304", "de:14729:8011598", "de:14729:8010228", "de:14524:10472", "de:14522:60326", "de:14524:52388", "de:14522:45301", "de:14729:8012416", "de:12063:900210318", "de:14523:929", "de:14729:8010243", "de:14729:8012463", "de:14523:1122", "de:14522:52483", "de:14522:30320", "de:14522:60707", "de:14524:52534", "de:14522:70688", "de:14521:48328", "de:14521:40555", "de:15082:8012570", "de:14522:55204", "de:14522:55593", "de:14729:8012623", "de:14521:49407", "de:16077:8012661", "de:12062:900415465", "de:12062:900416053", "de:14729:8012731", "de:14521:40590", "de:14627:5500", "de:14521:20469", "de:14521:52938", "de:14521:52939", "de:14522:60270", "de:14524:10556", "de:14627:5950", "de:14521:52976", "de:14524:52996", "de:14524:60831", "de:14627:5985", "de:14522:55207", "de:14524:50333", "de:14729:8013087", "de:15085:8013112", "de:15084:8013115", "de:14627:5877", "de:16077:8013138", "de:14522:80561", "de:14521:20533", "de:14521:53235", "de:14524:53280", "de:14522:55201", "de:14521:55110", "de:14524:10209", "de:14521:20538", "de:14524:50379", "de:14511:59999", "de:14521:40801", "de:14627:5854", "de:14524:20544", "de:14627:5602", "de:14522:55205", "de:15088:8013425", "de:14521:55111", "de:14524:1171", "de:14524:53434" };

        /// <summary>
        /// Applied in list order with case-sensitive String.Replace, so order matters.
        /// "InterCityExpress" comes before "InterCity"; reversed, it would turn into "Express".
        /// Matches inside longer words are replaced too. Example: "Straßenbahn 4" becomes "STR 4".
        /// </summary>
        private static readonly List<(string from, string to)> _replaceNames = new List<(string from, string to)>
        {
            ("R-Bahn", string.Empty),
            ("Zug", string.Empty),
            ("S-Bahn", string.Empty),
            ("InterCityExpress", string.Empty),
            ("Chemnitz Bahn", string.Empty),
            ("InterCity", string.Empty),
            ("Straßenbahn", "STR"),
            ("MRB", string.Empty)
        };

        /// <summary>
        /// Excluded from Newtonsoft.Json serialization, since it holds delegates built in the
        /// constructor.
        /// </summary>
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        /// <summary>
        /// Each delegate forwards to a member of this instance. The ordering algorithm runs
        /// synchronously and wraps its list in a completed Task.
        /// </summary>
        public MrbAdapterConfig()
        {
            CustomData = new CustomizationData
            {
                PreferredIfopts = _preferredIfopts,
                AdapterConfiguration = AdapterConfigurationEnum.Multi_Mrb,
                ConnectionDataTransformation = pagingCollection => MrbTarifDatenTransformation(pagingCollection),
                StationMonDataTransformation = eventList => MrbStationEventTransformation(eventList),
                TypedLocationOrderAlgorithm = loc => Task.FromResult(LocationOrder.OrderedByTypeAndWeightWithPreferredIfopts(loc, _preferredIfopts)),
                TransportDisplayNameAlgorithm = transport => MrbMultiTransportDisplayNameAlgorithm(transport)
            };
        }

        // line includes operator string and somethimes other things, so remove them and take the real line
        private Func<Transport, Task<string>> MrbMultiTransportDisplayNameAlgorithm { get; set; }
        = transport =>
        {
            // Builds the raw name. A blank Line gives an empty string. A Line that already starts
            // with Name is used alone; a null Name counts as "", which every string starts with.
            // Otherwise the result is Name, a space and Line. Example: Name "Bus" with Line "X1"
            // gives "Bus X1"; Name "RE" with Line "RE 3" stays "RE 3".
            var s = string.IsNullOrWhiteSpace(transport.Line) ? string.Empty : (transport.Line.StartsWith(transport.Name ?? "") ? transport.Line : transport.Name + " " + transport.Line);

            foreach(var entry in _replaceNames)
            {
                s = s.Replace(entry.from, entry.to);
            }
            
            // Trim only removes outer spaces left by removed words, e.g. "MRB RE3" becomes " RE3"
            // and then "RE3"; inner double spaces remain.
            return Task.FromResult(s.Trim());
        };

        /// <summary>
        /// Changes the passed events and returns the same list. The outer loop runs over pairs and
        /// the inner over events, so every event gets all replacements in table order, trimmed
        /// after each one.
        /// </summary>
        private List<StationEvent> MrbStationEventTransformation(List<StationEvent> events)
        {
            foreach(var entry in _replaceNames)
            {
                events.ForEach(e => e.MeansOfTransport.Fullname = e.MeansOfTransport.Fullname.Replace(entry.from, entry.to).Trim());
            }

            return events;
        }

        private PagingCollection<Connection> MrbTarifDatenTransformation(PagingCollection<Connection> coll)
        {
            // In each connection, tariff entries whose TariffOwnerId is null or empty have their
            // whole MatchResult replaced, not merged, by the helper's result for the full
            // connection. Entries with an owner id are left untouched.
            foreach (var connection in coll?.Collection)
            {
                // TZ0 TariffData is missing TariffOwnerId and TariffOwnerName
                connection.TarifficationData.Where(td => string.IsNullOrEmpty(td.TariffOwnerId)).ToList().ForEach(t => t.MatchResult = _orfHelper.GetMatchResult(connection));
            }

            // Returns whatever IdentifySev yields for this collection, called with null and a list
            // holding only "SEV".
            return coll.IdentifySev(null, new List<string>() { "SEV" });
        }
    }
}
