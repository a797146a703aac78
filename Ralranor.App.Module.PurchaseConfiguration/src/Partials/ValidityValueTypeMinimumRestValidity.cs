using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// How long a ticket must still be valid when it starts: MaxCount units of TimeUnit.
    /// </summary>
    public partial class ValidityValueTypeMinimumRestValidity
    {
        [XmlAttribute()]
        public ValidityValueTypeMinimumRestValidityTimeUnit TimeUnit { get; set; }

        [XmlAttribute()]
        public int MaxCount { get; set; }
    }
}
