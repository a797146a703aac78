using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    public partial class ProductPresentationTariff
    {
        public ProductPresentationTariffTariffZones TariffZones { get; set; }

        [XmlArrayItem("EntrainmentRule", IsNullable = false)]
        public EntrainmentRuleType[] EntrainmentRules { get; set; }
    }

    public partial class PricedProductRefType
    {
        [XmlAttribute()]
        public string EntrainmentRuleId { get; set; }

        /// <summary>
        /// Where the product holds: its stations by zone, station lists and tariff zone lists.
        /// </summary>
        [XmlElement("TariffLocation")]
        public TariffLocationType[] Items { get; set; }
    }

    /// <summary>
    /// The tariff zone lists of a tariff; Value names the list that holds the tariff's own zones.
    /// </summary>
    public partial class ProductPresentationTariffTariffZones
    {
        [XmlElement("List")]
        public ProductPresentationTariffTariffZonesList[] List { get; set; }

        [XmlAttribute()]
        public string Value { get; set; }
    }

    /// <summary>
    /// One named list of tariff zones, referred to by a price level's start or destination zone list.
    /// </summary>
    public partial class ProductPresentationTariffTariffZonesList
    {
        [XmlElement("TariffZone")]
        public TariffZoneType[] TariffZone { get; set; }

        [XmlAttribute()]
        public string Name { get; set; }

        [XmlAttribute()]
        public string Value { get; set; }

        [XmlAttribute()]
        public string PriceLevelId { get; set; }
    }

    public partial class ProductPresentationGroupProductGroupRef
    {
        /// <summary>
        /// Place of the product group within its presentation group.
        /// </summary>
        [XmlAttribute()]
        public int Pos { get; set; }
    }
}
