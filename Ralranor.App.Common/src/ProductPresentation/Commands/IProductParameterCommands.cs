/*
 * Contract with one select command per product parameter kind. Each returns a Task of ProductItem,
 * and most take the current ProductItem and return one, so selections can be applied one after
 * another. Most commands also take the parameter definition, the product group type and an
 * optional list of priced web API products, which defaults to null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;


namespace Ralranor.App.Common.ProductPresentation.Commands
{
    public interface IProductParameterCommands
    {
        /// <summary>
        /// When webApiProducts is omitted, null is passed, as in the other commands that take it.
        /// </summary>
        Task<ProductItem> SelectBeginParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        Task<ProductItem> SelectPriceLevelParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        Task<ProductItem> SelectGattungsParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        /// <summary>
        /// filterStations comes before the optional product list and has no default, so each caller
        /// must choose it; SelectDestParameter has the same shape.
        /// </summary>
        Task<ProductItem> SelectStartParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, bool filterStations, IEnumerable<PricedProduct> webApiProducts = null);
        Task<ProductItem> SelectTariffClassParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        Task<ProductItem> SelectValidityParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        Task<ProductItem> SelectServiceClassParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        /// <summary>
        /// Works from the product item alone, without a parameter definition, group type or product
        /// list.
        /// </summary>
        Task<ProductItem> SelectComfortClassParameter(ProductItem productItem);
        Task<ProductItem> SelectDestParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, bool filterStations, IEnumerable<PricedProduct> webApiProducts = null);
        Task<ProductItem> SelectViaParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        /// <summary>
        /// Takes no product list; SelectIdentificationParameter likewise works from the parameter,
        /// group type and item only.
        /// </summary>
        Task<ProductItem> SelectBirthDateParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem);
        Task<ProductItem> SelectIdentificationParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem);
        Task<ProductItem> SelectPassengerParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        Task<ProductItem> SelectReductionParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
        Task<ProductItem> SelectReturnDateParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);

        Task<ProductItem> SelectTicketHolderParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null);
    }
}
