/*
 * Defines the hooks a product presentation extension supplies: which on-screen parameter types may
 * be displayed, and the station rules tied to price levels. Subclasses must implement the three
 * station members and may override the display list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Common.ProductPresentation
{
    public abstract class ProductServiceExtension
    {
        /// <summary>
        /// The getter builds a new list on every access, so a caller that adds or removes entries
        /// does not change what later reads return.
        /// </summary>
        public virtual List<ParamOnScreenTypeType> DisplayableProductParameterTypes => new List<ParamOnScreenTypeType>
        {
            ParamOnScreenTypeType.ProdLevel,
            ParamOnScreenTypeType.TicketHolder,
            ParamOnScreenTypeType.ExtRelStart,
            ParamOnScreenTypeType.ExtRelDest,
            ParamOnScreenTypeType.ValidityIntervall,
            ParamOnScreenTypeType.BatchAmount,
            ParamOnScreenTypeType.Relational,
            ParamOnScreenTypeType.RelationalPrice,
            ParamOnScreenTypeType.PriceSum,
            ParamOnScreenTypeType.TicketVehiclesInPasPluSCount
        };

        public abstract List<string> CreateLimitedStationsList(string productItemPriceLevelId);

        public abstract bool CheckStationPriceLevelAffiliation(StartParameter startParameter, string priceLevelId);

        public abstract Task<string> EvaluateStation(ProductGroupType productGroupType, StartParameter startParameter, ProductItem productItem, string priceLevelId, ICommonProductService productService);
    }
}
