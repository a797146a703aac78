using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Number of named passengers a product needs; allowLess permits fewer.
    /// </summary>
    public partial class PricedProductRefTypeNamedPassengers
    {
        [XmlAttribute()]
        public bool allowLess { get; set; }

        [XmlText()]
        public int Value { get; set; }
    }
}
