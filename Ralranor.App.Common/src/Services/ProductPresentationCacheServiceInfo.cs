/*
 * A key-value database entry holding the app version string used for fallback product presentation
 * and an optional background system type.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Status;

namespace Ralranor.App.Common.Services
{
    public class ProductPresentationCacheServiceInfo : IKeyValueDatabaseEntry
    {
        public string FallbackProductPresentationAppVersion { get; set; }

        public BackgroundSystemType? BackgroundSystem { get; set; }
    }
}
