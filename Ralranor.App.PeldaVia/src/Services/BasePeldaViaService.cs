using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Delegates;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.PeldaVia.Utilities;

namespace Ralranor.App.PeldaVia.Services
{
    public abstract class BasePeldaViaService : IPeldaViaService
    {
        protected const string Organization = "telvilia";
        protected const string Client = "classic";

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePeldaViaService" /> class.
        /// </summary>
        /// <param name="errorHandlerConfig"></param>
        public BasePeldaViaService(CiboErrorHandlerConfig errorHandlerConfig)
        {
            // Passes itself in before Delegate is set; the handler constructor only stores the
            // reference.
            ErrorHandler = new CiboErrorHandler(this, errorHandlerConfig);
            Delegate = new CiboDelegate();
        }

        /// <summary>
        /// The delegate that is used for callbacks from the internal cibo controller.
        /// </summary>
        public CiboDelegate Delegate { get; }

        public CiboErrorHandler ErrorHandler { get; }

        /// <summary>
        /// Returns the GMT offset minus the Europe/Berlin offset at this moment; for example, in
        /// summer this is 0h - 2h = -2h, and in winter 0h - 1h = -1h.
        /// </summary>
        public static TimeSpan CalculateUtcTimeDifference()
        {
            ReadOnlyCollection<TimeZoneInfo> timeZones = TimeZoneInfo.GetSystemTimeZones();
            IEnumerable<TimeZoneInfo> ourMachineTimes = timeZones.Where(t => t.Id.Contains("Europe"));
            IEnumerable<TimeZoneInfo> serverTimes = timeZones.Where(t => t.Id.Contains("GMT"));
            TimeZoneInfo serverZone = null;
            TimeZoneInfo ourMachineZone = null;
            if (serverTimes.Count() > 0)
            {
                // The zone list is searched by exact id, so a platform whose ids differ gets the
                // fallbacks below.
                serverZone = serverTimes.FirstOrDefault(t => t.Id == "GMT");
            }
            if (ourMachineTimes.Count() > 0)
            {
                ourMachineZone = ourMachineTimes.FirstOrDefault(t => t.Id == "Europe/Berlin");
            }
            if (serverZone == null)
            {
                serverZone = TimeZoneInfo.CreateCustomTimeZone("GMT Standard Time", TimeSpan.Zero, "GMT", "GMT");
            }
            if (ourMachineZone == null)
            {
                // The fallback has a +1h base offset and follows the Central European daylight
                // saving rule (+2h in summer).
                ourMachineZone = TimeZoneInfo.CreateCustomTimeZone("Berlin", new TimeSpan(1, 0, 0), "Berlin", "Berlin", "Berlin",
                    new[]
                    {
                        TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(DateTime.MinValue.Date, DateTime.MaxValue.Date, new TimeSpan(1, 0, 0),
                            TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 2, 0, 0), 3, 5, DayOfWeek.Sunday),
                            TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 3, 0, 0), 10, 5, DayOfWeek.Sunday))
                    });
            }
            // Both zones are always set by this point, so the else branch never runs.
            if (serverZone != null && ourMachineZone != null)
            {
                DateTimeOffset utc = DateTimeOffset.UtcNow;
                TimeSpan serverOffset = serverZone.GetUtcOffset(utc);
                TimeSpan localOffset = ourMachineZone.GetUtcOffset(utc);
                return serverOffset - localOffset;
            }
            else
            {
                return new TimeSpan();
            }
        }

        /// <summary>
        /// Sets up the PeldaVia Controller. This must be done once, preferably in a "start" - method or as early as possible!
        /// The backend url will be checked here - If something is wrong, the respective exception will be thrown here!
        /// </summary>
        /// <param name="backendUrl"></param>
        public abstract void SetupController(string backendUrl);

        public abstract bool IsCheckedIn { get; }

        public abstract string AccessToken { get; }

        /// <summary>
        /// Begins a check-in.
        /// Note: Depending on the inner check-in procedure of PeldaVia - UpdateServices is being called here (!).
        /// The asynchronous return value of the result of the process is given in the Delegate property.
        /// </summary>
        /// <param name="checkInData"></param>
        public abstract void CheckIn(CiboCheckInData checkInData);

        /// <summary>
        /// Begins a check-out.
        /// The asynchronous return value of the result of the process is given in the Delegate property.
        /// </summary>
        /// <param name="stop"></param>
        public abstract void CheckOut(CiboStop stop);

        /// <summary>
        /// Forces the check-out. This will be done as soon as possible.
        /// </summary>
        public abstract void ForceCheckOut();

        /// <summary>
        /// Deletes the access token.
        /// </summary>
        public abstract void DeleteAccessToken();

        /// <summary>
        /// Handles a notification action. Note: This will update the services as well!
        /// </summary>
        /// <param name="notificationCode"></param>
        /// <param name="actionCode"></param>
        public abstract void HandleNotificationAction(int notificationCode, int actionCode);

        /// <summary>
        /// Sets the access token and stores the corresponding input model.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="expiresIn"></param>
        /// <returns></returns>
        public abstract CiboError SetAccessTokenAccessToken(string accessToken, long expiresIn);

        /// <summary>
        /// Should be used to display custom UI informing the user to wait (e.g. for back-end communication.)
        /// </summary>
        public abstract Task<CiboError> CancelCheckInCallback();

        /// <summary>
        /// Gets all my ticket matching the specified output format for the check-in-note / "Abfahrtshalt" view.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="index"></param>
        /// <param name="maxNumber"></param>
        public abstract Task<GetMyTicketsResult> GetMyTickets(string from, string to, int index, int maxNumber);

        /// <summary>
        /// Gets a my ticket details for a specific order window.
        /// </summary>
        /// <param name="orderWindowId"></param>
        public abstract Task<GetMyTicketsResult> GetMyTickets(long orderWindowId);

        /// <summary>
        /// Gets all order windows details.
        /// </summary>
        public abstract Task<GetOrderWindowsResult> GetOrderWindows();

        /// <summary>
        /// Returns the current, serverside (!) UTC time difference as a number of seconds.
        /// If there is an offset of 14000 seconds, the server time is (x - 14000) seconds later.
        /// Note: This is an approximation!
        /// </summary>
        /// <returns>Null if nor implemented for specific service.</returns>
        public abstract Task<int?> GetServerTimeDifference();

        /// <summary>
        /// Get ticket details.
        /// </summary>
        /// <param name="ticketId"></param>
        public abstract Task<GetTicketDetailsResult> GetTicketDetails(long ticketId);

        /// <summary>
        /// Gets the nearby stops.
        /// </summary>
        public abstract Task<NearbyStopsResult> GetNearbyStops();

        /// <summary>
        /// Gets the best price result for two stops in time.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public abstract Task<GetBestPriceResult> GetBestPrice(string from, string to);

        /// <summary>
        /// Gets the current file path to the log file.
        /// Empty when no logging is done.
        /// </summary>
        public abstract string LogFilePath { get; }

        /// <summary>
        /// Gets the current check-in data, null if nothing is checked in currently.
        /// </summary>
        public abstract CiboCheckInData CurrentCheckInData { get; }

        /// <summary>
        /// Gets the current ticket, null if nothing is available.
        /// </summary>
        public abstract CiboTicket CurrentTicket { get; }

        /// <summary>
        /// Attempts to resume the current trip.
        /// This may sometimes fail due to an expired token or other server-sided problems.
        /// </summary>
        public abstract Task<bool> ResumeCurrentTrip();
    }
}
