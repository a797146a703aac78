using System;
using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Reference to one priced product variant: the ids of its parameter values and the period
    /// in which it is valid.
    /// </summary>
    public partial class PricedProductRefType
    {
        [XmlAttribute()]
        public string Id { get; set; }

        [XmlAttribute()]
        public DateTime ValidFrom { get; set; }

        [XmlAttribute()]
        public DateTime ValidTo { get; set; }

        [XmlAttribute()]
        public string GattungId { get; set; }

        [XmlAttribute()]
        public int NumEntitlements { get; set; }

        [XmlAttribute()]
        public string PriceLevelId { get; set; }

        [XmlAttribute()]
        public string ReductionTypeId { get; set; }

        [XmlAttribute()]
        public string ReturnValidityId { get; set; }

        [XmlAttribute()]
        public string ServiceClassId { get; set; }

        [XmlAttribute()]
        public string TariffClassId { get; set; }

        [XmlAttribute()]
        public string ValidityId { get; set; }
    }
}
