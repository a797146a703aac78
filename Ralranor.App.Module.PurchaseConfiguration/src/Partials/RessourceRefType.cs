using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    public partial class RessourceRefType
    {
        [XmlText()]
        public string Value { get; set; }

        [XmlAttribute()]
        public RessourceRefTypeMime Mime { get; set; }
    }

    /// <summary>
    /// Kind of the text a resource holds; the app reads Item0 texts as plain descriptions.
    /// </summary>
    public enum RessourceRefTypeMime
    {
        Item0
    }
}
