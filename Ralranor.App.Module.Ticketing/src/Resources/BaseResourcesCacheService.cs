/*
 * Base for caches of text resources, tracking resources and a product presentation blob.
 * Subclasses fill the protected fields through the two load methods, and the shared lookups read
 * them. Lookups return null when nothing has been loaded yet rather than throwing. A static helper
 * maps the app language to the content language enum.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using ContentLanguageId = Ralranor.App.Module.Ticketing.Contracts.Common.ContentLanguageId;

namespace Ralranor.App.Module.Ticketing.Resources
{
    public abstract class BaseResourcesCacheService : IResourcesCacheService
    {
        protected readonly LanguageId LanguageId;
        protected CachedResources AllResources;
        protected ProductPresentationResource ProductPresentationResource;
        protected CachedResources TrackingResources;

        public abstract void LoadInitialResourcesState();

        public abstract Task LoadResources();

        public virtual event EventHandler ProductPresentationChanged;
        public virtual event EventHandler TextResourcesChanged;

        public BaseResourcesCacheService(LanguageId languageId)
        {
            LanguageId = languageId;
        }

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
            return TrackingResources?.Resources
                ?.FirstOrDefault(r => r.Id == resourceId)?.Content;
        }

        /// <summary>
        /// Returns the first resource whose Id matches; with a non-blank tariffId the Info field
        /// must also equal it, so a blank or whitespace tariffId behaves like GetResource. Example:
        /// entries (x, null) and (x, "t1") with tariff "t1" yield the second, and with no tariff
        /// yield the first.
        /// </summary>
        private string GetResourceString(string resourceId, string tariffId)
        {
            if (AllResources?.Resources != null)
            {
                if (!string.IsNullOrWhiteSpace(tariffId))
                {
                    return AllResources.Resources.FirstOrDefault(r => r.Id == resourceId && r.Info == tariffId)?.Content;
                }
                else
                {
                    return AllResources.Resources.FirstOrDefault(r => r.Id == resourceId)?.Content;
                }
            }
            return null;
        }

        public byte[] GetProductPresentation()
        {
            return ProductPresentationResource?.ProductPresentation;
        }

        public static ContentLanguageId FromLanguage(LanguageId languageId)
        {
            switch (languageId)
            {
                case LanguageId.German:
                    return ContentLanguageId.German;
                case LanguageId.English:
                    return ContentLanguageId.English;
                // Any language other than German and English maps to NotAvailable.
                default:
                    return ContentLanguageId.NotAvailable;
            }
        }
    }
}
