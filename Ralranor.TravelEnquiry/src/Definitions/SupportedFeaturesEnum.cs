using System.Runtime.Serialization;

namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// Feature flags, that will be used to check, wether service is supported or not
    /// Different adapters have different capabilities:
    /// e.g. some adapters or configurations don´t support arrivals and departures (as StopEvents). They behave comparable (so no other API is needed), if this feature is emulated by the TravelEnquiry.
    /// </summary>
    public enum SupportedFeaturesEnum
    {
        /// <summary>
        /// EnumMember sets the name used by serializers that honor it (such as Newtonsoft.Json's
        /// StringEnumConverter) to the position number as a string. New members need the next
        /// unused number, and existing numbers must not change.
        /// </summary>
        [EnumMember(Value = "0")]
        StationMonitor,
        [EnumMember(Value = "1")]
        LocationFinder,
        [EnumMember(Value = "2")]
        Connections,
        [EnumMember(Value = "3")]
        Interchanges,
        [EnumMember(Value = "4")]
        IntermediateStops,
        [EnumMember(Value = "5")]
        StopEventTypeBoth,
        /// <summary>
        /// Flags the case where an adapter lacks the combined arrival/departure request and that
        /// mode is emulated instead.
        /// </summary>
        [EnumMember(Value = "6")]
        StopEventDoEmulateBoth,

        [EnumMember(Value = "7")]
        CanFindAnyByName,
        [EnumMember(Value = "8")]
        CanFindCityByName,
        [EnumMember(Value = "9")]
        CanFindStopByName,
        [EnumMember(Value = "10")]
        CanFindPoiByName,
        [EnumMember(Value = "11")]
        CanFindAddressByName,
        [EnumMember(Value = "12")]
        CanFindAnyByCoord,
        [EnumMember(Value = "13")]
        CanFindCityByCoord,
        [EnumMember(Value = "14")]
        CanFindStopByCoord,
        [EnumMember(Value = "15")]
        CanFindPoiByCoord,
        [EnumMember(Value = "16")]
        CanFindAddressByCoord,
        /// <summary>
        /// Flags the case where an adapter lacks an "any type" location search and it is emulated
        /// instead.
        /// </summary>
        [EnumMember(Value = "17")]
        CanFindDoEmulateAny,
        [EnumMember(Value = "18")]
        UsesAnyForLocationOnly,

        /// <summary>
        /// Sends back the request (we currently need it for debugging, perhaps it will be deleted later)
        /// </summary>
        [EnumMember(Value = "19")]
        BackResults,

        /// <summary>
        /// Numbers 20 to 23 continue the sequence without gaps. They must stay in step with the
        /// implicit member values.
        /// </summary>
        [EnumMember(Value = "20")]
        SupportsAddressIdForConnection,

        [EnumMember(Value = "21")]
        SupportsPoiIdForConnection,

        [EnumMember(Value = "22")]
        PreviousResultsByReference,
        [EnumMember(Value = "23")]
        NextResultsByReference
    }
}
