using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// The resources (named product parameters) shown for one on-screen parameter type.
    /// </summary>
    public partial class ParamsToDisplayTypeProduct
    {
        [XmlElement("NamedRessource", typeof(RessourceMapTypeNamedRessource))]
        public object[] ressource { get; set; }

        [XmlAttribute()]
        public ParamOnScreenTypeType type { get; set; }
    }
}
