/*
 * Reload intervals in minutes for cached resources; by default product presentation reloads every
 * 60 and text resources every 1440 (once a day).
 */
namespace Ralranor.App.Common.Services
{
    public class ResourcesCacheServiceConfig
    {
        public int ProductPresentationReloadingTimeInMinutes { get; set; } = 60;

        public int TextResourcesReloadingTimeInMinutes { get; set; } = 1440;
    }
}
