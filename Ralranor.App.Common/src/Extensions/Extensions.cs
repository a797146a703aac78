/*
 * Provides shared extension helpers: age calculation and a birth-date check that use the server
 * clock from ITimeService, a list splitter, and a method that attaches an async command to the
 * app's progress view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Common.Commands;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ticketing = Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.Extensions
{
    public static class Extensions
    {
        private const int MaxAcceptedAge = 150;

        public static int CalculateAge(this DateTime dateOfBirth, ITimeService timeService)
        {
            var today = timeService.CurrentServerTime;
            // Start with the plain year difference, then subtract one if this year's birthday has
            // not been reached yet. For example, a difference of 24 with the birthday still ahead
            // gives 23. For a 29 February birthday in a non-leap year, AddYears gives 28 February,
            // so the age goes up on that day.
            var yearsUntilBirthDateOfBirth = today.Year - dateOfBirth.Year;
            if(today.Date < dateOfBirth.Date.AddYears(yearsUntilBirthDateOfBirth))
                yearsUntilBirthDateOfBirth--;             
            return yearsUntilBirthDateOfBirth;
        }

        public static bool ValidateBirthDate(this DateTime? birthDate, ITimeService timeService)
        {
            // Only a null date or an age of 150 or more is rejected.
            if (birthDate == null || CalculateAge((DateTime) birthDate, timeService) >= MaxAcceptedAge)
                return false;
            else
                return true;     
        }

        public static List<List<T>> ChunkBy<T>(this List<T> source, int chunkSize)
        {
            // Groups items by index divided by chunkSize, so five items with a chunk size of 2
            // give chunks of 2, 2 and 1. A chunk size of 0 throws DivideByZeroException when
            // ToList runs the query.
            return source
                .Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / chunkSize)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }

        public static void AddSpinner(this AsyncCommand source,ICoreApp coreApp, bool redirectExternal = false)
        {
            // Writes to the single progress view model returned by the service, replacing any
            // command, status and redirect flag already set on it.
            var pageProgressVm = coreApp.GetService<ICommandProgressViewModel>();
            pageProgressVm.Command = source;
            pageProgressVm.Status = pageProgressVm.GetResString(Ticketing.Text.SPINNER_PLEASE_WAIT);
            pageProgressVm.RedirectExternal = redirectExternal;
        }
    }
}
