/*
 * Holds a destination chosen as either a station or a tariff zone and keeps its display text in
 * step with that choice. The product parameter passed to SetProductParameters is remembered. Each
 * later Station or TariffZone assignment relabels the selection and refreshes that parameter's
 * IsEmpty. Until a non-null product parameter has been passed in, those refreshes do nothing.
 */
using Ralranor.App.Module.Ticketing.NewProductParameter;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class DestParameter : ParameterValue, IStationParameter
    {
        /// <summary>
        /// This is the last non-null target of SetProductParameters, and it stays null until that
        /// method first receives one.
        /// </summary>
        private IProductParameter _productParameter;
        private bool _zoneInsteadOfStation;

        private Stations.Station _station;
        private TariffZone _tariffZone;

        public Stations.Station Station
        {
            get { return _station; }
            set
            {
                _station = value;
                SetStationTariffZone();              
                SetProductParameters(_productParameter);
            }
        }
        public TariffZone TariffZone
        {
            get { return _tariffZone; }
            set
            {
                _tariffZone = value;
                SetStationTariffZone();
                SetProductParameters(_productParameter);
            }
        }

        public List<string> StationsByZoneIdListRef { get; set; }
        public List<string> PossibleStationIfopts { get; set; }
        public List<TariffZone> ZoneList { get; set; }

        public bool ZoneInsteadOfStation
        {
            get { return _zoneInsteadOfStation; }
            set
            {
                _zoneInsteadOfStation = value;
            }
        }

        public DestParameter(List<string> stationsByZoneIdListRef = null, List<TariffZone> zoneList = null, bool zoneInsteadOfStation = false) 
        {
            // A null list is replaced by an empty one, while a null zoneList stays null.
            StationsByZoneIdListRef = stationsByZoneIdListRef ?? new List<string>();
            PossibleStationIfopts = new List<string>();
            ZoneList = zoneList;
            ZoneInsteadOfStation = zoneInsteadOfStation;
            // Assigning through the property runs SetStationTariffZone, so a new instance starts
            // with the label "Please select". The SetProductParameters call that follows returns
            // at once, because no target is known yet.
            Station = null;
        }

        public override void SetProductParameters(IProductParameter productParameter)
        {
            if (productParameter == null) return;
            _productParameter = productParameter;
            // Either a station or a tariff zone is enough for the target to count as filled.
            if (Station != null || TariffZone != null)
                productParameter.IsEmpty = false;
            else
                productParameter.IsEmpty = true;
        }

        private void SetStationTariffZone()
        {
            if (Station == null && TariffZone == null)
            {
                SelectedItemAsString = "Please select";
                return;
            }

            // Station wins: when both are set the label is the station's name, and the zone name
            // shows only when Station is null.
            if (Station != null)
            {
                SelectedItemAsString = Station.Name;
                return;
            }

            if(TariffZone != null)
                SelectedItemAsString = TariffZone.Name;
        }

        public override bool Equals(object obj)
        {
            var other = obj as DestParameter;
            return other != null && Equals(other);
        }

        protected bool Equals(DestParameter other)
        {
            // Station and TariffZone must each be null on both sides or equal by their own Equals.
            // The station and zone lists and ZoneInsteadOfStation are not compared.
            return base.Equals(other) &&
                   ((Station == null && other.Station == null) || Station != null && this.Station.Equals(other.Station))
                   &&
                   ((TariffZone == null && other.TariffZone == null) || TariffZone != null && this.TariffZone.Equals(other.TariffZone));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ (Station != null ? Station.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (TariffZone != null ? TariffZone.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
