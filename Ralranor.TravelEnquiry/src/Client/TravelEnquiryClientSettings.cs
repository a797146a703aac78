using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Ralranor.TravelEnquiry.Client
{
    /// <summary>
    /// Some settings that can be configures ...
    /// </summary>
    public class TravelEnquiryClientSettings
    {
        /// <summary>
        /// Newtonsoft.Json picks this constructor when deserializing, matching parameters to JSON
        /// properties by name, so the get-only properties marked JsonProperty are set here. Calling
        /// this() first fills the mapping dictionaries and the Features table before the values
        /// below are assigned.
        /// </summary>
        [JsonConstructor]
        public TravelEnquiryClientSettings(string version, string baseUrl, int timeoutInMs, string authentication, string relativePath, string @namespace = "Default", string language = "de", string userAgent = "", int maxNumVia = 1) : this()
        {
            // Optional arguments only apply to direct calls. A JSON document that leaves out
            // "namespace" or "language" yields null here, overwriting the defaults set by the
            // protected constructor.
            Version = version;
            BaseUrl = baseUrl;
            // TimeoutInMs is settable after construction too, unlike the other constructor-bound
            // values, which are get-only.
            TimeoutInMs = timeoutInMs;
            UserAgent = userAgent;
            Authentication = authentication;
            RelativePath = relativePath;
            Namespace = @namespace;
            Language = language;
            MaxNumVia = maxNumVia;
        }


        /// <summary>
        /// Marked obsolete and not read anywhere in this class, so callers get a compiler warning
        /// when they use it.
        /// </summary>
        [Obsolete("keine gute Lösung ...")]
        public double WeightFactor { get; set; } = 1.0;

        /// <summary>
        /// A function that is called before a list of TypedLocations is returned by the public get locations functions of the adapter
        /// </summary>
        [JsonIgnore]
        public virtual Func<List<TypedLocation>, Task<List<TypedLocation>>> TypedLocationOrderAlgorithm { get; set; }
            = list => Task.FromResult(list);

        /// <summary> 
        /// A function that provides the name of a journey as displayed to the user (this includes e.g. distinct lists of trips sections)
        /// If omitted, the transport displayed to the user will be the transports name + the transports "Line" if not null or empty
        /// </summary>
        [JsonIgnore]
        public Func<Transport, Task<string>> TransportDisplayNameAlgorithm { get; set; } 
            = (transport => Task.FromResult(string.IsNullOrWhiteSpace(transport.Line) ? "" : transport.Line.StartsWith(transport.Name ?? "") ? transport.Line : (transport.Name + " " + transport.Line).Trim()));

        /// <summary>
        /// Constructor for JSON de-serialization, sets the default values
        /// </summary>
        protected TravelEnquiryClientSettings()
        {
            // Every mapping dictionary is created empty here so lookups and the Map methods never
            // meet a null dictionary on either construction path. A setter or JSON payload that
            // assigns null brings that risk back.
            ExternalNameToMoT = new Dictionary<string, MoTTypeEnum>();
            ExternalIdToMoT = new Dictionary<int, MoTTypeEnum>();
            MoTToExternalName = new Dictionary<MoTTypeEnum, string>();
            MoTToExternalId = new Dictionary<MoTTypeEnum, int>();
            Namespace = "Default";
            UserAgent = "";
            Language = "de";
            MaxNumVia = 1;
            // Every feature starts as supported, so a configuration only needs to list the
            // features it lacks.
            InitializeFeatures();
        }

        /// <summary>
        /// Optional for authentication
        /// </summary>
        [JsonProperty]
        public string Authentication { get; }


        /// <summary>
        /// Optional for base url
        /// </summary>
        [JsonProperty]
        public string BaseUrl { get; }

        /// <summary>
        /// Optional for logging
        /// </summary>
        public bool DoLog { get; set; } = false;


        /// <summary>
        /// Optional (in most cases): list of tariffs - in our case more an info for the User Agent
        /// </summary>
        public List<string> SupportedTariffs { get; set; }

        /// <summary>
        /// Required for language
        /// </summary>
        [JsonProperty]
        public string Language { get; }


        /// <summary>
        /// Optional to be added to namespace (if there are multiple adapters of the same type but accessing a different database (or something like this))
        /// </summary>
        public string NamespaceExt { get; set; }

        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Required for namespace, additional elements can be added using the NamespaceExt field
        /// </summary>
        [JsonProperty]
        public string Namespace { get; }


        /// <summary>
        /// Required for relative Path
        /// </summary>
        [JsonProperty]
        public string RelativePath { get; }


        /// <summary>
        /// Optional, used to identify which tariff information items are returned by the getConnections
        /// </summary>
        public Dictionary<TariffInfoItemEnum, string> TarifItemIdentificator { get; set; }


        /// <summary>
        /// Optional: Timeout of web requests in milliseconds
        /// </summary>
        public int TimeoutInMs { get; set; }

        /// <summary>
        /// Optional for user agent
        /// </summary>
        [JsonProperty]
        public string UserAgent { get; }


        /// <summary>
        /// Required for version
        /// </summary>
        [JsonProperty]
        public string Version { get; }

        /// <summary>
        /// Maximum number of via stops to send 
        /// </summary>
        public int MaxNumVia { get; set; }

        /// <summary>
        /// The factor used to compensate different units for geographic coordinates (1: meters)
        /// </summary>
        [Obsolete] public double GeoCoordinateFactor { get; set; }


        /// <summary>
        /// Optional, used to provide additional information for tarification on the backend system(s)
        /// </summary>
        [Obsolete] public string TarifficationContext { get; set; }

        /// <summary>
        /// Flags that tell whether a feature is supported or not
        /// </summary>
        public Dictionary<SupportedFeaturesEnum, bool> Features { get; set; }

        /// <summary>
        /// Key value pairs that map external id numbers (that come e.g. from the connection responses) to MoT types - e.g. 1 -> 0 (walk)
        /// </summary>
        public Dictionary<int, MoTTypeEnum> ExternalIdToMoT { get; set; }

        /// <summary>
        /// Key value pairs that map Trias types to MoT types
        /// </summary>
        public Dictionary<string, MoTTypeEnum> ExternalNameToMoT { get; set; }

        /// <summary>
        /// Key value pairs that map MoT types to external id numbers (that come e.g. from the connection responses) - e.g. 0 (walk) -> 1
        /// </summary>
        public Dictionary<MoTTypeEnum, int> MoTToExternalId { get; set; }

        /// <summary>
        /// Key value pairs that map MoT types to Trias types
        /// </summary>
        public Dictionary<MoTTypeEnum, string> MoTToExternalName { get; set; }

        /// <summary>
        /// Should return true of the given feature is supported
        /// </summary>
        /// <param name="e">The feature to check</param>
        /// <returns>Whether the feature is supported or not</returns>
        public bool IsSupported(SupportedFeaturesEnum e)
        {
            // A feature missing from the table counts as supported. This keeps enum values added
            // later, or ones absent from deserialized JSON, enabled by default. A null Features
            // table throws here.
            if (!Features.TryGetValue(e, out var found)) return true;
            return found;
        }

        /// <summary>
        /// Maps the given MoT type to the given id and vice versa (if no custom value (like for walk) is returned by the backend system)
        /// </summary>
        /// <param name="e">The type to map</param>
        /// <param name="externalId">The id returned by the backend system (for the given MoT type)</param>
        /// <param name="replaceIfExists">Whether existing mappings should be replaced (default: yes)</param>
        public void MapMoTExternalID(MoTTypeEnum e, int externalId, bool replaceIfExists = true)
        {
            // Both directions are kept in step independently. With replaceIfExists false, an
            // existing entry in one dictionary stays while the other may still gain the new pair.
            // Replacing with true can also leave stale reverse entries: mapping Walk to 1 and then
            // Walk to 5 keeps 1 -> Walk in ExternalIdToMoT.
            if (MoTToExternalId.ContainsKey(e))
            {
                if (replaceIfExists)
                {
                    // Remove followed by Add has the same effect as the indexer assignment and
                    // avoids the duplicate-key exception Add would throw.
                    MoTToExternalId.Remove(e);
                    MoTToExternalId.Add(e, externalId);
                }
            }
            else
            {
                MoTToExternalId.Add(e, externalId);
            }

            // Several MoT types may share one external id. The reverse lookup then keeps only the
            // last one mapped, or the first when replaceIfExists is false.
            if (ExternalIdToMoT.ContainsKey(externalId))
            {
                if (replaceIfExists)
                {
                    ExternalIdToMoT.Remove(externalId);
                    ExternalIdToMoT.Add(externalId, e);
                }
            }
            else
            {
                ExternalIdToMoT.Add(externalId, e);
            }
        }

        /// <summary>
        /// Maps the given MoT type to the given id and vice versa (if no custom value (like for walk) is returned by the backend system)
        /// </summary>
        /// <param name="e">The type to map</param>
        /// <param name="externalName">The name returned by the backend system (for the given MoT type)</param>
        /// <param name="replaceIfExists">Whether existing mappings should be replaced (default: yes)</param>
        public void MapMoTExternalName(MoTTypeEnum e, string externalName, bool replaceIfExists = true)
        {
            // Same bidirectional rules as MapMoTExternalID. A null externalName throws in the
            // Dictionary key check below, after the forward mapping has already been written.
            if (MoTToExternalName.ContainsKey(e))
            {
                if (replaceIfExists)
                {
                    MoTToExternalName.Remove(e);
                    MoTToExternalName.Add(e, externalName);
                }
            }
            else
            {
                MoTToExternalName.Add(e, externalName);
            }

            // Name keys use the default string comparer, so "Bus" and "bus" are different external
            // names.
            if (ExternalNameToMoT.ContainsKey(externalName))
            {
                if (replaceIfExists)
                {
                    ExternalNameToMoT.Remove(externalName);
                    ExternalNameToMoT.Add(externalName, e);
                }
            }
            else
            {
                ExternalNameToMoT.Add(externalName, e);
            }
        }

        /// <summary>
        /// Maps the given MoT type to both external values (external name and external id)
        /// </summary>
        /// <param name="e">The type to map</param>
        /// <param name="externalName">The name returned by the backend system (for the given MoT type)</param>
        /// <param name="externalId">The id returned by the backend system (for the given MoT type)</param>
        /// <param name="replaceIfExists">Whether existing mappings should be replaced (default: yes)</param>
        public void MoTMapping(MoTTypeEnum e, string externalName, int externalId, bool replaceIfExists = true)
        {
            // The id mapping is applied before the name mapping. If the name step throws, the id
            // mapping stays in place.
            MapMoTExternalID(e, externalId, replaceIfExists);
            MapMoTExternalName(e, externalName, replaceIfExists);

        }

        /// <summary>
        /// Maps the transport systems transport type to a compatible (or similar) MoT type
        /// </summary>
        /// <param name="internalName">The name of the backend systems transport id</param>
        /// <returns></returns>
        public MoTTypeEnum MoTTypeBySystemMotName(string internalName)
        {
            // Unknown names map to UnknownOrAll (0), which also means "all modes" in requests, so
            // an unmapped backend type is not reported as an error. A null name throws.
            if (!ExternalNameToMoT.TryGetValue(internalName, out var found)) return MoTTypeEnum.UnknownOrAll;
            return found;
        }

        /// <summary>
        /// Maps the transport systems transport type to a compatible (or similar) MoT type
        /// </summary>
        /// <param name="externalId">The backend systems transport id</param>
        /// <returns></returns>
        public MoTTypeEnum MoTTypeBySystemMotTd(int externalId)
        {
            // Same fallback as the name lookup: an unmapped id yields UnknownOrAll.
            if (!ExternalIdToMoT.TryGetValue(externalId, out var found)) return MoTTypeEnum.UnknownOrAll;
            return found;
        }

            /// <summary>
            /// Sets whether the given feature is supported or not
            /// </summary>
            /// <param name="e">The feature to set</param>
            /// <param name="doSupport">Whether it is supported or not</param>
        public void SupportFeature(SupportedFeaturesEnum e, bool doSupport = true)
        {
            // Removing and then adding overwrites any existing flag without a duplicate-key
            // exception. The fetched value is not used.
            if (Features.TryGetValue(e, out var found)) Features.Remove(e);
            Features.Add(e, doSupport);
        }

        /// <summary>
        /// Returns the transport system type "number" (as returned by most backend systems) for the given MoT type
        /// </summary>
        /// <param name="e">The MoT type</param>
        /// <returns></returns>
        public int SystemIdByMot(MoTTypeEnum e)
        {
            // -1 marks "no mapping", so valid external ids are expected to be non-negative.
            if (!MoTToExternalId.TryGetValue(e, out var sys)) return -1;
            return sys;
        }

        /// <summary>
        /// Returns the transport system type "name" (as returned by most backend systems) for the given MoT type
        /// </summary>
        /// <param name="e">The MoT type</param>
        /// <returns></returns>
        public string SystemNameByMoT(MoTTypeEnum e)
        {
            // An empty string marks "no mapping". Callers cannot tell it apart from a type that
            // was mapped explicitly to "".
            if (!MoTToExternalName.TryGetValue(e, out var sys)) return "";
            return sys;
        }

        /// <summary>
        /// Fills one true entry for every enum member, so IsSupported reads the same for listed and
        /// unlisted features until SupportFeature changes them.
        /// </summary>
        void InitializeFeatures()
        {
            Features = new Dictionary<SupportedFeaturesEnum, bool>();
            foreach (var e in Enum.GetValues(typeof(SupportedFeaturesEnum)))
                Features.Add((SupportedFeaturesEnum)e, true);
        }

        /// <summary>
        /// Additional parameters that will be added to trip request types
        /// </summary>
        public List<IndividualRequestParameter> AdditionalParameters { get; set; }

        /// <summary>
        /// Some special systems need a ifopt to identify stations reliably without doubles: if Id is empty - check if a ifopt exisits and use it instead
        /// </summary>
        public bool UseIfoptIfIdEmpty { get; set; }

        /// <summary>
        /// The name differs in casing from the interface property WelverelTarifrechnerConfig.
        /// </summary>
        public WelverelTarifrechnerConfig WelveRelTarifrechnerConfig { get; set; }
    }
}
