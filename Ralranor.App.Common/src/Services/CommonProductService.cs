/*
 * Extends the shared product service for the app. It points the base class's product presentation
 * at the resources cache and reloads the presentation or the ticket shop when that cache reports
 * changes. It reads tariff entitlement settings, pulls the selected parameter ids out of a product
 * item, restores the priced product list from the local database, and builds product items from
 * wallet items. It also fills start and destination parameters and looks up tariff points through
 * the web API. The methods share the base class's ProductPresentation and FullProductsList, so
 * results depend on what was last loaded into them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Sqlite.Database;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Api.Core.Contracts;
using System.Linq.Expressions;
using Ralranor.App.Module.VasWebApi.WebApi;
using Newtonsoft.Json;
using Ralranor.App.Common.ProductPresentation.ProductPresentation.Interfaces;
using ITicketItemHelper = Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper;
using ProductServiceExtension = Ralranor.App.Common.ProductPresentation.ProductServiceExtension;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Used only to resolve the ticketing service lazily through TicketingService.
        /// </summary>
        private readonly ICoreApp _coreApp;
        private readonly ITicketItemHelper _ticketItemHelper;
        /// <summary>
        /// Null when the caller omits the argument, so any use must check for null first.
        /// </summary>
        private readonly IUserStorage _userStorage; // optional parameter
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly ICommonProductPresentationUtil _commonProductPresentationUtil;
        /// <summary>
        /// Not readonly because TicketingService fills it on first access.
        /// </summary>
        private ITicketingServiceApp _ticketingService;

        /// <summary>
        /// Raised by LoadFilteredProductsFromDb after a non-blank cached list has been deserialized
        /// into FullProductsList.
        /// </summary>
        public event EventHandler ProductsLoadedFromDb;
        public event EventHandler ProductsLoadedFromWebApi;

        /// <summary>
        /// The base class gets a content provider whose ProvideContents delegate is the cache's
        /// GetProductPresentation, so the base reads product presentation content straight from the
        /// resources cache.
        /// </summary>
        public CommonProductService(
            ICoreApp coreApp,
            IResourcesCacheService resourcesCacheService,
            IVasWebApi vasWebApi,
            IStationCache stationCache,
            IExtendedDatabase db,
            IAppLog logger,
            ITimeService timeService,
            ITicketItemHelper ticketItemHelper,
            ProductServiceExtension productServiceExtension,
            ProductServiceConfig productServiceConfig,
            ICommonProductPresentationUtil commonProductPresentationUtil,
            IUserStorage userStorage = null)
            : base(vasWebApi,
                  stationCache,
                  db,
                  logger,
                  timeService,
                  productServiceConfig,
                  new ProductPresentationContentProvider
                  {
                      ProvideContents = resourcesCacheService.GetProductPresentation
                  })
        {
            _coreApp = coreApp;
            _ticketItemHelper = ticketItemHelper;
            _userStorage = userStorage;
            _resourcesCacheService = resourcesCacheService;
            // Get-only auto property, so it can be set only here in the constructor.
            ProductServiceExtension = productServiceExtension;
            _commonProductPresentationUtil = commonProductPresentationUtil;

            // The presentation change and the text resource change take different paths: the first
            // reloads only the product presentation, and the second reloads the whole ticket shop.
            _resourcesCacheService.ProductPresentationChanged += OnProductPresentationChanged;
            _resourcesCacheService.TextResourcesChanged += (sender, e) =>
            {
                ReloadTicketShop(); // Bei Änderungen in den Ressourcen muss der Ticketshop neu geladen werden
            };
        }

        /// <summary>
        /// Resolved on first access and then cached in _ticketingService, so the core app is asked
        /// only once while the field stays non-null.
        /// </summary>
        private ITicketingServiceApp TicketingService => _ticketingService ?? (_ticketingService = _coreApp.GetService<ITicketingServiceApp>());

        public ProductServiceExtension ProductServiceExtension { get; }

        /// <summary>
        /// A null or empty presentation is ignored, which leaves the presentation that was loaded
        /// before in place instead of replacing it with nothing.
        /// </summary>
        void OnProductPresentationChanged(object sender, EventArgs e)
        {
            var presentation = _resourcesCacheService.GetProductPresentation();
            if (presentation != null && presentation.Length > 0)
            {
                ReloadProductPresentation(presentation);
            }
        }

        /// <summary>
        /// Es kann sein, dass ticketTariffVersion aus dem Cache ist. Zu diesem TariffVersion gibt es jedoch kein
        /// Tarif im PP (weil abgelaufen), sondern nur die letzte Version von diesem Tarif. Man muss auf diese letzte Version
        /// umkonfigurieren.
        /// </summary>
        public MultiTripFixedEntity GetBundleTicketFixedEntity(string gattungsId, string tariffId, DateTime tariffVersion)
        {
            // Product is the fallback when the tariff or gattung is not found, when the flag is
            // not specified, or when the value is not one of the three mapped cases.
            MultiTripFixedEntity result = MultiTripFixedEntity.Product;
            // GetPossibleTariffVersion is evaluated inside the predicate for every tariff checked.
            // It maps a possibly outdated cached version to the version that the presentation
            // actually holds for this tariff id.
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));
            var gattungen = tariff?.Parameters?.Gattungen?.FirstOrDefault(p => p.Id == gattungsId);

            // The Specified flag must be checked first, because the enum value is only meaningful
            // when the flag is set; otherwise it would read as _0 (Product).
            if (gattungen != null && gattungen.MultiTripEntitlementFixedEntitySpecified)
            {
                // Mapping of the raw values: _0 gives Product, _1 gives PriceLevel and _2 gives
                // Relation.
                switch (gattungen.MultiTripEntitlementFixedEntity)
                {
                    case GattungenValueTypeMultiTripEntitlementFixedEntity._0:
                        result = MultiTripFixedEntity.Product;
                        break;
                    case GattungenValueTypeMultiTripEntitlementFixedEntity._1:
                        result = MultiTripFixedEntity.PriceLevel;
                        break;
                    case GattungenValueTypeMultiTripEntitlementFixedEntity._2:
                        result = MultiTripFixedEntity.Relation;
                        break;
                }
            }

            return result;
        }

        public List<string> CreateLimitedStationsList(string productItemPriceLevelId)
        {
            return ProductServiceExtension.CreateLimitedStationsList(productItemPriceLevelId);
        }

        /// <summary>
        /// For each parameter type, takes the first parameter of that type and reads the Id of its
        /// selected value. Any type that is missing or has no selected value leaves its id null.
        /// The direct casts throw if a selected value has a different runtime type.
        /// </summary>
        private ProductIds FindProductIds(ProductItem productItem)
        {
            string priceLevelId = null;
            string gattungsId = null;
            string productTariffClassId = null;
            string validityDurationId = null;
            string serviceId = null;
            string reductionId = null;

            // Tries three sources in order: the PriceLevel parameter's value, then the Via
            // parameter's value as ViaParameter, then the Via value as PriceLevelParameter. The
            // two as casts give null instead of throwing when the type does not match.
            var priceLevelParameter = (PriceLevelParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.PriceLevel)?.SelectedValue ??
                                      productItem?.Parameters?.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.Via)?.SelectedValue as ViaParameter ??
                                      productItem?.Parameters?.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.Via)?.SelectedValue as PriceLevelParameter;
            if (priceLevelParameter != null)
            {
                priceLevelId = priceLevelParameter.Id;
            }

            var gattungsParameter = (GattungsParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.Gattungen)?.SelectedValue;
            if (gattungsParameter != null)
            {
                gattungsId = gattungsParameter.Id;
            }

            var tariffClassParameter = (TariffClassParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.TariffClass)?.SelectedValue;
            if (tariffClassParameter != null)
            {
                productTariffClassId = tariffClassParameter.Id;
            }

            var validityParameter = (ValidityParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.Validity)?.SelectedValue;
            if (validityParameter != null)
            {
                validityDurationId = validityParameter.Id;
            }

            var serviceParemeter = (ServiceClassParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.ServiceClass)?.SelectedValue;
            if (serviceParemeter != null)
            {
                serviceId = serviceParemeter.Id;
            }

            var reductionParameter = (ReductionParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.Reduction)?.SelectedValue;
            if (reductionParameter != null)
            {
                reductionId = reductionParameter.Id;
            }

            var result = new ProductIds
            {
                GattungsId = gattungsId,
                PriceLevelId = priceLevelId,
                TariffClassId = productTariffClassId,
                ValidityId = validityDurationId,
                ServiceClassId = serviceId,
                ReductionId = reductionId
            };
            return result;
        }

        /// <summary>
        /// Laden der FullProductsList mit allen gepreisten Produkten aus der DB
        /// </summary>
        public async Task<bool> LoadFilteredProductsFromDb()
        {
            // Returns false only when caching is turned off. It returns true after any database
            // read, even when nothing was found.
            if (_productServiceConfig.UseCacheDatabase == false)
            {
                // product list caching feature is deactivated
                return false;
            }

            _logger.Verbose($"Loading Filtered Products from DB...");

            // Only the first FilteredProduct row is read; the whole priced list is stored as one
            // JSON string in that row.
            var dbFilteredProduct = await _db.SelectFirstAsync<FilteredProduct>();
            // The IsNullOrWhiteSpace test already covers null, so a row with blank JSON leaves
            // FullProductsList untouched and raises no event.
            if (dbFilteredProduct != null && dbFilteredProduct.PricedProductsListJson != null && !string.IsNullOrWhiteSpace(dbFilteredProduct.PricedProductsListJson))
            {
                // Replaces FullProductsList completely. Malformed JSON throws out of this method,
                // because nothing here catches the exception.
                FullProductsList = JsonConvert.DeserializeObject<List<PricedProduct>>(dbFilteredProduct.PricedProductsListJson);
                ProductsLoadedFromDb?.Invoke(this, new EventArgs());
            }

            return true;
        }

        /// <summary>
        /// Unlike GetBundleTicketFixedEntity, this matches tariffVersion exactly, so an outdated
        /// cached version finds no product group and passes a null resource string to GetString.
        /// </summary>
        public string GetProductInfo(string productGroupId, string tariffId, DateTime tariffVersion)
        {
            var productGroupType = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion)?.ProductGroups.FirstOrDefault(p => p.Id == productGroupId);
            var ressourceString = productGroupType?.TextElements?.NamedRessource.FirstOrDefault(p => p.Name == NamedRessourceName.InformationText)?.Res?.Value;
            // Each "#" becomes a line break, so "Line A#Line B" is shown as two lines.
            return _commonProductPresentationUtil.GetString(ressourceString, _resourcesCacheService, tariffId).Replace("#", Environment.NewLine);
        }

        /// <summary>
        /// The price level and gattung come from the arguments; the stations, zones, tariff and
        /// version come from walletItem, which must not be null. The overload does the actual
        /// building.
        /// </summary>
        public Task<ProductItem> CreateProductItem(string priceLevelId, string gattungId, WalletItem walletItem)
        {
            var productItemInfo = new ProductItemInfoModel
            {
                PriceLevelId = priceLevelId,
                GattungId = gattungId,
                StartStationId = walletItem.StartStationId,
                StartTariffZoneId = walletItem.StartTariffZoneId,
                DestinationStationId = walletItem.DestStationId,
                DestinationTariffZoneId = walletItem.DestTariffZoneId,
                TariffId = walletItem.TariffId,
                TariffVersion = walletItem.TariffVersion
            };
            return CreateProductItem(productItemInfo);
        }

        /// <summary>
        /// Start and destination are handled the same way and independently; a parameter type that
        /// is missing is simply skipped.
        /// </summary>
        private async Task AddStartDestParameter(ProductItem productItem, ProductItemInfoModel productItemInfo, ProductGroupType productGroupType)
        {
            var startParameter = productItem.Parameters.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.StartStation);

            if (startParameter != null)
            {
                // When the user picks a zone rather than a station and zones exist, the station id
                // and IFOPT are cleared. This makes CreateStationParameterAsync resolve the value
                // from the tariff zone id alone.
                if (productItem.GetParameter(Module.PurchaseConfiguration.ParamOnScreenTypeType.StartStation) is StartParameter startParam
                    && startParam.ZoneInsteadOfStation
                    && startParam.ZoneList.Count > 0)
                {
                    productItemInfo.StartStationId = null;
                    productItemInfo.StartStationIfopt = null;
                }

                // Passes the relation container's priced products when there are any, so the
                // station value can be resolved against those products; otherwise it passes null.
                var parameterValue = await CreateStationParameterAsync(productGroupType, startParameter, productItemInfo.TariffId, productItemInfo.TariffVersion, null,
                    productItemInfo.StartStationId, productItemInfo.StartTariffZoneId, null, productItemInfo.StartStationIfopt, null,
                    productItem.ProductRelationContainer?.PricedProducts);

                // The resolved value is stored before AddParameter so that the re-added parameter
                // carries the selection.
                startParameter.SelectedValue = parameterValue;
                productItem.AddParameter(startParameter);
            }

            var destParameter = productItem.Parameters.FirstOrDefault(p => p.Type == Module.PurchaseConfiguration.ParamOnScreenTypeType.DestinationStation);

            if (destParameter != null)
            {
                // Same zone-instead-of-station rule as for the start, applied to the destination
                // ids.
                if (productItem.GetParameter(Module.PurchaseConfiguration.ParamOnScreenTypeType.DestinationStation) is DestParameter destParam
                    && destParam.ZoneInsteadOfStation
                    && destParam.ZoneList.Count > 0)
                {
                    productItemInfo.DestinationStationId = null;
                    productItemInfo.DestinationStationIfopt = null;
                }

                var parameterValue = await CreateStationParameterAsync(productGroupType, destParameter, productItemInfo.TariffId, productItemInfo.TariffVersion, null,
                    productItemInfo.DestinationStationId, productItemInfo.DestinationTariffZoneId, null, productItemInfo.DestinationStationIfopt, null,
                    productItem.ProductRelationContainer?.PricedProducts);

                destParameter.SelectedValue = parameterValue;
                productItem.AddParameter(destParameter);
            }
        }

        /// <summary>
        /// Gets the tariff points for the given start and dest parameters
        /// </summary>
        private async Task<(TariffPoint tariffPointStart, TariffPoint tariffPointDestination)> GetStartDestTariffPoint(StartParameter relationalStartParameter, DestParameter relationalDestParameter)
        {
            // A non-blank station ident takes priority; otherwise the tariff zone ident is used,
            // which may be null if neither is set.
            var startTariffPointIdent = !string.IsNullOrWhiteSpace(relationalStartParameter.Station?.Ident) ? relationalStartParameter.Station.Ident : relationalStartParameter.TariffZone?.Ident;
            var destinationTariffPointIdent = !string.IsNullOrWhiteSpace(relationalDestParameter.Station?.Ident) ? relationalDestParameter.Station.Ident : relationalDestParameter.TariffZone?.Ident;
            TariffPoint tariffPointStart = null;
            TariffPoint tariffPointDestination = null;

            // Either search term may be null, and the list keeps it in its position.
            var tariffPointSearch = new TariffPointSearch
            {
                SearchTerms = new List<string> { startTariffPointIdent, destinationTariffPointIdent } // search both tariffpoints in one path for faster server response
            };
            // The request is skipped only when both idents are null, which gives the result (null,
            // null).
            var webApiResponse = tariffPointSearch.SearchTerms.Any(s => s != null) ? await _vasWebApi.ProductSearchApi.TariffPoints(_timeService.CurrentServerTime, tariffPointSearch) : null;
            // A failed, empty or missing response leaves both points null; this method does not
            // report an error.
            if (webApiResponse != null && webApiResponse.Success && webApiResponse.Content != null && webApiResponse.Content.Any())
            {
                // The null guard matters: without it, a null ident would match the first point
                // whose station or zone ident is null. A response entry can serve as start and
                // destination alike when both idents are equal.
                tariffPointStart = startTariffPointIdent == null ? null : webApiResponse.Content.FirstOrDefault(tp => tp.Station?.Ident == startTariffPointIdent || tp.Tariffzone?.Ident == startTariffPointIdent);
                tariffPointDestination = destinationTariffPointIdent == null ? null : webApiResponse.Content?.FirstOrDefault(tp => tp.Station?.Ident == destinationTariffPointIdent || tp.Tariffzone?.Ident == destinationTariffPointIdent);
            }
            return (tariffPointStart, tariffPointDestination);
        }
    }
}
