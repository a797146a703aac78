/*
 * A key-value database entry holding the fallback resources app version, an optional background
 * system type and the last-used language, which is null when unset.
 */
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Status;

namespace Ralranor.App.Common.Services
{
    public class ResourcesCacheServiceInfo : IKeyValueDatabaseEntry
    {
        public string FallbackResourcesAppVersion { get; set; }

        public BackgroundSystemType? BackgroundSystem { get; set; }

        public LanguageId? LastUsedLanguage { get; set; }
    }
}
