/*
 * Computes the next date that falls on one of a list of allowed weekdays, builds a text key for a
 * connection, and provides a location search that waits for typing to pause. GetNextDelayCheckDate
 * and GetPossibleNextWeekDay both find the first allowed day within the next week. The search
 * provider keeps one cancellation source between calls, so each new search cancels the one before
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Core.GenericSearchViewModel;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.App.Common.Enquiry.Utilities
{
    public static class ConnectionSubscriptionServiceHelper
    {
        public const string FullDateFormat = "dd.MM.yyyy HH:mm";
        public const string ConnectionIdTimeFormat = "HHmm";

        /// <summary>
        /// Returns today at nextCheckTime's hour, minute and second if that moment is still ahead
        /// and today is allowed. Otherwise it returns the first allowed day 1 to 7 days later at
        /// that time. Example: weekDays {Monday, Wednesday}, now Monday 10:00, check time 08:00:
        /// today's 08:00 has passed and Tuesday is not listed, so the result is Wednesday 08:00.
        /// </summary>
        public static DateTime GetNextDelayCheckDate(List<DayOfWeek> weekDays, DateTime currentDateTime, DateTime nextCheckTime)
        {
            if (weekDays.Count == 0)
                throw new ArgumentOutOfRangeException("At least one DayOfWeek has to exist");

            var todayNextPossibleCheck =
                new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, nextCheckTime.Hour, nextCheckTime.Minute, nextCheckTime.Second);

            if (todayNextPossibleCheck > currentDateTime && weekDays.Contains(todayNextPossibleCheck.DayOfWeek))
                return todayNextPossibleCheck;

            var wantedDateTime = currentDateTime;
            // FirstOrDefault yields 0 when no day 1 to 6 ahead matches, which happens only when
            // today's weekday is the sole one listed. The range starts at 1, so 0 never clashes
            // with a real offset and is turned into a full week below.
            var nextPossibleDayIndex = Enumerable.Range(1, 6).FirstOrDefault(i => weekDays.Contains(wantedDateTime.AddDays(i).DayOfWeek));

            var nextPossibleDay = wantedDateTime.AddDays(nextPossibleDayIndex > 0 ? nextPossibleDayIndex : 7);

            return new DateTime(nextPossibleDay.Year, nextPossibleDay.Month, nextPossibleDay.Day, nextCheckTime.Hour,
                nextCheckTime.Minute, nextCheckTime.Second);
        }

        /// <summary>
        /// Keeps currentDate's time of day. With one weekday the result can be currentDate itself.
        /// With several weekdays, today is never returned.
        /// </summary>
        public static DateTime GetPossibleNextWeekDay(List<DayOfWeek> weekDays, DateTime currentDate)
        {
            if(weekDays.Count == 0)
                throw new ArgumentOutOfRangeException("At least one DayOfWeek has to exist");

            if (weekDays.Count == 1)
            {
                var wanted = currentDate;
                var start = (int)weekDays.FirstOrDefault();
                var destination = (int)wanted.DayOfWeek;
                // Counts the days forward to the listed weekday, from 0 to 6; adding 7 before the
                // modulo keeps the value non-negative. Example: Friday (5) listed, current day
                // Wednesday (3): (5 - 3 + 7) % 7 = 2.
                var daysToAdd = ((start - destination) + 7) % 7;

                return wanted.AddDays(daysToAdd);
            }

            var wantedDateTime = currentDate;

            var nextPossibleDayIndex = Enumerable.Range(1, 6).FirstOrDefault(i => weekDays.Contains(wantedDateTime.AddDays(i).DayOfWeek));

            var nextPossibleDay = wantedDateTime.AddDays(nextPossibleDayIndex > 0 ? nextPossibleDayIndex : 7);

            return nextPossibleDay;
        }

        public static string GenerateConnectionId(Connection connection)
        {
            return GenerateConnectionId(connection.Start.Ifopt, connection.Destination.Ifopt, connection.Start.Departure.Scheduled.Value, connection.Destination.Arrival.Scheduled.Value);
        }

        /// <summary>
        /// Joins both stop ids and the departure and arrival clock times with "#-#". For example, a
        /// 07:05 departure and an 08:40 arrival end in "#-#0705#-#0840". The date is not part of
        /// the key, so the same stops and times on different days give the same id.
        /// </summary>
        public static string GenerateConnectionId(string startIfopt, string destIfopt, DateTime departure,
            DateTime arrival)
        {
            var connId = startIfopt;
            connId += $"#-#{destIfopt}";
            connId += $"#-#{departure.ToString(ConnectionIdTimeFormat)}";
            connId += $"#-#{arrival.ToString(ConnectionIdTimeFormat)}";
            return connId;
        }
    }

    public class DefaultEnquiryTravelPointSearchProvider : ISearchProvider<TypedLocation>
    {
        private const int RequestCondCharactersEntered = 3;
        private const int SearchDelay = 400;
        private const int MaxResults = 20;
        private readonly ITravelEnquiryApi _enquiryApi;
        private readonly List<TypedLocationTypeEnum> _availableSearchTypes;
        // The current token we use for searching
        private System.Threading.CancellationTokenSource _lastSearchCancellationTokenSource;

        public DefaultEnquiryTravelPointSearchProvider(ITravelEnquiryApi enquiryApi, List<TypedLocationTypeEnum> availableSearchTypes = null)
        {
            _enquiryApi = enquiryApi;
            _availableSearchTypes = availableSearchTypes;
        }
        
        /// <summary>
        /// A null string gives a null length, which compares as false, so null input is rejected
        /// just like short input.
        /// </summary>
        public bool SearchConditionSatisfied(string searchString)
        {
            return searchString?.Length >= RequestCondCharactersEntered;
        }

        /// <summary>
        /// Each call cancels the previous call's token and then waits SearchDelay milliseconds. An
        /// earlier call that is still waiting has its delay cancelled and never reaches the API.
        /// The second SearchResult argument is true whenever no items are returned.
        /// </summary>
        public System.Threading.Tasks.Task<SearchResult<TypedLocation>> Search(string searchString)
        {
            return AsyncHelper.RunFuncAsync(async () =>
            {
                if (!SearchConditionSatisfied(searchString))
                {
                    return new SearchResult<TypedLocation>(null, true);
                }

                _lastSearchCancellationTokenSource?.Cancel();
                _lastSearchCancellationTokenSource = new System.Threading.CancellationTokenSource();
                await System.Threading.Tasks.Task.Delay(SearchDelay, _lastSearchCancellationTokenSource.Token);

                if (!_lastSearchCancellationTokenSource.Token.IsCancellationRequested)
                {
                    // Passes the same token on, so a newer search can also cancel this request
                    // while it runs. The types given at construction, which may be null, are
                    // passed through unchanged.
                    var results = await _enquiryApi.LocationApi.GetLocationsFromSearchString(searchString, _lastSearchCancellationTokenSource.Token, MaxResults, _availableSearchTypes);
                    return new SearchResult<TypedLocation>(results, !results.Any());
                }
                else
                {
                    return new SearchResult<TypedLocation>(null, true);
                }
            }, System.Threading.ThreadPriority.Lowest);
        }
    }
}
