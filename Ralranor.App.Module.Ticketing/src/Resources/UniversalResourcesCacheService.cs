/*
 * Fills the base resource cache from two local files: a JSON file deserialized into the resource
 * list and a product presentation file kept as raw bytes. Loading is synchronous; the async entry
 * point only reloads when either part is missing and returns a completed task.
 */
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.BaseTypes;

namespace Ralranor.App.Module.Ticketing.Resources
{
    public class UniversalResourcesCacheService : BaseResourcesCacheService
    {
        private readonly string _pathToResourcesJson;
        private readonly string _pathToProductPresentationXml;

        public UniversalResourcesCacheService(LanguageId languageId, string pathToResourcesJson, string pathToProductPresentationXml)
            : base(languageId)
        {
            _pathToResourcesJson = pathToResourcesJson;
            _pathToProductPresentationXml = pathToProductPresentationXml;
        }

        public override void LoadInitialResourcesState()
        {
            LoadResourcesJsonFile();
            LoadProductPresentationFile();
        }

        /// <summary>
        /// Both files are reread whenever either part is still missing, so a missing presentation
        /// file also causes the JSON to be read again on each call.
        /// </summary>
        public override Task LoadResources()
        {
            if (AllResources?.Resources == null ||
                ProductPresentationResource?.ProductPresentation == null)
            {
                LoadInitialResourcesState();
            }
            return Task.CompletedTask;
        }

        private void LoadProductPresentationFile()
        {
            // A missing file leaves the current value untouched, and LastUpdated is never set
            // here.
            if (File.Exists(_pathToProductPresentationXml))
            {
                byte[] productPresentationBytes = File.ReadAllBytes(_pathToProductPresentationXml);
                ProductPresentationResource = new ProductPresentationResource
                {
                    ProductPresentation = productPresentationBytes,
                };
            }
        }

        private void LoadResourcesJsonFile()
        {
            if (File.Exists(_pathToResourcesJson))
            {
                string json = File.ReadAllText(_pathToResourcesJson);
                AllResources = JsonConvert.DeserializeObject<CachedResources>(json);
            }
        }
    }
}
