using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// A resource of a map under its Name; RessourceName names a product parameter.
    /// </summary>
    public partial class RessourceMapTypeNamedRessource
    {
        public RessourceRefType Res { get; set; }

        [XmlAttribute()]
        public NamedRessourceName Name { get; set; }

        [XmlAttribute()]
        public string RessourceName { get; set; }
    }
}
