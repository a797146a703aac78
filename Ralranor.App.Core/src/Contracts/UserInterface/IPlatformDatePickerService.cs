/*
 * Contract for an async platform date prompt starting at initialValue, with optional bounds and a
 * nullable result.
 */
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts.UserInterface
{
    public interface IPlatformDatePickerService
    {
        Task<DateTime?> GetDate(DateTime initialValue, DateTime? minDate = null, DateTime? maxDate = null);
    }
}
