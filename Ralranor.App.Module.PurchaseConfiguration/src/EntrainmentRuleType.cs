using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class EntrainmentRuleTypeEntrainment : ParamValueType
    {
        /// <remarks/>
        private int kaTypeField;

        /// <remarks/>
        private int requestTypeField;

        /// <remarks/>
        private int minField;

        /// <remarks/>
        private int maxField;

        /// <remarks/>
        private EntrainmentRuleTypeEntrainmentTravellerType travellerTypeField;

        /// <remarks/>
        [XmlAttribute()]
        public int KaType
        {
            get { return kaTypeField; }
            set { kaTypeField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public int RequestType
        {
            get { return requestTypeField; }
            set { requestTypeField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public int Min
        {
            get { return minField; }
            set { minField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public int Max
        {
            get { return maxField; }
            set { maxField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public EntrainmentRuleTypeEntrainmentTravellerType TravellerType
        {
            get { return travellerTypeField; }
            set { travellerTypeField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EntrainmentRuleType
    {
        /// <remarks/>
        private EntrainmentRuleTypeEntrainment[] entrainmentField;

        /// <remarks/>
        private RessourceMapType[] textElementsField;

        /// <remarks/>
        private string idField;

        /// <remarks/>
        [XmlElement("Entrainment")]
        public EntrainmentRuleTypeEntrainment[] Entrainment
        {
            get { return entrainmentField; }
            set { entrainmentField = value; }
        }

        /// <remarks/>
        [XmlElement("TextElements")]
        public RessourceMapType[] TextElements
        {
            get { return textElementsField; }
            set { textElementsField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }
    }
}
