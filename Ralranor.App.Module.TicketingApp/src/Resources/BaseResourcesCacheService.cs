/*
 * Abstract in-memory cache of localized texts, tracking texts and a product-presentation blob for
 * one language. Subclasses fill the three protected fields through LoadInitialResourcesState and
 * LoadResources. The public getters only read those fields, so each returns null until its field
 * is set, and again when no entry matches.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.TicketingApp.Resources
{
    public abstract class BaseResourcesCacheService
    {
        protected readonly LanguageId LanguageId;

        protected CachedResources AllResources = null;
        protected ProductPresentationResource ProductPresentationResource = null;
        protected CachedResources TrackingResources = null;

        public BaseResourcesCacheService(LanguageId languageId)
        {
            LanguageId = languageId;
        }

        public abstract void LoadInitialResourcesState();

        public abstract Task LoadResources();

        public string GetResource(string resourceId)
        {
            return GetResourceString(resourceId, null);
        }

        public string GetTariffResource(string resourceId, string tariffId)
        {
            return GetResourceString(resourceId, tariffId);
        }

        public string GetTrackingResource(string resourceId)
        {
            return TrackingResources?.Resources?.FirstOrDefault(r => r.Id == resourceId)?.Content;
        }

        /// <summary>
        /// Returns the first entry whose Id matches. With a tariff, Info must also equal the tariff
        /// id. Without a tariff, any entry with that Id wins, even one tied to a tariff, so list
        /// order decides.
        /// </summary>
        private string GetResourceString(string resourceId, string tariffId)
        {
            var resources = AllResources?.Resources;

            if (resources != null)
            {
                // Blank or whitespace tariff ids, such as "  ", fall back to the Id-only search.
                if (!string.IsNullOrWhiteSpace(tariffId))
                {
                    return resources.FirstOrDefault(r => r.Id == resourceId && r.Info == tariffId)?.Content;
                }
                else
                {
                    return resources.FirstOrDefault(r => r.Id == resourceId)?.Content;
                }
            }

            return null;
        }

        public byte[] GetProductPresentation()
        {
            return ProductPresentationResource?.ProductPresentation;
        }

        /// <summary>
        /// Maps only Norwegian and English; every other language yields NotSet.
        /// </summary>
        public static ContentLanguageId FromLanguage(LanguageId languageId)
        {
            return languageId == LanguageId.Norwegian
                ? ContentLanguageId.Norwegian
                : languageId == LanguageId.English
                    ? ContentLanguageId.English
                    : ContentLanguageId.NotSet;
        }
    }
}
