using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(PriceLevelValueType))]
    [XmlIncludeAttribute(typeof(TariffClassValueType))]
    [XmlIncludeAttribute(typeof(GattungenValueType))]
    [XmlIncludeAttribute(typeof(ServiceClassValueType))]
    [XmlIncludeAttribute(typeof(ReductionTypeValueType))]
    [XmlIncludeAttribute(typeof(ValidityValueType))]
    public partial class ParamValueType
    {
        /// <remarks/>
        private RessourceRefType titleField;

        /// <remarks/>
        private RessourceMapType textElementsField;

        /// <remarks/>
        private RessourceMapType imagesField;

        /// <remarks/>
        private string idField;

        /// <remarks/>
        private int posField;

        /// <remarks/>
        private bool posFieldSpecified;

        /// <remarks/>
        private bool defaultField;

        /// <remarks/>
        private bool defaultFieldSpecified;

        /// <remarks/>
        public RessourceRefType Title
        {
            get { return titleField; }
            set { titleField = value; }
        }

        /// <remarks/>
        public RessourceMapType TextElements
        {
            get { return textElementsField; }
            set { textElementsField = value; }
        }

        /// <remarks/>
        public RessourceMapType Images
        {
            get { return imagesField; }
            set { imagesField = value; }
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
        public int Pos
        {
            get { return posField; }
            set { posField = value; }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool PosSpecified
        {
            get { return posFieldSpecified; }
            set { posFieldSpecified = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool Default
        {
            get { return defaultField; }
            set { defaultField = value; }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool DefaultSpecified
        {
            get { return defaultFieldSpecified; }
            set { defaultFieldSpecified = value; }
        }
    }
}
