using System.Xml.Serialization;

namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TariffLocationType
    {
        /// <remarks/>
        private RessourceRefType[] geoPolygonRefField;

        /// <remarks/>
        private RessourceRefType[] stationListRefField;

        /// <remarks/>
        private RessourceRefType[] stationsByZoneIdListRefField;

        /// <remarks/>
        private RessourceRefType[] tariffZoneListRefField;

        /// <remarks/>
        [XmlElement("GeoPolygonRef")]
        public RessourceRefType[] GeoPolygonRef
        {
            get { return geoPolygonRefField; }
            set { geoPolygonRefField = value; }
        }

        /// <remarks/>
        [XmlElement("StationListRef")]
        public RessourceRefType[] StationListRef
        {
            get { return stationListRefField; }
            set { stationListRefField = value; }
        }

        /// <remarks/>
        [XmlElement("StationsByZoneIdListRef")]
        public RessourceRefType[] StationsByZoneIdListRef
        {
            get { return stationsByZoneIdListRefField; }
            set { stationsByZoneIdListRefField = value; }
        }

        /// <remarks/>
        [XmlElement("TariffZoneListRef")]
        public RessourceRefType[] TariffZoneListRef
        {
            get { return tariffZoneListRefField; }
            set { tariffZoneListRefField = value; }
        }
    }
}
