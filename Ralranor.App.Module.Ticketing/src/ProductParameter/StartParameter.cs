/*
 * Holds a start point chosen as a station or as a tariff zone and keeps the owning product
 * parameter's display in step with it. The last non-null product parameter passed to
 * SetProductParameters is remembered; afterwards each Station or TariffZone change refreshes the
 * display text and that parameter's IsEmpty flag. Update switches the parameter off when no
 * entitlements are counted and back on otherwise. A station wins over a zone when both are set.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class StartParameter : ParameterValue, IStationParameter
    {
        /// <summary>
        /// Assigning Station through its setter sets the initial text to "Please select"; no
        /// product parameter is known yet, so nothing else changes. A null zone-id list becomes an
        /// empty list, but a null zone list stays null.
        /// </summary>
        public StartParameter(List<string> stationsByZoneIdListRef = null, List<TariffZone> zoneList = null, bool zoneInsteadOfStation = false)
        {
            StationsByZoneIdListRef = stationsByZoneIdListRef ?? new List<string>();
            PossibleStationIfopts = new List<string>();
            ZoneList = zoneList;
            ZoneInsteadOfStation = zoneInsteadOfStation;
            Station = null;
        }

        /// <summary>
        /// Set only by SetProductParameters with a non-null argument; Update dereferences it, so it
        /// must be set before Update is called.
        /// </summary>
        private IProductParameter _productParameter;

        private bool _zoneInsteadOfStation;
        private Station _station;
        private TariffZone _tariffZone;

        public Station Station
        {
            get => _station;
            // The display text is refreshed before the remembered parameter's IsEmpty, which is
            // skipped while none is remembered.
            set
            {
                _station = value;

                SetStationTariffZone();
                SetProductParameters(_productParameter);
            }
        }

        public TariffZone TariffZone
        {
            get => _tariffZone;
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
            get => _zoneInsteadOfStation;
            set => _zoneInsteadOfStation = value;
        }

        /// <summary>
        /// A null argument is ignored and keeps the earlier remembered parameter; otherwise it
        /// becomes the remembered one and is empty only when neither Station nor TariffZone is set.
        /// </summary>
        public override void SetProductParameters(IProductParameter productParameter)
        {
            if (productParameter != null)
            {
                _productParameter = productParameter;
                if (Station != null || TariffZone != null)
                {
                    productParameter.IsEmpty = false;
                }
                else
                {
                    productParameter.IsEmpty = true;
                }
            }
        }

        private void SetStationTariffZone()
        {
            if (Station == null && TariffZone == null)
            {
                SelectedItemAsString = "Please select";
            }
            else
            {
                if (Station != null)
                {
                    SelectedItemAsString = Station.Name;
                }
                else if (TariffZone != null)
                {
                    SelectedItemAsString = TariffZone.Name;
                }
            }
        }

        /// <summary>
        /// A count of 0 shows "Not required" and disables the parameter while marking it filled, so
        /// it is not a missing choice; any other count, negative included, re-enables it and
        /// mirrors the station, zone or "Please select" state.
        /// </summary>
        public void Update(int currentEntitlementCount)
        {
            if(currentEntitlementCount == 0)
            {
                SelectedItemAsString = "Not required";
                _productParameter.IsEmpty = false;
                _productParameter.IsEnabled = false;
            }
            else
            {
                _productParameter.IsEnabled = true;
                if (Station != null)
                {
                    SelectedItemAsString = Station.Name;
                    _productParameter.IsEmpty = false;
                }
                else if (TariffZone != null)
                {
                    SelectedItemAsString = TariffZone.Name;
                    _productParameter.IsEmpty = false;
                }
                else
                {
                    SelectedItemAsString = "Please select";
                    _productParameter.IsEmpty = true;
                }
            }
        }

        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is StartParameter parameterValue && Equals(parameterValue);
        }

        /// <summary>
        /// Besides the base, only Station and TariffZone are compared; the id lists, zone list and
        /// zone flag are ignored.
        /// </summary>
        protected bool Equals(StartParameter other)
        {
            return base.Equals(other) && (Station == null && other.Station == null || Station != null && Station.Equals(other.Station)) && (TariffZone == null && other.TariffZone == null || TariffZone != null && TariffZone.Equals(other.TariffZone));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                // A null Station or TariffZone counts as 0 here, as Equals allows both to be
                // null.
                hashCode = hashCode * 397 ^ (Station?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (TariffZone?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        #endregion EqualsAndHashCode
    }
}
