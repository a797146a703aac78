using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Extensions
{
    public static class ResourcesCacheServiceExtensions
    {
        /// <summary>
        /// Text of a resource key; a resource bound to a tariff is looked up for that tariff.
        /// </summary>
        public static string GetResString(this IResourcesCacheService resourcesCacheService, ITextResource textResource)
        {
            if (textResource == null)
            {
                return null;
            }

            return string.IsNullOrEmpty(textResource.TariffId)
                ? resourcesCacheService.GetResource(textResource.Key)
                : resourcesCacheService.GetTariffResource(textResource.Key, textResource.TariffId);
        }

        /// <summary>
        /// Text of a resource key for the tariff the resource is bound to.
        /// </summary>
        public static string GetTariffResString(this IResourcesCacheService resourcesCacheService, ITextResource textResource)
        {
            return textResource == null ? null : resourcesCacheService.GetTariffResource(textResource.Key, textResource.TariffId);
        }

        /// <summary>
        /// Tracking text of a resource key.
        /// </summary>
        public static string GetTrackingString(this IResourcesCacheService resourcesCacheService, ITextResource textResource)
        {
            return textResource == null ? null : resourcesCacheService.GetTrackingResource(textResource.Key);
        }
    }
}
