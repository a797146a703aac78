/*
 * Menu item for one ticket-history filter: it holds the filter type, an active/inactive indicator
 * icon and an optional custom date range. A custom time range uses arrow icons, and every other
 * type uses checkmarks. IsActivatedFilter switches between the pair. The range starts at one day
 * before the current server time and ends at that time. Each date command opens a date picker
 * seeded with the current value.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Norravia.Models
{
    public class TicketHistoryFilterModel : MenuItem
    {
        /// <summary>
        /// Two-digit day and month and a four-digit year, separated by dots; used for both date
        /// strings.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy";

        private DateTime _startDate;
        private DateTime _endDate;
        private IImage _activeImage;
        private IImage _inactiveImage;

        public TicketHistoryFilterModel(
            FilterType type,
            ITimeAndDatePickerService datePickerService,
            ITimeService timeService)
        {
            Type = type;

            // Starts hidden; nothing in this class changes it, so the owner decides when the
            // custom range input shows.
            CustomRangeInputVisibility = VisibilityState.Invisible;

            if (Type == FilterType.CustomTimeRange)
            {
                _activeImage = CommonImageRessource.ICON_ARROW_DOWN;
                _inactiveImage = CommonImageRessource.ICON_ARROW_RIGHT;
            }
            else
            {
                _activeImage = CommonImageRessource.ICON_CHECKMARK_ACTIVE;
                _inactiveImage = CommonImageRessource.ICON_CHECKMARK_INACTIVE;
            }

            // Both dates come from server time rather than the device clock, so the default range
            // is the last 24 hours of server time.
            StartDate = timeService.CurrentServerTime.AddDays(-1);
            EndDate = timeService.CurrentServerTime;

            SelectStartDateCommand = new AsyncCommand(async () =>
            {
                var config = new DatePickerConfig
                {
                    InitialDate = StartDate
                };

                var date = await datePickerService.GetDate(config);
                // A null result from the picker means no date was chosen, and the current start
                // date is kept.
                if (date != null)
                {
                    StartDate = date.Value;
                }
            });

            SelectEndDateCommand = new AsyncCommand(async () =>
            {
                var config = new DatePickerConfig
                {
                    InitialDate = EndDate
                };

                var date = await datePickerService.GetDate(config);
                if (date != null)
                {
                    EndDate = date.Value;
                }
            });

            // A no-op by default; the setter lets the owner supply the real action.
            DoneButtonCommand = new ActionCommand(() => { });
        }

        public FilterType Type { get; }

        /// <summary>
        /// Only updated when IsActivatedFilter is set; the constructor does not set it.
        /// </summary>
        public IImage IndicatorImage
        {
            get { return Get<IImage>(); }
            private set { Set(value); }
        }

        public bool IsActivatedFilter
        {
            get { return Get<bool>(); }
            set
            {
                Set(value);

                // Keeps the icon in step with the flag: the active image when true, the inactive
                // one when false.
                IndicatorImage = value ? _activeImage : _inactiveImage;
            }
        }

        public VisibilityState CustomRangeInputVisibility
        {
            get { return Get<VisibilityState>(); }
            set { Set(value); }
        }

        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }

            // Only StartDateString is notified, so bindings to the formatted text refresh when a
            // date is picked.
            set
            {
                _startDate = value;
                OnPropertyChanged(nameof(StartDateString));
            }
        }

        public ITextResource StartDateHint => Text.START_DATE;

        public string StartDateString
        {
            get
            {
                return StartDate.ToString(DateFormat);
            }
        }

        public ITextResource EndDateHint => Text.END_DATE;

        public string EndDateString
        {
            get
            {
                return EndDate.ToString(DateFormat);
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }

            // Same rule as StartDate: only EndDateString is notified. No check against StartDate
            // is made here.
            set
            {
                _endDate = value;
                OnPropertyChanged(nameof(EndDateString));
            }
        }

        public ICommand SelectStartDateCommand { get; }

        public ICommand SelectEndDateCommand { get; }

        public ICommand DoneButtonCommand { get; set; }

        /// <summary>
        /// Virtual so that a subclass can supply other colors; the base returns the default set.
        /// </summary>
        public virtual ButtonColorsModel DoneButtonColors
        {
            get { return ButtonColorsModel.DEFAULT; }
        }

        public ITextResource DoneButtonLabel => Text.DONE;
    }
}
