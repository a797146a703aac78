/*
 * Builds the display state for one section of a connection: names, tracks, scheduled and estimated
 * times, delays, waiting times, information warnings and an expandable list of intermediate stops.
 * The constructor computes delays, tracks and information flags once from the section and config;
 * the two commands toggle the expandable parts by writing notifying properties, so bound views
 * update. Waiting times are assigned through internal setters after construction, and their string
 * forms are derived from them on each read.
 */
using System;
using Ralranor.App.Core.Extensions;
using System.Collections.Generic;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Core.Collections;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class SectionModel : MonitoredObject
    {
        /// <summary>
        /// Delays in whole minutes, fixed in the constructor; 0 when the section is a walk or a
        /// needed time is missing.
        /// </summary>
        private readonly int _arrivalDiscrepancy;
        private readonly int _depatureDiscrepancy;
        private readonly ICoreApp _coreApp;
        private readonly ITravelEnquiryHelper _enquiryHelper;
        /// <summary>
        /// Supplies the info image and the information types to leave out of the warning checks.
        /// </summary>
        private readonly SectionModelConfig _sectionConfig;

        /// <summary>
        /// Departure is read from the section's start point and arrival from its destination point;
        /// any null link in the chain yields null.
        /// </summary>
        private DateTime? ScheduledDepartureTime => Section?.Start?.Departure?.Scheduled;

        private DateTime? EstimatedDepartureTime => Section?.Start?.Departure?.Estimated;

        private DateTime? ScheduledArrivalTime => Section?.Destination?.Arrival?.Scheduled;

        private DateTime? EstimatedArrivalTime => Section?.Destination?.Arrival?.Estimated;

        private const string TimeSpanTimeFormat = "%m";

        private const string DefaultTimeFormat = "HH:mm";
        
        /// <summary>
        /// intermediateStations must be non-null since its Count is read; it backs the Stations
        /// data source and decides whether the expand button is shown.
        /// </summary>
        internal SectionModel(ICoreApp coreApp, SectionModelConfig sectionConfig, Connection connection, Section section, List<EnquiryStationModel> intermediateStations, bool isFirstSection, bool isLastSection)
        {
            _coreApp = coreApp;
            Section = section;
            _enquiryHelper = coreApp.GetService<ITravelEnquiryHelper>();
            _sectionConfig = sectionConfig;
            Connection = connection;
            IsFirstSection = isFirstSection;
            IsLastSection = isLastSection;
            // Details, stations and the additional action all start hidden; the stations button
            // shows only when there is at least one intermediate stop.
            AdditonalActionVisibility = VisibilityState.Invisible;
            DetailsVisibility = VisibilityState.Invisible;
            StationsVisibility = VisibilityState.Invisible;
            ShowStationsButtonVisibility = intermediateStations.Count == 0 ? VisibilityState.Invisible : VisibilityState.Visible;
            ShowStationsButtonImage = CommonImageRessource.ICON_ARROW_DOWN;
            var helper = coreApp.GetService<ITravelEnquiryHelper>();

            // Walk sections never show a delay, and both times must exist and differ from
            // DateTime.MinValue. Example: scheduled 14:10 and estimated 14:12:20 give 2.33
            // minutes, rounded to 2 and shown as "+2"; unlike the stop model, zero shows "+0", and
            // a half minute rounds to the even neighbour.
            if (section.Course.Type != MoTTypeEnum.Walk
                && ScheduledArrivalTime != null && ScheduledArrivalTime != DateTime.MinValue
                && EstimatedArrivalTime != null && EstimatedArrivalTime != DateTime.MinValue)
            {
                _arrivalDiscrepancy = (int)Math.Round(((DateTime)EstimatedArrivalTime - (DateTime)ScheduledArrivalTime).TotalMinutes);
                ArrivalDiscrepancyText = _arrivalDiscrepancy < 0 ? _arrivalDiscrepancy.ToString() : $"+{_arrivalDiscrepancy}";
            }
            else
            {
                _arrivalDiscrepancy = 0;
                ArrivalDiscrepancyText = "";
            }
            

            // Same rule as for arrival, applied to the start point's departure times.
            if (section.Course.Type != MoTTypeEnum.Walk
                && ScheduledDepartureTime != null && ScheduledDepartureTime != DateTime.MinValue
                && EstimatedDepartureTime != null && EstimatedDepartureTime != DateTime.MinValue)
            {
                _depatureDiscrepancy = (int)Math.Round(((DateTime)EstimatedDepartureTime - (DateTime)ScheduledDepartureTime).TotalMinutes);
                DepartureDiscrepancyText = _depatureDiscrepancy < 0 ? _depatureDiscrepancy.ToString() : $"+{_depatureDiscrepancy}";
            }
            else
            {
                _depatureDiscrepancy = 0;
                DepartureDiscrepancyText = "";
            }
            
            Stations = new InMemoryDataSource<EnquiryStationModel>( intermediateStations);
            ChangeStationsVisibilityCommand = new ActionCommand(() =>
            {
                // The guard makes the command do nothing when there are no stops; otherwise the
                // list and arrow flip together, the arrow pointing up while the list is open and
                // down while it is closed.
                if (intermediateStations.Count > 0 && ShowStationsButtonVisibility == VisibilityState.Visible)
                {
                    StationsVisibility = StationsVisibility == VisibilityState.Invisible ? VisibilityState.Visible : VisibilityState.Invisible;
                    ShowStationsButtonImage = StationsVisibility == VisibilityState.Invisible ? CommonImageRessource.ICON_ARROW_DOWN : CommonImageRessource.ICON_ARROW_UP;
                }
            });

            ChangeDetailsVisibilityCommand = new ActionCommand(() =>
            {
                DetailsVisibility = DetailsVisibility == VisibilityState.Invisible ? VisibilityState.Visible : VisibilityState.Invisible;
                // DetailsButtonString is computed from DetailsVisibility and has no setter, so it
                // needs this explicit notification to refresh.
                OnPropertyChangedExplicit("DetailsButtonString");
            });

            // Each check looks on the section for one group of information types, leaving out the
            // types the config lists to ignore.
            var hasNormalInformation = helper.InformationHelper.CheckSectionForInformation(section, helper.InformationHelper.GetNormalInformationTypes(), sectionConfig.IgnoreInformationTypes);
            var hasImportantInformation = helper.InformationHelper.CheckSectionForInformation(section, helper.InformationHelper.GetImportantInformationTypes(), sectionConfig.IgnoreInformationTypes);
            NormalInformationVisibility = hasNormalInformation ? VisibilityState.Visible : VisibilityState.Invisible;
            ImportantInformationVisibility = hasImportantInformation ? VisibilityState.Visible : VisibilityState.Invisible;
            // With neither kind of information the warning becomes Collapsed rather than
            // Invisible, unlike the two flags it combines.
            WarningVisibility = (NormalInformationVisibility == VisibilityState.Visible || ImportantInformationVisibility == VisibilityState.Visible) ? VisibilityState.Visible : VisibilityState.Collapsed;

            // Tracks come from the start's departure and the destination's arrival; an empty or
            // whitespace name hides the matching track label.
            TrackStart = _enquiryHelper.Naming.GetTrackName(Section?.Start?.Departure);
            TrackDestination = _enquiryHelper.Naming.GetTrackName(Section?.Destination?.Arrival);
        }

        public ITextResource NormalInformationHint => Text.NORMAL_INFORMATION_HINT;
        public ITextResource ImportantInformationHint => Text.IMPORTANT_INFORMATION_HINT;
        /// <summary>
        /// Resolved through the type converter service on every read, mapping the transport type to
        /// an image; Section.Course is dereferenced here without the null checks the other
        /// properties use.
        /// </summary>
        public IImage ModeOfTransportImage => (IImage)_coreApp.GetService<ITypeConverter>().ConvertType(typeof(MoTTypeEnum), typeof(IImage), Section.Course.Type);

        public string ModeOfTransportName => Section?.Course?.Line ?? "";
        public IColor ModeOfTransportImageColor => CommonColor.ModeOfTransportImage;
        public IColor IndicatorColor => CommonColor.EnquiryStationEventModelIndicator;

        public Section Section { get; }

        public IDataSource<EnquiryStationModel> Stations { get; }

        public ICommand ChangeStationsVisibilityCommand { get; }

        public ICommand ChangeDetailsVisibilityCommand { get; }

        /// <summary>
        /// Assigned from outside; AdditonalActionVisibility starts Invisible, so the action shows
        /// only once a caller makes it visible.
        /// </summary>
        public ICommand AdditionalActionCommand { get; set; }

        public virtual ButtonColorsModel AdditionalActionColors => ButtonColorsModel.DEFAULT;

        public VisibilityState AdditonalActionVisibility { get => Get<VisibilityState>(); set => Set(value); }

        public IImage ShowStationsButtonImage { get => Get<IImage>(); private set => Set(value); }

        public VisibilityState StationsVisibility { get => Get<VisibilityState>(); private set => Set(value); }
        public VisibilityState ShowStationsButtonVisibility { get => Get<VisibilityState>(); private set => Set(value); }
        public VisibilityState DetailsVisibility { get => Get<VisibilityState>(); private set => Set(value); }

        public IImage InfoImage => _sectionConfig.InfoImage;

        public IImage WarningIcon => CommonImageRessource.ICON_WARNING;

        public VisibilityState ImportantInformationVisibility { get; }
        public VisibilityState NormalInformationVisibility { get; }
        public VisibilityState WarningVisibility { get; }

        public bool IsFirstSection { get; }
        public bool IsLastSection { get; }

        public Connection Connection { get; }

        /// <summary>
        /// The text reads hide while the details are visible and show while they are not, the
        /// action the button performs.
        /// </summary>
        public ITextResource DetailsButtonString => DetailsVisibility == VisibilityState.Visible ? Text.ENQUIRY_HIDE_DETAILS : Text.ENQUIRY_SHOW_DETAILS;
        public string StartName => Section?.Start?.Name ?? "";
        public string DestinationName => Section?.Destination?.Name ?? "";

        public string AdditionalActionText { get; set; }
        /// <summary>
        /// Built by the naming helper from the course type and the course; both are passed as null
        /// when the section or course is null.
        /// </summary>
        public string MeansOfTransportName => _enquiryHelper.Naming.GetMeansOfTransportName(Section?.Course?.Type, Section?.Course);

        public string ArrivalDiscrepancyText { get; }
        /// <summary>
        /// A late arrival (positive delay) uses the Negative colour; on time, early or no delay
        /// uses the Positive colour.
        /// </summary>
        public IColor ArrivalDiscrepancyTextColor => _arrivalDiscrepancy > 0 ? CommonColor.EnquiryStationEventModelDiscrepancyNegative : CommonColor.EnquiryStationEventModelDiscrepancyPositive;
        public string DepartureDiscrepancyText { get; }
        public IColor DepartureDiscrepancyTextColor => _depatureDiscrepancy > 0 ? CommonColor.EnquiryStationEventModelDiscrepancyNegative : CommonColor.EnquiryStationEventModelDiscrepancyPositive;
        

        /// <summary>
        /// Times use 24-hour HH:mm; a missing time gives an empty string, unlike the stop model's
        /// placeholder.
        /// </summary>
        public string ScheduledStartTimeString => ScheduledDepartureTime?.ToString(DefaultTimeFormat) ?? "";

        public string EstimatedStartTimeString => EstimatedDepartureTime?.ToString(DefaultTimeFormat) ?? "";

        public string ScheduledEndTimeString => ScheduledArrivalTime?.ToString(DefaultTimeFormat) ?? "";

        public string EstimatedEndTimeString => EstimatedArrivalTime?.ToString(DefaultTimeFormat) ?? "";

        /// <summary>
        /// The whole number of minutes is shown, so a wait of 1 hour 5 minutes shows "65"; zero or
        /// negative waits show nothing.
        /// </summary>
        public string StartPointScheduledWaitingTimeString => StartPointScheduledWaitingTime.TotalMinutes > 0 ? ((int)StartPointScheduledWaitingTime.TotalMinutes).ToString() : "";

        /// <summary>
        /// Same rule as the scheduled start wait: whole minutes with the fraction cut off, empty
        /// when zero or negative.
        /// </summary>
        public string StartPointEstimatedWaitingTimeString => StartPointEstimatedWaitingTime.TotalMinutes > 0 ? ((int)StartPointEstimatedWaitingTime.TotalMinutes).ToString() : "";

        public string DestinationPointScheduledWaitingTimeString => DestinationPointScheduledWaitingTime.TotalMinutes > 0 ? ((int)DestinationPointScheduledWaitingTime.TotalMinutes).ToString() : "";

        public string DestinationPointEstimatedWaitingTimeString => DestinationPointEstimatedWaitingTime.TotalMinutes > 0 ? ((int)DestinationPointEstimatedWaitingTime.TotalMinutes).ToString() : "";

        public string TrackStart { get;}
        public string TrackDestination { get;}

        public VisibilityState TrackStartVisibility
        {
            get
            {
                return string.IsNullOrWhiteSpace(TrackStart) ? VisibilityState.Invisible : VisibilityState.Visible;
            }
        }

        public VisibilityState TrackDestinationVisibility
        {
            get
            {
                return string.IsNullOrWhiteSpace(TrackDestination) ? VisibilityState.Invisible : VisibilityState.Visible;
            }
        }

        /// <summary>
        /// The waiting times stay TimeSpan.Zero, shown as an empty string, until code in the same
        /// assembly sets them.
        /// </summary>
        public TimeSpan StartPointScheduledWaitingTime { get; internal set; }

        public TimeSpan StartPointEstimatedWaitingTime { get; internal set; }

        public TimeSpan DestinationPointScheduledWaitingTime { get; internal set; }

        public TimeSpan DestinationPointEstimatedWaitingTime { get; internal set; }
    }
}
