/*
 * Groups priced products by the product groups of their tariffs in the product presentation. It
 * also turns product item infos into product items that carry priced products fetched from the
 * product search web API. GetAllAvailableProductGroups works only on in-memory presentation data:
 * it matches each product to tariff product refs, finds the group that assigns each ref, and
 * orders the groups by presentation position. CreateProductItems builds one search request per
 * item and splits them into relation and filter requests. It sends each kind as one bundled call
 * through the two private helpers, then writes each response back onto the item it came from.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Common.Services
{
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Module.Ticketing.ProductService;
    using Ralranor.App.Module.PurchaseConfiguration;
    using Ralranor.App.Module.TicketingApp;
    using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    /// <summary>
    /// The product service.
    /// </summary>
    public partial class CommonProductService : Module.Ticketing.ProductService.ProductService, ICommonProductService
    {
        /// <summary>
        /// Gets all available product groups.
        /// </summary>
        /// <param name="groupProductPresentationGroup">The group product presentation group.</param>
        /// <param name="groupProducts">The group products.</param>
        /// <returns></returns>
        public IEnumerable<(IEnumerable<(
            ProductGroupType productGroupType,
            int totalDays,
            int stPerUnit,
            string tariffId,
            DateTime tariffVersion)> groupProductPresentationGroup, IEnumerable<PricedProduct> groupProducts)> GetAllAvailableProductGroups(ProductPresentationGroup groupProductPresentationGroup,
            IEnumerable<PricedProduct> groupProducts)
        {
            // Collects the final pairs: each entry holds the distinct group, position and tariff
            // tuples of one product group, together with the distinct products that fell into it.
            var tuple = new List<(IEnumerable<(ProductGroupType productGroup, int posInPresentationTarif, int posInPresentationGroup,string productPv, DateTime productTVersion)> relevantProductGroups, IEnumerable<PricedProduct> usedProducts)>();

            // One flat row per matched product and product group; a product gets one row for every
            // tariff ref it matches that belongs to a group.
            var localResult = new List<(ProductGroupType productGroup, int posInPresentationTarif, int posInPresentationGroup, string productPv, DateTime productTVersion, PricedProduct webApiProduct) >();
            foreach (var webApiProduct in groupProducts)
            {
                var gattungId = webApiProduct.IdentExternal;
                var priceLevelId = webApiProduct.Price.PriceLevelIdent;
                var tariffId = webApiProduct.Pv;
                // The version is resolved through GetPossibleTariffVersion first, so the tariff
                // and group lookups below use the resolved version, not the raw one from the
                // product.
                var tariffVersion = GetPossibleTariffVersion(webApiProduct.Pv, webApiProduct.Tariffversion);
                // When no tariff has this id and version, tariff is null and the ?? on the ref
                // loop skips the product entirely.
                var tariff = this.ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
                // A ref matches on GattungId plus any one of these: the same price level, a ref
                // level whose match type is PriceLevel, a blank ref level, or a ref level listed
                // among the levels matching the product's price level.
                var pricedproductRefs = tariff?.Products.Where(p => p.GattungId == gattungId
                                                                    && (p.PriceLevelId == priceLevelId || 
                                                                        (GetMatchTypeForPriceLevelId(p.PriceLevelId, webApiProduct.Pv, tariffVersion) == PriceLevelValueTypeMatchType.PriceLevel || 
                                                                         string.IsNullOrWhiteSpace(p.PriceLevelId) ||
                                                                         MatchingPriceLevels(webApiProduct.Price.PriceLevelIdent, webApiProduct.Pv, tariffVersion).Contains(p.PriceLevelId))));
                foreach (var pricedproductRef in pricedproductRefs ?? Enumerable.Empty<PricedProductRefType>())
                {
                    // Group and positions are chosen per ref, so a product matching several refs
                    // can land in several groups.
                    ProductGroupType productGroupType = null;
                    var posInPresentationTarif = 0;
                    var posInPresentationGroup = 0;
                    // This is the same lookup as tariff above, since tariffId is the product's Pv.
                    var tariff2 = this.ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == webApiProduct.Pv && t.Version == tariffVersion);
                    // Every group of the tariff is visited; when several assign the ref, the last
                    // one wins, and the positions end up as those of the group finally chosen.
                    foreach (var productGroup in tariff2?.ProductGroups ?? new ProductGroupType[0])
                    {
                        if (productGroup.AssignedProductRefs.Any(assignedProduct => assignedProduct.pricedProductId == pricedproductRef.Id))
                        {
                            productGroupType = productGroup;
                            // Positions are reset so that a group absent from the presentation
                            // group sorts with positions 0 instead of keeping the values of an
                            // earlier match.
                            posInPresentationTarif = 0;
                            posInPresentationGroup = 0;
                        }

                        var productGroupRef = groupProductPresentationGroup.ProductGroupRefs.FirstOrDefault(
                            p => p.Value == productGroupType?.Id);
                        if (productGroupRef != null)
                        {
                            // The Pos of the presentation group itself becomes the outer sort key
                            // and the ref's Pos the inner one.
                            posInPresentationTarif = groupProductPresentationGroup.Pos;
                            posInPresentationGroup = productGroupRef.Pos;
                        }
                    }

                    // Refs that no product group assigns produce no row.
                    if (productGroupType != null)
                    {
                        localResult.Add((productGroupType, posInPresentationTarif, posInPresentationGroup, tariffId, tariffVersion, webApiProduct));
                    }
                }
            }

            // GroupBy keeps the order in which keys first appear, so groups come out in
            // presentation order and rows within a group stay sorted. Example: C in G2 at (1,1)
            // and A, B in G1 at (1,2) give G2 first, then G1 holding A and B.
            var groupedLocalResults =
                localResult.OrderBy(p => p.posInPresentationTarif).ThenBy(p => p.posInPresentationGroup)
                    .GroupBy(p => p.productGroup);
            foreach (var groupProduct in groupedLocalResults)
            {
                // Rows from the same tariff and positions collapse to one tuple here; two tariffs
                // or versions assigning the same group yield two tuples.
                var relevantProductGroups = groupProduct.Select(gp => (gp.productGroup, gp.posInPresentationTarif, gp.posInPresentationGroup, gp.productPv, gp.productTVersion)).Distinct();
                var usedProducts = groupProduct.Select(gp => gp.webApiProduct).Distinct();
                tuple.Add((relevantProductGroups, usedProducts));
            }

            // The stable OrderBy sorts by the smallest inner position in each group, so groups
            // with equal minimums keep their earlier order. Tuple values convert by position into
            // the return type, whose element names differ: the tariff and group positions arrive
            // as its second and third elements.
            return tuple.OrderBy(p => p.relevantProductGroups.Min(pgt => pgt.posInPresentationGroup)).Distinct();
        }

        /// <summary>
        /// Creates the product items.
        /// </summary>
        /// <param name="productItemInfos">The product item infos.</param>
        /// <returns></returns>
        public async Task<StatusCodeWithContentModel<IEnumerable<ProductItem>>> CreateProductItems(List<ProductItemInfoModel> productItemInfos)
        {
            var relationsRequests = new List<RelationRequestModel>();
            var productFilterRequests = new List<ProductFilterRequestModel>();
            var baseProductRequests = new List<BaseProductRequest>();
            var priceProductResponses = new List<PriceProductResponseModel>();
            var productItemsResult = new List<ProductItem>();

            // Items are resolved one after another, each awaited before the next; a null request
            // means the item gets no search and cannot appear in the result.
            foreach (var productItemInfo in productItemInfos)
            {
                var baseProductRequest = await this.GetRelationOrFilterByProductAsync(productItemInfo);

                if (baseProductRequest != null)
                {
                    // The base requests are kept so responses can be mapped back to their
                    // ProductItem after the bundled calls.
                    baseProductRequests.Add(baseProductRequest);
                }

                if (baseProductRequest != null)
                {
                    // A request's TypedModel decides which bundled call it joins; a model that is
                    // neither Relation nor ProductFilter stays in baseProductRequests but is sent
                    // nowhere.
                    if (baseProductRequest.TypedModel is Module.VasWebApi.Models.ProductSearch.Relation relation)
                    {
                        var relationsRequest = new RelationRequestModel()
                        {
                            ProductIdentExternal = baseProductRequest.ProductIdentExternal,
                            PriceLevelIdentExternal = baseProductRequest.PriceLevelIdentExternal,
                            ProductItem = baseProductRequest.ProductItem,
                            ProductSearchDate = baseProductRequest.ProductSearchDate,
                            TypedModel = relation,
                        };
                        relationsRequests.Add(relationsRequest);
                    }

                    if (baseProductRequest.TypedModel is Module.VasWebApi.Models.ProductSearch.ProductFilter productFilter)
                    {
                        var productFilterRequest = new ProductFilterRequestModel()
                        {
                            ProductIdentExternal = baseProductRequest.ProductIdentExternal,
                            PriceLevelIdentExternal = baseProductRequest.PriceLevelIdentExternal,
                            ProductItem = baseProductRequest.ProductItem,
                            ProductSearchDate = baseProductRequest.ProductSearchDate,
                            TypedModel = productFilter
                        };
                        productFilterRequests.Add(productFilterRequest);
                    }
                }
            }


            // A bundled call is made only when there is at least one request of its kind.
            if (relationsRequests.Any())
            {
                var getRelationResult = await GetPricedProductsForRelatedAsync(relationsRequests);
                // NotFound from either call ends the whole operation with NotFound and no content,
                // discarding any responses already gathered.
                if (getRelationResult.HttpStatusCode == HttpStatusCode.NotFound)
                {
                    return new()
                    {
                        HttpStatusCode = HttpStatusCode.NotFound
                    };
                }

                // Any other status, or OK with null content, adds nothing and processing
                // continues, so those items are left out of the OK result.
                if (getRelationResult.HttpStatusCode == HttpStatusCode.OK && getRelationResult.Content is not null)
                {
                    var productRelations = getRelationResult.Content;
                    priceProductResponses.AddRange(productRelations);
                }
            }

            // Filter requests go out after relation requests, so responses are merged
            // relation-first.
            if (productFilterRequests.Any())
            {
                var getFilterResult = await GetPricedProductsForFilteredAsync(productFilterRequests);
                if (getFilterResult.HttpStatusCode == HttpStatusCode.NotFound)
                {
                    return new()
                    {
                        HttpStatusCode = HttpStatusCode.NotFound
                    };
                }

                if (getFilterResult.HttpStatusCode == HttpStatusCode.OK && getFilterResult.Content is not null)
                {
                    var productFilters = getFilterResult.Content;
                    priceProductResponses.AddRange(productFilters);
                }
            }

            // Merge PricedProducts and ProductItems
            foreach (var priceProductResponse in priceProductResponses)
            {
                // Responses are matched back by product ident and price level, and each response
                // takes the first such ProductItem that has not been used yet.
                var originalConfig = (ProductItem)baseProductRequests.FirstOrDefault(x =>
                    x.ProductIdentExternal == priceProductResponse.ProductIdentExternal &&
                    x.PriceLevelIdentExternal == priceProductResponse.PriceLevelIdentExternal &&
                    !productItemsResult.Any(p => ReferenceEquals(p, x.ProductItem)))?.ProductItem;
                // A response with no unused matching request is dropped. Example: two items with
                // ident X and level L plus three responses for X/L fill both items in order and
                // ignore the third.
                if (originalConfig is not null)
                {
                    // Sets PricedProducts to original ProductItem
                    originalConfig.ProductRelationContainer = new()
                    {
                        PricedProducts = priceProductResponse.PricedProducts
                    };
                    // Adding the item here marks it as used for the ReferenceEquals check of later
                    // responses; the item object itself was changed in place above.
                    productItemsResult.Add(originalConfig);
                }
            }

            // OK is returned even when some items received no response; if no request was sent at
            // all, Content is empty.
            return new()
            {
                HttpStatusCode = HttpStatusCode.OK,
                Content = productItemsResult
            };
        }

        /// <summary>
        /// Gets the priced products for related asynchronous.
        /// </summary>
        /// <param name="relations">The relations.</param>
        /// <returns></returns>
        private async Task<StatusCodeWithContentModel<IEnumerable<PriceProductResponseModel>>> GetPricedProductsForRelatedAsync(IEnumerable<RelationRequestModel> relations)
        {
            WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError> relationResult;
            // A signed-in session user selects the authenticated endpoint; a null session or user
            // falls back to the anonymous one.
            if (this.TicketingService.Session?.User != null)
            {
                relationResult =
                    await this._vasWebApi.ProductSearchApi.RelationProductsBundled(relations);
            }
            else
            {
                relationResult =
                    await this._vasWebApi.ProductSearchApi.RelationProductsBundledAnonymous(relations);
            }


            // Status and content are passed through unchanged; the web API error part of the
            // response is not carried over.
            return new()
            {
                HttpStatusCode = relationResult.HttpStatus,
                Content = relationResult.Content
            };
        }

        /// <summary>
        /// Gets the priced products for filtered asynchronous.
        /// </summary>
        /// <param name="productFilters">The product filters.</param>
        /// <returns></returns>
        private async Task<StatusCodeWithContentModel<IEnumerable<PriceProductResponseModel>>> GetPricedProductsForFilteredAsync(IEnumerable<ProductFilterRequestModel> productFilters)
        {
            WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError> filterResult;
            // The same session check as the relation call selects the authenticated or anonymous
            // filter endpoint.
            if (this.TicketingService.Session?.User != null)
            {
                filterResult =
                    await this._vasWebApi.ProductSearchApi.FilteredProductsBundled(productFilters);
            }
            else
            {
                filterResult =
                    await this._vasWebApi.ProductSearchApi.FilteredProductsBundledAnonymous(productFilters);
            }

            // Only the HTTP status and content reach CreateProductItems, which branches on
            // NotFound and OK.
            return new()
            {
                HttpStatusCode = filterResult.HttpStatus,
                Content = filterResult.Content
            };
        }
    }
}
