/*
 * Wraps a Station as a selectable menu entry that shows its name, its distance from a given
 * location, one icon per mode-of-transport flag and a checkmark for its selection state. The
 * constructor sets each icon's visibility from the station's flags and computes the distance once,
 * so these stored values do not follow later changes to the station or location. FromStation
 * builds an instance when a location may be missing.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Core.Contracts;
using ILocation = Ralranor.App.Core.Contracts.ILocation;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
  public class StationModel : MenuItem
  {
    private readonly ILocation _userLocation;
    public readonly Station Station;

    public StationModel(Station station, ILocation userLocation)
    {
      Station = station;
      _userLocation = userLocation;

      ConvertModesOfTransport(station.ModeOfTransport);

      // Needs _userLocation assigned first; a null location passed straight to the constructor
      // fails here.
      CalculateDistance();

      IsActive = false;
      ShowDivider = true;
    }

    public bool IsActive
    {
      get => Get<bool>();
      // Both names are passed because SelectedStationImage is derived from IsActive, so its
      // binding must refresh too.
      set => SetAndNotifyMany(value, nameof(IsActive), nameof(SelectedStationImage));
    }

    public IImage SelectedStationImage => IsActive ? ActiveImage : InactiveImage;
    private static IImage ActiveImage => CommonImageRessource.ICON_CHECKMARK_ACTIVE;
    private static IImage InactiveImage => CommonImageRessource.ICON_CHECKMARK_INACTIVE;

    /// <summary>
    /// Each icon is null when its flag is absent, and its visibility property is set from the same
    /// flag test in ConvertModesOfTransport.
    /// </summary>
    public IImage BusImage => Station.ModeOfTransport.HasFlag(ModeOfTransport.Bus) ? CommonImageRessource.ICON_STATION_BUS : null;
    public VisibilityState BusImageVisibility { get; set; }
    public IImage CityTrainImage => Station.ModeOfTransport.HasFlag(ModeOfTransport.CityTrain) ? CommonImageRessource.ICON_STATION_SBAHN : null;
    public VisibilityState CityTrainImageVisibility { get; set; }

    public double DistanceInkilometer { get; private set; }

    public string DistanceString
    {
      get
      {
        // Below one kilometre the value is shown in whole metres, e.g. 0.4 km gives "400 m" and
        // 12.345 km gives "12.3 km"; 0.9996 km rounds to "1000 m". Interpolation uses the current
        // culture for the decimal separator.
        var distanceString = DistanceInkilometer < 1
          ? $"{DistanceInMeter:0} m"
          : $"{DistanceInkilometer:0.0} km";

        return distanceString;
      }
    }

    public IImage FerryImage => Station.ModeOfTransport.HasFlag(ModeOfTransport.Ferry) ? CommonImageRessource.ICON_STATION_FERRY : null;
    public VisibilityState FerryImageVisibility { get; set; }
    /// <summary>
    /// Either of two flags selects the same train icon, matching the condition used for
    /// InterRegionalVisibility.
    /// </summary>
    public IImage InterRegionalImage => Station.ModeOfTransport.HasFlag(ModeOfTransport.InterRegio) || Station.ModeOfTransport.HasFlag(ModeOfTransport.LongDistance) ? CommonImageRessource.ICON_STATION_TRAIN : null;
    public VisibilityState InterRegionalVisibility { get; set; }
    public IImage MetroImage => Station.ModeOfTransport.HasFlag(ModeOfTransport.Metro) ? CommonImageRessource.ICON_STATION_UBAHN : null;
    public VisibilityState MetroImageVisibility { get; set; }
    public string Name => Station.Name;
    /// <summary>
    /// Appends the station's Ident so each list entry gets a distinct automation id.
    /// </summary>
    public virtual string StationItemTestAutomationId => $"{UITestAutomation.TariffPointSelectionView.StationItemTestAutomationId}_{Station.Ident}";

    /// <summary>
    /// Either of two flags selects the local-train icon, matching the condition used for
    /// RegionalVisibility.
    /// </summary>
    public IImage RegionalImage => Station.ModeOfTransport.HasFlag(ModeOfTransport.Regio) || Station.ModeOfTransport.HasFlag(ModeOfTransport.SuburbanTrain)
      ? CommonImageRessource.ICON_STATION_LOCALTRAIN
      : null;

    public VisibilityState RegionalVisibility { get; set; }
    public IImage TramImage => Station.ModeOfTransport.HasFlag(ModeOfTransport.Tram) ? CommonImageRessource.ICON_STATION_TRAM : null;
    public VisibilityState TramImageVisibility { get; set; }
    /// <summary>
    /// Derived on each read from the kilometre value, so it has no separate state.
    /// </summary>
    public double DistanceInMeter => DistanceInkilometer * 1000;
    public string MarkerId { get; set; }


    public static StationModel FromStation(Station station, ILocation userLocation = null)
    {
      // Without a user location the distance is measured from the station itself, so it is 0.
      return new StationModel(station, userLocation ?? new LatLngLocation(station.Latitude, station.Longitude));
    }

    private void CalculateDistance()
    {
      // The result of DistanceTo is stored as kilometres, and DistanceString and DistanceInMeter
      // both rely on that unit.
      DistanceInkilometer =
        _userLocation.DistanceTo(new LatLngLocation(Station.Latitude, Station.Longitude));
    }

    /// <summary>
    /// A flag that is not set gives Gone, so the absent icon takes no layout space. Combined flag
    /// values enable several icons at once.
    /// </summary>
    private void ConvertModesOfTransport(ModeOfTransport modeOfTransport)
    {
      BusImageVisibility = modeOfTransport.HasFlag(ModeOfTransport.Bus) ? VisibilityState.Visible : VisibilityState.Gone;
      CityTrainImageVisibility = modeOfTransport.HasFlag(ModeOfTransport.CityTrain) ? VisibilityState.Visible : VisibilityState.Gone;
      FerryImageVisibility = modeOfTransport.HasFlag(ModeOfTransport.Ferry) ? VisibilityState.Visible : VisibilityState.Gone;
      InterRegionalVisibility = modeOfTransport.HasFlag(ModeOfTransport.LongDistance) || modeOfTransport.HasFlag(ModeOfTransport.InterRegio) ? VisibilityState.Visible : VisibilityState.Gone;
      MetroImageVisibility = modeOfTransport.HasFlag(ModeOfTransport.Metro) ? VisibilityState.Visible : VisibilityState.Gone;
      RegionalVisibility = modeOfTransport.HasFlag(ModeOfTransport.SuburbanTrain) || modeOfTransport.HasFlag(ModeOfTransport.Regio) ? VisibilityState.Visible : VisibilityState.Gone;
      TramImageVisibility = modeOfTransport.HasFlag(ModeOfTransport.Tram) ? VisibilityState.Visible : VisibilityState.Gone;
    }
  }
}
