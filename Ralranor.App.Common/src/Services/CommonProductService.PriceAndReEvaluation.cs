/*
 * Prices products and re-evaluates a product item after one of its on-screen parameters changes.
 * Priced products come from the web API product search, which uses the anonymous endpoints
 * whenever there is no session user. The public methods accept an optional list of those priced
 * products and pass it down to the lookups that resolve products and prices. ReEvaluateProductItem
 * reclassifies the item and may reprice it. It then copies limits from the tariff's first matching
 * product ref into the passenger, begin and return-date parameters, and validates the item last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Xamarin.Essentials;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : Module.Ticketing.ProductService.ProductService, ICommonProductService
    {
        /// <summary>
        /// Returns null, not an empty sequence, when the call fails or succeeds with no products,
        /// so callers must null-check the result.
        /// </summary>
        private async Task<IEnumerable<PricedProduct>> GetPricedProductsForRelatedAsync(DateTime productSearchDate, Relation relation)
        {            
            // The anonymous endpoint is chosen both when there is no session and when the session
            // has no user.
            var webApiResponse = TicketingService.Session?.User == null
                ? await _vasWebApi.ProductSearchApi.RelationProductsAnonymous(productSearchDate, relation, 0)
                : await _vasWebApi.ProductSearchApi.RelationProducts(productSearchDate, relation, 0);

            if (webApiResponse.Success && webApiResponse.Content.Any())
            {
                return webApiResponse.Content;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as the relation search, but the search is driven by a product filter; an
        /// unsuccessful or empty response also yields null.
        /// </summary>
        private async Task<IEnumerable<PricedProduct>> GetPricedProductsForFilteredAsync(DateTime productSearchDate, ProductFilter productFilter)
        {
            var webApiResponse = TicketingService.Session?.User == null
                ? await _vasWebApi.ProductSearchApi.FilteredProductsAnonymous(productSearchDate, productFilter)
                : await _vasWebApi.ProductSearchApi.FilteredProducts(productSearchDate, productFilter);

            if (webApiResponse.Success && webApiResponse.Content.Any())
            {
                return webApiResponse.Content;
            }
            return null;
        }

        /// <summary>
        /// Public entry point that only reorders its arguments for CreateStationIfApplicable; every
        /// optional identifier is passed through unchanged, and unset ones stay null.
        /// </summary>
        public async Task<ParameterValueApp> CreateStationParameterAsync(
            ProductGroupType productGroupType, ProductParameterApp productParameter, string tariffId,
            DateTime tariffVersion, ILocation location = null, string stationIdent = null, string tariffZoneIdent = null,
            string stationName = null, string stationIfopt = null, string limitedPriceLevel = null,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            return await CreateStationIfApplicable(tariffZoneIdent, tariffId, productParameter, stationIfopt, stationIdent,
                stationName, location, productGroupType, tariffVersion, limitedPriceLevel, webApiProducts);
        }

        /// <summary>
        /// Returns null for a blank via title. Otherwise it returns either the via title unchanged
        /// or a combined title, and in the unchanged case it also retypes the supplied parameter as
        /// a Via parameter.
        /// </summary>
        private string CreateViaTitle(string viaTitle, string tariffId, DateTime tariffVersion,
            bool combinePriceLevelAndViaTitle, string priceLevelId, string priceLevelTitle,
            ProductParameterApp productParameter = null)
        {
            if (string.IsNullOrWhiteSpace(viaTitle))
            {
                return null;
            }
            var modifiedViaTitle = viaTitle;
            // The match type is looked up even when combining was not requested, because it is
            // part of the combined condition below.
            var matchTypeForPriceLevel = GetMatchTypeForPriceLevelId(priceLevelId, tariffId, tariffVersion);
            // All four conditions must hold to combine; for example, a format of "{0} via {1}"
            // with price level title "B" and via title "X" gives "B via X". A TariffMatchLevel
            // match or a blank price level title keeps the plain via title.
            if (combinePriceLevelAndViaTitle
            && !string.IsNullOrWhiteSpace(_productServiceConfig.ViaAndPriceLevelCombinedFormat)
            && matchTypeForPriceLevel != PriceLevelValueTypeMatchType.TariffMatchLevel
            && !string.IsNullOrWhiteSpace(priceLevelTitle))
            {
                modifiedViaTitle = string.Format(_productServiceConfig.ViaAndPriceLevelCombinedFormat, priceLevelTitle, viaTitle);
            }
            else
            {
                // The retyping is a side effect on the caller's parameter and happens only on the
                // non-combined path.
                if (productParameter != null)
                {
                    productParameter.Type = ParamOnScreenTypeType.Via;
                    productParameter.MainTitle = ParameterConfig.ViaText;
                }
            }
            return modifiedViaTitle;
        }

        public async Task<ProductItem> FindProductItemClassification(string productGroupId, string gattungId,
            string priceLevelId, string tariffId, DateTime tariffVersion,
            IEnumerable<PricedProduct> webApiProducts = null,
            TariffPointRelationDomainModel tariffPointRelation = null)
        {
            var productItem = await GetProductFromPPTariff(productGroupId, gattungId, priceLevelId, tariffId, tariffVersion, webApiProducts, tariffPointRelation);
            // The purchase limit is computed from the resolved item's identifiers, which can
            // differ from the requested ones if the lookup settled on another gattung or price
            // level.
            productItem.MaxNumberPurchase = GetNumberOfMaxPurchases(productItem.GattungId, productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);

            return productItem;
        }

        public async Task<ProductItem> Validate(ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null)
        {
            return await FindAndUpdateGattungPriceLevel(productItem, webApiProducts);
        }

        public async Task<decimal> CalculatePrice(ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null)
        {
            var viaParameter =
                productItem.GetParameter(ParamOnScreenTypeType.Via) as ViaParameter;
            string viaTitle = viaParameter?.Title;

            var beginParameter = productItem.GetParameter(ParamOnScreenTypeType.Begin) as BeginParameter;
            // Compares calendar dates only, so a begin date of today takes the normal path. The
            // future-date path also needs MaxCount greater than zero.
            if (beginParameter != null && (beginParameter.MaxCount > 0 && beginParameter.SelectedDate.Date > _timeService.CurrentServerTime.Date))
            {
                // The filtered lookup replaces the local item reference, and the price returned is
                // that item's price. The busy state is cleared on the begin parameter before
                // returning.
                productItem = await GetFilteredProductFromFutureDate(productItem);
                beginParameter.ValueAssigningInProgressVisibility = VisibilityState.Collapsed;
                return productItem.Price;
            }

            // When no product matches or it has no price amount, the price falls back to 0, and
            // that 0 is also written to the item.
            decimal? price = GetProduct(productItem.PriceLevelId, productItem.GattungId, productItem.TariffId,
                    productItem.TariffVersion, viaTitle, webApiProducts)
                ?.Price?.Amount;
            productItem.Price = price ?? 0.0m;
            return price ?? 0.0m;
        }

        /// <summary>
        /// Unlike the item overload, this one changes no item and never takes the future-date path.
        /// It returns an already completed task.
        /// </summary>
        public Task<decimal> CalculatePrice(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion, string viaTitle = null, IEnumerable<PricedProduct> webApiProducts = null)
        {
            decimal? price = GetProduct(priceLevelId, gattungId, tariffId, tariffVersion, viaTitle, webApiProducts)
                ?.Price?.Amount;
            return Task.FromResult(price ?? 0.0m);
        }

        public async Task SetRelationContainer(ProductItem productItem, ProductGroupType productGroupType,
            string tariffId, DateTime tariffVersion)
        {
            await UpdateParameters(productItem, productGroupType, tariffId, tariffVersion);
        }

        public async Task<IEnumerable<ProductParameterApp>> FillProductParameters(ProductGroupType productGroupType,
            ProductItem productItem, ProductPresentationGroupType productPresentationGroup, IEnumerable<PricedProduct> webApiProducts = null)
        {
            return await CreateProductParameters(productGroupType, productItem, productPresentationGroup, webApiProducts);
        }

        public async Task<(ProductItem, bool)> ReEvaluateProductItem(ProductParameterApp productParameter, ProductItem productItem,
            ProductGroupType productGroupType, IEnumerable<PricedProduct> webApiProducts = null, bool initialInitialization = false)
        {
            (productItem, var priceLevelParameter) =
                await FindProductItemClassification(productGroupType, productItem, productParameter);
            productItem.MaxNumberPurchase = GetNumberOfMaxPurchases(productItem.GattungId, productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
            // The item is repriced only when a price level was picked outside initial
            // initialization. The flag is returned so the caller can tell that the price level was
            // overridden.
            var overridenPriceLevel = priceLevelParameter != null && !initialInitialization;
            if (overridenPriceLevel)
            {
                productItem.Price = await CalculatePrice(productItem, webApiProducts);
            }
            // The title is taken from the validity only when the changed parameter is the Validity
            // parameter and the configuration enables it. The subtitle is resolved as a resource
            // string keyed by the explanation.
            if (productParameter.Type == ParamOnScreenTypeType.Validity 
                && productParameter.SelectedValue is ValidityParameter validityParameter 
                && _productServiceConfig.UseValidityParameterAsTitle)
            {
                productItem.Title = validityParameter.Title;
                productItem.Subtitle = _resourcesCacheService.GetResString(validityParameter.Explanation);
            }

            // Matches on tariff id only, ignoring the version, and falls back to the first tariff.
            // First therefore requires the presentation to hold at least one tariff.
            var ppTariff = ProductPresentation.Tariffs.FirstOrDefault(x => x.Id == productItem.TariffId)
                           ?? ProductPresentation.Tariffs.First();

            if (productItem.GetParameter(ParamOnScreenTypeType.Passenger) is PassengerParameter passenger)
            {
                // Only the first product ref of the item's tariff and version is used; the
                // passenger count changes only when that ref defines NamedPassengers.
                var firstItem = ListOfProductRef(productItem)?.FirstOrDefault();
                if (firstItem?.NamedPassengers != null)
                {
                    passenger.SetPassengerCount(firstItem.NamedPassengers.Value);
                }
            }

            if (productItem.GetParameter(ParamOnScreenTypeType.Begin) is BeginParameter beginParameter)
            {
                var firstItem = ListOfProductRef(productItem)?.FirstOrDefault();
                // The begin parameter takes the purchase-in-advance window of the validity named
                // by the ref's ValidityId; when none is found it is left as is.
                var validity = ppTariff.Parameters.Validities.FirstOrDefault(v => v.Id == firstItem?.ValidityId);
                if (validity != null)
                {
                    beginParameter.UpdateWithValidity(validity, _timeService);
                }
            }

            // The return date may range from today's server date up to the date PrepareMaxDate
            // derives from the current server time, using the return validity's advance-purchase
            // count and unit.
            if (productItem.GetParameter(ParamOnScreenTypeType.ReturnDate) is ReturnDateParameter returnDateParameter)
            {
                var firstItem = ListOfProductRef(productItem)?.FirstOrDefault();
                var validity = ppTariff.Parameters.Validities
                    .FirstOrDefault(v => v.Id == firstItem?.ReturnValidityId);
                if (validity != null)
                {
                    returnDateParameter.MaxCount = validity.PurchaseInAdvance.MaxCount;
                    returnDateParameter.TimeUnit = validity.PurchaseInAdvance.TimeUnit;
                    returnDateParameter.MinDate = _timeService.CurrentServerTime.Date;
                    returnDateParameter.MaxDate = returnDateParameter.PrepareMaxDate(_timeService.CurrentServerTime).Date;
                }
            }

            // Validation runs after all parameter updates so that it works on the adjusted item,
            // and its result is the item returned.
            productItem = await Validate(productItem, webApiProducts);

            return (productItem, overridenPriceLevel);
        }

        /// <summary>
        /// The priced product refs of the item's tariff that the item's ProductRefId names.
        /// </summary>
        private IEnumerable<PricedProductRefType> ListOfProductRef(ProductItem productItem)
        {
            // Matches both tariff id and version; yields null when no tariff matches or it has no
            // products, which is why callers use null-conditional access.
            return ProductPresentation.Tariffs
                .FirstOrDefault(t => t.Id == productItem.TariffId && t.Version == productItem.TariffVersion)
                ?.Products?.Where(p => p.Id == productItem.ProductRefId);
        }
    }
}
