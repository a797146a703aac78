using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// A product group of a tariff: the products assigned to it and the parameters it shows.
    /// </summary>
    public partial class ProductGroupType
    {
        public RessourceRefType Title { get; set; }

        public RessourceMapType TextElements { get; set; }

        public RessourceMapType Images { get; set; }

        [XmlArrayItem("ProductRef", IsNullable = false)]
        public ProductRefType[] AssignedProductRefs { get; set; }

        [XmlArrayItem("ParamOnScreen", IsNullable = false)]
        public ParamOnScreenType[] ParametersOnScreen { get; set; }

        [XmlAttribute()]
        public string Id { get; set; }

        [XmlAttribute()]
        public ProductGroupTypeSpecialType SpecialType { get; set; }

        [XmlIgnore()]
        public bool SpecialTypeSpecified { get; set; }

        /// <summary>
        /// Place of the group among the groups of its tariff; the relational shop keeps it beside each product.
        /// </summary>
        [XmlAttribute()]
        public int Pos { get; set; }
    }
}
