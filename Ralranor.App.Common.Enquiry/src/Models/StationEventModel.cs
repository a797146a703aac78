/*
 * Wraps one StationEvent as a bindable model for a station monitor entry. It derives a minute
 * delay and its text, times, names and images from the event, and hides or shows each element. The
 * stations list starts with one hidden loading item, and changes to it are forwarded as Stations
 * property changes. ChangeStationsVisibilityCommand expands or collapses the list. On its first
 * run it calls PopulateStations, which asks ITravelEnquiryHelper for sections and replaces the
 * list's contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Collections;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Models {
    public class StationEventModel : MonitoredObject {

        /// <summary>
        /// Marks the loading item so the command can find it again in the list.
        /// </summary>
        private const string LoadingIndicatorItemId = "LoadingItem";

        private const string DefaultTimeFormat = "HH:mm";
        private readonly StationEvent _stationEvent;
        private readonly int _timeDiscrepancy;
        private readonly bool _stationsAvailable;
        private readonly ICoreApp _coreApp;
        private readonly ITravelEnquiryHelper _enquiryHelper;
        private ObservableList<MenuItem> _stations;

        /// <summary>
        /// Set only after the first PopulateStations call completes, so later toggles reuse the
        /// loaded list.
        /// </summary>
        private bool _stationsAlreadyRequested;

        /// <summary>
        /// The command captures startPoint and rParams so the stations request can run later, on
        /// demand.
        /// </summary>
        public StationEventModel(ICoreApp coreApp, StationEvent stationEvent, TravelPoint startPoint, RequestParams rParams) {
            _coreApp = coreApp;
            _stationEvent = stationEvent;
            _enquiryHelper = coreApp.GetService<ITravelEnquiryHelper>();
            
            // True when both the destination's Ifopt and startPoint.Ifopt are non-blank, or when
            // any key of the destination's Id dictionary is also a key of startPoint.Id. A null
            // destination Id makes the second test null, which the == true check turns into false.
            _stationsAvailable = !(string.IsNullOrWhiteSpace(_stationEvent.MeansOfTransport?.Destination?.Ifopt) ||
                                   string.IsNullOrWhiteSpace(startPoint.Ifopt)) || stationEvent.MeansOfTransport?.Destination?.Id?.Where(tuple => startPoint.Id.ContainsKey(tuple.Key)).Any() == true;

            // Stays null when the event has no Informations; WarningVisibility treats null and
            // empty the same.
            Informations = stationEvent.Informations?.Select(information => new TravelInformationModel(coreApp, information)).ToList();

            // Starts invisible; the command makes it visible while stations load.
            var stationItem = new StyledLoadingIndicatorMenuItem(LoadingIndicatorItemColorsModel.STATIONS) {
                TestAutomationId = LoadingIndicatorItemId,
                IsVisible = VisibilityState.Invisible
            };
            
            _stations = new ObservableList<MenuItem>();
            Stations = new InMemoryDataSource<MenuItem>(_stations);

            // Raises a Stations change for every list change, so bindings to the data source
            // refresh when items are added or replaced.
            _stations.ListChanged += (sender, args) => {
                OnPropertyChanged(nameof(Stations));
            };
            
            _stations.Add(stationItem);

            // Rounds the estimated minus the scheduled time to whole minutes. For example, a 10:00
            // schedule with a 10:03:40 estimate gives 3.67, so 4 and "+4". A 09:58 estimate gives
            // -2 and "-2", and equal times give "+0".
            if (ScheduledEventTime != null && EstimatedEventTime != null) {
                _timeDiscrepancy = (int) Math.Round(((DateTime) EstimatedEventTime - ((DateTime) ScheduledEventTime)).TotalMinutes);
                TimeDiscrepancyText = _timeDiscrepancy < 0 ? _timeDiscrepancy.ToString() : $"+{_timeDiscrepancy}";
            }
            else {
                // When either time is missing, there is no delay text, and DiscrepancyTextColor
                // falls back to its non-late colour.
                _timeDiscrepancy = 0;
                TimeDiscrepancyText = "";
            }
            
            // A null EventLocationDetail gives the id "StationEvent_".
            TestAutomationId = new Id($"StationEvent_{stationEvent.EventLocationDetail?.Id}");

            ShowStationsButtonImage = CommonImageRessource.ICON_ARROW_DOWN;
            // The list starts collapsed, with a down arrow on the button.
            StationsVisibility = VisibilityState.Gone;
            
            ChangeStationsVisibilityCommand = new AsyncCommand(async () => {
                StationsVisibility = StationsVisibility == VisibilityState.Gone ? VisibilityState.Visible : VisibilityState.Gone;
                ShowStationsButtonImage = StationsVisibility == VisibilityState.Gone
                    ? CommonImageRessource.ICON_ARROW_DOWN
                    : CommonImageRessource.ICON_ARROW_UP;
                    
                // The item is only found while the loading item is still in the list. Once
                // PopulateStations has replaced the contents, this step does nothing.
                if (_stations.FirstOrDefault(m => m.TestAutomationId == LoadingIndicatorItemId) is LoadingIndicatorItem loadingItem) {
                    loadingItem.IsVisible = VisibilityState.Visible;
                }

                // The request runs only on the first toggle, which always expands because the list
                // starts Gone.
                if (!_stationsAlreadyRequested) {
                    await PopulateStations(startPoint, rParams);
                    
                    _stationsAlreadyRequested = true;
                }
            });
        }
        
        public IDataSource<MenuItem> Stations {
            get => Get<IDataSource<MenuItem>>();
            private set => Set(value);
        }

        public ICommand ChangeStationsVisibilityCommand {
            get;
        }

        /// <summary>
        /// Hides the toggle button when there is nothing to request stations with.
        /// </summary>
        public VisibilityState ShowStationsButtonVisibility => _stationsAvailable ? VisibilityState.Visible : VisibilityState.Gone;

        public IImage ShowStationsButtonImage {
            get => Get<IImage>();
            private set => Set(value);
        }

        public VisibilityState StationsVisibility {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        public IColor DiscrepancyTextColor {
            get {
                // A positive delay, meaning a late event, gets the colour named Negative. Zero or
                // early gets the one named Positive.
                if (_timeDiscrepancy > 0)  {
                    return CommonColor.EnquiryStationEventModelDiscrepancyNegative;
                }
                return CommonColor.EnquiryStationEventModelDiscrepancyPositive;
            }
        }

        public string Time {
            get {
                if (ScheduledEventTime != null) {
                    // Formats the scheduled time as hours and minutes, e.g. 14:05.
                    return ((DateTime) ScheduledEventTime).ToString(DefaultTimeFormat);
                }

                return "";
            }
        }

        public ITextResource FurtherInformation => Text.SEE_FURTHER_INFORMATION;

        /// <summary>
        /// Asks the type converter for the image of the transport type. A missing type is passed on
        /// as null.
        /// </summary>
        public IImage ModeOfTransportImage => (IImage)_coreApp.GetService<ITypeConverter>().ConvertType(typeof(MoTTypeEnum), typeof(IImage), _stationEvent?.MeansOfTransport?.Type);

        public IColor ModeOfTransportImageColor => CommonColor.EnquiryStationEventModelMoTImage;

        public IColor IndicatorColor => CommonColor.EnquiryStationEventModelIndicator;

        public string TimeDiscrepancyText { get; }

        public List<TravelInformationModel> Informations { get; }

        public IImage WarningIcon => CommonImageRessource.ICON_WARNING;
        
        public VisibilityState WarningVisibility => Informations == null || Informations.Count == 0 ? VisibilityState.Gone : VisibilityState.Visible;


        /// <summary>
        /// Prefixes the localized FROM text to the origin name. MeansOfTransport and its Origin
        /// must be non-null here.
        /// </summary>
        public string OriginName => $"{_coreApp.GetService<IResourcesCacheService>().GetResString(Text.FROM)} {_stationEvent.MeansOfTransport.Origin.Name}";
        
        /// <summary>
        /// Same as OriginName, using the TO text and the Destination, which must be non-null.
        /// </summary>
        public string DestinationName => $"{_coreApp.GetService<IResourcesCacheService>().GetResString(Text.TO)} {_stationEvent.MeansOfTransport.Destination.Name}";

        public string LocationName => _enquiryHelper.Naming.GetStationEventLocationName(_stationEvent?.EventLocationDetail);

        public string MeansOfTransportName => _enquiryHelper.Naming.GetMeansOfTransportName(_stationEvent?.MeansOfTransport?.Type, _stationEvent?.MeansOfTransport);

        public string LineName => _stationEvent?.MeansOfTransport?.Line ?? "";

        public VisibilityState MeansOfTransportNameVisibility => !string.IsNullOrWhiteSpace(MeansOfTransportName) ? VisibilityState.Visible : VisibilityState.Gone;

        public VisibilityState LocationNameVisibility => !string.IsNullOrWhiteSpace(LocationName) ? VisibilityState.Visible : VisibilityState.Gone;
        
        public string TestAutomationId { get; set; }
        
        /// <summary>
        /// DateTime.MinValue counts as no time, so both the delay and Time treat it like null.
        /// </summary>
        private DateTime? EstimatedEventTime => _stationEvent?.Time?.Estimated == DateTime.MinValue ? null : _stationEvent?.Time?.Estimated;

        private DateTime? ScheduledEventTime => _stationEvent?.Time?.Scheduled == DateTime.MinValue ? null : _stationEvent?.Time?.Scheduled;
        
        private async Task PopulateStations(TravelPoint startPoint, RequestParams rParams) {
            // Without available stations nothing is loaded, and the list keeps only the loading
            // item.
            if (_stationsAvailable) {
                var sections = await _enquiryHelper.GetSectionsFromStationEvent(_stationEvent, startPoint, rParams);

                // Uses the helper's stations only when exactly one section comes back with at
                // least one station. Any other result, including zero or several sections, shows
                // the fallback.
                if (sections.Count == 1 && sections.FirstOrDefault()?.Stations?.Count > 0) {
                    _stations.ReplaceAll(sections.FirstOrDefault().Stations);
                } else {
                    var textItem = new StyledTextMenuItem(null) {
                        Text = _coreApp.GetService<IResourcesCacheService>().GetResString(Text.NO_ADDITIONAL_INFORMATION_AVAILABLE),
                        Alignment = TextAlignment.Center,
                        TextSize = _coreApp.GetService<IPlatformService>().GetPlatform() == Platform.Android ? 14 : 12
                    };
                    // Replaces the loading item with a placeholder followed by the no-information
                    // text.
                    _stations.ReplaceAll(new List<MenuItem>() {new StyledPlaceholderMenuItem(_coreApp, null), textItem});
                }
            }
        }
    }
}
