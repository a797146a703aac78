/*
 * Contract for pickers that return a time, a date, or both, each set up by a DatePickerConfig.
 */
using Ralranor.App.Core.Architecture;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts.UserInterface
{
    public interface ITimeAndDatePickerService
    {
        /// <summary>
        /// Results are nullable, so callers must handle getting no value back.
        /// </summary>
        Task<DateTime?> GetTime(DatePickerConfig config);
        Task<DateTime?> GetDate(DatePickerConfig config);
        Task<DateTime?> GetDateAndTime(DatePickerConfig dateConfig);
    }
}
