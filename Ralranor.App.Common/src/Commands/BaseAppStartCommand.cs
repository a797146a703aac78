/*
 * Runs shared start-up work: it starts the station cache update and resource loading without
 * awaiting them, then restores the app log level stored in the key-value database. Subclasses
 * reach the app through CoreApp, and OnExecute returns an already completed task.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite.Database;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Common.Commands
{
    /// <summary>
    /// Command that executes all App start configuration needed by tickatio modules.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class BaseAppStartCommand : Command, IAppStartCommand
    {
        /// <summary>
        /// One key serves both the obsolete raw LogLevel value and the newer LoglevelSetting entry.
        /// </summary>
        public const string LogLevelDatabaseKey = "LogLevel";

        protected ICoreApp CoreApp { get; }

        public BaseAppStartCommand(ICoreApp coreApp)
        {
            CoreApp = coreApp;
        }

        protected override Task OnExecute(params object[] parameters)
        {
            CoreApp.GetService<IStationCache>()?.UpdateAsync(false).DoNotWait(CoreApp.AppLog); //Fire and forget
            CoreApp.GetService<IResourcesCacheService>().LoadResources().DoNotWait(CoreApp.AppLog);
#pragma warning disable 612
            // The obsolete value wins when present; if neither is stored or no database service
            // exists, logLevel is null and the level stays unchanged.
            var logLevel = CoreApp.GetService<IKeyValueDatabase>()?.GetObsoleteValue<LogLevel?>(LogLevelDatabaseKey)
                ?? CoreApp.GetService<IKeyValueDatabase>()?.GetValue<LoglevelSetting>(LogLevelDatabaseKey)?.LogLevel;
#pragma warning restore 612
            if (logLevel != null)
            {
                CoreApp.AppLog.Level = logLevel.Value;
            }

            return Task.CompletedTask;
        }
    }
}
