using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Product assigned to a product group, by priced product id or by gattung id.
    /// </summary>
    public partial class ProductRefType
    {
        [XmlAttribute()]
        public string pricedProductId { get; set; }

        [XmlAttribute()]
        public string gattungId { get; set; }
    }
}
