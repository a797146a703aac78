/*
 * Reclassifies sections of each connection as rail replacement service when their course line or
 * name matches an exact list or a prefix list. It then assigns the modes of transport involved in
 * the sections to each entry of the connection's tariffication data. Each filter runs
 * independently, so a section matched by several filters is set several times to the same value.
 * The class also holds a code lookup keyed by tariff, service class and traveller type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Utilities
{
    public static class PagingCollectionHelper
    {
        /// <summary>
        /// Changes the connections in place and returns the same collection for chaining. A null or
        /// empty list skips that filter. For example, lines ["S1"] and linesStartingWith ["RE"]
        /// mark both a "S1" section and a "RE5" section.
        /// </summary>
        public static PagingCollection<Connection> IdentifySev(this PagingCollection<Connection> coll, List<string> names, List<string> lines, List<string> namesStartingWith = null, List<string> linesStartingWith = null)
        {
            // A null collection, or one with a null Collection, skips the loop and is returned
            // unchanged.
            foreach (var c in coll?.Collection ?? new List<Connection>())
            {
                if (lines != null && lines.Count > 0)
                {
                    ChangeToSev(c.Sections.Where(s => lines.Contains(s.Course.Line)));
                }

                if (names != null && names.Count > 0)
                {
                    ChangeToSev(c.Sections.Where(s => names.Contains(s.Course.Name)));
                }

                if (linesStartingWith != null && linesStartingWith.Count > 0)
                {
                    linesStartingWith.ForEach(lineBeginning =>
                    {
                        ChangeToSev(c.Sections.Where(section => section.Course.Line.StartsWith(lineBeginning)));
                    });
                }

                if (namesStartingWith != null && namesStartingWith.Count > 0)
                {
                    namesStartingWith.ForEach(nameBeginning =>
                    {
                        ChangeToSev(c.Sections.Where(section => section.Course.Name.StartsWith(nameBeginning)));
                    });
                }

                // This runs after every reclassification so that the involved modes of transport
                // include the new RailReplacementService types. The same result is assigned to
                // every tariffication entry.
                var involvedMoTs = c.Sections.InvolvedMoTs();
                c.TarifficationData.ForEach(t => t.InvolvedMoT = involvedMoTs);
            }
            return coll;
        }

        private static void ChangeToSev(IEnumerable<Section> sections)
        {
            // Where is lazy, so each ToList evaluates the predicate again. The predicate reads
            // only Line or Name, not Type, so both passes select the same sections.
            if (sections != null && sections.ToList().Count > 0)
            {
                foreach (var sev in sections.ToList())
                {
                    sev.Course.Type = MoTTypeEnum.RailReplacementService;
                }
            }
        }

        /// <summary>
        /// Looks up a code by "tariff|travellerType", e.g. "TELVILIA|Adult" with class 1 gives "9318",
        /// otherwise "9317". Bike entries exist only for non-first class. An unknown key yields
        /// null, because TryGetValue overwrites the empty default.
        /// </summary>
        private static string GetGattung(string TripPricePercentage_Tariff, int? ServiceClass, string travellerType)
        {
            // For example, "VRS" and "Child" give the key "VRS|Child".
            var key = TripPricePercentage_Tariff + "|" + travellerType;
            string value = "";
            Dictionary<string, string> dFirstClass = new Dictionary<string, string>
            {
                {
                    "WT|Child", "11368"
                },
                {
                    "WT|Adult", "11362"
                },
                {
                    "AVV|Adult",
                    "190002"
                },
                {
                    "AVV|Child",
                    "190003"
                },
                {
                    "NRW|Adult",
                    "40004"
                },
                {
                    "NRW|Child",
                    "40006"
                },
                {
                    "VRS|Adult",
                    "127786"
                },
                {
                    "VRS|Child",
                    "127788"
                },
                {
                    "TELVILIA|Adult",
                    "9318"
                },
                {
                    "TELVILIA|Child",
                    "9320"
                }
            };

            // Only this table holds the Bike keys.
            Dictionary<string, string> dSecondClass = new Dictionary<string, string>
            {
                { "TELVILIA|Adult", "9317" },
                { "TELVILIA|Child", "9319" },
                { "TELVILIA|Bike", "9321" },
                { "VRS|Adult", "127782" },
                { "VRS|Child", "127784" },
                { "VRS|Bike", "127790" },
                { "AVV|Adult", "190000" },
                { "AVV|Child", "190001" },
                { "AVV|Bike", "190004" },
                { "WT|Adult", "11360" },
                { "WT|Bike", "11364" },
                { "WT|Child", "11366" },
                { "NRW|Adult", "40000" },
                { "NRW|Child", "40002" },
                { "NRW|Bike", "40008" }
            };
            // Any ServiceClass other than 1, including null, uses the second-class table. For
            // example, null with "WT|Bike" gives "11364".
            if (1 == ServiceClass)
            {
                dFirstClass.TryGetValue(key, out value);
                return value;
            }
            dSecondClass.TryGetValue(key, out value);
            return value;
        }
    }
}
