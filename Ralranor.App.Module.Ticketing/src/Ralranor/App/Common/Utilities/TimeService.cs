/*
 * Estimates server time from the local clock by storing how far the local clock is ahead of the
 * server, plus an optional manual offset. UpdateTimeDifferenceAsync fetches the server's
 * LocalDateTime through UpdateServerTime, stores the difference, and calls the mismatch handler
 * when that difference exceeds 15 minutes. CurrentServerTime subtracts the difference from
 * DateTime.Now and adds Offset. SetToSpecificDate picks Offset so that CurrentServerTime reads a
 * requested date.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Information;
namespace Ralranor.App.Common.Utilities
{
    public class TimeService : ITimeService
    {
        private readonly IVasWebApi _webApi;
        private readonly ITimeServiceMismatchHandler _timeServiceMismatchHandler;
        private readonly TimeSpan _maximumAllowedTimeSpanMismatch = TimeSpan.FromMinutes(15);

        private DateTime? _serverTime;
        /// <summary>
        /// Starts at zero, so until an update succeeds CurrentServerTime is the local time plus
        /// Offset.
        /// </summary>
        private TimeSpan? _timeDiscrepancy = new TimeSpan(0);

        public TimeService(IVasWebApi webApi,
            ITimeServiceMismatchHandler timeServiceMismatchHandler = null)
        {
            _webApi = webApi;
            _timeServiceMismatchHandler = timeServiceMismatchHandler;
        }

        public DateTime LastServerTime => _serverTime ?? DateTime.Now;

        public DateTime CurrentServerTime
        {
            get
            {
                var offset = new TimeSpan();
                if (Offset.HasValue)
                {
                    offset = Offset.Value;
                }

                // Example: local 12:20 with a stored discrepancy of 20 minutes and an Offset of 2
                // hours gives 14:00.
                return _timeDiscrepancy.HasValue
                    ? DateTime.Now.Subtract(_timeDiscrepancy.Value).Add(offset)
                    : LastServerTime.Add(offset);
            }
        }

        public async Task UpdateTimeDifferenceAsync()
        {
            var updated = await UpdateServerTime();
            // Only a local clock that is ahead by more than 15 minutes triggers the handler; a
            // local clock behind the server gives a negative discrepancy and never does.
            if (updated && _timeDiscrepancy > _maximumAllowedTimeSpanMismatch &&
                _timeServiceMismatchHandler != null)
            {
                await _timeServiceMismatchHandler.TimeMismatch();
            }
        }

        public bool HasManualOffset { get; private set; }

        public Action TimeMismatch { get; set; }

        public TimeSpan? Offset { get; private set; }

        private async Task<bool> UpdateServerTime()
        {
            var cts = new CancellationTokenSource(3000);

            var dataTask = await _webApi.InformationApi.Time(cts.Token);
            if (dataTask.Success)
            {
                var response = dataTask.Content;

                if (response == null || response.LocalDateTime == null)
                {
                    return false;
                }

                _serverTime = dataTask.Content.LocalDateTime;
                _timeDiscrepancy = DateTime.Now - _serverTime;

                return true;
            }

            return false;
        }

        public void SetToSpecificDate(DateTime? date)
        {
            if (date == null)
            {
                Offset = TimeSpan.FromSeconds(0);
                return;
            }

            Offset = TimeSpan.FromSeconds(0);
            // Offset is zeroed first so that CurrentServerTime on the right excludes the old
            // offset; for a server time of 12:00 and a target of 15:00, Offset becomes 3 hours.
            Offset = date - CurrentServerTime;
        }
    }
}
