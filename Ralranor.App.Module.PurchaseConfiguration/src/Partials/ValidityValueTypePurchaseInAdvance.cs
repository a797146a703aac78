using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// How far ahead a product may be bought: MaxCount units of TimeUnit; RequestUnit is the unit
    /// the start is chosen in.
    /// </summary>
    public partial class ValidityValueTypePurchaseInAdvance
    {
        [XmlAttribute()]
        public int MaxCount { get; set; }

        [XmlAttribute()]
        public TimeUnitType TimeUnit { get; set; }

        [XmlAttribute()]
        public TimeUnitType RequestUnit { get; set; }

        [XmlAttribute()]
        public bool RequestStartsOnFirst { get; set; }
    }
}
