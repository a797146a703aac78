using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// One parameter a product group shows on screen, at position Pos.
    /// </summary>
    public partial class ParamOnScreenType
    {
        public RessourceRefType Title { get; set; }

        public RessourceMapType TextElements { get; set; }

        public RessourceMapType Images { get; set; }

        [XmlAttribute()]
        public ParamOnScreenTypeType Type { get; set; }

        [XmlAttribute()]
        public int Pos { get; set; }

        [XmlAttribute()]
        public string Default { get; set; }
    }
}
