/*
 * Schedules and cancels an Android background job that checks a saved connection subscription
 * before its departure. AddSubscriptionOnPlatform works out the next departure and arrival
 * instants. It packs them into an Intent aimed at SubscriptionJobServiceReceiver, together with
 * web API environment settings, route data and notification settings. It then passes that Intent
 * to SubscriptionJobService.EnqueueWork with a delay that ends CheckBeforeDepartureInMinutes
 * before departure. Jobs are matched in the JobScheduler by the subscription id passed through
 * NotificationHelper.TextToNumber, and the same conversion is used for checking, replacing and
 * cancelling. Every Android system service is reached through the activity of the presenter's top
 * presentation.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Services;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Services.Notification;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Api.Contracts;

namespace Ralranor.App.Common.Enquiry.Droid.Services.Subscriptions
{
    public class AndroidConnectionSubscriptionService : BaseConnectionSubscriptionService  
    {
        private readonly ICoreApp _coreApp;
        private readonly AndroidSubscriptionNotificationResources _resources;
        private readonly ITimeService _timeService;
        private readonly IVasWebApi _webApi;
        /// <summary>
        /// Fetched from the activity on the first AddSubscriptionOnPlatform call and kept for later
        /// calls.
        /// </summary>
        private Android.App.AlarmManager? _alarmManager;

        public AndroidConnectionSubscriptionService(ICoreApp coreApp,
                                                    AndroidSubscriptionNotificationResources resources,
                                                    ITimeService timeService,
                                                    IVasWebApi vasWebApi,
                                                    IKeyValueDatabase keyValueDatabase,
                                                    IPermissionHelper permissionHelper)
            : base(coreApp,
                   keyValueDatabase,
                   permissionHelper)
        {
            _coreApp = coreApp;
            _resources = resources;
            _timeService = timeService;
            _webApi = vasWebApi;
        }

        public bool CheckIfServiceIsRunning(Models.ConnectionSubscriptionModel subscription)
        {
            // A job counts as running while the JobScheduler still lists a pending job whose id
            // equals the converted subscription id, the same number RemoveSubscriptionJob cancels.
            if (((Android.App.Job.JobScheduler)(_coreApp.GetService<IPresenter>().TopPresentation.GetActivity().GetSystemService(Android.Content.Context.JobSchedulerService))).AllPendingJobs.FirstOrDefault(pj => pj.Id == NotificationHelper.TextToNumber(subscription.Id)) != null)
            {
                return true;
            }

            return false;
        }

        public override Task<bool> AddSubscriptionOnPlatform(Models.ConnectionSubscriptionModel subscription)
        {
            var activity = _coreApp.GetService<IPresenter>().TopPresentation.GetActivity();

            if (_alarmManager == null)
            {
                _alarmManager = (Android.App.AlarmManager)activity.GetSystemService(Android.Content.Context.AlarmService);
            }

            Android.Content.Intent intent = new Android.Content.Intent(activity, typeof(SubscriptionJobServiceReceiver));

            DateTime nextConnectionDepartureTime = DateTime.MinValue;
            DateTime nextCalculatedConnectionArrivalTimeDate = DateTime.MinValue;

            // A departure already before the current server time is moved to the next weekday
            // allowed by the subscription's WeekDays, keeping only its hour and minute.
            if (subscription.DepartureTime < _timeService.CurrentServerTime)
            {
                _coreApp.AppLog.Error("Subscription Android DepartureTime in Vergangenheit");
                var nextWeekDay = ConnectionSubscriptionServiceHelper.GetPossibleNextWeekDay(subscription.WeekDays, _timeService.CurrentServerTime);
                _coreApp.AppLog.Error("Subscription Android nächster Checkzeitpunkt " + nextWeekDay.ToString("dd.MM.yyyy HH:mm"));
                nextConnectionDepartureTime = nextWeekDay;
                nextCalculatedConnectionArrivalTimeDate = nextWeekDay;


                var dTime = subscription.DepartureTime;

                // Seconds are set to zero, so a departure at 07:42:30 on the chosen day becomes
                // 07:42:00.
                nextConnectionDepartureTime = new DateTime(nextWeekDay.Year, nextWeekDay.Month, nextWeekDay.Day, dTime.Hour, dTime.Minute, 0);
                _coreApp.AppLog.Error("Subscription Android nächster Startzeitpunkt " + nextConnectionDepartureTime.ToString("dd.MM.yyyy HH:mm"));
                var aTime = subscription.ArrivalTime;

                nextCalculatedConnectionArrivalTimeDate = new DateTime(nextWeekDay.Year, nextWeekDay.Month, nextWeekDay.Day, aTime.Hour, aTime.Minute, 0);
                _coreApp.AppLog.Error("Subscription Android nächster Endzeitpunkt " + nextCalculatedConnectionArrivalTimeDate.ToString("dd.MM.yyyy HH:mm"));


                // An arrival clock time earlier than the departure means the trip runs past
                // midnight, so departure 23:30 with arrival 00:15 gives an arrival on the
                // following day.
                if (nextCalculatedConnectionArrivalTimeDate < nextConnectionDepartureTime)
                {
                    nextCalculatedConnectionArrivalTimeDate = nextCalculatedConnectionArrivalTimeDate.AddDays(1);
                    _coreApp.AppLog.Error(string.Format("Subscription Android Endzeitpunkt ist tagübergreifend (neuer Endzeitpunkt {0})", nextCalculatedConnectionArrivalTimeDate));
                }
            }
            else
            {
                _coreApp.AppLog.Error("Subscription Android DepartureTime korrekt");
                // A future departure and its arrival are used exactly as stored, with no weekday
                // or midnight adjustment.
                nextConnectionDepartureTime = subscription.DepartureTime;
                _coreApp.AppLog.Error("Subscription Android nächster Checkzeitpunkt " + nextConnectionDepartureTime.ToString("dd.MM.yyyy HH:mm"));
                nextCalculatedConnectionArrivalTimeDate = subscription.ArrivalTime;
                _coreApp.AppLog.Error("Subscription Android nächster Endzeitpunkt " + nextCalculatedConnectionArrivalTimeDate.ToString("dd.MM.yyyy HH:mm"));
            }

            // Positive when the device clock is ahead of the server clock, in milliseconds.
            var diffToServerTimeMs = (DateTime.Now - _timeService.CurrentServerTime).TotalMilliseconds;

            // These key strings match the constants in AndroidConnectionSubscriptionServiceHelper,
            // so a renamed key has to be changed in both places.
            intent.PutExtra("TargetSystem", (int)_webApi.Environment.TargetSystem);
            intent.PutExtra("LanguageId", _webApi.Environment.LanguageId);
            intent.PutExtra("LoggingEnabled", _webApi.WebApiAccess.LoggingEnabled);
            intent.PutExtra("LogLevel", (int)_coreApp.AppLog.Level);
            intent.PutExtra("WebApiVersionId", _webApi.Environment.VersionId);
            intent.PutExtra("WebApiDevServerPath", _webApi.Environment.ServerPathDev);
            intent.PutExtra("WebApiTestServerPath", _webApi.Environment.ServerPathTest);
            intent.PutExtra("WebApiProdServerPath", _webApi.Environment.ServerPathProd);

            intent.PutExtra("StartLocationName", subscription.StartName);
            intent.PutExtra("StartLocationIfopt", subscription.StartIfopt);
            intent.PutExtra("StartPoint", subscription.StartTypedLocationSerialized);
            intent.PutExtra("DestinationLocationName", subscription.DestinationName);
            intent.PutExtra("DestinationLocationIfopt", subscription.DestinationIfopt);
            intent.PutExtra("DestinationPoint", subscription.DestinationTypedLocationSerialized);
            // DateTime values travel as Ticks (a long), since an Intent extra cannot hold a
            // DateTime.
            intent.PutExtra("CalculatedConnectionDepartureTime", nextConnectionDepartureTime.Ticks);
            intent.PutExtra("CalculatedConnectionArrivalTime", nextCalculatedConnectionArrivalTimeDate.Ticks);
            intent.PutExtra("ConnectionId", subscription.Id);
            intent.PutExtra("MinimumDelayInMinutes", subscription.NotifyWhenMiniumDelayInMinutes);
            intent.PutExtra("CheckBeforeDepartureInMinutes", subscription.CheckBeforeDepartureInMinutes);
            intent.PutExtra("WeekDays", subscription.WeekDays.Select(w => (int)w).ToArray());
            intent.PutExtra("TimeServiceDiscrepancy", diffToServerTimeMs);
            intent.PutExtra("ActivityFullName", _resources.ActivityType.FullName);
            intent.PutExtra("ActivityAssemblyFullName", _resources.ActivityType.Assembly.FullName);
            intent.PutExtra("Title", _resources.Title);
            // Uses the departure time itself, not the earlier check time computed below.
            intent.PutExtra("NotificationDateId", nextConnectionDepartureTime.Ticks);
            intent.PutExtra("Message", _resources.MessageFormat);
            intent.PutExtra("Vibration", _resources.VibrationEnabled);
            intent.PutExtra("PlaySound", _resources.PlaySound);
            intent.PutExtra("ChannelTitle", _resources.ChannelTitle);
            intent.PutExtra("ChannelMessage", _resources.ChannelMessage);
            intent.PutExtra("ShowBanner", _resources.ShowBanner);
            intent.PutExtra("UseLED", _resources.UseLedColor);
            intent.PutExtra("LEDColor", _coreApp.ConvertColorRes(_resources.LedColor));
            intent.PutExtra("LogTag", _resources.LoggingTag);

            
            // Android resource names are lower case, hence ToLowerInvariant; GetIdentifier returns
            // 0 when no drawable has that name.
            int iconId = activity.Resources.GetIdentifier(_resources.IconResourceName.ToLowerInvariant(), "drawable", activity.PackageName);
            int iconLargeId = activity.Resources.GetIdentifier(_resources.LargeIconResourceName.ToLowerInvariant(), "drawable", activity.PackageName);
            intent.PutExtra("IconId", iconId);
            intent.PutExtra("IconLargeId", iconLargeId);


            DateTime notificationDateId = nextConnectionDepartureTime;
            // Example: departure 08:00 with CheckBeforeDepartureInMinutes 15 and server time 07:00
            // gives a check at 07:45, so the delay is 2,700,000 ms.
            notificationDateId = notificationDateId.AddMinutes(-subscription.CheckBeforeDepartureInMinutes);
            var intervallMs = (long)(notificationDateId - _timeService.CurrentServerTime).TotalMilliseconds;
            // A check time at or before now schedules nothing, and the method reports false.
            if (intervallMs > 0)
            {
                _coreApp.AppLog.Error(string.Format("Subscription Android Millisekunden: {0}", intervallMs));
                // An existing pending job with the same id is cancelled first, so only one job per
                // subscription is left queued.
                if (CheckIfServiceIsRunning(subscription))
                {
                    _coreApp.AppLog.Error("Subscription Android Service läuft bereits");
                    RemoveSubscriptionJob(subscription.Id);
                    _coreApp.AppLog.Error("Subscription Android alten Service entfernt");
                }
                _coreApp.AppLog.Error("Subscription Android EnqueueWork");
                SubscriptionJobService.EnqueueWork(activity, intent, intervallMs);
                return Task.FromResult(true);
            }

            return Task.FromResult(false);
        }

        /// <summary>
        /// Cancels by the same TextToNumber conversion of the id that CheckIfServiceIsRunning looks
        /// up.
        /// </summary>
        private void RemoveSubscriptionJob(string id)
        {
            ((Android.App.Job.JobScheduler)(_coreApp.GetService<IPresenter>().TopPresentation.GetActivity().GetSystemService(Android.Content.Context.JobSchedulerService))).Cancel(NotificationHelper.TextToNumber(id));
        }

        public override void RemoveSubscriptionOnPlatform(string subscriptionId)
        {
            // Removal on Android only cancels the scheduled job.
            RemoveSubscriptionJob(subscriptionId);
        }
    }
}
