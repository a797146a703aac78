using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PriceLevelValueType : ParamValueType
    {
        /// <remarks/>
        private TariffLocationType geoInfoField;

        /// <remarks/>
        private RessourceRefType mapImageField;

        /// <remarks/>
        private string aggregatedPriceLevelsField;

        /// <remarks/>
        private string startZoneListField;

        /// <remarks/>
        private string destinationZoneListField;

        /// <remarks/>
        private PriceLevelValueTypeMatchType matchTypeField;

        /// <remarks/>
        private bool matchTypeFieldSpecified;

        /// <remarks/>
        public TariffLocationType GeoInfo
        {
            get { return geoInfoField; }
            set { geoInfoField = value; }
        }

        /// <remarks/>
        public RessourceRefType MapImage
        {
            get { return mapImageField; }
            set { mapImageField = value; }
        }

        /// <remarks/>
        public string AggregatedPriceLevels
        {
            get { return aggregatedPriceLevelsField; }
            set { aggregatedPriceLevelsField = value; }
        }

        /// <remarks/>
        public string StartZoneList
        {
            get { return startZoneListField; }
            set { startZoneListField = value; }
        }

        /// <remarks/>
        public string DestinationZoneList
        {
            get { return destinationZoneListField; }
            set { destinationZoneListField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        public PriceLevelValueTypeMatchType MatchType
        {
            get { return matchTypeField; }
            set { matchTypeField = value; }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MatchTypeSpecified
        {
            get { return matchTypeFieldSpecified; }
            set { matchTypeFieldSpecified = value; }
        }
    }
}
