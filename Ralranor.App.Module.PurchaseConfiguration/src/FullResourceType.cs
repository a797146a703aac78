using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FullResourceType
    {
        /// <remarks/>
        private System.DateTime beginField;

        /// <remarks/>
        private object itemField;

        /// <remarks/>
        private FullResourceTypeMimeType mimeTypeField;

        /// <remarks/>
        private FullResourceTypeLanguage languageField;

        /// <remarks/>
        private FullResourceTypeResolution resolutionField;

        /// <remarks/>
        private string idField;

        /// <remarks/>
        public System.DateTime Begin
        {
            get { return beginField; }
            set { beginField = value; }
        }

        /// <remarks/>
        [XmlElement("Content", typeof(byte[]), DataType = "base64Binary")]
        [XmlElement("Text", typeof(string))]
        public object Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

        /// <remarks/>
        public FullResourceTypeMimeType MimeType
        {
            get { return mimeTypeField; }
            set { mimeTypeField = value; }
        }

        /// <remarks/>
        public FullResourceTypeLanguage Language
        {
            get { return languageField; }
            set { languageField = value; }
        }

        /// <remarks/>
        public FullResourceTypeResolution Resolution
        {
            get { return resolutionField; }
            set { resolutionField = value; }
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
