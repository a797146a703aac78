/*
 * Keeps text resources, tracking resources and a product presentation in memory, backed by a
 * key-value database and by bundled fallback files, and refreshes them from the ticketing service.
 * LoadInitialResourcesState runs synchronously first: it takes the cached copies from the
 * database, drops them when language or app version no longer match, and falls back to bundled
 * files wherever nothing usable is left. LoadResources then decides, per resource, whether to
 * fetch from the server. It weighs a one-shot force flag, a persisted toggle, the background
 * system recorded with the cache and the age of LastUpdated. A successful server load overwrites
 * memory and database, and raises the change event only when the content differs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Resources;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Services
{
    public class AppResourcesCacheService : BaseResourcesCacheService, IResourcesCacheService
    {
        private const string TrackingResourcesFileName = "TrackingResources";
        private const string TextResourcesFileName = "TextResources";
        private const string TextResourcesFileExtension = "json";
        private const string TextResourcesFolderName = "Resources";
        private const string TextResourcesDatabaseKey = "TextResource";

        private const string ProductPresentationFileName = "ProductPresentation";
        private const string ProductPresentationFileExtension = "xml";
        private const string ProductPresentationFolderName = "Resources";
        private const string ProductPresentationDatabaseKey = "ProductPresentation";

        private const string ResourcesInfoDatabaseKey = "ResourcesCacheServiceInfo";
        private const string ProductPresentationInfoDatabaseKey = "ProductPresentationResourcesCacheServiceInfo";

        /// <summary>
        /// The force and from-cache flags are one-shot: each is reset to false as soon as it is
        /// read. The toggle persists and defaults to enabled when absent.
        /// </summary>
        private const string toggleLoadingResourcesFromServerDbKey = "toggleLoadingResourcesFromServer";
        private const string forceLoadingResourcesFromServerDbKey = "forceLoadingResourcesFromServer";
        private const string loadingResourcesFromCacheDbKey = "loadingResourcesFromCache";

        private readonly ResourcesCacheServiceConfig _config;

        private ISystemInfoHelper _systemInfoHelper;

        private ITicketingServiceApp _ticketingService;
        private readonly IKeyValueDatabase _keyValueDatabase;
        private ITimeService _timeService;

        private IPlatformResourceService _resourcesService;

        /// <summary>
        /// Raw JSON of the text resources currently held. It is compared whitespace- and
        /// case-insensitively with the server JSON to decide whether TextResourcesChanged fires.
        /// </summary>
        private string _resourcesJson;

        private readonly ICoreApp _coreApp;

        /// <summary>
        /// Each info record stores the app version, the background system and, for text, the
        /// language of the cached data. A null BackgroundSystem marks data from bundled files, so
        /// it mismatches a non-null TicketingService.BackgroundSystemType and triggers a server
        /// reload.
        /// </summary>
        private ResourcesCacheServiceInfo _resourcesInfo = null;
        private ProductPresentationCacheServiceInfo _productPresentationInfo = null;


        public AppResourcesCacheService(ICoreApp coreApp, LanguageId languageId, IKeyValueDatabase keyValueDatabase, ISystemInfoHelper systemInfoHelper, IPlatformResourceService platformResourceService, ResourcesCacheServiceConfig config = null) : base(languageId)
        {
            // A null config is replaced by defaults so the reload intervals read in LoadResources
            // are always available.
            _config = config ?? new ResourcesCacheServiceConfig();

            _coreApp = coreApp;
            _keyValueDatabase = keyValueDatabase;
            _systemInfoHelper = systemInfoHelper;
            _resourcesService = platformResourceService;

            _coreApp = coreApp;
        }

        /// <summary>
        /// Both services are resolved from the core app on first use rather than in the
        /// constructor. A null result is not cached, so it is looked up again on the next access.
        /// </summary>
        private ITicketingServiceApp TicketingService => _ticketingService ?? (_ticketingService = _coreApp.GetService<ITicketingServiceApp>());
        private ITimeService TimeService => _timeService ?? (_timeService = _coreApp.GetService<ITimeService>());

        public virtual event EventHandler ProductPresentationChanged;
        public virtual event EventHandler TextResourcesChanged;

        public override void LoadInitialResourcesState()
        {
            // The flag may sit in the legacy obsolete storage or in a BoolDatabaseEntry; either
            // being true counts.
            bool isLoadingResourcesFromCache = this._keyValueDatabase.GetObsoleteValue<bool>(loadingResourcesFromCacheDbKey) || (this._keyValueDatabase.GetValue<BoolDatabaseEntry>(loadingResourcesFromCacheDbKey)?.Value ?? false);
            // Cleared right away so forced use of the bundled files applies to one start only.
            this._keyValueDatabase.SetValue<BoolDatabaseEntry>(loadingResourcesFromCacheDbKey, new BoolDatabaseEntry() { Value = false });

            // When the flag is set, the database copies are skipped entirely. The bundled files
            // are loaded instead and written over the cached copies below.
            if (!isLoadingResourcesFromCache)
            {
                this.LoadFromDatabase();
            }

            if (this.AllResources == null || isLoadingResourcesFromCache)
            {
                this.LoadResourcesFallback();
                if (isLoadingResourcesFromCache)
                {
                    this._keyValueDatabase.SetValue<CachedResources>(TextResourcesDatabaseKey, this.AllResources);
                }
            }

            // Only the product presentation raises its change event here, and only in the forced
            // case.
            if (ProductPresentationResource?.ProductPresentation == null || isLoadingResourcesFromCache)
            {
                this.LoadProductPresentationFallback();
                if (isLoadingResourcesFromCache)
                {
                    this._keyValueDatabase.SetValue<ProductPresentationResource>(ProductPresentationDatabaseKey, this.ProductPresentationResource);
                    ProductPresentationChanged?.Invoke(this, new EventArgs());
                }
            }
        }

        public override async Task LoadResources()
        {
            var featureFlags = _coreApp.GetService<IFeatureFlags>();
            // Tracking resources are loaded from the bundled file once, only while the
            // user-tracker feature flag is on. They are never persisted.
            if (featureFlags != null && featureFlags.HasUserTracker && TrackingResources == null)
            {
                this.LoadTrackingResources();
            }

            // Same one-shot read-then-reset pattern as the from-cache flag.
            bool isForceLoadingFromServer = await this._keyValueDatabase.GetObsoleteValueAsync<bool>(forceLoadingResourcesFromServerDbKey) || ((await this._keyValueDatabase.GetValueAsync<BoolDatabaseEntry>(forceLoadingResourcesFromServerDbKey))?.Value ?? false);
            await this._keyValueDatabase.SetValueAsync<BoolDatabaseEntry>(forceLoadingResourcesFromServerDbKey, new BoolDatabaseEntry() { Value = false });

            // A forced load bypasses the toggle. Otherwise a missing toggle is created as enabled,
            // and a disabled toggle skips all server loading.
            if (!isForceLoadingFromServer)
            {
                var isLoadingModel = await this._keyValueDatabase.GetValueAsync<Models.ToggleLoadingResourcesFromServerModel>(toggleLoadingResourcesFromServerDbKey);
                if (isLoadingModel == null)
                {
                    isLoadingModel = new Models.ToggleLoadingResourcesFromServerModel() { IsLoading = true };
                    await this._keyValueDatabase.SetValueAsync<Models.ToggleLoadingResourcesFromServerModel>(toggleLoadingResourcesFromServerDbKey, isLoadingModel);
                }

                if (!isLoadingModel.IsLoading)
                {
                    return;
                }
            }

            // Text reloads when there is no cache or timestamp, when the background system differs
            // (including fallback data or missing info), when the data is too old, or when forced.
            // Example: LastUpdated 10:00, server time 11:30, interval 60 gives 90 > 60, so it
            // reloads.
            bool noTextFallback = _resourcesInfo?.BackgroundSystem != TicketingService.BackgroundSystemType;
            if (AllResources == null || !AllResources.LastUpdated.HasValue || noTextFallback || (TimeService.CurrentServerTime - AllResources.LastUpdated.Value).TotalMinutes > _config.TextResourcesReloadingTimeInMinutes || isForceLoadingFromServer)
            {
                await LoadTextResources();
            }

            // Same decision for the product presentation, using its own reload interval.
            var noProductPresentationFallback = _productPresentationInfo?.BackgroundSystem != TicketingService.BackgroundSystemType;
            if (ProductPresentationResource == null || !ProductPresentationResource.LastUpdated.HasValue || noProductPresentationFallback || (TimeService.CurrentServerTime - ProductPresentationResource.LastUpdated.Value).TotalMinutes > _config.ProductPresentationReloadingTimeInMinutes || isForceLoadingFromServer)
            {
                await LoadProductPresentation();
            }
        }

        private void LoadFromDatabase()
        {
            AllResources = _keyValueDatabase.GetValue<CachedResources>(TextResourcesDatabaseKey);

            _resourcesInfo = _keyValueDatabase.GetValue<ResourcesCacheServiceInfo>(ResourcesInfoDatabaseKey);
            _productPresentationInfo = _keyValueDatabase.GetValue<ProductPresentationCacheServiceInfo>(ProductPresentationInfoDatabaseKey);

            // Rebuilds the JSON without the LastUpdated property, so the stored timestamp takes no
            // part in the later comparison with server JSON.
            if (AllResources?.Resources != null && AllResources.Resources.Count() > 0)
            {
                var resourcesJsonString = JsonConvert.SerializeObject(AllResources);
                var resourcesJObject = (JObject)JsonConvert.DeserializeObject(resourcesJsonString);
                resourcesJObject.Property("LastUpdated").Remove();
                _resourcesJson = JsonConvert.SerializeObject(resourcesJObject);
            }

            // && binds tighter than ||. The cache is dropped when a known last language differs
            // from the current one, or when the fallback app version differs from the running one.
            // Missing info counts as a version mismatch, since null never equals the app version.
            if (_resourcesInfo?.LastUsedLanguage != null && _resourcesInfo?.LastUsedLanguage != LanguageId || _resourcesInfo?.FallbackResourcesAppVersion != this._systemInfoHelper.GetAppVersion())
            {
                AllResources = null;
                _resourcesJson = "";
                _keyValueDatabase.SetValue<CachedResources>(TextResourcesDatabaseKey, null);
                _keyValueDatabase.SetValue<ResourcesCacheServiceInfo>(ResourcesInfoDatabaseKey, null);
            }

            // The stored product presentation is removed on an app version mismatch, including
            // missing info, so the read below then yields null.
            if (_productPresentationInfo?.FallbackProductPresentationAppVersion != this._systemInfoHelper.GetAppVersion())
            {
                _keyValueDatabase.SetValue<ProductPresentationResource>(ProductPresentationDatabaseKey, null);
            }

            ProductPresentationResource = _keyValueDatabase.GetValue<ProductPresentationResource>(ProductPresentationDatabaseKey);
        }

        private void LoadProductPresentationFallback()
        {
            // The bundled XML bytes become the presentation without a LastUpdated value, so the
            // next LoadResources fetches from the server. Only the info record is persisted here;
            // the caller saves the resource itself in the forced case. A missing file is logged
            // and leaves the current value in place.
            var productPresentationFileContent = this._resourcesService.GetContent(ProductPresentationFileName, ProductPresentationFileExtension, ProductPresentationFolderName);
            if (productPresentationFileContent != null)
            {
                ProductPresentationResource = new ProductPresentationResource { ProductPresentation = productPresentationFileContent };
                
                var productPresentationInfo = this._productPresentationInfo ?? new ProductPresentationCacheServiceInfo();
                productPresentationInfo.FallbackProductPresentationAppVersion = this._systemInfoHelper.GetAppVersion();
                productPresentationInfo.BackgroundSystem = null;

                this._keyValueDatabase.SetValue<ProductPresentationCacheServiceInfo>(ProductPresentationInfoDatabaseKey, productPresentationInfo);
            }
            else
            {
                _coreApp.AppLog.Fatal("ResourcesCacheService: ProductPresentation Fallback-File not provided");
            }
        }

        private void LoadTrackingResources()
        {
            // Empty or whitespace-only content is ignored without logging; only a missing file is
            // logged.
            var trackingResourcesContent = this._resourcesService.GetContent(TrackingResourcesFileName, TextResourcesFileExtension, TextResourcesFolderName);
            if (trackingResourcesContent != null)
            {
                var resourcesJson = Encoding.UTF8.GetString(trackingResourcesContent);
                if (!string.IsNullOrWhiteSpace(resourcesJson))
                {
                    TrackingResources = JsonConvert.DeserializeObject<CachedResources>(resourcesJson);
                    return;
                }
            }
            else
            {
                _coreApp.AppLog.Fatal("ResourcesCacheService: TrackingFile not provided");
            }
        }
        
        private void LoadResourcesFallback()
        {
            // Stores the bundled JSON both parsed and raw. LastUpdated comes from the file
            // content, so unless the file sets it, the next LoadResources fetches from the server.
            // The info record keeps any existing fields but marks language, version and a null
            // background system.
            var textResourcesContent = this._resourcesService.GetContent(TextResourcesFileName, TextResourcesFileExtension, TextResourcesFolderName);

            if (textResourcesContent != null)
            {
                var resourcesJson = Encoding.UTF8.GetString(textResourcesContent);
                if (!string.IsNullOrWhiteSpace(resourcesJson))
                {
                    AllResources = JsonConvert.DeserializeObject<CachedResources>(resourcesJson);
                    _resourcesJson = resourcesJson;

                    var resourcesInfo = this._resourcesInfo ?? new ResourcesCacheServiceInfo();
                    resourcesInfo.FallbackResourcesAppVersion = _systemInfoHelper.GetAppVersion();
                    resourcesInfo.LastUsedLanguage = LanguageId;
                    resourcesInfo.BackgroundSystem = null;

                    this._keyValueDatabase.SetValue<ResourcesCacheServiceInfo>(ResourcesInfoDatabaseKey, resourcesInfo);
                    return;
                }
            }
            else
            {
                _coreApp.AppLog.Fatal("ResourcesCacheService: Resources Fallback-File not provided");
            }
        }

        private async Task LoadTextResources()
        {
            // Two steps: LoadContent makes the server file available, then GetContent reads it for
            // the language mapped by FromLanguage. Results other than Success and
            // ContentFileNotFound are ignored without logging.
            var loadePdfPreparationFileResult = await this.TicketingService.LoadContent(FromLanguage(LanguageId), TextResourcesFileName, TextResourcesFileExtension, TextResourcesFolderName);
            switch (loadePdfPreparationFileResult)
            {
                case CommonError.Success:
                    var pdfPreparationFileResult = await this.TicketingService.GetContent(FromLanguage(LanguageId), TextResourcesFileName, TextResourcesFileExtension, TextResourcesFolderName);
                    if (pdfPreparationFileResult.Success)
                    {
                        if (pdfPreparationFileResult.Content?.Data != null)
                        {
                            // Regex.Replace rejects null input, so a missing local JSON compares
                            // as empty and any server content counts as changed.
                            if (this._resourcesJson == null)
                            {
                                this._resourcesJson = string.Empty;
                            }

                            var serverResourcesJsonString = Encoding.UTF8.GetString(pdfPreparationFileResult.Content.Data);

                            var allResources = JsonConvert.DeserializeObject<CachedResources>(serverResourcesJsonString);

                            // Whitespace is stripped from both sides before an ordinal,
                            // case-insensitive comparison, so formatting differences alone do not
                            // raise the event.
                            var serverResourcesNoSpaces = Regex.Replace(serverResourcesJsonString, @"\s", "");
                            var localResourcesNoSpaces = Regex.Replace(this._resourcesJson, @"\s", "");
                            bool textResourcesChanged = !string.Equals(serverResourcesNoSpaces, localResourcesNoSpaces, StringComparison.OrdinalIgnoreCase);

                            // Memory and database are overwritten on every successful load, even
                            // when nothing changed, which refreshes LastUpdated and the reload
                            // clock.
                            AllResources = allResources;
                            _resourcesJson = serverResourcesJsonString;
                            AllResources.LastUpdated = TimeService.CurrentServerTime;

                            _resourcesInfo = new ResourcesCacheServiceInfo() { FallbackResourcesAppVersion = _systemInfoHelper.GetAppVersion(), BackgroundSystem = TicketingService.BackgroundSystemType, LastUsedLanguage = LanguageId };

                            await _keyValueDatabase.SetValueAsync(TextResourcesDatabaseKey, AllResources);
                            await _keyValueDatabase.SetValueAsync(ResourcesInfoDatabaseKey, _resourcesInfo);

                            if (textResourcesChanged)
                            {
                                TextResourcesChanged?.Invoke(this, new EventArgs());
                            }
                        }
                    }
                    break;
                case CommonError.ContentFileNotFound:
                    _coreApp.AppLog.Error("ResourcesCacheService: Resources-Json not on server");
                    break;
            }
        }

        private async Task LoadProductPresentation()
        {
            // The product presentation is requested without a language, so one copy serves every
            // language.
            var productPresentationLoadResult = await this.TicketingService.LoadContent(ContentLanguageId.NonLanguage, ProductPresentationFileName, ProductPresentationFileExtension, ProductPresentationFolderName);
            switch (productPresentationLoadResult)
            {
                case CommonError.Success:
                    var productPresentationResult = await this.TicketingService.GetContent(ContentLanguageId.NonLanguage, ProductPresentationFileName, ProductPresentationFileExtension, ProductPresentationFolderName);
                    if (productPresentationResult.Success)
                    {
                        if (productPresentationResult.Content?.Data != null)
                        {
                            // Byte-by-byte comparison; a previously missing presentation always
                            // counts as a change.
                            var productPresentationChanged = ProductPresentationResource?.ProductPresentation == null || !productPresentationResult.Content.Data.SequenceEqual(ProductPresentationResource.ProductPresentation);

                            ProductPresentationResource = new ProductPresentationResource { ProductPresentation = productPresentationResult.Content.Data, LastUpdated = TimeService.CurrentServerTime };
                            _productPresentationInfo = new ProductPresentationCacheServiceInfo { FallbackProductPresentationAppVersion = _systemInfoHelper.GetAppVersion(), BackgroundSystem = TicketingService.BackgroundSystemType };

                            await _keyValueDatabase.SetValueAsync(ProductPresentationDatabaseKey, ProductPresentationResource);
                            await _keyValueDatabase.SetValueAsync(ProductPresentationInfoDatabaseKey, _productPresentationInfo);

                            if (productPresentationChanged)
                            {
                                ProductPresentationChanged?.Invoke(this, new EventArgs());
                            }
                        }
                    }
                    break;
                case CommonError.ContentFileNotFound:
                    _coreApp.AppLog.Error("ResourcesCacheService: ProductPresentationXml not on server");
                    break;
            }
        }
    }
}
