using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    public partial class PricedProductRefType
    {
        public RessourceMapType TextElements { get; set; }

        public RessourceMapType Images { get; set; }

        public PricedProductRefTypeNamedPassengers NamedPassengers { get; set; }

        [XmlAttribute()]
        public string Name { get; set; }

        [XmlIgnore()]
        public bool NumEntitlementsSpecified { get; set; }

        [XmlAttribute()]
        public int MaxNumPurchase { get; set; }

        [XmlIgnore()]
        public bool MaxNumPurchaseSpecified { get; set; }

        [XmlAttribute()]
        public bool BuyingWithoutEntitlementActivationPossible { get; set; }

        [XmlIgnore()]
        public bool BuyingWithoutEntitlementActivationPossibleSpecified { get; set; }

        [XmlAttribute()]
        public PricedProductRefTypeOffEntitlementRequired OffEntitlementRequired { get; set; }

        [XmlIgnore()]
        public bool OffEntitlementRequiredSpecified { get; set; }
    }
}
