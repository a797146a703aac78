using System.ComponentModel;
using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class ProductPresentationGroup
    {
        /// <remarks/>
        private RessourceRefType titleField;

        /// <remarks/>
        private RessourceMapType textElementsField;

        /// <remarks/>
        private RessourceMapType imagesField;

        /// <remarks/>
        private ProductPresentationGroupProductGroupRef[] productGroupRefsField;

        /// <remarks/>
        private int posField;

        /// <remarks/>
        private ProductPresentationGroupType typeField;

        /// <remarks/>
        private int maxEntriesField;

        /// <remarks/>
        private int priorityField;

        /// <remarks/>
        private string pvFilterField;

        public ProductPresentationGroup()
        {
            typeField = ProductPresentationGroupType.@static;
            maxEntriesField = 1;
            priorityField = 2;
        }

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
        [XmlArrayItem("ProductGroupRef", IsNullable = false)]
        public ProductPresentationGroupProductGroupRef[] ProductGroupRefs
        {
            get { return productGroupRefsField; }
            set { productGroupRefsField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public int Pos
        {
            get { return posField; }
            set { posField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        [DefaultValue(ProductPresentationGroupType.@static)]
        public ProductPresentationGroupType Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        [DefaultValue(1)]
        public int MaxEntries
        {
            get { return maxEntriesField; }
            set { maxEntriesField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        [DefaultValue(2)]
        public int Priority
        {
            get { return priorityField; }
            set { priorityField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string PvFilter
        {
            get { return pvFilterField; }
            set { pvFilterField = value; }
        }
    }
}
