using System;
using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// A tariff in one version: its priced products, product groups and parameter values.
    /// </summary>
    public partial class ProductPresentationTariff
    {
        public ProductPresentationTariffParameters Parameters { get; set; }

        [XmlArrayItem("PricedProduct", IsNullable = false)]
        public PricedProductRefType[] Products { get; set; }

        [XmlArrayItem("ProductGroup", IsNullable = false)]
        public ProductGroupType[] ProductGroups { get; set; }

        [XmlArrayItem("GuthabenProdukt", IsNullable = false)]
        public GuthabenProductType[] GuthabenProdukte { get; set; }

        [XmlAttribute()]
        public string Id { get; set; }

        [XmlAttribute()]
        public DateTime Version { get; set; }
    }
}
