using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GuthabenProductType
    {
        /// <remarks/>
        private string currencyField;

        /// <remarks/>
        private string gattungField;

        /// <remarks/>
        public string Currency
        {
            get { return currencyField; }
            set { currencyField = value; }
        }

        /// <remarks/>
        public string Gattung
        {
            get { return gattungField; }
            set { gattungField = value; }
        }
    }
}
