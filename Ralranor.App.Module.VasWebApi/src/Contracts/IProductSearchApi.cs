/*
 * Declares product and tariff point searches against the web API. Searches come as a variant that
 * takes an optional IAuthentication and an Anonymous variant without it. Single searches take a
 * trip date and return PricedProduct items. Bundled variants take no trip date: they take a list
 * of request models and return PriceProductResponseModel items.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi.Contracts
{
    public interface IProductSearchApi
    {
        /// <summary>
        /// The flat pair differs only by name: neither FlatProductsAnonymous nor FlatProducts takes
        /// an IAuthentication parameter.
        /// </summary>
        Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FlatProductsAnonymous(System.DateTime tripDate, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FlatProducts(System.DateTime tripDate, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// auth defaults to null, so callers may omit it just as with the Anonymous variant.
        /// </summary>
        Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FilteredProducts(System.DateTime tripDate, ProductFilter filter, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError>> FilteredProductsBundled(IEnumerable<ProductFilterRequestModel> filters, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FilteredProductsAnonymous(System.DateTime tripDate, ProductFilter filter, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError>> FilteredProductsBundledAnonymous(IEnumerable<ProductFilterRequestModel> filters, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> ProductsWithoutPrices(System.DateTime tripDate, ProductFilter filter, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> ProductsWithoutPricesAnonymous(System.DateTime tripDate, ProductFilter filter, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// category defaults to 0 in all four relation searches.
        /// </summary>
        Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> RelationProducts(System.DateTime tripDate, Relation filter, int category = 0, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Takes one RelationRequestModel per relation instead of a single Relation and trip date.
        /// </summary>
        Task<WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError>> RelationProductsBundled(IEnumerable<RelationRequestModel> relations, int category = 0, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> RelationProductsAnonymous(System.DateTime tripDate, Relation filter, int category = 0, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError>> RelationProductsBundledAnonymous(IEnumerable<RelationRequestModel> relations, int category = 0, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// TariffPoints narrows by a search object, while GetAllZoneTariffPoints takes only the
        /// trip date.
        /// </summary>
        Task<WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>> TariffPoints(System.DateTime tripDate, TariffPointSearch search, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>> GetAllZoneTariffPoints(System.DateTime tripDate, CancellationToken ct = default(CancellationToken));
    }
}
