/*
 * Contract for an async platform time prompt starting at initialValue, with optional bounds and a
 * nullable result.
 */
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts.UserInterface
{
    public interface IPlatformTimePickerService
    {
        Task<DateTime?> GetTime(DateTime initialValue, DateTime? minDate = null, DateTime? maxDate = null);
    }
}
