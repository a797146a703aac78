/*
 * Turns a product parameter into the ProductParameterApp entries for one product item, and sets
 * price-level and tariff-zone data on a product item. TransformParameter takes one of three
 * routes: values already on the parameter, values fetched from the web API, or values the
 * parameter loads itself, which are filtered by travel class and tagged with supplement class
 * data. MapPriceLevelTariffsAndTariffZonesToProductItems works out the level count and index from
 * settings read from Utility.Instance. When the first item has start zones, it then asks the VAS
 * REST service for the assigned price level and writes that level's zones and tariff onto the
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using VasProductViews = Ralranor.App.Common.VasProductApp.ProductSearch.Presentation.ProductViews;
using ProductViews = Ralranor.App.Module.PurchaseConfiguration.ProductViews;
using VasPresentation = Ralranor.App.Module.VasWebApi.Presentation;
using ProductSearch = Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi;
using System.Reflection;
using Ralranor.App.Module.TicketingApp;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Transform ProductParameterViewModel to ProductParameterApp
        /// </summary>
        ///<param name="productParameter">Product Parameter View Model</param>
        ///<param name="productItem">The Product Item</param> 
        ///<param name="productGroupType">The Product Group Type<param> 
        ///<param name="productPresentationGroup">The Product Presentation Group<param> 
        ///<param name="webApiProducts">The Web Api Products</param> 
        public async Task<IEnumerable<ProductParameterApp>> TransformParameter(ProductParameter productParameter, ProductItem productItem, ProductGroupType productGroupType, ProductPresentationGroupType productPresentationGroup, IEnumerable<ProductSearch.PricedProduct> webApiProducts)
        {
            var result = new List<ProductParameterApp>();

            // Values already attached to the parameter are used as they are: each is wrapped with
            // the product item and returned without the selection marking done on the other
            // routes.
            if (productParameter.ProductParameterValues != null)
            {
                result.AddRange(productParameter.ProductParameterValues.Select(parameterValue =>
                   new ProductParameterApp(parameterValue, productParameter)
                   {
                       ProductItem = productItem
                   }
                ));
                return result;
            }

            // Filled only on the web API route, which ends after the if/else below rather than
            // inside it.
            var pricedProducts = new List<ProductSearch.PricedProduct>();
            if (productParameter.LookupWebApi)
            {
                // Only the WebApiProducts of the call result are kept, and each is copied into
                // pricedProducts.
                var webApiParameterValues = (await productParameter.GetProductParameterValuesFromWebApiCore(productItem.ProductItem.TicketType, productItem.ProductIdServer, GetProductIndividualValues(productGroupType, productPresentationGroup), productItem.ProductItem.TicketType, productGroupType, productPresentationGroup, productItem.ProductItem.TariffInfo)).WebApiProducts;
                foreach (var vas in webApiParameterValues)
                {
                    pricedProducts.Add(vas);
                }
            }
            else
            {
                var productParameterValues = await productParameter.GetProductParameterValues();
                var productAppParameters = new List<ProductParameterApp>();

                // Non-travel-class parameters with FilterValues keep values with no Gattung or
                // with the Gattung chosen for this item, so values tagged A, tagged B and
                // untagged, with A selected, leave the A value and the untagged one.
                if (productParameter.FilterValues && !(productParameter is GattungsParameter))
                {
                    var gattungsValue = await GetSelectedGattungsValue(productParameter, webApiProducts, productItem);
                    productParameterValues = productParameterValues.Where(pv => pv.Gattung == null || pv.Gattung == gattungsValue).ToList();
                }
                // A travel class parameter that does not list this product item keeps all its values.
                else if (productParameter is GattungsParameter && webApiProducts.Any() && productParameter.ProductItems.Any(pi => pi.ProductIdClient == productItem.ProductIdClient))
                {
                    // The first entry for this product item supplies VendorId and LookUpCode for a
                    // single base parameter, so this route returns exactly one value.
                    var gattung = (productParameter as GattungsParameter).ProductItems.FirstOrDefault(pi => pi.ProductIdClient == productItem.ProductIdClient);
                    var filteredParameter = new Module.VasWebApi.Models.BaseParameter
                    {
                        Vendor = gattung.VendorId.Value,
                        Code = gattung.LookUpCode
                    };
                    return new List<ProductParameterApp>
                    {
                        new ProductParameterApp(new GattungsParameterValue(productItem, filteredParameter), productParameter)
                        {
                            ProductItem = productItem
                        }
                    };
                }

                var resultParameterValues = productParameterValues.ToList();
                // Select is lazy, so the ProductParameterApp objects are created as the loop below
                // enumerates them.
                var productAppParameterValues = resultParameterValues.Select(parameterValue => new ProductParameterApp(parameterValue, productParameter));
                foreach (var productValue in productAppParameterValues)
                {
                    productValue.ProductItem = productItem;
                    // When the first listed product item has a supplement class, that class
                    // applies to every value, and the restriction check compares it with the
                    // supplement classes of webApiProducts for the configured restriction
                    // parameter types.
                    if (productParameter.ProductItems.Any() && productParameter.ProductItems[0].SupplementClass != null)
                    {
                        productValue.SupplementClass = productParameter.ProductItems[0].SupplementClass;
                        productValue.SupplClassRestricted = CheckIfProductSupplClassIsRestricted(productParameter.ProductItems[0].SupplementClass, GetProductsSupplClasses(webApiProducts), Constants.ParameterTypes.SupplClassRestrictionParameterTypes);
                    }
                    else if (productParameter.LookupWebApi == false)
                    {
                        // LookupWebApi is false on this route, so when the first item has no
                        // supplement class, each value's own Id serves as its supplement class and
                        // is checked the same way.
                        productValue.SupplementClass = productValue.Id;
                        productValue.SupplClassRestricted = CheckIfProductSupplClassIsRestricted(productValue.Id, GetProductsSupplClasses(webApiProducts), Constants.ParameterTypes.SupplClassRestrictionParameterTypes);
                    }
                    productAppParameters.Add(productValue);
                }
                // Before returning, values are marked as selected against webApiProducts.
                return productAppParameters.SetProductParameterIsSelected(webApiProducts);
            }

            // When the parameter lists this product item by ProductIdClient, the item's own
            // products are used in place of the fetched priced products, and each one becomes a
            // BaseParameterValue.
            var products = productParameter.ProductItems.Any(pi => pi.ProductIdClient == productItem.ProductIdClient) ? productItem.ProductItem.Products : pricedProducts;
            result = products.Select(pp => new ProductParameterApp(new BaseParameterValue(pp), productParameter)).ToList();
            return result.SetProductParameterIsSelected(webApiProducts);
        }

        /// <summary>
        /// Map Price Level Tariffs and Tariff Zones To Product Items
        /// </summary>
        ///<param name="productItems">List of Product Items</param>
        ///<param name="priceLevel">Price Level Parameter</param>
        ///<param name="priceLevelIndex">Current price level index</param> 
        public async Task<(ProductItem, PriceLevelParameter)> MapPriceLevelTariffsAndTariffZonesToProductItems(IEnumerable<ProductItem> productItems, PriceLevelParameter priceLevel, int? priceLevelIndex = null)
        {
            var totalPriceLevelsCurrentProperty = Utility.Instance.GetType().GetProperty(Constants.FirstStagePayload.TotalPriceLevels);
            var totalPriceLevelsCurrent = totalPriceLevelsCurrentProperty.GetValue(Utility.Instance);

            // The padding from the generic item table is added to ApiPadding for this call only;
            // the stored padding stays as it is.
            var padding = priceLevel.ApiPadding + Database.GetGenericItemByItemTypeAndStatus(Constants.GenericItem.ParameterPadding, GenericItemStatus.Active, Constants.ParameterValues.Always);
            var productItem = productItems.FirstOrDefault();
            // Zones are read for the first item only, and that same item is the one updated and
            // returned.
            var startZonesList = await GetProductItemTariffZonesList(productItem);

            var defaultTotalPriceLevel = Utility.Instance.GetType().GetProperty(Constants.ProductItemPresentationProperties.TotalPriceLevels).GetValue(Utility.Instance);
            // Reflection reads the current total, the default property's value is used when that
            // total is null, and Convert.ToInt32 turns either one into an int.
            var totalPriceLevels = Convert.ToInt32(totalPriceLevelsCurrent ?? defaultTotalPriceLevel);

            // Holds a count, not a flag: total levels minus one minus padding, so 10 total levels
            // with padding 2 gives 7.
            priceLevel.HasMultipleLevels = (totalPriceLevels - 1 - padding);
            // Without an explicit index the level counts back from the API maximum, so a max level
            // id of 12 with a count of 7 starts at 5; the display index follows the level used.
            priceLevel.PriceLevelIndex = priceLevelIndex ?? priceLevel.ApiMaxLevelId - priceLevel.HasMultipleLevels;
            priceLevel.PriceLevelDisplayIndex = priceLevel.PriceLevelIndex;

            // With no start zones there is nothing to match, so the VAS service is not called and
            // the item's tariff stays unchanged.
            if (!startZonesList.Any())
            {
                // Both return paths add one to the display index, so it is always one higher than
                // the level index (6 in the example above).
                priceLevel.PriceLevelDisplayIndex += 1;
                return (productItem, priceLevel);
            }

            //Get Currently Assigned Price Level
            VasRestClient VasApiRest = new VasRestClient(new HttpClient(), Utility.Instance.GetSettings().ProductLookupSettings.ApiHost);
            // The assigned level is fetched for the computed PriceLevelIndex using the item's
            // provider and server ids, and its start and destination zone list names are then
            // matched by Name.
            var currentlyAssignedPriceLevel = VasApiRest.GetClientProductPriceLevel(productItem.ProductProviderId, productItem.ProductIdServer, priceLevel.PriceLevelIndex);
            var startZone = startZonesList.FirstOrDefault(zl => zl.Name == currentlyAssignedPriceLevel.StartZoneList);
            // Destination zones depend on the chosen start zone, so this lookup must follow the
            // start zone match; when no name matches, FirstOrDefault leaves the zone null.
            var destinationZoneList = await GetProductItemTariffZonesList(productItem, startZone);
            var destinationZone = destinationZoneList.FirstOrDefault(zl => zl.Name == currentlyAssignedPriceLevel.DestinationZoneList);

            productItem.ProductItem.TicketTariff.TariffZone = (ProductPresentationTariffTariffZonesList)startZone;
            productItem.ProductItem.TicketTariff.TariffZoneTo = (ProductPresentationTariffTariffZonesList)destinationZone;
            // The tariff itself is built from the assigned price level returned by the service.
            productItem.ProductItem.TicketTariff.Tariff = new CommonProductPresentationTariffTariff(currentlyAssignedPriceLevel);
            priceLevel.PriceLevelDisplayIndex += 1;

            return (productItem, priceLevel);
        }
    }
}
