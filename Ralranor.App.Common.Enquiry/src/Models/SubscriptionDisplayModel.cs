/*
 * Menu item showing one connection subscription. The constructor turns the subscription into
 * display strings once: times as 24-hour HH:mm, weekdays as abbreviated names in the current
 * culture joined by commas, and a next delay-check date from the helper. It then joins everything
 * into one accessibility label. LeadTime and Notification are formatted from resources on each
 * read; images come from the config, and icons and colours from shared theme resources.
 */
namespace Ralranor.App.Common.Enquiry.Models
{
    using System.Globalization;
    using System.Linq;
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Common.Enquiry.Utilities;
    using Ralranor.App.Common.Enquiry.ViewModels;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Extensions;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Module.Ticketing;
    using Ralranor.TravelEnquiry.Definitions;

    public class SubscriptionDisplayModel : MenuItem
    {
        private const string TimeFormat = "HH:mm";
        private readonly ITimeService _timeService;
        private readonly IResourcesCacheService _resourcesCacheService;

        public SubscriptionDisplayModel(ICoreApp coreApp, ConnectionSubscriptionModel subscription, SubscriptionDisplayConfig config)
        {
            _timeService = coreApp.GetService<ITimeService>();
            _resourcesCacheService = coreApp.GetService<IResourcesCacheService>();

            Subscription = subscription;
            StartImage = config.StartImage;
            DestinationImage = config.DestinationImage;

            Start = subscription.StartName;
            Destination = subscription.DestinationName;
            DepartureTime = subscription.DepartureTime.ToString(TimeFormat);
            ArrivalTime = subscription.ArrivalTime.ToString(TimeFormat);
            var days = subscription.WeekDays.Select(wd => DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(wd));
            // Aggregate without a seed needs at least one weekday and throws
            // InvalidOperationException on an empty list; Monday and Wednesday give "Mon, Wed" in
            // an English culture.
            WeekDays = days.Aggregate((i, j) => i + ", " + j);
            // The third argument is the departure time moved back by the lead time, e.g. a
            // departure at 08:30 with a 15 minute lead gives 08:15.
            var date = ConnectionSubscriptionServiceHelper.GetNextDelayCheckDate
                (subscription.WeekDays, _timeService.CurrentServerTime,
                    subscription.DepartureTime.AddMinutes(-subscription.CheckBeforeDepartureInMinutes));
            // The format text after the colon begins with a space, so the date reaches the
            // resource string with a leading space before the abbreviated day name.
            NextCheckForDelay = string.Format(_resourcesCacheService.GetResString(Text.NEXT_SUBSCRIPTION_CHECK), string.Format("{0: ddd, dd.MM HH:mm}", date));

            // Must run after the services and Subscription are set, because LeadTime and
            // Notification read them; the label is a snapshot and does not follow later changes.
            AccessibilityLabel = DepartureTime + " " + Start + " " + ArrivalTime + " " + Destination + " " + _resourcesCacheService.GetResString(WeekDaysLabel) + " " + WeekDays + " " + _resourcesCacheService.GetResString(LeadTimeLabel) + " " + LeadTime + " " + _resourcesCacheService.GetResString(NotificationLabel) + " " + Notification + " " + NextCheckForDelay;
        }

        public string AccessibilityLabel { get; }

        public ConnectionSubscriptionModel Subscription { get; }

        public string Start { get; }

        public string Destination { get; }

        public string DepartureTime { get; }

        public string ArrivalTime { get; }

        public ITextResource WeekDaysLabel => Text.REPETITION;

        public string WeekDays { get; }

        public ITextResource LeadTimeLabel => Text.LEAD_TIME;

        public string LeadTime =>
            string.Format(_resourcesCacheService.GetResString(Text.MINUTES_BEFORE_DEPARTURE_FORMAT), Subscription.CheckBeforeDepartureInMinutes);

        public ITextResource NotificationLabel => Text.NOTIFICATION;

        public string Notification =>
            string.Format(_resourcesCacheService.GetResString(Text.MINIMUM_MINUTES_DELAY_BEFORE_NOTIFICATION_FORMAT),
                Subscription.NotifyWhenMiniumDelayInMinutes);

        public IImage StartImage { get; }

        public IImage DestinationImage { get; }

        public IColor ImageColor => CommonColor.SubscriptionDisplayModelImage;

        public IImage EditImage => CommonImageRessource.ICON_NAV_EDIT;

        public IImage DeleteImage => CommonImageRessource.ICON_CART_DELETE;

        public ITextResource EditButtonHint => Text.EDIT_CONNECTION_SUBSCRIPTION_HINT;

        public ITextResource DeleteButtonHint => Text.DELETE_CONNECTION_SUBSCRIPTION_HINT;

        public string NextCheckForDelay { get; }
    }
}
