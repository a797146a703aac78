using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RessourceMapType
    {
        /// <remarks/>
        private RessourceMapTypeNamedRessource[] namedRessourceField;

        /// <remarks/>
        [XmlElement("NamedRessource")]
        public RessourceMapTypeNamedRessource[] NamedRessource
        {
            get { return namedRessourceField; }
            set { namedRessourceField = value; }
        }
    }
}
