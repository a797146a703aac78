using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    public partial class ProductRefType
    {
        /// <summary>
        /// Currency of the credit stock (stripes) that the assigned product is paid with.
        /// </summary>
        [XmlAttribute()]
        public string currency { get; set; }
    }
}
