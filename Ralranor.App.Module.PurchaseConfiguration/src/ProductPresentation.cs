using System;
using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class ProductPresentation
    {
        /// <remarks/>
        private ProductPresentationGroup[] groupsField;

        /// <remarks/>
        private ProductPresentationTariff[] tariffsField;

        /// <remarks/>
        private ProductPresentationLanguage languageField;

        /// <remarks/>
        private ProductPresentationAppOS appOSField;

        /// <remarks/>
        private bool appOSFieldSpecified;

        /// <remarks/>
        private string appNameField;

        /// <remarks/>
        private string appVersionField;

        /// <remarks/>
        [XmlArrayItem("Group", IsNullable = false)]
        public ProductPresentationGroup[] Groups
        {
            get { return groupsField; }
            set { groupsField = value; }
        }

        /// <remarks/>
        [XmlArrayItem("Tariff", IsNullable = false)]
        public ProductPresentationTariff[] Tariffs
        {
            get { return tariffsField; }
            set { tariffsField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public ProductPresentationLanguage Language
        {
            get { return languageField; }
            set { languageField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public ProductPresentationAppOS AppOS
        {
            get { return appOSField; }
            set { appOSField = value; }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool AppOSSpecified
        {
            get { return appOSFieldSpecified; }
            set { appOSFieldSpecified = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string AppName
        {
            get { return appNameField; }
            set { appNameField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string AppVersion
        {
            get { return appVersionField; }
            set { appVersionField = value; }
        }
    }
}
