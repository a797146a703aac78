/*
 * Abstract hook points that a concrete product service extension fills in for station handling:
 * building a limited station list for a price level, checking whether a start parameter's station
 * belongs to a price level, and asynchronously evaluating a station for a product. It also
 * supplies an overridable list of the parameter screen types that can be displayed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.ProductParameter;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    public abstract class ProductServiceExtension
    {
        public abstract List<string> CreateLimitedStationsList(string productItemPriceLevelId);
        public abstract bool CheckStationPriceLevelAffiliation(StartParameter startParameter, string priceLevelId);
        public abstract Task<string> EvaluateStation(ProductGroupType productGroupType, StartParameter startParameter, ProductItem productItem, string priceLevelId, IProductService productService);

        /// <summary>
        /// Expression-bodied, so every read builds a fresh ten-entry list; callers may change the
        /// result without affecting later reads.
        /// </summary>
        public virtual List<ParamOnScreenTypeType> DisplayableProductParameterTypes => new List<ParamOnScreenTypeType>
            {
                ParamOnScreenTypeType.FromToTimetableValidityStart,
                ParamOnScreenTypeType.StartStopSelect,
                ParamOnScreenTypeType.Duration,
                ParamOnScreenTypeType.BirthDate,
                ParamOnScreenTypeType.IntInputRange,
                ParamOnScreenTypeType.IntInput,
                ParamOnScreenTypeType.SelectSep,
                ParamOnScreenTypeType.SelectInput,
                ParamOnScreenTypeType.ProductCardNumberInput,
                ParamOnScreenTypeType.ProductCardNumberSelect,
            };
    }
}
