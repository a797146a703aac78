/*
 * Contract for server time, covering the last and current server time, a nullable offset, a
 * mismatch callback, an async refresh, and a nullable fixed date.
 */
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface ITimeService
    {
        DateTime LastServerTime { get; }

        DateTime CurrentServerTime { get; }

        Action TimeMismatch { get; set; }

        Task UpdateTimeDifferenceAsync();

        TimeSpan? Offset {get;}

        void SetToSpecificDate(DateTime? date);
    }
}
