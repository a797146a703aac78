using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Models;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using EventHandler = System.EventHandler;
using ProductServiceExtension = Ralranor.App.Common.ProductPresentation.ProductServiceExtension;

namespace Ralranor.App.Common.Services
{
    /// <summary>
    /// Represents a product service that supports Ralranor projects
    /// </summary>
    public interface ICommonProductService : IProductService
    {
        /// <summary>
        /// Gets the <see cref="ProductServiceExtension"/>.
        /// </summary>
        ProductServiceExtension ProductServiceExtension { get; }

        /// <summary>
        /// Create the list containing all the limited Stations given a limited priceLevelId
        /// </summary>
        /// <param name="productItemPriceLevelId">ProductItem PriceLevelId to check</param>
        /// <returns>List containing all the limited Stations</returns>
        List<string> CreateLimitedStationsList(string productItemPriceLevelId);

        /// <summary>
        /// Create the StationParameter instance
        /// </summary>
        /// <param name="productParameter">ProductParameterApp</param>
        /// <param name="station">Station</param>
        /// <param name="zone">Tariffzone</param>
        /// <returns>ParameterValueApp</returns>
        ParameterValueApp CreateStationParameter(ProductParameterApp productParameter, Station station = null, TariffZone zone = null);

        /// <summary>
        /// Load the Filtered Products from db for all visible products
        /// </summary>
        /// <returns>True if data were successfully loaded</returns>
        Task<bool> LoadFilteredProductsFromDb();

        /// <summary>
        /// Occurs when <see cref="LoadFilteredProductsFromDb"/> has loaded the filtered Products
        /// </summary>
        event EventHandler ProductsLoadedFromDb;

        /// <summary>
        /// Load the Filtered Products from WebApi for all visible products
        /// </summary>
        /// <returns>True if data were successfully loaded</returns>
        Task<bool> LoadFilteredProductsFromWebApi();

        /// <summary>
        /// Occurs when <see cref="LoadFilteredProductsFromWebApi"/> has loaded the filtered Products
        /// </summary>
        event EventHandler ProductsLoadedFromWebApi;

        /// <summary>
        /// Load the Filtered Products from WebApi for all visible products
        /// </summary>
        /// <param name="successForAllRequestsNeeded">Success for all requests to the Ticketing WebAPI required?</param>
        /// <returns>Contains the result and it's detail structure</returns>
        Task<LoadFilteredProductsResult> LoadFilteredProductsFromWebApiWithResult(bool successForAllRequestsNeeded = false);

        /// <summary>
        /// Reload TicketShop page after Db Adapter successfully updated
        /// </summary>

        void ReloadTicketShop();

        /// <summary>
        /// Occurs when <see cref="ReloadTicketShop"/> updated the Filtered Products
        /// </summary>
        event EventHandler OnReloadTicketShop;

        /// <summary>
        /// Create a List of <see cref="PricedProduct">PricedProduct</see> containing all the <see cref="ProductPresentationGroup">ProductPresentationGroup</see> and the given <see cref="ProductFilter">ProductFilter</see>
        /// </summary>
        /// <param name="productFilter">ProductFilter to apply</param>
        /// <param name="includeMultitrip">Include multitrip groups</param>
        /// <param name="includeRecent">Include recent ticket groups</param>
        /// <param name="travelDate">Travel date</param>
        IEnumerable<(ProductPresentationGroup productPresentationGroup, List<PricedProduct> pricedProducts)> CreateProductPresentationGroups(IEnumerable<PricedProduct> productFilter = null, bool includeMultitrip = false, bool includeRecent = false, DateTime? travelDate = null);

        /// <summary>
        /// Create a List of ProductPresentations
        /// </summary>
        /// <param name="productPresentationGroup">ProductPresentationGroup containing all the needed ProductGroups</param>
        Task<IEnumerable<(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)>> CreateProductPresentationProducts(ProductPresentationGroup productPresentationGroup);

        /// <summary>
        /// Calculates the price for the given ProductItem and ProductProductParameters
        /// </summary>
        /// <param name="productItem">Product item</param>
        /// <param name="webApiProducts">Web API products</param>
        /// <returns>Price</returns>
        Task<decimal> CalculatePrice(ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);

        /// <summary>
        /// Calculates the price for the given PriceLevelId and the TariffId and Tariffversion.
        /// </summary>
        /// <param name="gattungId">Gattung id.</param>
        /// <param name="priceLevelId">Price level id.</param>
        /// <param name="tariffId">Tariff id.</param>
        /// <param name="tariffVersion">Tariff version.</param>
        /// <param name="viaTitle">Via title.</param>
        /// <param name="webApiProducts">Web API products.</param>
        Task<decimal> CalculatePrice(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion, string viaTitle = null, IEnumerable<PricedProduct> webApiProducts = null);

        /// <summary>
        /// Create the StationParameter instance
        /// </summary>
        /// <param name="productGroupType">ProductGroupType needed to determinate parameter values of Classification Parameter</param>
        /// <param name="productParameter">ProductParameterApp</param>
        /// <param name="tariffId">TariffId</param>
        /// <param name="tariffVersion">TariffVersion</param>
        /// <param name="location">Location</param>
        /// <param name="stationIdent">StationIdent</param>
        /// <param name="tariffZoneIdent">TariffZoneIdent</param>
        /// <param name="stationName">StationName</param>
        /// <param name="stationIfopt">StationIfopt</param>
        /// <param name="limitedPriceLevel">LimitedPriceLevel</param>
        /// <param name="webApiProducts">Web API products</param>
        /// <returns>ParameterValueApp</returns>
        Task<ParameterValueApp> CreateStationParameterAsync(ProductGroupType productGroupType, ProductParameterApp productParameter, string tariffId, DateTime tariffVersion, ILocation location = null,
            string stationIdent = null, string tariffZoneIdent = null, string stationName = null, string stationIfopt = null, string limitedPriceLevel = null, IEnumerable<PricedProduct> webApiProducts = null);

        /// <summary>
        /// Creates the filled ProductItem from the given ProductItemInfo
        /// </summary>
        /// <param name="productItemInfo">ProductItemInfo used to create filled ProductItem</param>
        /// <returns>The filled ProductItem</returns>
        Task<ProductItem> CreateProductItem(ProductItemInfoModel productItemInfo);

        /// <summary>
        /// Creates the filled ProductItems from the given ProductItemInfos
        /// </summary>
        /// <param name="productItemInfos">Contains all ProductItemInfo's needed to create the filled ProductItem's</param>
        /// <returns>Filled list of ProductItem's</returns>
        Task<StatusCodeWithContentModel<IEnumerable<ProductItem>>> CreateProductItems(List<ProductItemInfoModel> productItemInfos);

        /// <summary>
        /// Creates the filled ProductItem from the given priceLevelId and tariffData.
        /// </summary>
        /// <param name="priceLevelId">Price level id.</param>
        /// <param name="gattungId">Gattung id.</param>
        /// <param name="walletItem">Filled WalletItem, which is used to retrieve relevant information.</param>
        /// <returns>The filled <see cref="ProductItem"/>.</returns>
        Task<ProductItem> CreateProductItem(string priceLevelId, string gattungId, WalletItem walletItem);

        /// <summary>
        /// Creates the filled CiBo ProductItem from the given parameter values
        /// </summary>
        /// <param name="firstClass">Require usage of first class.</param>
        /// <param name="numberAdults">The adult passenger count to be used.</param>
        /// <param name="numberAnimals">The animal passenger count to be used.</param>
        /// <param name="numberBikes">The bicycle passenger count to be used.</param>
        /// <param name="numberChildren">The child passenger count to be used.</param>
        /// <param name="startIfopt">The start station ifopt.</param>
        /// <param name="startName">The start station name.</param>
        Task<ProductItem> CreateCiboProductItem(bool firstClass, int numberAdults, int numberAnimals, int numberBikes, int numberChildren, string startIfopt, string startName);

        /// <summary>
        /// Fills the ProductParameters of the given ProductItem depending on the Scope
        /// </summary>
        /// <param name="productGroupType">ProductGroup of the given ProductItem</param>
        /// <param name="productItem">ProductItem which ProductParameters got filled</param>
        /// <param name="productPresentationGroup">ProductPresentationGroup</param>
        /// <param name="webApiProducts">Web API products</param>
        /// <returns>The list of the filled ProductParameters</returns>
        Task<IEnumerable<ProductParameterApp>> FillProductParameters(ProductGroupType productGroupType, ProductItem productItem, ProductPresentationGroupType productPresentationGroup, IEnumerable<PricedProduct> webApiProducts = null);

        /// <summary>
        /// Searches for the given productGroupId, gattungId and priceLevelId and returns a ProductItem, which contains the PricedProduct (information) too
        /// </summary>
        /// <param name="productGroupId">ProductGroupId</param>
        /// <param name="gattungId">GattungId stored in ProductParameter</param>
        /// <param name="priceLevelId">PriceLevelId stored in ProductParameter</param>
        /// <param name="tariffId">TariffId stored in ProductParameter</param>
        /// <param name="tariffVersion">TariffVersion stored in ProductParameter</param>
        /// <param name="webApiProducts">Previously loaded filter products from web api</param>
        /// <param name="tariffPointRelation">Tariff point relation product</param>
        /// <returns>ProductItem which contains productGroupId, gattungId and PricedProduct</returns>
        Task<ProductItem> FindProductItemClassification(string productGroupId, string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion, IEnumerable<PricedProduct> webApiProducts = null, TariffPointRelationDomainModel tariffPointRelation = null);

        /// <summary>
        /// Returns the using again product of the given product
        /// </summary>
        /// <param name="productItem">ProductItem which is the main product</param>
        /// <returns>ProductItem which is the using again product</returns>
        Task<ProductItem> GetFilteredProductFromFutureDate(ProductItem productItem);

        /// <summary>
        /// Gets all available ProductGroup Types and AvailableStparGattungen for the given Stations and TariffZones
        /// </summary>
        /// <param name="startStation">Start station</param>
        /// <param name="destinationStation">Destination station</param>
        /// <param name="startZone">Start zone</param>
        /// <param name="destinationZone">Destination zone</param>
        /// <param name="relationProducts">Relation products</param>
        /// <param name="filter">Filter</param>
        /// <returns>IEnumerable with ValueTuples consisting of ProductGroupType, AvailableStparGattungen, TariffId and TariffVersion</returns>
        Task<IEnumerable<(ProductPresentationGroup groupProductPresentationGroup, IEnumerable<(ProductGroupType productGroupType, int totalDays, int stPerUnit, string tariffId, DateTime tariffVersion)>, IEnumerable<PricedProduct> pricedProducts)>>
            GetAllAvailableProductGroups(Station startStation = null, Station destinationStation = null, TariffZone startZone = null, TariffZone destinationZone = null, IEnumerable<PricedProduct> relationProducts = null, IEnumerable<(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)> filter = null);

        /// <summary>
        /// Synchronous overload working on an already chosen presentation group and its products,
        /// pairing each group's product group tuples with the priced products that belong to them.
        /// </summary>
        IEnumerable<(IEnumerable<(ProductGroupType productGroupType, int totalDays, int stPerUnit, string tariffId, DateTime tariffVersion)> groupProductPresentationGroup, IEnumerable<PricedProduct> groupProducts)> GetAllAvailableProductGroups(ProductPresentationGroup groupProductPresentationGroup, IEnumerable<PricedProduct> groupProducts);

        /// <summary>
        /// Sets the given productItem to the provided productGroupType and evalutes all the ProductParameters and ProductFilter
        /// </summary>
        /// <param name="productParameter">ProductParameter</param>
        /// <param name="productItem">ProductItem</param>
        /// <param name="productGroupType">ProductGroupType</param>
        /// <param name="webApiProducts">Web API products</param>
        /// <param name="initialInitialization">Initial initialization</param>
        /// <returns>Task with Tuple containing new ProductItem and boolean which indicates if new item type has been initialized</returns>
        Task<(ProductItem, bool)> ReEvaluateProductItem(ProductParameterApp productParameter, ProductItem productItem, ProductGroupType productGroupType, IEnumerable<PricedProduct> webApiProducts = null, bool initialInitialization = false);

        /// <summary>
        /// Get bundle ticket fixed entity
        /// </summary>
        /// <param name="gattungId">Gattung id</param>
        /// <param name="tariffId">Tariff id</param>
        /// <param name="tariffVersion">Tariff version</param>
        /// <returns>Fixed entity of the searched bundle ticket</returns>
        MultiTripFixedEntity GetBundleTicketFixedEntity(string gattungId, string tariffId, DateTime tariffVersion);


        /// <summary>
        /// Sets the relations to the base product. 
        /// We have the following products song 2.0:
        /// Classification -> Einzelbillete, BC50, ES, Mehrfahrten -> IsBaseProduct = true
        /// Radius        -> RelationRadiusTicket = true
        /// Flexpreis/UmF      -> RelationFlexpreis and RelatedBaseProductId added 
        /// </summary>
        Task SetRelationContainer(ProductItem productItem, ProductGroupType productGroupType, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Validates the product item and invokes Validate() for its children
        /// </summary>
        /// <param name="productItem">ProductItem</param>
        /// <param name="webApiProducts">Previously loaded filter products from web api</param>
        /// <returns>Validated product item</returns>
        Task<ProductItem> Validate(ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);

        /// <summary>
        /// Looks up the info text of a product group for one tariff and version; the tariff id and
        /// version together select which tariff data is read.
        /// </summary>
        string GetProductInfo(string productGroupId, string tariffId, DateTime tariffVersion);
        /// <summary>
        /// Returns the small image of a product group, keyed the same way as GetProductInfo by
        /// group id, tariff id and tariff version.
        /// </summary>
        IImage GetProductSmallImage(string productGroupId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Updates the BeginParameter
        /// </summary>
        /// <param name="beginParameter">Begin parameter</param>
        /// <param name="productItem">ProductItem</param>
        /// <param name="date">Date</param>
        BeginParameter UpdateBeginParameter(BeginParameter beginParameter, ProductItem productItem, DateTime? date = null);

        /// <summary>
        /// Updates the ReturnDateParameter
        /// </summary>
        /// <param name="beginParameter">Begin parameter</param>
        /// <param name="productItem">ProductItem</param>
        ReturnDateParameter UpdateReturnDateParameter(BeginParameter beginParameter, ProductItem productItem);

        /// <summary>
        /// Creates the BeginParameter.
        /// </summary>
        /// <param name="validityId">Validity id</param>
        /// <param name="tariffId">Tariff id</param>
        /// <param name="tariffVersion">Tariff version</param>
        BeginParameter CreateBeginParameterWithValidity(string validityId, string tariffId, DateTime tariffVersion);
        
        /// <summary>
        /// Finds the ticket info text resource for the given product group type and configured
        /// product item.
        /// </summary>
        ITextResource FindTicketInfo(ProductGroupType productGroupType, ProductItem productItem);
        /// <summary>
        /// Resolves the display name resource of a product group within one tariff id and tariff
        /// version.
        /// </summary>
        ITextResource GetProductNameEnum(string productGroupId, string tariffId, DateTime tariffVersion);
        /// <summary>
        /// Resolves the display name resource of a priced product from its gattung id and price
        /// level id within one tariff version.
        /// </summary>
        ITextResource GetPricedProductNameEnum(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion);

        /// <summary>
        /// Checks for existing bundle ticket for given gattung, tariff, version, category and triptype
        /// </summary>
        /// <param name="productGroupType">Product group type</param>
        /// <param name="productItem">Product item</param>
        /// <returns>Existing product item or null if no bundle ticket exists</returns>
        ProductItem CheckForBundleTicket(ProductGroupType productGroupType, ProductItem productItem);


        /// <summary>
        /// Enables or disables ProductParameters of ProductItem and disables the parameters of the given product item
        /// </summary>
        /// <param name="productItem">ProductItem</param>
        /// <param name="groupType">Productgroup Type</param>
        /// <param name="enableParameters">Enable or disable ProductParameters</param>
        /// <param name="webApiProducts">Previously loaded filter products from web api</param>
        /// <returns>Evaluated ProductItem</returns>
        Task<ProductItem> EnableProductParameters(ProductItem productItem, ProductGroupType groupType, bool enableParameters, IEnumerable<PricedProduct> webApiProducts = null);
    }
}
