/*
 * Narrows the shared product presentation to this app by fixing which product parameters are
 * displayable and by switching off station price-level logic. No station list is limited, any
 * station counts as belonging to any price level, and station evaluation returns the given price
 * level as it is.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Dordalio;
using System.Collections.Generic;
using System.Threading.Tasks;
using ProductServiceExtension = Ralranor.App.Common.ProductPresentation.ProductServiceExtension;

namespace Ralranor.App.Dordalio.Utilities
{
    public class DordalioProductServiceExtension : ProductServiceExtension
    {
        /// <summary>
        /// A new list is built on every read of the property, so a caller that changes the returned
        /// list does not change what the next read yields.
        /// </summary>
        public override List<ParamOnScreenTypeType> DisplayableProductParameterTypes
            => new List<ParamOnScreenTypeType>
            {
                ParamOnScreenTypeType.Network,
                ParamOnScreenTypeType.From,
                ParamOnScreenTypeType.Through,
                ParamOnScreenTypeType.To,
                ParamOnScreenTypeType.PriceLevel,
                ParamOnScreenTypeType.ProductTableTariffArea,
                ParamOnScreenTypeType.ValidPeriod,
                ParamOnScreenTypeType.ValidFromDate,
                ParamOnScreenTypeType.ValidToDate,
                ParamOnScreenTypeType.Duration,
                ParamOnScreenTypeType.ProductInstructionsOrInfo,
                ParamOnScreenTypeType.TicketHolder
            };

        public override List<string> CreateLimitedStationsList(string productItemPriceLevelId)
        {
            // Returns an empty list rather than null, so callers can iterate it without a null
            // check, whatever price level id is passed.
            return new List<string>();
        }

        public override bool CheckStationPriceLevelAffiliation(StartParameter startParameter, string priceLevelId)
        {
            return true;
        }

        public override Task<string> EvaluateStation(ProductGroupType productGroupType, StartParameter startParameter, ProductItem productItem, string priceLevelId, Common.Services.ICommonProductService productService)
        {
            // The price level id comes back unchanged in an already completed task, so awaiting it
            // does not yield, and the other arguments play no part.
            return Task.FromResult(priceLevelId);
        }
    }
}
