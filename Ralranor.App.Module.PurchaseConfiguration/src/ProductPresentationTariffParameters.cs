/*
 * Holds the six lists of parameter values a tariff defines, for XML serialization. Each property
 * becomes a wrapping element named after the property, and each entry inside it takes the element
 * name given by XmlArrayItem. A priced product's ids point into these lists.
 */
using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// The parameter values a tariff defines; products refer to them by id.
    /// </summary>
    public partial class ProductPresentationTariffParameters
    {
        [XmlArrayItem("Validity", IsNullable = false)]
        public ValidityValueType[] Validities { get; set; }

        [XmlArrayItem("PriceLevel", IsNullable = false)]
        public PriceLevelValueType[] PriceLevels { get; set; }

        [XmlArrayItem("TariffClass", IsNullable = false)]
        public TariffClassValueType[] TariffClasses { get; set; }

        /// <summary>
        /// Entries are written as Gattung elements, even though the type is named
        /// GattungenValueType.
        /// </summary>
        [XmlArrayItem("Gattung", IsNullable = false)]
        public GattungenValueType[] Gattungen { get; set; }

        [XmlArrayItem("ServiceClass", IsNullable = false)]
        public ServiceClassValueType[] ServiceClasses { get; set; }

        [XmlArrayItem("ReductionType", IsNullable = false)]
        public ReductionTypeValueType[] ReductionTypes { get; set; }
    }
}
