/*
 * Builds the text set for the location provider's activate-locating prompt: a header, a message,
 * and yes and no labels, each looked up in the resource cache.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Core.Services;
using Ralranor.App.Core.Extensions;

namespace Ralranor.App.Common.Utilities
{
    public static class CommonLocationProviderConfig
    {
        public static LocationProviderTextConfig GetLocationProviderConfig(IResourcesCacheService resourcesCacheService)
        {
            // A new config is built on every call, and nothing is cached here.
            var locationProviderConfig = new LocationProviderTextConfig
            {
                ActivateLocatingHeader = resourcesCacheService.GetResString(Text.ACTIVATE_LOCATING),
                ActivateLocatingMessage = resourcesCacheService.GetResString(Text.LOCATING_DEACTIVATED_IN_SETTINGS),
                Yes = resourcesCacheService.GetResString(Text.YES),
                No = resourcesCacheService.GetResString(Text.NO)
            };

            return locationProviderConfig;
        }
    }
}
