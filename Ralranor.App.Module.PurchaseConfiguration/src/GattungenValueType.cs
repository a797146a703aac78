using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GattungenValueType : ParamValueType
    {
        /// <remarks/>
        private GattungenValueTypeMultiTripEntitlementFixedEntity multiTripEntitlementFixedEntityField;

        /// <remarks/>
        private bool multiTripEntitlementFixedEntityFieldSpecified;

        /// <remarks/>
        public GattungenValueTypeMultiTripEntitlementFixedEntity MultiTripEntitlementFixedEntity
        {
            get { return multiTripEntitlementFixedEntityField; }
            set { multiTripEntitlementFixedEntityField = value; }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MultiTripEntitlementFixedEntitySpecified
        {
            get { return multiTripEntitlementFixedEntityFieldSpecified; }
            set { multiTripEntitlementFixedEntityFieldSpecified = value; }
        }
    }
}
