using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Which product parameters to display, per on-screen parameter type.
    /// </summary>
    public partial class ParamsToDisplayType
    {
        [XmlElement("Product")]
        public ParamsToDisplayTypeProduct[] Product { get; set; }
    }
}
