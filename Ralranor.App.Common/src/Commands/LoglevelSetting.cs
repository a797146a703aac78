/*
 * Key-value database entry holding the log level that BaseAppStartCommand restores at start.
 */
using Ralranor.App.Core.Logging;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Commands
{
    public class LoglevelSetting : IKeyValueDatabaseEntry
    {
        public LogLevel LogLevel { get; set; }
    }
}
