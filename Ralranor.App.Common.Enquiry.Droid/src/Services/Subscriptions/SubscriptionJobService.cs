/*
 * Runs a scheduled background job that checks one subscribed travel connection for a late
 * departure, posts a notification when the delay reaches a threshold, and then schedules its own
 * next run. EnqueueWork copies the request's intent extras into a persistable bundle and schedules
 * a job whose id comes from the connection id. When the job fires, OnStartJob reads that bundle,
 * asks the web API for connections at the stored departure time, finds the subscribed one by its
 * regenerated id and measures its delay. RestartService then works out the next run time and calls
 * EnqueueWork again, so the subscription lives on as a chain of jobs. All state travels in the job
 * extras under fixed string keys, which must be spelled the same in all three methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.OS;
using Java.Lang;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Droid;
using Ralranor.App.Common.Enquiry.Api.VasWebApi;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Droid.Logging;
using Ralranor.App.Core.Droid.Services.Notification;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.TravelEnquiry.Api.Contracts;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading;
using Ralranor.App.Common.Enquiry.Services;
using TargetSystem = Ralranor.App.Module.VasWebApi.Contracts.TargetSystem;


/// https://developer.android.com/reference/android/app/job/JobService.html
namespace Ralranor.App.Common.Enquiry.Droid.Services.Subscriptions
{
    /// <summary>
    /// The BIND_JOB_SERVICE permission is what Android requires of a JobService, so only the system
    /// job scheduler can bind to it.
    /// </summary>
    [Service(Permission = "android.permission.BIND_JOB_SERVICE")]
    public class SubscriptionJobService : JobService
    {
        /// <summary>
        /// Schedules one run of this service after the given delay in milliseconds. It reads only
        /// the intent's extras, so the intent's target class has no effect on the job. Each key
        /// written here must also be read in OnStartJob and written again in RestartService, or
        /// that value drops out of the chain.
        /// </summary>
        public static void EnqueueWork(Context context, Intent work, long milliseconds)
        {
            // The job id is derived from the ConnectionId extra, so each connection gets one job
            // id. Scheduling again under the same id replaces a pending job for that connection
            // rather than adding a second one.
            var jobInfo = new JobInfo.Builder(NotificationHelper.TextToNumber(work.GetStringExtra("ConnectionId")), new ComponentName(context, Class.FromType(typeof(SubscriptionJobService))));

            // Job extras must be a PersistableBundle, so each extra is copied across one by one
            // with its type kept. The defaults used here are the same ones OnStartJob falls back
            // on.
            var persitableBundle = new PersistableBundle();
            persitableBundle.PutInt("TargetSystem", work.GetIntExtra("TargetSystem", (int)TargetSystem.Vas));
            persitableBundle.PutString("LanguageId", work.GetStringExtra("LanguageId"));
            persitableBundle.PutBoolean("LoggingEnabled", work.GetBooleanExtra("LoggingEnabled", true));
            persitableBundle.PutInt("LogLevel", work.GetIntExtra("LogLevel", (int)LogLevel.Warning));
            persitableBundle.PutString("WebApiVersionId", work.GetStringExtra("WebApiVersionId"));
            persitableBundle.PutString("WebApiDevServerPath", work.GetStringExtra("WebApiDevServerPath"));
            persitableBundle.PutString("WebApiTestServerPath", work.GetStringExtra("WebApiTestServerPath"));
            persitableBundle.PutString("WebApiProdServerPath", work.GetStringExtra("WebApiProdServerPath"));
            persitableBundle.PutString("StartLocationName", work.GetStringExtra("StartLocationName"));
            persitableBundle.PutString("StartLocationIfopt", work.GetStringExtra("StartLocationIfopt"));
            persitableBundle.PutString("StartPoint", work.GetStringExtra("StartPoint"));
            persitableBundle.PutDouble("StartLocationLatitude", work.GetDoubleExtra("StartLocationLatitude", 0));
            persitableBundle.PutDouble("StartLocationLongitude", work.GetDoubleExtra("StartLocationLongitude", 0));
            persitableBundle.PutString("DestinationLocationName", work.GetStringExtra("DestinationLocationName"));
            persitableBundle.PutString("DestinationLocationIfopt", work.GetStringExtra("DestinationLocationIfopt"));
            persitableBundle.PutString("DestinationPoint", work.GetStringExtra("DestinationPoint"));
            persitableBundle.PutDouble("DestinationLocationLatitude", work.GetDoubleExtra("DestinationLocationLatitude", 0));
            persitableBundle.PutDouble("DestinationLocationLongitude", work.GetDoubleExtra("DestinationLocationLongitude", 0));
            persitableBundle.PutLong("CalculatedConnectionDepartureTime", work.GetLongExtra("CalculatedConnectionDepartureTime", 0));
            persitableBundle.PutLong("CalculatedConnectionArrivalTime", work.GetLongExtra("CalculatedConnectionArrivalTime", 0));
            persitableBundle.PutString("ConnectionId", work.GetStringExtra("ConnectionId"));
            // A connection counts as delayed only from 5 minutes on unless the caller sets another
            // value.
            persitableBundle.PutInt("MinimumDelayInMinutes", work.GetIntExtra("MinimumDelayInMinutes", 5));
            // By default the check runs 15 minutes before departure; RestartService subtracts this
            // from the departure time.
            persitableBundle.PutInt("CheckBeforeDepartureInMinutes", work.GetIntExtra("CheckBeforeDepartureInMinutes", 15));
            // Weekdays are stored as ints and later cast to DayOfWeek, where Sunday is 0.
            persitableBundle.PutIntArray("WeekDays", work.GetIntArrayExtra("WeekDays"));
            persitableBundle.PutDouble("TimeServiceDiscrepancy", work.GetDoubleExtra("TimeServiceDiscrepancy", 0));
            persitableBundle.PutString("ActivityFullName", work.GetStringExtra("ActivityFullName"));
            persitableBundle.PutString("ActivityAssemblyFullName", work.GetStringExtra("ActivityAssemblyFullName"));
            persitableBundle.PutLong("NotificationDateId", work.GetLongExtra("NotificationDateId", 0));
            persitableBundle.PutString("Message", work.GetStringExtra("Message"));
            persitableBundle.PutString("Title", work.GetStringExtra("Title"));
            persitableBundle.PutBoolean("Vibration", work.GetBooleanExtra("Vibration", false));
            persitableBundle.PutBoolean("PlaySound", work.GetBooleanExtra("PlaySound", false));
            persitableBundle.PutString("ChannelTitle", work.GetStringExtra("ChannelTitle"));
            persitableBundle.PutString("ChannelMessage", work.GetStringExtra("ChannelMessage"));
            persitableBundle.PutBoolean("ShowBanner", work.GetBooleanExtra("ShowBanner", false));
            persitableBundle.PutBoolean("UseLED", work.GetBooleanExtra("UseLED", false));
            persitableBundle.PutInt("LEDColor", work.GetIntExtra("LEDColor", 0));
            persitableBundle.PutInt("IconId", work.GetIntExtra("IconId", 0));
            persitableBundle.PutInt("IconLargeId", work.GetIntExtra("IconLargeId", 0));
            persitableBundle.PutString("LogTag", work.GetStringExtra("LogTag"));

            // Minimum latency and override deadline are both set to the same delay, so the job
            // becomes due at that moment and is forced to run by then even if its constraints are
            // not met. Any network type means a connection of any kind satisfies the constraint,
            // and persisting the job keeps it scheduled across a device reboot.
            var job = jobInfo
                .SetRequiredNetworkType(Android.App.Job.NetworkType.Any)
                .SetExtras(persitableBundle)
                .SetMinimumLatency(milliseconds)
                .SetOverrideDeadline(milliseconds)
                .SetRequiresDeviceIdle(false)
                .SetRequiresCharging(false)
                .SetPersisted(true)
                .Build();

            // JobSchedulerService is the inherited Context constant that names the job scheduler
            // system service.
            var jobScheduler = (JobScheduler)context.GetSystemService(JobSchedulerService);
            jobScheduler.Schedule(job);
        }


        /// <summary>
        /// Runs the delay check for one connection, sends a notification if needed and schedules
        /// the next run in every branch. All work, including the web call, is done synchronously
        /// before the method returns.
        /// </summary>
        public override bool OnStartJob(JobParameters @params)
        {
            // Getting params
            var targetSystem = @params.Extras.GetInt("TargetSystem", (int)TargetSystem.Vas);
            var languageId = @params.Extras.GetString("LanguageId");
            var loggingEnabled = @params.Extras.GetBoolean("LoggingEnabled", true);
            var logLevel = @params.Extras.GetInt("LogLevel", (int)LogLevel.Warning);
            var webApiVersionId = @params.Extras.GetString("WebApiVersionId");
            var webApiDevServerPath = @params.Extras.GetString("WebApiDevServerPath");
            var webApiTestServerPath = @params.Extras.GetString("WebApiTestServerPath");
            var webApiProdServerPath = @params.Extras.GetString("WebApiProdServerPath");
            var startLocationName = @params.Extras.GetString("StartLocationName");
            var startLocationIfopt = @params.Extras.GetString("StartLocationIfopt");
            var startPoint = @params.Extras.GetString("StartPoint");
            var startLocationLatitude = @params.Extras.GetDouble("StartLocationLatitude", 0);
            var startLocationLongitude = @params.Extras.GetDouble("StartLocationLongitude", 0);
            var destinationLocationName = @params.Extras.GetString("DestinationLocationName");
            var destinationLocationIfopt = @params.Extras.GetString("DestinationLocationIfopt");
            var destinationPoint = @params.Extras.GetString("DestinationPoint");
            var destinationLocationLatitude = @params.Extras.GetDouble("DestinationLocationLatitude", 0);
            var destinationLocationLongitude = @params.Extras.GetDouble("DestinationLocationLongitude", 0);
            var calculatedConnectionDepartureTime = @params.Extras.GetLong("CalculatedConnectionDepartureTime", 0);
            var calculatedConnectionArrivalTime = @params.Extras.GetLong("CalculatedConnectionArrivalTime", 0);
            var connectionId = @params.Extras.GetString("ConnectionId");
            var minimumDelayInMinutes = @params.Extras.GetInt("MinimumDelayInMinutes", 5);
            var checkBeforeDepartureInMinutes = @params.Extras.GetInt("CheckBeforeDepartureInMinutes", 15);
            var weekDays = @params.Extras.GetIntArray("WeekDays");
            var timeServiceDiscrepancy = @params.Extras.GetDouble("TimeServiceDiscrepancy", 0);
            var activityFullName = @params.Extras.GetString("ActivityFullName");
            var activityAssemblyFullName = @params.Extras.GetString("ActivityAssemblyFullName");
            var notificationDateId = @params.Extras.GetLong("NotificationDateId", 0);
            var message = @params.Extras.GetString("Message");
            var title = @params.Extras.GetString("Title");
            var vibration = @params.Extras.GetBoolean("Vibration", false);
            var playSound = @params.Extras.GetBoolean("PlaySound", false);
            var channelTitle = @params.Extras.GetString("ChannelTitle");
            var channelMessage = @params.Extras.GetString("ChannelMessage");
            var showBanner = @params.Extras.GetBoolean("ShowBanner", false);
            var useLED = @params.Extras.GetBoolean("UseLED", false);
            var ledColor = @params.Extras.GetInt("LEDColor", 0);
            var iconId = @params.Extras.GetInt("IconId", 0);
            var iconLargeId = @params.Extras.GetInt("IconLargeId", 0);
            var logTag = @params.Extras.GetString("LogTag");

            // Constructing DateTimes from ticks
            var departureTime = new DateTime(calculatedConnectionDepartureTime);
            // Departure and arrival were stored as DateTime ticks, so they are rebuilt as DateTime
            // values of unspecified kind. A missing value gives ticks 0, which is
            // DateTime.MinValue.
            var arrivalTime = new DateTime(calculatedConnectionArrivalTime);

            // Make vas web api call
            var env = new VasWebApiEnvironment
            {
                TargetSystem = (TargetSystem)targetSystem, LanguageId = languageId
            };

            // The session has no credentials or login data; it carries only the target system.
            var session = new VasWebApiSession()
            {
                Credentials = null, TargetSystem = (TargetSystem)targetSystem, LoginData = null
            };

            // The logger uses the tag and minimum level that travel with the job extras.
            var logger = new AndroidLogging().Initialize(logTag, (LogLevel)logLevel);
#pragma warning disable CA2000 // Objekte verwerfen, bevor Bereich verloren geht
            // The HttpClient is created once per run and handed to the web access layer through a
            // provider delegate.
            var httpClient = new HttpClient();
#pragma warning restore CA2000 // Objekte verwerfen, bevor Bereich verloren geht


            // Whether requests are logged follows the LoggingEnabled extra, which defaults to
            // true.
            var client = new WebApiAccess<VasWebApiError>(logger, new WebApiAccessConfig()
            {
                HttpClientProvider = () => httpClient
            })
            {
                LoggingEnabled = loggingEnabled
            };

            // The environment's version id and dev, test and prod server paths are set from the
            // extras after construction, overriding the values of the environment object passed
            // in.
            var webApi = new VasWebApi(env, session, client)
            {
                Environment =
                {
                    VersionId = webApiVersionId,
                    ServerPathDev = webApiDevServerPath,
                    ServerPathTest = webApiTestServerPath,
                    ServerPathProd = webApiProdServerPath
                }
            };

            var cts = new CancellationTokenSource();
            cts.CancelAfter(60000);

            // Requests connections that depart at the stored departure time, with one earlier
            // result included.
            var rParams = new RequestParams
            {
                BackResults = 1, StopEventType = StopEventTypeEnum.Departure, RequestedTime = departureTime
            };

            // Both locations are needed as serialized JSON; if either is missing or blank the job
            // skips the API call and goes to the location error branch.
            if (!string.IsNullOrWhiteSpace(startPoint) && !string.IsNullOrWhiteSpace(destinationPoint))
            {
                // The stored JSON is turned back into the database location model and then into
                // typed locations for the request.
                var startLocation = JsonConvert.DeserializeObject<TravelEnquiryTypedLocationDatabaseModel>(startPoint);
                var destinationLocation =
                    JsonConvert.DeserializeObject<TravelEnquiryTypedLocationDatabaseModel>(destinationPoint);

                var request = new GetConnectionsRequest
                {
                    Start = new TravelPoint(TravelEnquiryTypedLocationDatabaseModel.GetTypedLocationFromModel(startLocation)),
                    Destination = new TravelPoint(TravelEnquiryTypedLocationDatabaseModel.GetTypedLocationFromModel(destinationLocation)),
                    RParams = rParams
                };
                // Starts as null and is set inside the delegate passed to RunSync.
                WebApiResponse<List<ConnectionsWithProductRequestsResult>, VasWebApiError> connectionsResponse = null;

                // RunSync blocks the calling thread until the asynchronous request has finished,
                // so the code below sees the response.
                AsyncHelper.RunSync(async () =>
                    connectionsResponse = await webApi.ConnectionsWithProductRequests(request));

#pragma warning disable S1481 // Unused local variables should be removed
                // The delay stays 0 when no matching connection is found, so no notification is
                // sent unless the minimum delay is 0 or less.
                var departureDiscrepancyInMinutes = 0;
                var success = false;

                // A successful response with content counts as a successful check even if the
                // subscribed connection is not among the results.
                if (connectionsResponse.Success && connectionsResponse.Content != null)
                {
                    // Each returned connection gets its id regenerated by the same helper, and the
                    // first one equal to the stored ConnectionId is taken.
                    var connection = connectionsResponse.Content.FirstOrDefault(conn =>
                        ConnectionSubscriptionServiceHelper.GenerateConnectionId(conn.Connection) == connectionId);

                    if (connection != null)
                    {
                        // The delay in minutes of the matched connection decides below whether a
                        // notification is sent.
                        departureDiscrepancyInMinutes = BaseConnectionSubscriptionService.DepartureDiscrepancy(connection);
                    }
                    else if (connectionsResponse.Content.Count == 0)
                    {
                        logger.Error("Subscription-Service keine Connections gefunden");
                    }
                    else
                    {
                        logger.Error($"Subscription-Service keine übereinstimmende Connection Id ({connectionId}) gefunden Count: {connectionsResponse.Content.Count} - ResponseContent: {connectionsResponse.RawResponseContent}");
                    }

                    // Marks that the API answered, which picks the regular weekday restart instead
                    // of the short retry.
                    success = true;
                }
#pragma warning restore S1481 // Unused local variables should be removed
                // The threshold includes its bound: with a minimum of 5, a delay of 5 or 7 minutes
                // notifies, while 4 does not.
                if (departureDiscrepancyInMinutes >= minimumDelayInMinutes)
                {
                    var notificationItem = new AndroidNotificationItem();
                    // The message text is a format string: {0} is the start name, {1} the
                    // destination name, {2} the departure time as HH:mm and {3} the delay in
                    // minutes.
                    notificationItem.Message = string.Format(message, startLocationName, destinationLocationName, departureTime.ToString("HH:mm"), departureDiscrepancyInMinutes);
                    notificationItem.Title = title;
                    notificationItem.IconResourceId = iconId;
                    notificationItem.LargeIconResourceId = iconLargeId;
                    // The connection id serves as the notification id as well.
                    notificationItem.Id = connectionId;
                    notificationItem.VibrationEnabled = vibration;
                    notificationItem.PlaySound = playSound;
                    notificationItem.NotificationDate = departureTime;
                    // All subscription notifications go to one fixed channel id; only its title
                    // and description come from the extras.
                    notificationItem.ChannelId = "SubscriptionNotifications";
                    notificationItem.ChannelTitle = channelTitle;
                    notificationItem.ChannelMessage = channelMessage;
                    notificationItem.ShowBanner = showBanner;
                    notificationItem.UseLedColor = useLED;
                    notificationItem.LedColor = ledColor;
                    notificationItem.ActivityName = activityFullName;
                    notificationItem.ActivityAssembly = activityAssemblyFullName;
                    // The service itself is the Android context used to build and post the
                    // notification.
                    notificationItem.Context = this;

                    NotificationHelper.SendNotification(notificationItem);
                    logger.Error("Subscription-Service Notification gesendet");
                }
                else
                {
                    logger.Error("Subscription-Service ausgeführt, aber keine Notification gesendet, weil Verzögerung unter der angegebene Schwelle lag");
                }

                // After a successful check the next run is planned for the next allowed weekday.
                if (success)
                {
                    // The stored ints are cast to DayOfWeek, and the helper picks the next allowed
                    // weekday starting from the departure time.
                    var nextStartDate = ConnectionSubscriptionServiceHelper.GetPossibleNextWeekDay(weekDays.Select(w => (DayOfWeek)w).ToList(), departureTime);
                    logger.Error("Subscription-Service erfolgreich - restart " + nextStartDate.ToString("dd.MM.yyyy HH:mm"));
                    RestartService(nextStartDate, arrivalTime, @params.Extras);
                }
                else
                {
                    // Logs the search parameters and the response state for a failed call.
                    logger.Error($"Subscription-Service Connection Error: Datum/Zeit: {departureTime} -- von: {startLocationName} (Ifopt: {startLocationIfopt}) nach: {destinationLocationName} (Ifopt: {destinationLocationIfopt})\n" +
                                 $"{connectionsResponse.Success} - {connectionsResponse.Content?.Count}");

                    // TimeServiceDiscrepancy is in milliseconds and is subtracted from the device
                    // clock, giving the corrected current time; one minute is then added to form a
                    // retry time.
                    var startTime = DateTime.Now.AddMilliseconds(timeServiceDiscrepancy * -1);
                    var start = startTime.AddMinutes(1);

                    // ein letzter Versuch wenn Connection Errorwerte mindestens 1 Minute später als der Aufruf
                    if (start < departureTime)
                    {
                        // Passing true makes RestartService skip the check-before-departure
                        // offset, so the retry runs about one minute from now instead of ahead of
                        // departure.
                        RestartService(start, arrivalTime, @params.Extras, true);
                        logger.Error("Subscription-Service fehlerhaft - restart " + start.ToString("dd.MM.yyyy HH:mm"));
                    }
                    else
                    {
                        // If even a retry one minute from now would fall at or after departure,
                        // that day's check is given up and the next weekday is planned.
                        var nextStartDate =
                            ConnectionSubscriptionServiceHelper.GetPossibleNextWeekDay(weekDays.Select(w => (DayOfWeek)w).ToList(), departureTime);
                        logger.Error("Subscription-Service fehlerhaft - restart " + nextStartDate.ToString("dd.MM.yyyy HH:mm"));
                        RestartService(nextStartDate, arrivalTime, @params.Extras);
                    }
                }
            }
            else
            {
                // Reached when the start or destination JSON is missing, so no API call is made
                // for this run.
                logger.Error($"Subscription-Service Location Error \nDatum/Zeit: {departureTime} -- von: {startLocationName} (Ifopt: {startLocationIfopt}) nach: {destinationLocationName} (Ifopt: {destinationLocationIfopt})");

                // Same corrected time plus one minute as in the failed call branch.
                var startTime = DateTime.Now.AddMilliseconds(timeServiceDiscrepancy * -1);
                var start = startTime.AddMinutes(1);

                // ein letzter Versuch wenn Location Error mindestens 1 Minute später als der Aufruf
                if (start < departureTime)
                {
                    logger.Error("Subscription-Service restart " + start.ToString("dd.MM.yyyy HH:mm") + " (Abfahrtszeit noch nicht in Vergangenheit)");
                    // The retry is scheduled only while the departure is still more than a minute
                    // away.
                    RestartService(start, arrivalTime, @params.Extras, true);
                }
                else
                {
                    // Otherwise the chain continues on the next allowed weekday.
                    var nextStartDate =
                        ConnectionSubscriptionServiceHelper.GetPossibleNextWeekDay(weekDays.Select(w => (DayOfWeek)w).ToList(), departureTime);
                    logger.Error("Subscription-Service restart " + nextStartDate.ToString("dd.MM.yyyy HH:mm") + " (alte Abfahrtzeit liegt noch nicht in der Vergangenheit)");
                    RestartService(nextStartDate, arrivalTime, @params.Extras);
                }
            }

            // The method has already done all its work and scheduled the next run by this point.
            return true;
        }

        /// <summary>
        /// Schedules the next run for nextStartDateTime, carrying every value from the current
        /// bundle forward and replacing only the departure and arrival times. With
        /// previousServiceFailed false the run is moved earlier by the check-before-departure
        /// minutes; with true it runs at nextStartDateTime itself. If the target time has already
        /// passed, nothing is scheduled and the chain of jobs ends.
        /// </summary>
        public void RestartService(DateTime nextStartDateTime, DateTime arrivalTime, PersistableBundle bundle,
            bool previousServiceFailed = false)
        {
            // The intent only carries extras into EnqueueWork; its target class is not used for
            // scheduling.
            var intent = new Intent(BaseContext, typeof(SubscriptionJobServiceReceiver));

            var startTime = nextStartDateTime;
            // The arrival keeps its hour and minute but is moved onto the date of the next start,
            // with seconds set to zero.
            var endTime = new DateTime(nextStartDateTime.Year, nextStartDateTime.Month, nextStartDateTime.Day, arrivalTime.Hour, arrivalTime.Minute, 0);
            if (endTime < startTime)
            {
                // An arrival after midnight ends up earlier than the start and is moved to the
                // next day. For example, a start on Monday at 23:40 with arrival 00:15 first gives
                // Monday 00:15, which is before the start, so the end becomes Tuesday 00:15.
                endTime = endTime.AddDays(1);
            }

            // Each value is read back from the bundle with the same keys and defaults as in
            // EnqueueWork and OnStartJob.
            var targetSystem = bundle.GetInt("TargetSystem", (int)TargetSystem.Vas);
            var languageId = bundle.GetString("LanguageId");
            var loggingEnabled = bundle.GetBoolean("LoggingEnabled", true);
            var logLevel = bundle.GetInt("LogLevel", (int)LogLevel.Warning);
            var webApiVersionId = bundle.GetString("WebApiVersionId");
            var webApiDevServerPath = bundle.GetString("WebApiDevServerPath");
            var webApiTestServerPath = bundle.GetString("WebApiTestServerPath");
            var webApiProdServerPath = bundle.GetString("WebApiProdServerPath");
            var startLocationName = bundle.GetString("StartLocationName");
            var startLocationIfopt = bundle.GetString("StartLocationIfopt");
            var startPoint = bundle.GetString("StartPoint");
            var startLocationLatitude = bundle.GetDouble("StartLocationLatitude", 0);
            var startLocationLongitude = bundle.GetDouble("StartLocationLongitude", 0);
            var destinationLocationName = bundle.GetString("DestinationLocationName");
            var destinationLocationIfopt = bundle.GetString("DestinationLocationIfopt");
            var destinationPoint = bundle.GetString("DestinationPoint");
            var destinationLocationLatitude = bundle.GetDouble("DestinationLocationLatitude", 0);
            var destinationLocationLongitude = bundle.GetDouble("DestinationLocationLongitude", 0);
            var connectionId = bundle.GetString("ConnectionId");
            var minimumDelayInMinutes = bundle.GetInt("MinimumDelayInMinutes", 5);
            var checkBeforeDepartureInMinutes = bundle.GetInt("CheckBeforeDepartureInMinutes", 15);
            var weekDays = bundle.GetIntArray("WeekDays");
            var timeServiceDiscrepancy = bundle.GetDouble("TimeServiceDiscrepancy", 0);
            var activityFullName = bundle.GetString("ActivityFullName");
            var activityAssemblyFullName = bundle.GetString("ActivityAssemblyFullName");
            var notificationDateId = bundle.GetLong("NotificationDateId", 0);
            var message = bundle.GetString("Message");
            var title = bundle.GetString("Title");
            var vibration = bundle.GetBoolean("Vibration", false);
            var playSound = bundle.GetBoolean("PlaySound", false);
            var channelTitle = bundle.GetString("ChannelTitle");
            var channelMessage = bundle.GetString("ChannelMessage");
            var showBanner = bundle.GetBoolean("ShowBanner", false);
            var useLED = bundle.GetBoolean("UseLED", false);
            var ledColor = bundle.GetInt("LEDColor", 0);
            var iconId = bundle.GetInt("IconId", 0);
            var iconLargeId = bundle.GetInt("IconLargeId", 0);
            var logTag = bundle.GetString("LogTag");

            // To send each parameter separately to be able to use in the Receiver, otherwise exception containing the whole persistable bundle will be thrown
            intent.PutExtra("TargetSystem", targetSystem);
            intent.PutExtra("LanguageId", languageId);
            intent.PutExtra("LoggingEnabled", loggingEnabled);
            intent.PutExtra("LogLevel", logLevel);
            intent.PutExtra("WebApiVersionId", webApiVersionId);
            intent.PutExtra("WebApiDevServerPath", webApiDevServerPath);
            intent.PutExtra("WebApiTestServerPath", webApiTestServerPath);
            intent.PutExtra("WebApiProdServerPath", webApiProdServerPath);
            intent.PutExtra("StartLocationName", startLocationName);
            intent.PutExtra("StartLocationIfopt", startLocationIfopt);
            intent.PutExtra("StartPoint", startPoint);
            intent.PutExtra("StartLocationLatitude", startLocationLatitude);
            intent.PutExtra("StartLocationLongitude", startLocationLongitude);
            intent.PutExtra("DestinationLocationName", destinationLocationName);
            intent.PutExtra("DestinationLocationIfopt", destinationLocationIfopt);
            intent.PutExtra("DestinationPoint", destinationPoint);
            intent.PutExtra("DestinationLocationLatitude", destinationLocationLatitude);
            intent.PutExtra("DestinationLocationLongitude", destinationLocationLongitude);
            // The new start and end times replace the old ones, so the next OnStartJob queries the
            // new date.
            intent.PutExtra("CalculatedConnectionDepartureTime", startTime.Ticks);
            intent.PutExtra("CalculatedConnectionArrivalTime", endTime.Ticks);
            intent.PutExtra("ConnectionId", connectionId);
            intent.PutExtra("MinimumDelayInMinutes", minimumDelayInMinutes);
            intent.PutExtra("CheckBeforeDepartureInMinutes", checkBeforeDepartureInMinutes);
            intent.PutExtra("WeekDays", weekDays);
            intent.PutExtra("TimeServiceDiscrepancy", timeServiceDiscrepancy);
            intent.PutExtra("ActivityFullName", activityFullName);
            intent.PutExtra("ActivityAssemblyFullName", activityAssemblyFullName);
            intent.PutExtra("Title", title);
            intent.PutExtra("NotificationDateId", notificationDateId);
            intent.PutExtra("Message", message);
            intent.PutExtra("Vibration", vibration);
            intent.PutExtra("PlaySound", playSound);
            intent.PutExtra("ChannelTitle", channelTitle);
            intent.PutExtra("ChannelMessage", channelMessage);
            intent.PutExtra("ShowBanner", showBanner);
            intent.PutExtra("UseLED", useLED);
            intent.PutExtra("LEDColor", ledColor);
            intent.PutExtra("LogTag", logTag);
            intent.PutExtra("IconId", iconId);
            intent.PutExtra("IconLargeId", iconLargeId);

            // The target time starts at the next departure and is adjusted below.
            var calculatedConnectionStartTime = startTime;
            // Corrected current time, with the same millisecond discrepancy subtraction as in
            // OnStartJob.
            var callTime = DateTime.Now.AddMilliseconds(timeServiceDiscrepancy * -1);
            if (!previousServiceFailed) // Don't need to wait when service ran successful
            {
                // For a regular run the check is moved earlier by the check-before-departure
                // minutes. For example, a departure at 08:00 with 15 minutes gives 07:45.
                calculatedConnectionStartTime = calculatedConnectionStartTime.AddMinutes(checkBeforeDepartureInMinutes * -1);
            }

            // Delay until the target time. For example, a target of 07:45 and a corrected time of
            // 07:00 give 45 × 60000 = 2,700,000 ms.
            var milliseconds = (long)(calculatedConnectionStartTime - callTime).TotalMilliseconds;

            // Service is too slow, so that delay time isn't reached anymore?
            if (milliseconds > 0)
            {
                // Only a positive delay is scheduled; a target at or before the corrected current
                // time leaves the subscription without a next job.
                EnqueueWork(BaseContext, intent, milliseconds);
            }
        }


        /// <summary>
        /// Returning false tells the job scheduler not to reschedule this job when the system stops
        /// it early.
        /// </summary>
        public override bool OnStopJob(JobParameters @params)
        {
            return false;
        }
    }
}
