/*
 * Loads cached resources from local files: a JSON file deserialized into CachedResources, and a
 * product presentation file read as raw bytes. Both results are stored in properties of the base
 * cache service. Each path is tried first as given and then relative to the directory of the
 * assembly that holds this class. LoadResources only reads the files when either stored value is
 * missing, and it completes synchronously.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Resources
{
    public class UniversalResourcesCacheService : BaseResourcesCacheService, IResourcesCacheService
    {
        private readonly string _pathToResourcesJson;
        private readonly string _pathToProductPresentationXml;

        public event EventHandler ProductPresentationChanged;

        public event EventHandler TextResourcesChanged;

        public UniversalResourcesCacheService(LanguageId languageId, string pathToResourcesJson, string pathToProductPresentationXml) : base(languageId)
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
        /// Returns an already completed task. If a file was not found on an earlier call, each
        /// later call tries both files again.
        /// </summary>
        public override Task LoadResources()
        {
            if (AllResources?.Resources == null || ProductPresentationResource?.ProductPresentation == null)
            {
                LoadInitialResourcesState();
            }

            return Task.CompletedTask;
        }

        private void LoadProductPresentationFile()
        {
            byte[] productPresentation;

            if (File.Exists(_pathToProductPresentationXml))
            {
                productPresentation = File.ReadAllBytes(_pathToProductPresentationXml);
                ProductPresentationResource = new ProductPresentationResource { ProductPresentation = productPresentation };
                return;
            }
            
            // This fallback runs when the path does not exist as given and resolves it against the
            // assembly's folder. A relative path such as "data/x.xml" therefore also works when
            // the working directory differs. If neither location exists, the previous resource
            // stays unchanged.
            var codeBaseLocation = new FileInfo(this.GetType().Assembly.Location);

            if (File.Exists(Path.Combine(codeBaseLocation.Directory.FullName, _pathToProductPresentationXml)))
            {
                productPresentation = File.ReadAllBytes(Path.Combine(codeBaseLocation.Directory.FullName, _pathToProductPresentationXml));
                
                ProductPresentationResource = new ProductPresentationResource { ProductPresentation = productPresentation };
            }
        }

        private void LoadResourcesJsonFile()
        {
            string content;

            if (File.Exists(_pathToResourcesJson))
            {
                content = File.ReadAllText(_pathToResourcesJson);
                // A malformed file makes JsonConvert throw, and the exception leaves this method
                // and LoadInitialResourcesState uncaught.
                AllResources = JsonConvert.DeserializeObject<CachedResources>(content);
                return;
            }
            
            var codeBaseLocation = new FileInfo(this.GetType().Assembly.Location);
            if (File.Exists(Path.Combine(codeBaseLocation.Directory.FullName, _pathToResourcesJson)))
            {
                content = File.ReadAllText(Path.Combine(codeBaseLocation.Directory.FullName, _pathToResourcesJson));
                AllResources = JsonConvert.DeserializeObject<CachedResources>(content);
            }
        }
    }
}
