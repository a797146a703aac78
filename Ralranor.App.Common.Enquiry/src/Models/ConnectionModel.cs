/*
 * Wraps one travel-enquiry Connection for display. The constructor derives texts that never
 * change: scheduled and estimated durations, arrival and departure delays in minutes, warning and
 * important-information visibility, and the section models, all taken from the first and last
 * sections. Ticket state is filled in later by LoadProducts. The time getters read the first
 * section's start departure and the last section's destination arrival, and treat
 * DateTime.MinValue as no value. LoadProducts either uses products handed to the constructor or
 * awaits the supplied fetch delegate, then sets the ticket text, image, colour and visibility
 * through change-tracked properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class ConnectionModel : MonitoredObject
    {
        /// <summary>
        /// Reference time fixed at construction; IsConnectionInFuture compares against it, so an
        /// instance kept alive for long does not notice the clock moving on.
        /// </summary>
        private readonly DateTime _currentTime;
        /// <summary>
        /// Optional fetch that LoadProducts uses only when no products were passed in; a null
        /// result or an exception leaves Products unchanged.
        /// </summary>
        private readonly Func<Task<IEnumerable<PricedProduct>>> _getProductsTask;
        /// <summary>
        /// Optional extra gate on ticket availability; when it is absent, LoadProducts treats
        /// product groups as present.
        /// </summary>
        private readonly Func<ConnectionModel, bool> _hasProductGroupsFunc;
        /// <summary>
        /// Whole minutes, rounded, by which the estimate differs from the schedule; positive means
        /// later than planned. It is zero when either time is missing or every section is a walk.
        /// </summary>
        private readonly int _arrivalDiscrepancy;
        private readonly int _departureDiscrepancy;
        private readonly ICoreApp _coreApp;

        /// <summary>
        /// Starts the ticket-related observable properties empty and hidden for LoadProducts to
        /// fill in. A null products argument becomes an empty list, so Products is never null after
        /// construction.
        /// </summary>
        internal ConnectionModel(
            ICoreApp coreApp,
            ConnectionModelConfig config,
            DateTime currentTime,
            Connection connection,
            IEnumerable<PricedProduct> products = null,
            Func<Task<IEnumerable<PricedProduct>>> getProductsTask = null,
            Func<ConnectionModel, bool> hasProductGroupsFunc = null)
        {
            _coreApp = coreApp;
            Config = config;
            _currentTime = currentTime;
            _getProductsTask = getProductsTask;
            _hasProductGroupsFunc = hasProductGroupsFunc;
            BuyTicketsText = null;
            TicketImage = null;

            // Connection must be assigned before the checks below, because every Scheduled and
            // Estimated time getter reads it.
            Connection = connection;
            Products = products ?? new List<PricedProduct>();
            LoadProductsLoadingIndicatorVisibility = VisibilityState.Hidden;
            ProductsVisibility = VisibilityState.Hidden;

            var enquiryHelper = coreApp.GetService<ITravelEnquiryHelper>();
            if (this.ScheduledDepartureTime != null && this.ScheduledDepartureTime != DateTime.MinValue &&
                this.ScheduledArrivalTime != null && this.ScheduledArrivalTime != DateTime.MinValue)
            {
                // Example: departure 08:10 and arrival 09:35 give 85 minutes, which are rendered
                // through Config.DurationTimeFormat.
                var time = (this.ScheduledArrivalTime.Value - this.ScheduledDepartureTime.Value).TotalMinutes;
                var ts = TimeSpan.FromMinutes(time);
                this.ScheduledDuration = ts.ToString(this.Config.DurationTimeFormat);
            }

            if (this.EstimatedDepartureTime != null && this.EstimatedDepartureTime != DateTime.MinValue &&
                this.EstimatedArrivalTime != null && this.EstimatedArrivalTime != DateTime.MinValue)
            {
                var time = (this.EstimatedArrivalTime.Value - this.EstimatedDepartureTime.Value).TotalMinutes;
                var ts = TimeSpan.FromMinutes(time);
                this.EstimatedDuration = ts.ToString(this.Config.DurationTimeFormat);
            }

            // The Any test is true when the section list is null, or when at least one section is
            // null or not a walk, so only a connection made entirely of walking sections gets no
            // delay text.
            if (this.ScheduledArrivalTime != null && this.ScheduledArrivalTime != DateTime.MinValue
                                                  && this.EstimatedArrivalTime != null && this.EstimatedArrivalTime != DateTime.MinValue
                                                  && (connection?.Sections?.Any(section => section == null || section.Course.Type != MoTTypeEnum.Walk) ?? true))
            {
                // Example: scheduled 10:00 and estimated 10:03 give "+3"; estimated 09:58 gives
                // "-2", with the minus coming from the number itself; an exact match gives "+0".
                var ts = this.EstimatedArrivalTime.Value - this.ScheduledArrivalTime.Value;
                _arrivalDiscrepancy = (int) Math.Round(ts.TotalMinutes);
                this.ArrivalDiscrepancyText = _arrivalDiscrepancy < 0
                    ? $"{_arrivalDiscrepancy}"
                    : $"+{_arrivalDiscrepancy}";
            }
            else
            {
                _arrivalDiscrepancy = 0;
                this.ArrivalDiscrepancyText = "";
            }

            if (this.ScheduledDepartureTime != null
                && this.ScheduledDepartureTime != DateTime.MinValue
                && this.EstimatedDepartureTime != null
                && this.EstimatedDepartureTime != DateTime.MinValue
                && (connection?.Sections?.Any(section => section == null || section.Course.Type != MoTTypeEnum.Walk) ?? true))
            {
                var ts = this.EstimatedDepartureTime.Value - this.ScheduledDepartureTime.Value;
                _departureDiscrepancy = (int) Math.Round(ts.TotalMinutes);
                this.DepartureDiscrepancyText = _departureDiscrepancy < 0
                    ? $"{_departureDiscrepancy}"
                    : $"+{_departureDiscrepancy}";
            }
            else
            {
                _departureDiscrepancy = 0;
                this.DepartureDiscrepancyText = "";
            }


            // Warning visibility is decided once here from the helper's check and never
            // recomputed.
            this.WarningVisibility = enquiryHelper.InformationHelper.CheckConnectionForInformation(this.Connection)
                ? VisibilityState.Visible
                : VisibilityState.Hidden;

            // Unlike the null-tolerant getters, this dereferences Connection.Sections directly, so
            // it needs a non-null connection with a non-null section list.
            var sections = this.Connection.Sections
                .Select(section => enquiryHelper.Converter.SectionToSectionModel(section, this.Connection))
                .ToList();

            this.Sections = new InMemoryDataSource<SectionModel>(sections);

            // Visible if at least one section model reports its own important information as
            // visible.
            this.ImportantInformationVisibility = sections
                .FirstOrDefault(s => s.ImportantInformationVisibility == VisibilityState.Visible) != null
                    ? VisibilityState.Visible
                    : VisibilityState.Hidden;
        }

        public ConnectionModelConfig Config { get; }

        /// <summary>
        /// Reading this also sets AmountOfChangesTextHint, so the hint stays unset until this
        /// getter has run at least once.
        /// </summary>
        public string AmountOfChangesText
        {
            get
            {
                var amountOfChanges = 0;
                if (Connection?.Sections != null)
                {
                    // Changes are the non-walk sections minus one. Example: four sections with one
                    // walk give 4 - 1 - 1 = 2. A single section gives 0, and the clamp keeps an
                    // all-walk list at 0 instead of -1.
                    amountOfChanges = Connection.Sections.Count -
                                      Connection.Sections
                                          .Where(section => section.Course?.Type == MoTTypeEnum.Walk).ToList().Count - 1;
                    amountOfChanges = amountOfChanges < 0 ? 0 : amountOfChanges;
                }
                
                this.AmountOfChangesTextHint = string.Format(_coreApp
                                .GetService<IResourcesCacheService>()
                                .GetResString(Text.ENQUIRY_MOT_CHANGE_HINT),
                            amountOfChanges.ToString()
                    );

                return string.Format(_coreApp
                        .GetService<IResourcesCacheService>()
                        .GetResString(Text.ENQUIRY_MOT_CHANGE),
                    amountOfChanges.ToString()
                );
            }
        }

        public string AmountOfChangesTextHint
        {
            get => this.Get<string>();
            private set => this.Set(value);
        }

        public string ArrivalDiscrepancyText { get; }

        /// <summary>
        /// A positive delay (later than scheduled) takes the Negative colour; on time, early, or no
        /// estimate at all takes the Positive colour.
        /// </summary>
        public IColor ArrivalDiscrepancyTextColor
        {
            get
            {
                if (_arrivalDiscrepancy > 0)
                {
                    return CommonColor.EnquiryStationEventModelDiscrepancyNegative;
                }

                return CommonColor.EnquiryStationEventModelDiscrepancyPositive;
            }
        }

        public string ArrivalTime => this.ScheduledArrivalTime != null
            ? this.ScheduledArrivalTime.Value.ToString(this.Config.DefaultTimeFormat)
            : "";

        public string ArrivalTimeDescription => _coreApp
                                                    .GetService<IResourcesCacheService>()
                                                    .GetResString(Text.ENQUIRY_ARRIVAL) + ": ";

        public Connection Connection { get; }

        public string DepartureDiscrepancyText { get; }

        /// <summary>
        /// Same rule as the arrival colour, applied to the departure delay.
        /// </summary>
        public IColor DepartureDiscrepancyTextColor
        {
            get
            {
                if (this._departureDiscrepancy > 0)
                {
                    return CommonColor.EnquiryStationEventModelDiscrepancyNegative;
                }

                return CommonColor.EnquiryStationEventModelDiscrepancyPositive;
            }
        }

        /// <summary>
        /// Evaluates ProductsAvailable on each read, so it follows later changes to Products;
        /// LoadProducts raises its change notification explicitly.
        /// </summary>
        public IColor BuyTicketsTextColor
        {
            get
            {
                if (ProductsAvailable)
                {
                    return CommonColor.ConnectionTicketsAvailable;
                }

                return CommonColor.ConnectionNoTicketsAvailable;
            }
        }

        public string DepartureTime => this.ScheduledDepartureTime != null
            ? this.ScheduledDepartureTime.Value.ToString(this.Config.DefaultTimeFormat)
            : "";

        /// <summary>
        /// Uses DateTime's parameterless ToString, so this text follows the current culture rather
        /// than a Config format.
        /// </summary>
        public string DepartureDateAndTime => this.ScheduledDepartureTime != null
            ? this.ScheduledDepartureTime.Value.ToString()
            : "";

        public string DepartureTimeDescription => _coreApp
                                                      .GetService<IResourcesCacheService>()
                                                      .GetResString(Text.ENQUIRY_DEPARTURE) + ": ";

        public string DestinationString => this.Connection?.Destination?.Name ?? "";

        public string DurationDescription => _coreApp
                                                 .GetService<IResourcesCacheService>()
                                                 .GetResString(Text.ENQUIRY_DURATION) + ": ";

        public string EstimatedDuration { get; }

        /// <summary>
        /// Prefers the estimated duration, then the scheduled one, then an empty string.
        /// </summary>
        public string Duration => this.EstimatedDuration ?? (this.ScheduledDuration ?? "");

        public ITextResource FurtherInformation => Text.SEE_FURTHER_INFORMATION;

        public string BuyTicketsText
        {
            get => this.Get<string>();
            private set => this.Set(value);
        }

        public string ScheduledDuration { get; }

        public IDataSource<SectionModel> Sections { get; }

        public IEnumerable<PricedProduct> Products { get; private set; }

        public string StartString => this.Connection?.Start?.Name ?? "";

        public IImage WarningIcon => CommonImageRessource.ICON_WARNING;

        public VisibilityState LoadProductsLoadingIndicatorVisibility
        {
            get => this.Get<VisibilityState>();
            private set => this.Set(value);
        }

        public VisibilityState ImportantInformationVisibility { get; }

        public VisibilityState WarningVisibility { get; }

        public VisibilityState ProductsVisibility
        {
            get => this.Get<VisibilityState>();
            private set => this.Set(value);
        }

        public VisibilityState ProductImageVisibility
        {
            get => this.Get<VisibilityState>();
            private set => this.Set(value);
        }

        public IImage TicketImage
        {
            get => this.Get<IImage>();
            private set => this.Set(value);
        }

        public IColor TicketImageColor
        {
            get => this.Get<IColor>();
            private set => this.Set(value);
        }

        /// <summary>
        /// Estimate for the last section's destination arrival; DateTime.MinValue maps to null.
        /// </summary>
        private DateTime? EstimatedArrivalTime
        {
            get
            {
                var time = this.Connection?.Sections?.LastOrDefault()
                    ?.Destination?.Arrival?.Estimated;
                return time == DateTime.MinValue ? null : time;
            }
        }

        /// <summary>
        /// Estimate for the first section's start departure, looked up twice; DateTime.MinValue
        /// maps to null.
        /// </summary>
        private DateTime? EstimatedDepartureTime
        {
            get
            {
                return this.Connection?.Sections?.FirstOrDefault()
                    ?.Start?.Departure?.Estimated == DateTime.MinValue ? null : this.Connection?.Sections?.FirstOrDefault()
                    ?.Start?.Departure?.Estimated;
            }
        }

        public DateTime? ScheduledArrivalTime
        {
            get
            {
                var time = this.Connection?.Sections?.LastOrDefault()
                    ?.Destination?.Arrival?.Scheduled;
                return time == DateTime.MinValue ? null : time;
            }
        }

        public DateTime? ScheduledDepartureTime
        {
            get
            {
                return this.Connection?.Sections?.FirstOrDefault()
                    ?.Start?.Departure?.Scheduled == DateTime.MinValue ? null : this.Connection?.Sections?.FirstOrDefault()
                    ?.Start?.Departure?.Scheduled;
            }
        }

        /// <summary>
        /// A connection whose scheduled departure is missing or still after _currentTime counts as
        /// future. One that has already departed still counts when its first non-walk section
        /// departs after _currentTime. Example: a walk started at 10:00, the train leaves at 10:05
        /// and _currentTime is 10:02, so the result is true.
        /// </summary>
        private bool IsConnectionInFuture
        {
            get
            {
                DateTime? nextConnectionDepartureScheduled = null;
                foreach (var sectionModel in this.Sections)
                {
                    if (sectionModel.Section.Course.Type != MoTTypeEnum.Walk)
                    {
                        nextConnectionDepartureScheduled = sectionModel.Section.Start.Departure.Scheduled;
                        break;
                    }
                }

                return this.ScheduledDepartureTime != null
                       && this.ScheduledDepartureTime <= _currentTime
                           ? (nextConnectionDepartureScheduled != null && nextConnectionDepartureScheduled > _currentTime)
                           : true;
            }
        }

        /// <summary>
        /// Products is never null here, because the constructor and LoadProducts only ever store
        /// non-null sequences.
        /// </summary>
        public bool ProductsAvailable => this.Products.Any() && IsConnectionInFuture;

        /// <summary>
        /// async void, so the caller cannot await it; a failing getProductsTask is logged and the
        /// trip shows no tickets. The UI updates only through property-change notifications.
        /// </summary>
        public async void LoadProducts()
        {
            // Defaults to true so that a missing hasProductGroupsFunc does not block tickets.
            bool hasProdutGroups = true;
            // Products supplied up front skip both the fetch and the loading indicator. In this
            // branch the shopping-cart image and the available colour are set whatever the
            // availability outcome.
            if (this.Products != null && this.Products.Any())
            {
                if (_hasProductGroupsFunc != null)
                {
                    hasProdutGroups = this._hasProductGroupsFunc.Invoke(this);
                }
                this.BuyTicketsText = ProductsAvailable && hasProdutGroups
                    ? Config.BuyTicketsString
                    : Config.NoTicketsAvailableText;
                this.ProductsVisibility = ProductsAvailable && hasProdutGroups
                    ? VisibilityState.Visible
                    : VisibilityState.Hidden;
                this.ProductImageVisibility = ProductsAvailable && hasProdutGroups
                    ? VisibilityState.Visible
                    : VisibilityState.Hidden;
                this.TicketImage = Config.ShoppingCartImage;
                this.TicketImageColor = CommonColor.ConnectionTicketsAvailable;
                this.OnManyPropertiesChanged(nameof(this.BuyTicketsText), nameof(this.BuyTicketsTextColor));
            }
            else
            {
                this.BuyTicketsText = null;
                this.TicketImage = null;
                this.OnManyPropertiesChanged(nameof(BuyTicketsText), nameof(TicketImage));
                // Text and image are cleared and notified before the await, so the view shows the
                // loading state instead of stale ticket information.
                this.LoadProductsLoadingIndicatorVisibility = VisibilityState.Visible;
                // No fetch is made for trips that have already left. The result of a failed fetch
                // that returns null or throws is ignored and Products keeps its previous value.
                if (_getProductsTask != null && this.IsConnectionInFuture)
                {
                    try
                    {
                        var products = await _getProductsTask.Invoke();
                        if (products != null)
                        {
                            this.Products = products;
                        }
                    }
                    catch (Exception ex)
                    {
                        _coreApp.AppLog.Ex("LoadProducts Error: ", ex);
                    }
                }
                // The group check runs only once products exist; otherwise hasProdutGroups stays
                // true and the result rests on ProductsAvailable, which is false for an empty
                // list.
                if (_hasProductGroupsFunc != null && this.Products.Any())
                {
                    hasProdutGroups = this._hasProductGroupsFunc.Invoke(this);
                }

                this.BuyTicketsText = ProductsAvailable && hasProdutGroups 
                    ? Config.BuyTicketsString 
                    : Config.NoTicketsAvailableText;
                this.ProductsVisibility = ProductsAvailable && hasProdutGroups  
                    ? VisibilityState.Visible 
                    : VisibilityState.Hidden;
                // With ShowInfoIfNoProductsAvailable the image stays visible even without tickets,
                // and shows Config.InfoImage instead of the cart.
                this.ProductImageVisibility = ProductsAvailable && hasProdutGroups || Config.ShowInfoIfNoProductsAvailable 
                    ? VisibilityState.Visible 
                    : VisibilityState.Hidden;
                this.TicketImage = ProductsAvailable && hasProdutGroups  
                    ? Config.ShoppingCartImage
                    : Config.ShowInfoIfNoProductsAvailable 
                        ? Config.InfoImage 
                        : null;
                this.TicketImageColor = ProductsAvailable && hasProdutGroups 
                    ? CommonColor.ConnectionTicketsAvailable 
                    : CommonColor.ConnectionNoTicketsAvailable;
                this.OnManyPropertiesChanged(nameof(BuyTicketsText), nameof(BuyTicketsTextColor), nameof(TicketImage));
                // Hidden only after every ticket property is set, so the indicator covers the
                // whole update.
                this.LoadProductsLoadingIndicatorVisibility = VisibilityState.Hidden;
            }
        }

        /// <summary>
        /// Prefers the estimated departure over the scheduled one, and returns an empty string when
        /// neither exists.
        /// </summary>
        public string GetDepartureTimeWithFormat(string dateTimeFormat)
        {
            var result = "";
            if (this.EstimatedDepartureTime != null || this.ScheduledDepartureTime != null)
            {
                result = (this.EstimatedDepartureTime ?? this.ScheduledDepartureTime).
                    Value.
                    ToString(dateTimeFormat);
            }

            return result;
        }
    }
}
