using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Tariff class parameter value.
    /// </summary>
    public partial class TariffClassValueType : ParamValueType
    {
    }

    /// <summary>
    /// Service class parameter value.
    /// </summary>
    public partial class ServiceClassValueType : ParamValueType
    {
    }

    /// <summary>
    /// Reduction type parameter value.
    /// </summary>
    public partial class ReductionTypeValueType : ParamValueType
    {
    }

    public enum PriceLevelValueTypeMatchType
    {
        ExactMatch, RangeMatch, SingleMatch, NoMatch, MUST_MATCH, L, W, Tariffzone,
        MatchAll, uniqueMatch, match, PriceLevel, TariffMatchLevel, None, StartOrEndDate, Default, Free
    }

    public enum GattungenValueTypeMultiTripEntitlementFixedEntity
    {
        [XmlEnum("0")]
        _0,

        [XmlEnum("1")]
        _1,

        [XmlEnum("2")]
        _2
    }

    public enum EntrainmentRuleTypeEntrainmentTravellerType
    {
        None
    }

    public partial class ValidityValueTypeMinimumRestValidity
    {
    }

    public partial class ValidityValueTypePurchaseInAdvance
    {
    }

    public enum ValidityValueTypePurchaseNotAllowedRuleWeekDay
    {
        Mon,
        Tue,
        Wed,
        Thu,
        Fri,
        Sat,
        Sun
    }

    public enum FullResourceTypeMimeType
    {
    }

    public enum FullResourceTypeLanguage
    {
        de,
        en
    }

    public enum FullResourceTypeResolution
    {
    }
}
