/*
 * Wraps a travel point for display as one stop: formatted scheduled departure and arrival times,
 * the departure track, and the departure delay in minutes with its colour. The delay and track are
 * computed once in the constructor; the time strings are rebuilt from the travel point on each
 * read, showing a placeholder when a time is missing.
 */
using System;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class EnquiryStationModel: MenuItem
    {
        private const string TimeEmptyState = "--:--";
        private const string TimeFormat = "HH:mm";
        private readonly TravelPoint _station;
        private DateTime? DepartureScheduled => _station?.Departure?.Scheduled;
        private DateTime? ArrivalScheduled => _station?.Arrival?.Scheduled;
        private int _departureDiscrepancy;


        public EnquiryStationModel(ICoreApp coreApp, TravelPoint station)
        {
            _station = station;

            var helper = coreApp.GetService<ITravelEnquiryHelper>();

            // Both the scheduled and the estimated departure must be present and not
            // DateTime.MinValue; otherwise the delay stays 0 and DepartureDiscrepancyText stays
            // null.
            if (DepartureScheduled != null && DepartureScheduled != DateTime.MinValue)
            {
                var departureActual = _station?.Departure?.Estimated;
                if (departureActual != null && departureActual != DateTime.MinValue)
                {
                    // Example: scheduled 10:00 and estimated 10:03:40 give 3.67 minutes, rounded
                    // to 4 and shown as "+4"; 09:58 gives "-2" and an exact match gives an empty
                    // string. Math.Round sends a half minute to the even neighbour.
                    _departureDiscrepancy = (int)Math.Round(((DateTime)departureActual - (DateTime)DepartureScheduled).TotalMinutes);
                    DepartureDiscrepancyText = (_departureDiscrepancy == 0) ? "" : (_departureDiscrepancy < 0) ? _departureDiscrepancy.ToString() : $"+{_departureDiscrepancy}";
                }
            }
            DepartureTrack = helper.Naming.GetTrackName(_station?.Departure);
            
        }
        public string Name => _station?.Name;
        public VisibilityState DepartureTrackVisibility
        {
            get
            {
                return string.IsNullOrWhiteSpace(DepartureTrack) ? VisibilityState.Invisible : VisibilityState.Visible;
            }
        }
        public string DepartureTrack { get; }
        public string DepartureTime => DepartureScheduled.HasValue ? DepartureScheduled.Value.ToString(TimeFormat) : TimeEmptyState;
        public string ArrivalTime => ArrivalScheduled.HasValue ? ArrivalScheduled.Value.ToString(TimeFormat) : TimeEmptyState;
        public string DepartureDiscrepancyText { get; }
        public IColor DepartureDiscrepancyTextColor
        {
            get
            {
                // A positive delay (late) takes the Negative colour; zero or early takes the
                // Positive colour.
                return _departureDiscrepancy > 0 ? CommonColor.EnquiryStationEventModelDiscrepancyNegative : CommonColor.EnquiryStationEventModelDiscrepancyPositive;
            }
        }
    }
}
