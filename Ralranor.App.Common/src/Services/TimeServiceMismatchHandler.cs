using System;
using System.Threading.Tasks;
using Ralranor.App.Common.Utilities;

namespace Ralranor.App.Common.Services
{
    /// <summary>
    /// Runs the action it was created with each time the time service reports a clock mismatch.
    /// </summary>
    public class TimeServiceMismatchHandler : ITimeServiceMismatchHandler
    {
        private readonly Func<Task> _onTimeMismatch;

        public TimeServiceMismatchHandler(Func<Task> onTimeMismatch)
        {
            _onTimeMismatch = onTimeMismatch;
        }

        public Task TimeMismatch()
        {
            return _onTimeMismatch();
        }
    }
}
