using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Names product group Value of tariff TariffId.
    /// </summary>
    public partial class ProductPresentationGroupProductGroupRef
    {
        [XmlAttribute()]
        public string TariffId { get; set; }

        [XmlText()]
        public string Value { get; set; }
    }
}
