using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TariffZoneType
    {
        /// <remarks/>
        private string[] assignedStationsField;

        /// <remarks/>
        private string idField;

        /// <remarks/>
        private string nameField;

        /// <remarks/>
        [XmlArrayItem("Ifopt", IsNullable = false)]
        public string[] AssignedStations
        {
            get { return assignedStationsField; }
            set { assignedStationsField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }
    }
}
