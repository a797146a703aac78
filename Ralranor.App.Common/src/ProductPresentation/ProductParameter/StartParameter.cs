/*
 * Holds the start point of a ticket as either a Station or a TariffZone, both kept in the base
 * property store. Each setter recomputes the displayed text, text color and visibilities in
 * SetStationTariffZone, then refreshes the empty flag of the product parameter bound through
 * SetProductParameters. Update later overrides the display from an entitlement count and disables
 * the parameter when that count is 0. Wherever both are set, the Station takes precedence over the
 * TariffZone.
 */
using System.Collections.Generic;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class StartParameter : ParameterValueApp, IStationParameter
    {
        /// <summary>
        /// Source of the resource string service. When it is null, the placeholder texts become
        /// null because the ?. chain stops at once.
        /// </summary>
        private readonly ICoreApp _coreApp;

        /// <summary>
        /// Bound by the first SetProductParameters call with a non-null argument. Until then the
        /// Station and TariffZone setters skip updating it.
        /// </summary>
        private ProductParameterApp _productParameter;
        private bool _zoneInsteadOfStation;

        public StartParameter(ICoreApp coreApp, List<string> stationsByZoneIdListRef = null,
            List<TariffZone> zoneList = null, bool zoneInsteadOfStation = false)
        {
            _coreApp = coreApp;
            GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
            // A null list is replaced by an empty one, while ZoneList may stay null.
            StationsByZoneIdListRef = stationsByZoneIdListRef ?? new List<string>();
            PossibleStationIfopts = new List<string>();
            ZoneList = zoneList;
            // Set before Station = null so that the placeholder state computed by that setter
            // already knows whether to show the progress indicator.
            ZoneInsteadOfStation = zoneInsteadOfStation;
            // Assigning null runs SetStationTariffZone, which shows the please-select text in the
            // attention color.
            Station = null;
            TestAutomationId = UITestAutomation.Ticketing.StartParameterTestAutomationId;
        }

        public override string TestAutomationIdListSelection
        {
            get
            {
                // Prefers the Station's tariff point ident, then the zone ident, and otherwise
                // uses the plain automation id.
                return Station != null
                    ? TestAutomationId + "_" + Station.TariffPointIdent
                    : TariffZone != null
                        ? TestAutomationId + "_" + TariffZone.Ident
                        : TestAutomationId;
            }
        }

        public Station Station
        {
            get { return Get<Station>(); }
            set
            {
                base.Set(value);
                SetStationTariffZone();
                SetProductParameters(_productParameter);
            }
        }

        public TariffZone TariffZone
        {
            get { return Get<TariffZone>(); }
            set
            {
                base.Set(value);
                SetStationTariffZone();
                SetProductParameters(_productParameter);
            }
        }

        public List<string> StationsByZoneIdListRef { get; set; }

        /// <summary>
        ///     In this class property we are going to store the Ifopts of the selectable Stations for the Start parameter if
        ///     zone list is not available.
        /// </summary>
        public List<string> PossibleStationIfopts { get; set; }

        public List<TariffZone> ZoneList { get; set; }

        public bool ZoneInsteadOfStation
        {
            get { return _zoneInsteadOfStation; }
            set
            {
                _zoneInsteadOfStation = value;
                // Zone mode removes the location image; station mode uses
                // ParameterConfig.LocationImage.
                AdditionalActionImage = value ? null : ParameterConfig.LocationImage;
            }
        }

        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            if (productParameter != null)
            {
                _productParameter = productParameter;
                productParameter.IsEmpty = Station == null && TariffZone == null;
            }
        }

        private void SetStationTariffZone()
        {
            // With nothing chosen, the progress indicator shows only in station mode. The extra
            // action image becomes visible only once a Station is picked, not for a zone.
            if (Station == null && TariffZone == null)
            {
                SelectedItemAsString = _coreApp
                    ?.GetService<IResourcesCacheService>()
                    .GetResString(ParameterConfig.PleaseSelectString);
                GetCurrentSelectedItemStringColor = () => ParameterConfig.AttentionTextColor;
                ValueAssigningInProgressVisibility = ZoneInsteadOfStation
                    ? Core.Utilities.VisibilityState.Collapsed
                    : Core.Utilities.VisibilityState.Visible;
                AdditionalActionImageVisibility = Core.Utilities.VisibilityState.Collapsed;
            }
            else if (Station != null)
            {
                SelectedItemAsString = Station.Name;
                GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
                ValueAssigningInProgressVisibility = Core.Utilities.VisibilityState.Collapsed;
                AdditionalActionImageVisibility = Core.Utilities.VisibilityState.Visible;
            }
            else if (TariffZone != null)
            {
                SelectedItemAsString = TariffZone.Name;
                GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
                ValueAssigningInProgressVisibility = Core.Utilities.VisibilityState.Collapsed;
                AdditionalActionImageVisibility = Core.Utilities.VisibilityState.Collapsed;
            }
        }

        /// <summary>
        /// Uses _productParameter without a null check, so SetProductParameters must already have
        /// received a non-null parameter.
        /// </summary>
        public void Update(int currentEntitlementCount)
        {
            // A count of 0 shows the not-required text in the inactive color and disables the
            // parameter while counting it as filled. Any other count re-enables it and repeats the
            // Station, TariffZone or placeholder display of SetStationTariffZone, without touching
            // the visibilities.
            if (currentEntitlementCount == 0)
            {
                SelectedItemAsString = _coreApp
                    ?.GetService<IResourcesCacheService>()
                    .GetResString(ParameterConfig.NotRequiredString);
                GetCurrentSelectedItemStringColor = () => ParameterConfig.InactiveTextColor;
                _productParameter.IsEmpty = false;
                _productParameter.IsEnabled = false;
            }
            else
            {
                _productParameter.IsEnabled = true;

                if (Station != null)
                {
                    SelectedItemAsString = Station.Name;
                    GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;

                    _productParameter.IsEmpty = false;
                }
                else if (TariffZone != null)
                {
                    SelectedItemAsString = TariffZone.Name;
                    GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;

                    _productParameter.IsEmpty = false;
                }
                else
                {
                    SelectedItemAsString = _coreApp
                        ?.GetService<IResourcesCacheService>()
                        .GetResString(ParameterConfig.PleaseSelectString);
                    GetCurrentSelectedItemStringColor = () => ParameterConfig.AttentionTextColor;

                    _productParameter.IsEmpty = true;
                }
            }
        }


        public override bool Equals(object obj)
        {
            return obj is StartParameter parameter && Equals(parameter);
        }

        protected bool Equals(StartParameter other)
        {
            // Station and TariffZone must each be null on both sides or equal by their own Equals.
            // The unparenthesized zone clause relies on && binding tighter than ||.
            return base.Equals(other) && ((Station == null && other.Station == null) ||
                                          Station != null && Station.Equals(other.Station)) &&
                   (TariffZone == null && other.TariffZone == null ||
                    TariffZone != null && TariffZone.Equals(other.TariffZone));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Null members add 0, and unchecked lets the multiplication by 397 wrap on
                // overflow.
                hashCode = (hashCode * 397) ^ (Station?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (TariffZone?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}
