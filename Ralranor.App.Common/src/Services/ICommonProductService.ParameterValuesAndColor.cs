/*
 * Declares the parameter-value and color members that CommonProductService implements.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Services
{
    public interface ICommonProductService
    {
        void LoadColor(PricedProductWithProductRef product);


        /// <summary>
        /// The returned values for reductions and gattungen follow the Position order of
        /// webApiProducts.
        /// </summary>
        Task<IEnumerable<ParameterValueApp>> LoadParameterValues(string tariffId, string priceLevelId,
            ProductParameterApp productParameter, DateTime tariffVersion,
            ProductGroupType productGroupType,
            IEnumerable<PricedProduct> webApiProducts);
    }
}
