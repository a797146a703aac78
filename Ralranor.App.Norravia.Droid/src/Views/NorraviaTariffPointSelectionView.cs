/*
 * Shows a map for choosing a tariff point and colors station markers by zone. A station's zone is
 * looked up in the Norravia station cache info. A zone in ListStationA gets hue A; otherwise a
 * zone in ListStationB gets hue B; every other zone gets hue C. The same rule colors new
 * unselected markers and restores the selected marker's icon when its info window closes.
 */
using Android.App;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Common.Droid.Views;
using Ralranor.App.Common.Enquiry;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;

namespace Ralranor.App.Norravia.Droid.Views
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden, ConfigurationChanges = ConfigChanges.UiMode)]
    public class NorraviaTariffPointSelectionView : BaseTariffPointSelectionView<INorraviaTariffPointSelectionViewModel>
    {
        #region Fields
        /// <summary>
        /// Hue values in degrees for BitmapDescriptorFactory.DefaultMarker.
        /// </summary>
        private const float HueStationA = 40f;
        private const float HueStationB = 196f;
        private const float HueStationC = 145f;
        #endregion Fields

        #region Properties

        protected override int LayoutId => Resource.Layout.view_tariff_point_selection;
        #endregion Properties

        #region Methods

        protected override void OnInitializeView()
        {
            // The map view is found and assigned before the base initialization runs.
            MapView = FindViewById<MapView>(Resource.Id.mapView);
            base.OnInitializeView();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        /// <summary>
        /// Recolors SelectedMarker rather than the marker passed in, using the selected station's
        /// zone. If the cache info is missing or of another type, the icon stays as it is. The base
        /// handler runs in every case.
        /// </summary>
        public override void OnInfoWindowClose(Marker marker)
        {
            if (ViewModel.StationCache?.StationCacheInfo != null)
            {
                if (ViewModel.SelectedStation?.Station != null && SelectedMarker != null)
                {
                    var settings = ViewModel.StationCache.StationCacheInfo as NorraviaStationCacheInfo;
                    if (settings != null)
                    {
                        // Checked in order, so a zone listed in both A and B gets hue A, and a
                        // zone in neither list gets HueStationC.
                        if (settings.ListStationA.Contains(ViewModel.SelectedStation.Station.Zone))
                        {
                            SelectedMarker.SetIcon(BitmapDescriptorFactory.DefaultMarker(HueStationA));
                        }
                        else if (settings.ListStationB.Contains(ViewModel.SelectedStation.Station.Zone))
                        {
                            SelectedMarker.SetIcon(BitmapDescriptorFactory.DefaultMarker(HueStationB));
                        }
                        else
                        {
                            SelectedMarker.SetIcon(BitmapDescriptorFactory.DefaultMarker(HueStationC));
                        }
                    }
                }
            }
            base.OnInfoWindowClose(marker);
        }

        protected override MarkerOptions CreateNonSelectedMarkerOptions(StationModel stationModel, MarkerOptions markerOptions)
        {
            // Without Norravia cache info, the options are returned unchanged.
            if (ViewModel.StationCache.StationCacheInfo != null)
            {
                var settings = ViewModel.StationCache.StationCacheInfo as NorraviaStationCacheInfo;
                if (settings != null)
                {
                    if (settings.ListStationA.Contains(stationModel.Station.Zone))
                    {
                        markerOptions.SetIcon(BitmapDescriptorFactory.DefaultMarker(HueStationA));
                    }
                    else if (settings.ListStationB.Contains(stationModel.Station.Zone))
                    {
                        markerOptions.SetIcon(BitmapDescriptorFactory.DefaultMarker(HueStationB));
                    }
                    else
                    {
                        markerOptions.SetIcon(BitmapDescriptorFactory.DefaultMarker(HueStationC));
                    }
                }
            }
            return markerOptions;
        }
        #endregion Methods
    }
}
