/*
 * A map-based location picker that loads stop points around a coordinate, keeps them in an
 * observable list and pushes them, each with a selected flag, to the map through the SetMarker
 * delegate. When the feature flag asks for it, every load is gated behind a Google data consent
 * setting stored in the key-value database, and granting consent writes that setting and reruns
 * the initial load. Each LoadStations call cancels the previous call's token, so only the newest
 * search updates markers and the loading indicator. Marker taps pick from the visible list by
 * exact coordinates, and SelectCommand verifies the chosen point through the location API before
 * dismissing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
  public class BaseEnquiryMapSearchViewModel : ViewModel, IEnquiryMapSearchViewModel
  {
    public const float CameraZoom = 15f;

    public const float StationZoom = 15f;

    private const double StationCoordinateTappedSearchRadius = 2000;

    private const double InitialStationsSearchRadius = 1000;

    /// <summary>
    /// Zoom threshold for markers: at 12 the "zoom in" text shows and markers are cleared, while at
    /// 15 a pan fetches stops. At exactly 13.45 the text is collapsed, but a pan neither fetches
    /// nor clears.
    /// </summary>
    private const float HideMarkerZoomLevel = 13.45f;

    private readonly IConfiguration _configuration;

    private readonly IKeyValueDatabase _database;

    private readonly IFeatureFlags _featureFlags;

    private readonly ILocationProvider _locationProvider;

    private readonly ObservableList<TravelPoint> _visibleTravelPoints;

    private readonly ITravelEnquiryApi _enquiryApi;

    private TravelPoint _currentlySelectedPoint;

    /// <summary>
    /// Token source of the newest LoadStations run; it is cancelled and replaced whenever a new run
    /// starts.
    /// </summary>
    private CancellationTokenSource _searchStationsCts;

    public BaseEnquiryMapSearchViewModel(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase, IConfiguration configuration, IFeatureFlags featureFlags, ITravelEnquiryApi travelEnquiryApi, ILocationProvider locationProvider)
      : base(coreApp)
    {
      _configuration = configuration;
      _database = keyValueDatabase;
      _featureFlags = featureFlags;
      _enquiryApi = travelEnquiryApi;
      _locationProvider = locationProvider;

      _visibleTravelPoints = new ObservableList<TravelPoint>();

      LoadingIndicatorVisibility = VisibilityState.Visible;
      NoStationsTextVisibility = VisibilityState.Collapsed;

      Title = GetResString(Text.ENQUIRY_SEARCHMAP_TITLE);

      // Init
      SelectedPoint = null;

      BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });
      SelectCommand = new AsyncCommand(async () => { await SelectLocation(); });

      GoogleMapsConsentButtonCommand = new AsyncCommand(async () => { await UpdateGoogleMapsConsent(true); });
      GoogleMapsConsentLinkCommand = new AsyncCommand(async () => { await OpenDataProtection(); });

      // The consent banner is shown only when the flag is on and no stored consent exists;
      // otherwise loading proceeds without it.
      GoogleMapsConsentVisibility = featureFlags.HasGoogleDataConsent && HasGoogleDataConsent() == false
        ? VisibilityState.Visible
        : VisibilityState.Collapsed;
    }

    /// <summary>
    /// Receives every visible point with its selected flag, plus the token of the load that
    /// produced the list, so the map side can drop stale work.
    /// </summary>
    public delegate void SetMarkerDelegate(List<(TravelPoint Point, bool IsSelected)> marker, CancellationToken token);

    public string AddressName => _currentlySelectedPoint?.Name ?? "";

    public ICommand BackCommand { get; }

    public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

    public bool BackImageHidden { get; set; }

    /// <summary>
    /// Always false, so the dialog closes only through BackCommand or SelectCommand.
    /// </summary>
    public override bool IsUserDismissable { get => default(bool); }

    public bool OnlyStationsSelectable { get; set; }

    public VisibilityState LoadingIndicatorVisibility { get => Get<VisibilityState>(); set => Set(value); }

    public VisibilityState NoStationsTextVisibility { get => Get<VisibilityState>(); protected set => Set(value); }

    public VisibilityState GoogleMapsConsentVisibility { get => Get<VisibilityState>(); protected set => Set(value); }

    public ITextResource NoStationsVisible => Text.TARIFFPOINTSELECTION_ZOOMIN_TO_SHOW_STATIONS;

    public LatLngLocation CurrentUserLocation { get => Get<LatLngLocation>(); set => Set(value); }

    public ITextResource SelectButtonText => Text.SELECT;

    /// <summary>
    /// The select button appears once a marker tap or map tap has set a current point.
    /// </summary>
    public VisibilityState SelectButtonVisibility => _currentlySelectedPoint == null ? VisibilityState.Collapsed : VisibilityState.Visible;

    public virtual ButtonColorsModel SelectButtonColors => ButtonColorsModel.DEFAULT;

    public ICommand SelectCommand { get; }

    public SetMarkerDelegate SetMarker { get; set; }

    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local", Justification = "Setter is needed in order to access value from MapSelectionPoint-VM")]
    public TypedLocation SelectedPoint { get; private set; }

    public ITextResource GoogleMapsConsentText => Text.GOOGLE_MAPS_DATA_CONSENT_TITLE;

    public ITextResource GoogleMapsConsentLink => Text.GOOGLE_MAPS_DATA_CONSENT_LINK;

    public ITextResource GoogleMapsConsentButton => Text.GOOGLE_MAPS_DATA_CONSENT_BUTTON;

    public ICommand GoogleMapsConsentButtonCommand { get; }

    public ICommand GoogleMapsConsentLinkCommand { get; }

    public IColor GoogleMapsLinkColor => CommonColor.ButtonThirdActionContent;

    public ButtonColorsModel GoogleMapsConsentButtonColors => ButtonColorsModel.DEFAULT;

    /// <summary>
    /// A map tap searches 2000 around the tap at CameraZoom 15, which is above the marker
    /// threshold.
    /// </summary>
    public async Task CoordinateOnMapTapped(double latitude, double longtitude) => await LoadStations(latitude, longtitude, true, StationCoordinateTappedSearchRadius, CameraZoom);

    public async Task LoadStations(double latitude, double longtitude, double radius, float cameraZoom) => await LoadStations(latitude, longtitude, false, radius, cameraZoom);

    public void SelectMarker(double latitude, double longtitude)
    {
      // Doubles are compared exactly, so the map must pass back the same coordinate values it
      // received from SetMarker. A tap with no exact match changes nothing.
      var point = _visibleTravelPoints.FirstOrDefault(station => Equals(station.Geo.Latitude, latitude) && Equals(station.Geo.Longitude, longtitude));
      if (point == null)
      {
        return;
      }

      _currentlySelectedPoint = point;
      OnManyPropertiesChanged(new[] { nameof(AddressName), nameof(SelectButtonVisibility) });
    }

    /// <summary>
    /// Returns early without consent; UpdateGoogleMapsConsent calls it again once consent is
    /// stored. It loads around the current CurrentUserLocation first, then again if the provider
    /// gives a precise fix.
    /// </summary>
    protected override async Task OnNotifyPresentationCompletedAsync()
    {
      if (_featureFlags.HasGoogleDataConsent && HasGoogleDataConsent() == false)
      {
        return;
      }

      // Load stations from current user location
      await LoadStations(CurrentUserLocation.Latitude, CurrentUserLocation.Longitude, false, InitialStationsSearchRadius, CameraZoom);

      var location = await _locationProvider.GetUserLocationAsync(RequestState.Implicit);
      if (location is LatLngLocation latLngLocation && _locationProvider.IsPreciseLocation)
      {
        // Load stations from new user location if available and precise
        CurrentUserLocation = latLngLocation;
        await LoadStations(CurrentUserLocation.Latitude, CurrentUserLocation.Longitude, false, InitialStationsSearchRadius, CameraZoom);
      }
    }

    [SuppressMessage("ReSharper", "ForeachCanBePartlyConvertedToQueryUsingAnotherGetEnumerator", Justification = "No need for using linq in this case")]
    private async Task LoadStations(double latitude, double longtitude, bool calledByTappedCoordinate, double radius, float cameraZoom)
    {
      // check consent before using google maps data
      if (_featureFlags.HasGoogleDataConsent && HasGoogleDataConsent() == false)
      {
        return;
      }

      // Cancelling here makes any earlier run skip its list updates and its marker push.
      _searchStationsCts?.Cancel();
      _searchStationsCts = new CancellationTokenSource();
      var token = _searchStationsCts.Token;

      // Execute receives the token as its state object, and Unwrap makes the await cover the whole
      // async body. If the token is already cancelled before the delegate starts, the returned
      // task is cancelled.
      await Task.Factory.StartNew(Execute, token, token).Unwrap();
      return;

      async Task Execute(object stateObject)
      {
        LoadingIndicatorVisibility = VisibilityState.Visible;

        // With cameraZoom 12 the text becomes visible; with 15 it is collapsed.
        NoStationsTextVisibility = cameraZoom < HideMarkerZoomLevel ? VisibilityState.Visible : VisibilityState.Collapsed;

        // This chooses one of four cases. A tap with OnlyStationsSelectable snaps to the nearest
        // stop, and a pan above the threshold fetches all stops in range. A tap without
        // OnlyStationsSelectable creates a virtual point, and a pan at or below the threshold
        // fetches nothing.
        if ((calledByTappedCoordinate && OnlyStationsSelectable) || (!calledByTappedCoordinate && (cameraZoom > HideMarkerZoomLevel)))
        {
          // Coordinate takes longitude before latitude.
          var tappedPoint = new TravelPoint(TypedLocationTypeEnum.Stop)
          {
            Geo = new Coordinate(longtitude, latitude, InitialStationsSearchRadius)
          };

          var stationsInRadius = await _enquiryApi.LocationApi.GetStopPointsAround(tappedPoint, radius);

          if (calledByTappedCoordinate)
          {
            // get single closest stop point
            var stop = stationsInRadius
              .Where(station => station.Geo != null)
              .Select(s => (Distance: new LatLngLocation(latitude, longtitude).DistanceTo(s.Geo.Latitude, s.Geo.Longitude), s))
              .OrderBy(tuple => tuple.Distance)
              .ToList();

            if (token.IsCancellationRequested)
            {
              return;
            }

            _currentlySelectedPoint = new TravelPoint(stop.FirstOrDefault().s);
          }
          else
          {
            // add all stop points in view
            if (token.IsCancellationRequested)
            {
              return;
            }

            // The visible list is replaced with every returned stop that has a position.
            _visibleTravelPoints.ReplaceAll(stationsInRadius
              .Where(s => s.Geo != null)
              .Select(station => new TravelPoint(station)));
          }
        }
        else if (calledByTappedCoordinate && !OnlyStationsSelectable)
        {
          // create virtual point to represent tapped coordinates
          var newPoint = new TravelPoint(new TypedLocation(TypedLocationTypeEnum.Stop)
          {
            Geo = new Coordinate(longtitude, latitude, InitialStationsSearchRadius),
            Name = GetResString(Text.SELECTED_GEOPOSITION)
          });

          // The virtual point is named with the SELECTED_GEOPOSITION text, which the cleanup below
          // uses to find it again.
          _currentlySelectedPoint = newPoint;
        }

        // remove outdated stop points
        var stopsToBeRemoved = _visibleTravelPoints.Where(point => point.Name == GetResString(Text.SELECTED_GEOPOSITION)).ToList();

        if (stopsToBeRemoved.Count > 0 && !token.IsCancellationRequested)
        {
          _visibleTravelPoints.RemoveRange(stopsToBeRemoved);
        }

        // When zoomed out below the threshold, all markers are cleared, not only the virtual ones.
        if (cameraZoom < HideMarkerZoomLevel)
        {
          if (!token.IsCancellationRequested)
          {
            _visibleTravelPoints.ReplaceAll(new List<TravelPoint>());
          }
        }

        // keep selected point even if not within the range
        if (_currentlySelectedPoint != null)
        {
          // The selected point is kept on the map even if the new search did not return it or the
          // list was just cleared.
          if (_visibleTravelPoints.FirstOrDefault(point => point.Equals(_currentlySelectedPoint)) == null)
          {
            if (!token.IsCancellationRequested)
            {
              _visibleTravelPoints.Add(_currentlySelectedPoint);
            }
          }
        }

        // Only an uncancelled run notifies bindings and hides the loading indicator. A cancelled
        // run leaves both to the newer run.
        if (!token.IsCancellationRequested)
        {
          if (calledByTappedCoordinate)
          {
            OnManyPropertiesChanged(new[] { nameof(AddressName), nameof(SelectButtonVisibility) });
          }

          // forward points to map implementation
          SetMarker?.Invoke(
            _visibleTravelPoints.Select(point => (point, point.Equals(_currentlySelectedPoint)))
              .ToList(),
            token);

          LoadingIndicatorVisibility = VisibilityState.Collapsed;
        }
      }
    }

    private async Task SelectLocation()
    {
      // Falls back to the unverified point when the API returns null.
      var verifiedOrCompleted = await _enquiryApi.LocationApi.VerifyOrCompleteLocation(_currentlySelectedPoint);
      SelectedPoint = verifiedOrCompleted ?? _currentlySelectedPoint;
      await Presenter.DismissDialogAsync(this);
    }

    private async Task UpdateGoogleMapsConsent(bool hasConsent)
    {
      // The database key comes from configuration, and the same key is read by
      // HasGoogleDataConsent.
      var settingName = _configuration.GetValue<string>(CommonConfigValues.SettingsGoogleDataConsent);

      var consentSettingEntry = new SettingDbEntry { Id = settingName, IsUsed = hasConsent };
      await _database.SetValueAsync(settingName, consentSettingEntry);

      if (hasConsent)
      {
        GoogleMapsConsentVisibility = VisibilityState.Collapsed;
        // Reruns the initial load now that HasGoogleDataConsent returns true.
        await OnNotifyPresentationCompletedAsync();
      }
      else
      {
        GoogleMapsConsentVisibility = VisibilityState.Visible;
      }
    }

    private bool HasGoogleDataConsent()
    {
      var settingName = _configuration.GetValue<string>(CommonConfigValues.SettingsGoogleDataConsent);

      var settingEntry = _database.GetValue<SettingDbEntry>(settingName);

      // A missing entry counts as no consent.
      return settingEntry is not null && settingEntry.IsUsed;
    }

    private async Task OpenDataProtection()
    {
      // The privacy policy view model is resolved from the service container and shown as a dialog
      // on top of the map.
      var termsVm = CoreApp.GetService<IGoogleMapsPrivacyPolicyLegalViewModel>();
      await Presenter.PresentDialogAsync(termsVm);
    }
  }
}
