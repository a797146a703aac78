using System;
using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ValidityValueType : ParamValueType
    {
        /// <remarks/>
        private ValidityValueTypeMinimumRestValidity minimumRestValidityField;

        /// <remarks/>
        private ValidityValueTypePurchaseInAdvance purchaseInAdvanceField;

        /// <remarks/>
        private ValidityValueTypePurchaseNotAllowedRule[] purchaseNotAllowedField;

        /// <remarks/>
        public ValidityValueTypeMinimumRestValidity MinimumRestValidity
        {
            get { return minimumRestValidityField; }
            set { minimumRestValidityField = value; }
        }

        /// <remarks/>
        public ValidityValueTypePurchaseInAdvance PurchaseInAdvance
        {
            get { return purchaseInAdvanceField; }
            set { purchaseInAdvanceField = value; }
        }

        /// <remarks/>
        [XmlArrayItem("PurchaseNotAllowedRule", IsNullable = false)]
        public ValidityValueTypePurchaseNotAllowedRule[] PurchaseNotAllowed
        {
            get { return purchaseNotAllowedField; }
            set { purchaseNotAllowedField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class ValidityValueTypePurchaseNotAllowedRule
    {
        /// <remarks/>
        private ValidityValueTypePurchaseNotAllowedRuleDayTime dayTimeField;

        /// <remarks/>
        private ValidityValueTypePurchaseNotAllowedRuleWeekDay[] weekDayField;

        /// <remarks/>
        private DateTime fromField;

        /// <remarks/>
        private bool fromFieldSpecified;

        /// <remarks/>
        private DateTime toField;

        /// <remarks/>
        private bool toFieldSpecified;

        /// <remarks/>
        public ValidityValueTypePurchaseNotAllowedRuleDayTime DayTime
        {
            get { return dayTimeField; }
            set { dayTimeField = value; }
        }

        /// <remarks/>
        [XmlElement("WeekDay")]
        public ValidityValueTypePurchaseNotAllowedRuleWeekDay[] WeekDay
        {
            get { return weekDayField; }
            set { weekDayField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "dateTime")]
        public DateTime From
        {
            get { return fromField; }
            set { fromField = value; }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool FromSpecified
        {
            get { return fromFieldSpecified; }
            set { fromFieldSpecified = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "dateTime")]
        public DateTime To
        {
            get { return toField; }
            set { toField = value; }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool ToSpecified
        {
            get { return toFieldSpecified; }
            set { toFieldSpecified = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class ValidityValueTypePurchaseNotAllowedRuleDayTime
    {
        /// <remarks/>
        private DateTime fromField;

        /// <remarks/>
        private DateTime toField;

        /// <remarks/>
        private DateTime beginField;

        /// <remarks/>
        private bool beginFieldSpecified;

        /// <remarks/>
        [XmlAttribute(DataType = "time")]
        public DateTime From
        {
            get { return fromField; }
            set { fromField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "time")]
        public DateTime To
        {
            get { return toField; }
            set { toField = value; }
        }

        /// <remarks/>
        [XmlAttribute(DataType = "time")]
        public DateTime Begin
        {
            get { return beginField; }
            set { beginField = value; }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool BeginSpecified
        {
            get { return beginFieldSpecified; }
            set { beginFieldSpecified = value; }
        }
    }
}
