using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    public partial class RessourceRefType
    {
        [XmlText()]
        public string Value { get; set; }
    }
}
