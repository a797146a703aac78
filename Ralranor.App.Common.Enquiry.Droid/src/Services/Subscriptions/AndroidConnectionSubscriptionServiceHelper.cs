/*
 * Holds the string keys for the Intent extras of a subscription job, plus the id of the
 * notification channel. The keys must stay equal to the literal strings
 * AndroidConnectionSubscriptionService writes into its Intent, because a value is found again only
 * under the exact same key.
 */
namespace Ralranor.App.Common.Enquiry.Droid.Services.Subscriptions
{
    public static class AndroidConnectionSubscriptionServiceHelper
    {
        /// <summary>
        /// Carries the subscription id, which is also the text converted into the numeric
        /// JobScheduler job id.
        /// </summary>
        public const string ConnectionIdExtraName = "ConnectionId";


        /// <summary>
        /// Web API environment and logging settings that are copied into every job Intent.
        /// </summary>
        public const string TargetSystemExtraName = "TargetSystem";
        public const string LanguageIdExtraName = "LanguageId";
        public const string LoggingEnabledExtraName = "LoggingEnabled";
        public const string LogLevelExtraName = "LogLevel";
        public const string WebApiVersionIdExtraName = "WebApiVersionId";
        public const string WebApiServerPathDevExtraName = "WebApiDevServerPath";
        public const string WebApiServerPathTestExtraName = "WebApiTestServerPath";
        public const string WebApiServerPathProdExtraName = "WebApiProdServerPath";


        /// <summary>
        /// Route and timing data of the subscription. Times are stored as DateTime ticks, and the
        /// start and destination points as serialized strings.
        /// </summary>
        public const string StartLocationNameExtraName = "StartLocationName";
        public const string StartLocationIfoptExtraName = "StartLocationIfopt";
        public const string StartLocationLatitudeExtraName = "StartLocationLatitude";
        public const string StartLocationLongitudeExtraName = "StartLocationLongitude";
        public const string StartPointSerializedExtraName = "StartPoint";
        public const string DestinationLocationNameExtraName = "DestinationLocationName";
        public const string DestinationLocationIfoptExtraName = "DestinationLocationIfopt";
        public const string DestinationLocationLatitudeExtraName = "DestinationLocationLatitude";
        public const string DestinationLocationLongitudeExtraName = "DestinationLocationLongitude";
        public const string DestinationPointSerializedExtraName = "DestinationPoint";
        public const string CalculatedConnectionDepartureTimeExtraName = "CalculatedConnectionDepartureTime";
        public const string CalculatedConnectionArrivalTimeExtraName = "CalculatedConnectionArrivalTime";
        public const string MinimumDelayTimeInMinutesExtraName = "MinimumDelayInMinutes";
        public const string CheckBeforeDepartureInMinutesExtraName = "CheckBeforeDepartureInMinutes";
        public const string WeekDaysExtraName = "WeekDays";
        /// <summary>
        /// Device clock minus server clock in milliseconds, measured when the job was scheduled.
        /// </summary>
        public const string TimeServiceDiscrepancyExtraName = "TimeServiceDiscrepancy";
        /// <summary>
        /// Id of the notification channel used for subscription notifications.
        /// </summary>
        public const string ChannelId = "SubscriptionNotifications";
    }
}
